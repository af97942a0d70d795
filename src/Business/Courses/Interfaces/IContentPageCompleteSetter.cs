/*
 * Contract for marking one content page complete, given the course user, section, subsection and
 * page that contain it.
 */
using DataEntities = Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface IContentPageCompleteSetter
    {
        void MarkComplete(
            DataEntities.CourseUser courseUser,
            DataEntities.CourseUserSection section,
            DataEntities.CourseUserSubsection subsection,
            DataEntities.CourseUserContentPage contentPage);
    }
}
