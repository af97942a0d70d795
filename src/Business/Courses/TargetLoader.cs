/*
 * Resolves ids into course objects by walking from section to subsection to content page, matching
 * each level on MasterId.
 */
using System;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class TargetLoader : ITargetLoader
    {
        #region ITargetLoader Members

        public ILifecycleContentPage FindContentPage(ILifecycleCourse course, Guid sectionId, Guid subsectionId, Guid contentPageId)
        {
            if (course == null) throw new ArgumentNullException("course");

            // Each lookup is scoped to its parent, so a content page id under the wrong subsection
            // or section gives null, as does any id that is not found; a missing target never
            // throws here.
            ILifecycleSubsection subsection = FindSubsection(course, sectionId, subsectionId);
            if (subsection != null)
            {
                return subsection.ContentPages.FirstOrDefault(x => x.ContentPage.MasterId == contentPageId);
            }
            return null;
        }

        public ILifecycleSubsection FindSubsection(ILifecycleCourse course, Guid sectionId, Guid subsectionId)
        {
            if (course == null) throw new ArgumentNullException("course");

            ILifecycleSection section = FindSection(course, sectionId);
            if (section != null)
            {
                return section.Subsections.FirstOrDefault(x => x.Subsection.MasterId == subsectionId);
            }
            return null;
        }

        public ILifecycleSection FindSection(ILifecycleCourse course, Guid sectionId)
        {
            if (course == null) throw new ArgumentNullException("course");

            return course.Sections.FirstOrDefault(x => x.Section.MasterId == sectionId);
        }

        #endregion
    }
}
