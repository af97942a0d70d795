/*
 * Lists the choices defined for one practice-test question, by that question's master id, on top
 * of the base repository.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IPracticeTestChoiceRepository : IRepository<PracticeTestChoice>
  {
    IList<PracticeTestChoice> FindByPracticeTestQuestionId(Guid practiceTestQuestionMasterId);
  }
}
