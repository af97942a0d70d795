/*
 * Contract for building a CourseAddress for a section, subsection, practice test group or content
 * page within a course.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ICourseAddressBuilder
    {
        CourseAddress GetForSection(ILifecycleSection section);
        CourseAddress GetForSubsection(ILifecycleSubsection subsection);
        CourseAddress GetForPracticeTestGroup(ILifecyclePracticeTestGroup group);
        CourseAddress GetForContentPage(ILifecycleContentPage contentPage);
    }
}
