/*
 * Works out whether a user's timed test has run out, and how much time is left, from
 * CourseUser.TestStarted and the course's EstimatedTestTimeInMinutes on the local clock. Both
 * methods first require a started test. A limit of zero or less means the test is untimed.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class TestTimer : ITestTimer
    {
        public bool GetIsTimedOut(ILifecycleCourse course)
        {
            Validate(course);

            if (course.Course.EstimatedTestTimeInMinutes <= 0)
            {
                return false;
            }

            // For example, a test started at 10:00 with a 30-minute limit, checked at 10:31, gives
            // 31 minutes, which is 30 or more, so it has timed out.
            var timeTaken = DateTime.Now - course.CourseUser.TestStarted.Value;
            return timeTaken.TotalMinutes >= course.Course.EstimatedTestTimeInMinutes;
        }

        public TimeSpan? GetTimeRemaining(ILifecycleCourse course)
        {
            Validate(course);

            if (course.Course.EstimatedTestTimeInMinutes <= 0)
            {
                return null;
            }

            var now = DateTime.Now;
            var endTime = course.CourseUser.TestStarted.Value.AddMinutes(course.Course.EstimatedTestTimeInMinutes);
            // Goes negative once the end time has passed. Null is returned only for untimed tests.
            return endTime - now;
        }

        private void Validate(ILifecycleCourse course)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }

            if (!course.Test.IsStarted)
            {
                throw new InvalidOperationException("Cant determine if test is timed out on an unstarted test.");
            }
        }
    }
}
