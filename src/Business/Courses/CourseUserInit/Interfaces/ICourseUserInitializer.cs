/*
 * Contract for enrolling a user in a course, where the bool reports whether enrollment happened.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces
{
    public interface ICourseUserInitializer
    {
        bool Initialize(Course course, Guid userId);
    }
}
