/*
 * Wraps one final-test question record, links to its group, and lists its multiple-choice answer
 * wrappers.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleQuestion
  {
    ILifecycleQuestionGroup QuestionGroup { get; }
    CourseUserQuestion Question { get; }
    IList<ILifecycleMultipleChoiceAnswer> Answers { get; }
  }
}
