/*
 * Lists the questions in one question group, selected by that group's master id, beyond the base
 * repository.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IQuestionRepository : IRepository<Question>
  {
    IList<Question> FindByQuestionGroupId(Guid questionGroupMasterId);
  }
}
