/*
 * Contract for copying a course's content into one enrolled user's records.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces
{
    public interface IContentInitializer
    {
        void InitContent(Course course, CourseUser courseUser);
    }
}
