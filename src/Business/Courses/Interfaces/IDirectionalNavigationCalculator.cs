/*
 * Contract for building directional navigation for a course position, given optional section,
 * subsection and page ids.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface IDirectionalNavigationCalculator
    {
        DirectionalNavigationItem BuildNav(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId);
    }
}
