/*
 * Values that select which set of courses a course list holds.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public enum CourseListTypes { AllCourses, RegisteredCourses, UnregisteredCourses }
}
