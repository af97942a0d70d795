/*
 * Saves one question group's answers: the selected multiple-choice answers by id, plus free-text
 * answers as FreeTextAnswer objects.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ITestGroupAnswerSaver
  {
    void SaveAnswers(ILifecycleQuestionGroup group, IList<Guid> selectedMultipleChoiceAnswerIds, IList<FreeTextAnswer> freeTextAnswers);
  }
}
