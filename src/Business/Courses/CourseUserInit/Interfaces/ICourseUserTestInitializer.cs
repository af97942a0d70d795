/*
 * Contract for copying a course's test into one enrolled user's records.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces
{
    public interface ICourseUserTestInitializer
    {
        void InitTest(Course course, CourseUser courseUser);
    }
}
