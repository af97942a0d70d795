/*
 * Wraps one practice-test question record, links back to its group and lists the choice wrappers
 * under it.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecyclePracticeTestQuestion
  {
    ILifecyclePracticeTestGroup Group { get; }
    CourseUserPracticeTestQuestion Question { get; }

    IList<ILifecyclePracticeTestQuestionChoice> Choices { get; }
  }
}
