/*
 * Pairs one stored answer record with the question wrapper it belongs to.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleMultipleChoiceAnswer
  {
    CourseUserMultipleChoiceAnswer Answer { get; }
    ILifecycleQuestion Question { get; }
  }
}
