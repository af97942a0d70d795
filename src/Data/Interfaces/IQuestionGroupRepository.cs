/*
 * Lists the question groups belonging to one test group, selected by the test group's master id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IQuestionGroupRepository : IRepository<QuestionGroup>
  {
    IList<QuestionGroup> FindByTestGroupId(Guid testGroupMasterId);
  }
}
