/*
 * One page of a practice test: the stored group record, its parent test and its question wrappers.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecyclePracticeTestGroup
  {
    ILifecyclePracticeTest Test { get; }
    CourseUserPracticeTestGroup Group { get; }

    IList<ILifecyclePracticeTestQuestion> Questions { get; }
  }
}
