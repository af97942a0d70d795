/*
 * Lists the questions defined in one practice-test group, selected by the group's master id,
 * beyond the base repository.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IPracticeTestQuestionRepository : IRepository<PracticeTestQuestion>
  {
    IList<PracticeTestQuestion> FindByPracticeTestGroupId(Guid practiceTestGroupMasterId);
  }
}
