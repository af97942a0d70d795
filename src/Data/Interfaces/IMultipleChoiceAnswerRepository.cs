/*
 * Lists the multiple-choice answers defined for one question, by question id, on top of the base
 * repository.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IMultipleChoiceAnswerRepository : IRepository<MultipleChoiceAnswer>
  {
    IList<MultipleChoiceAnswer> FindByQuestionId(Guid questionId);
  }
}
