/*
 * Contract for a content page together with the user, section and subsection that hold it, plus a
 * way to mark it complete.
 */
using DataEntities = Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ILifecycleContentPage
    {
        DataEntities.CourseUser CourseUser { get; }
        DataEntities.CourseUserSection Section { get; }
        DataEntities.CourseUserSubsection Subsection { get; }
        DataEntities.CourseUserContentPage ContentPage { get; }
        void MarkComplete();
    }
}
