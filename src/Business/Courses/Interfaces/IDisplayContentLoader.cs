/*
 * Contract for loading what to display at a course position, given optional section, subsection
 * and page ids.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface IDisplayContentLoader
    {
        DisplayContent GetDisplayContent(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId);
    }
}
