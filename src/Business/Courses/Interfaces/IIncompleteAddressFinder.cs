/*
 * Contract for finding the address of the first incomplete item in a course.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface IIncompleteAddressFinder
    {
        CourseAddress FindFirstIncomplete(ILifecycleCourse course);
    }
}
