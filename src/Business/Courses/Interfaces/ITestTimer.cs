/*
 * Reports the remaining test time, which may be null, and whether time has run out.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ITestTimer
  {
    TimeSpan? GetTimeRemaining(ILifecycleCourse course);
    bool GetIsTimedOut(ILifecycleCourse course);
  }
}
