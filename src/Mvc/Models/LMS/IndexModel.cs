/*
 * Gives a landing view the user's courses and two top-three lists built on first read: the most
 * recently started courses and the most recently completed tests.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class IndexModel
    {
        private IList<ILifecycleCourse> _recentCourses;
        private IList<ILifecycleCourse> _recentTests;

        public ICourseList UserCourses { get; set; }

        public IList<ILifecycleCourse> RecentCourses
        {
            get
            {
                // The list is cached in the field after the first read, so later changes to
                // UserCourses are not reflected. UserCourses must be set before the first read.
                if (_recentCourses == null)
                {
                    _recentCourses = UserCourses.Courses.OrderByDescending(x => x.CourseUser.CourseStarted)
                        .Take(3).ToList();
                }

                return _recentCourses;
            }
        }

        public IList<ILifecycleCourse> RecentTests
        {
            get
            {
                if (_recentTests == null)
                {
                    // Only courses whose test exists and has ended count. They are ordered by
                    // TestCompleted, newest first, and if fewer than three qualify, all of them
                    // are returned.
                    _recentTests = UserCourses.Courses
                        .Where(x => x.Test != null && x.Test.IsEnded)
                        .OrderByDescending(x => x.CourseUser.TestCompleted)
                        .Take(3).ToList();
                }

                return _recentTests;
            }
        }
    }
}
