/*
 * Picks the title and body to show for a course position from the same top-down section,
 * subsection and content page ids used for navigation. GetDisplayContent checks the id chain, then
 * tries the section, subsection and content page cases in turn. Each case returns null unless its
 * exact id combination is present and the target loads, so at most one produces content. With no
 * ids the first section is shown. Only an explicitly chosen section also gets a header image, read
 * through the repository factory, and null is returned when nothing matches or loads.
 */
using System;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class DisplayContentLoader: IDisplayContentLoader
    {
        private readonly ITargetLoader _targetLoader;
        private readonly IRepositoryFactory _repoFactory;


        public DisplayContentLoader(
            ITargetLoader targetLoader,
            IRepositoryFactory repoFactory
        )
        {
            if(targetLoader == null) { throw new ArgumentNullException("targetLoader"); }
            if(repoFactory == null) { throw new ArgumentNullException("repoFactory"); }

            _targetLoader = targetLoader;
            _repoFactory = repoFactory;
        }


        public DisplayContent GetDisplayContent(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId)
        {
            if(course == null) { throw new ArgumentNullException("course"); }
            // Same chain rule as navigation: a content page id needs both parent ids, and a
            // subsection id needs a section id; breaking the rule throws ArgumentException.
            if(cuContentPageId.HasValue)
            {
                if(!cuSubsectionId.HasValue || !cuSectionId.HasValue) { throw new ArgumentException("If content page id is set then section id and subsection id are also needed."); }
            }
            if(!cuContentPageId.HasValue && cuSubsectionId.HasValue && !cuSectionId.HasValue) { throw new ArgumentException("If subsection id is set then section id is also needed."); }
            
            // The order does not change the result, since the three cases accept disjoint id
            // combinations; each later attempt runs only while the result is still null.
            var targetContent = TryGetSectionContent(course, cuSectionId, cuSubsectionId, cuContentPageId);
            if(targetContent == null) { targetContent = TryGetSubsectionContent(course, cuSectionId, cuSubsectionId, cuContentPageId); }
            if(targetContent == null) { targetContent = TryGetContentPageContent(course, cuSectionId, cuSubsectionId, cuContentPageId); }

            return targetContent;
        }


        private DisplayContent TryGetContentPageContent(
            ILifecycleCourse course, 
            Guid? cuSectionId,
            Guid? cuSubsectionId,
            Guid? cuContentPageId
        )
        {
            // Requires all three ids; a page that fails to load yields null rather than falling
            // back to its subsection.
            if(cuContentPageId.HasValue && cuSubsectionId.HasValue && cuSectionId.HasValue)
            {
                var contentPage = _targetLoader.FindContentPage(course, cuSectionId.Value, cuSubsectionId.Value, cuContentPageId.Value);

                if(contentPage != null)
                {
                    return new DisplayContent {
                        Title = contentPage.ContentPage.Title,
                        Content = contentPage.ContentPage.Content
                    };
                }
            }
            return null;
        }


        private DisplayContent TryGetSubsectionContent(
            ILifecycleCourse course,
            Guid? cuSectionId,
            Guid? cuSubsectionId,
            Guid? cuContentPageId
        )
        {
            // Applies only when the subsection is the deepest id given; with a content page id the
            // page case handles it.
            if(cuSectionId.HasValue && cuSubsectionId.HasValue && !cuContentPageId.HasValue)
            {
                var subsection = _targetLoader.FindSubsection(course, cuSectionId.Value, cuSubsectionId.Value);
                if(subsection != null)
                { 
                    return new DisplayContent {
                        Title = subsection.Subsection.Title,
                        Content = subsection.Subsection.Content
                    };
                }
            }
            return null;
        }


        private DisplayContent TryGetSectionContent(
            ILifecycleCourse course,
            Guid? cuSectionId,
            Guid? cuSubsectionId,
            Guid? cuContentPageId
        )
        {
            // After the checks in GetDisplayContent, a missing section id means no ids at all, so
            // the first section is shown; this default carries no header image. An empty course
            // falls through both branches and ends as null.
            if(!cuSectionId.HasValue && course.Sections.Count > 0)
            {
                var firstSection = course.Sections.First();

                return new DisplayContent {
                    Title = firstSection.Section.Title,
                    Content = firstSection.Section.Content
                };
            }

            if(!cuContentPageId.HasValue && !cuSubsectionId.HasValue && cuSectionId.HasValue)
            {
                var section = _targetLoader.FindSection(course, cuSectionId.Value);

                if(section == null) { return null; }

                // The header image is fetched by the section id passed in, and only after the
                // section itself has loaded.
                var image = _repoFactory.CourseUserSectionRepository.GetHeaderImage(cuSectionId.Value);
                
                return new DisplayContent {
                    Title = section.Section.Title,
                    Content = section.Section.Content,
                    HeaderImage = image
                };
            }
            return null;
        }
    }
}
