/*
 * Carries a user's course list together with its courses, split into completed and incomplete
 * lists for display.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class CoursesModel
    {
        public ICourseList CourseList { get; set; }
        public IList<ILifecycleCourse> CompletedCourses { get; set; }
        public IList<ILifecycleCourse> IncompleteCourses { get; set; }
    }
}
