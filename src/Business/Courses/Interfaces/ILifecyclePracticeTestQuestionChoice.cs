/*
 * Pairs one practice-test choice record with the question wrapper that owns it.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecyclePracticeTestQuestionChoice
  {
    ILifecyclePracticeTestQuestion Question { get; }
    CourseUserPracticeTestChoice Choice { get; }
  }
}
