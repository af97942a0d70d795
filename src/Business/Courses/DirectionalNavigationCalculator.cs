/*
 * Works out the next and previous addresses for a learner's position in a course. The course is
 * read depth-first: each section, then each of its subsections, with each subsection followed by
 * its content pages. BuildNav checks that the ids form a top-down chain. CalculateNav resolves the
 * ids to lifecycle objects through ITargetLoader and records each object's position within its
 * parent list. The Next and Previous branches then start from the deepest selected level and step
 * through siblings or across parents. ICourseAddressBuilder produces every address, and a null
 * Next or Previous means nothing lies further in that direction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zalrivel.Sitefinity.Utils.Exceptions;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class DirectionalNavigationCalculator: IDirectionalNavigationCalculator
    {
        /// <summary>
        /// Produces every CourseAddress placed on the result.
        /// </summary>
        private readonly ICourseAddressBuilder _addressBuilder;
        /// <summary>
        /// Resolves the ids passed to BuildNav into lifecycle objects of the given course.
        /// </summary>
        private readonly ITargetLoader _targetLoader;

        public DirectionalNavigationCalculator(
            ICourseAddressBuilder addressBuilder,
            ITargetLoader targetLoader
        )
        {
            if(addressBuilder == null) { throw new ArgumentNullException("addressBuilder"); }
            if(targetLoader == null) { throw new ArgumentNullException("targetLoader"); }

            _addressBuilder = addressBuilder;
            _targetLoader = targetLoader;
        }


        /// <summary>
        /// Ids must be given top-down: a content page id needs both parent ids, and a subsection id
        /// needs a section id, otherwise ArgumentException is thrown. With no ids at all the
        /// position is the course start, so Previous is null and Next is the first section.
        /// </summary>
        public DirectionalNavigationItem BuildNav(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId)
        {
            if(course == null) { throw new ArgumentNullException("course"); }

            if(cuContentPageId.HasValue)
            {
                if(!cuSectionId.HasValue || !cuSubsectionId.HasValue) { throw new ArgumentException("section id and subsection id are needed if content page id are set."); }
            }
            if(cuSubsectionId.HasValue && !cuSectionId.HasValue) { throw new ArgumentException("section id is needed if subsection id is set."); }

            return CalculateNav(course, cuSectionId, cuSubsectionId, cuContentPageId);
        }


        /// <summary>
        /// Loads each level whose ids are all present, and the checks in BuildNav mean the ids
        /// present form a chain from the section downward.
        /// </summary>
        private DirectionalNavigationItem CalculateNav(
            ILifecycleCourse course,
            Guid? cuSectionId,
            Guid? cuSubsectionId,
            Guid? cuContentPageId
        )
        {
            ILifecycleContentPage contentPage = null;
            ILifecycleSubsection subsection = null;
            ILifecycleSection section = null;

            // Each lookup runs on its own with the full id path it needs, and the deepest level
            // that loads decides which branch is taken below.
            if(cuContentPageId.HasValue && cuSubsectionId.HasValue && cuSectionId.HasValue)
            {
                contentPage = _targetLoader.FindContentPage(course, cuSectionId.Value, cuSubsectionId.Value, cuContentPageId.Value);
            }

            if(cuSubsectionId.HasValue && cuSectionId.HasValue)
            {
                subsection = _targetLoader.FindSubsection(course, cuSectionId.Value, cuSubsectionId.Value);
            }

            if(cuSectionId.HasValue)
            {
                section = _targetLoader.FindSection(course, cuSectionId.Value);
            }

            // Positions are computed once and shared by both directions, so no branch searches the
            // parent lists again.
            var indexes = GetIndexes(course, section, subsection, contentPage);

            var item = new DirectionalNavigationItem();

            // Next runs first, so a course with no sections and no selection throws before
            // Previous is computed.
            CalculateNext(item, course, section, subsection, contentPage, indexes);
            CalculatePrevious(item, course, section, subsection, contentPage, indexes);
            
            return item;
        }


        /// <summary>
        /// Picks the branch by the deepest level that loaded; with no selection the position is the
        /// course start, which has nothing before it.
        /// </summary>
        private void CalculatePrevious(
            DirectionalNavigationItem item,
            ILifecycleCourse course,
            ILifecycleSection section,
            ILifecycleSubsection subsection, 
            ILifecycleContentPage contentPage, 
            IDictionary<object, int> indexes
        )
        {
            if(contentPage != null)
            {
                CalculateContentPagePrevious(item, subsection, contentPage, indexes);
            }
            else if(subsection != null)
            {
                CalculateSubsectionPrevious(item, section, subsection, indexes);
            }
            else if(section != null)
            {
                CalculateSectionPrevious(item, course, section, indexes);
            }
            else
            {
                item.Previous = null;
            }
        }


        /// <summary>
        /// Steps back to the previous section's last item in reading order: its last subsection's
        /// last content page, else its last subsection, else the section itself. For example, if
        /// the previous section ends with a subsection holding three pages, Previous is the third
        /// page. From the first section Previous is null.
        /// </summary>
        private void CalculateSectionPrevious(
            DirectionalNavigationItem item, 
            ILifecycleCourse course, 
            ILifecycleSection section,
            IDictionary<object, int> indexes
        )
        {
            var previousSection = FindPreviousSection(indexes, course, section);

            if(previousSection != null && previousSection.Subsections.Count == 0)
            {
                item.Previous = _addressBuilder.GetForSection(previousSection);
            }
            else if(previousSection != null && previousSection.Subsections.Count > 0)
            {
                var subsection = previousSection.Subsections.Last();

                if(subsection.ContentPages.Count == 0)
                {
                    item.Previous = _addressBuilder.GetForSubsection(subsection);
                }
                else
                {
                    var contentPage = subsection.ContentPages.Last();

                    item.Previous = _addressBuilder.GetForContentPage(contentPage);
                }
            }
            else
            {
                item.Previous = null;
            }
        }

        /// <summary>
        /// The item before a subsection is the end of the previous sibling subsection, which is its
        /// last page or the subsection itself if it has no pages; the first subsection steps back
        /// up to its own section.
        /// </summary>
        private void CalculateSubsectionPrevious(
            DirectionalNavigationItem item, 
            ILifecycleSection section,
            ILifecycleSubsection subsection,
            IDictionary<object, int> indexes
        )
        {
            var previousSubsection = FindPreviousSubsection(indexes, section, subsection);

            if(previousSubsection != null && previousSubsection.ContentPages.Count == 0)
            {
                item.Previous = _addressBuilder.GetForSubsection(previousSubsection);
            }
            else if(previousSubsection != null && previousSubsection.ContentPages.Count > 0)
            {
                var contentPage = previousSubsection.ContentPages.Last();

                item.Previous = _addressBuilder.GetForContentPage(contentPage);
            }
            else
            {
                item.Previous = _addressBuilder.GetForSection(section);
            }
        }

        /// <summary>
        /// Moves to the previous page in the same subsection; from the first page the subsection
        /// comes before it, since a subsection precedes its pages in reading order.
        /// </summary>
        private void CalculateContentPagePrevious(
            DirectionalNavigationItem item,
            ILifecycleSubsection subsection,
            ILifecycleContentPage contentPage,
            IDictionary<object, int> indexes
        )
        {
            var previousContentPage = FindPreviousContentPage(indexes, subsection, contentPage);

            if(previousContentPage != null)
            {
                item.Previous = _addressBuilder.GetForContentPage(previousContentPage);
            }
            else
            {
                item.Previous = _addressBuilder.GetForSubsection(subsection);
            }
        }


        /// <summary>
        /// Returns null at index 0, otherwise the sibling one position earlier; for example, index
        /// 2 gives course.Sections[1].
        /// </summary>
        private ILifecycleSection FindPreviousSection(
            IDictionary<object, int> indexes,
            ILifecycleCourse course,
            ILifecycleSection section
        )
        {
            var sectionIndex = indexes[section];

            if(sectionIndex == 0)
            {
                return null;
            }

            var newIndex = indexes[section] - 1;

            return course.Sections[newIndex];
        }

        /// <summary>
        /// Same rule within the section's subsections.
        /// </summary>
        private ILifecycleSubsection FindPreviousSubsection(
            IDictionary<object, int> indexes,
            ILifecycleSection section,
            ILifecycleSubsection subsection
        )
        {
            var subsectionIndex = indexes[subsection];

            if(subsectionIndex == 0)
            {
                return null;
            }

            var newIndex = indexes[subsection] - 1;

            return section.Subsections[newIndex];
        }

        /// <summary>
        /// Same rule within the subsection's content pages.
        /// </summary>
        private ILifecycleContentPage FindPreviousContentPage(
            IDictionary<object, int> indexes,
            ILifecycleSubsection subsection,
            ILifecycleContentPage contentPage
        )
        {
            var contentPageIndex = indexes[contentPage];

            if(contentPageIndex == 0)
            {
                return null;
            }

            var newIndex = indexes[contentPage] - 1;

            return subsection.ContentPages[newIndex];
        }


        /// <summary>
        /// Picks the forward branch by the deepest level that loaded. With no selection Next is the
        /// first section, and a course without sections throws ValidationException.
        /// </summary>
        private void CalculateNext(
            DirectionalNavigationItem item,
            ILifecycleCourse course,
            ILifecycleSection section,
            ILifecycleSubsection subsection, 
            ILifecycleContentPage contentPage, 
            IDictionary<object, int> indexes
        )
        {
            if(contentPage != null)
            {
                CalculateContentPageNext(item, course, section, subsection, contentPage, indexes);
            }
            else if(subsection != null)
            {
                CalculateSubsectionNext(item, course, section, subsection, indexes);
            }
            else if(section != null)
            {
                CalculateSectionNext(item, course, section, indexes);
            }
            else if(course.Sections.Count > 0)
            {
                var firstSection = course.Sections.First();
                item.Next = _addressBuilder.GetForSection(firstSection);
            }
            else
            {
                throw new ValidationException("Cannot load course with no sections.");
            }
        }

        /// <summary>
        /// A section with subsections goes down to its first subsection. One without them moves to
        /// the next section, or to null if it is the last; for example, with 3 sections the one at
        /// index 2 meets 3 - 1 == 2 and ends the course.
        /// </summary>
        private void CalculateSectionNext(
            DirectionalNavigationItem item,
            ILifecycleCourse course,
            ILifecycleSection section,
            IDictionary<object, int> indexes
        )
        {
            var theEnd = course.Sections.Count - 1 == indexes[section];

            if(section.Subsections.Count == 0 && theEnd)
            {
                item.Next = null;
            }
            else if(section.Subsections.Count == 0)
            {
                item.Next = GetNextSectionAddress(indexes, course, section);
            }
            else
            {
                var subsection = section.Subsections.First();
                item.Next = _addressBuilder.GetForSubsection(subsection);
            }
        }

        /// <summary>
        /// A subsection with pages always goes down to its first page. Without pages it moves to
        /// the next sibling subsection. If it is the last in its section, it moves to the next
        /// section, and Next is null only when that section is also the last in the course.
        /// </summary>
        private void CalculateSubsectionNext(
            DirectionalNavigationItem item,
            ILifecycleCourse course,
            ILifecycleSection section,
            ILifecycleSubsection subsection,
            IDictionary<object, int> indexes
        )
        {
            // sectionTheEnd marks the last subsection of its section and courseTheEnd the last
            // section of the course; both compare Count - 1 with the stored index.
            var sectionTheEnd = section.Subsections.Count - 1 == indexes[subsection];
            var courseTheEnd = course.Sections.Count - 1 == indexes[section];

            if(subsection.ContentPages.Count == 0 && sectionTheEnd && courseTheEnd)
            {
                item.Next = null;
            }
            else if(subsection.ContentPages.Count == 0 && sectionTheEnd)
            {
                item.Next = GetNextSectionAddress(indexes, course, section);
            }
            else if(subsection.ContentPages.Count == 0)
            {
                item.Next = GetNextSubsectionAddress(indexes, section, subsection);
            }
            else
            {
                var contentPage = subsection.ContentPages.First();
                item.Next = _addressBuilder.GetForContentPage(contentPage);
            }
        }

        /// <summary>
        /// Climbs only as far as needed: to the next page if there is one, else the next
        /// subsection, else the next section, and to null when page, subsection and section are all
        /// last. For example, take the last page of the second of two subsections in section 0 of a
        /// two-section course: 2 - 1 == 1 marks the subsection as last, 2 - 1 != 0 leaves the
        /// section open, so Next is section 1.
        /// </summary>
        private void CalculateContentPageNext(
            DirectionalNavigationItem item,
            ILifecycleCourse course,
            ILifecycleSection section,
            ILifecycleSubsection subsection,
            ILifecycleContentPage contentPage,
            IDictionary<object, int> indexes
        )
        {
            var contentPageTheEnd = subsection.ContentPages.Count - 1 == indexes[contentPage];
            var subsectionTheEnd = section.Subsections.Count - 1 == indexes[subsection];
            var sectionTheEnd = course.Sections.Count - 1 == indexes[section];

            if(contentPageTheEnd && subsectionTheEnd && sectionTheEnd)
            {
                item.Next = null;
            }
            else if(contentPageTheEnd && subsectionTheEnd)
            {
                item.Next = GetNextSectionAddress(indexes, course, section);
            }
            else if(contentPageTheEnd)
            {
                item.Next = GetNextSubsectionAddress(indexes, section, subsection);
            }
            else
            {
                item.Next = GetNextContentPageAddress(indexes, subsection, contentPage);
            }
        }


        /// <summary>
        /// Reached only when the section is not the last, so index + 1 stays within
        /// course.Sections.
        /// </summary>
        private CourseAddress GetNextSectionAddress(
            IDictionary<object, int> indexes,
            ILifecycleCourse course,
            ILifecycleSection section
        )
        {
            var newIndex = indexes[section] + 1;

            var nextSection = course.Sections[newIndex];
                        
            return _addressBuilder.GetForSection(nextSection);
        }

        /// <summary>
        /// Reached only when the subsection is not the last of its section, so index + 1 is a valid
        /// position.
        /// </summary>
        private CourseAddress GetNextSubsectionAddress(
            IDictionary<object, int> indexes,
            ILifecycleSection section,
            ILifecycleSubsection subsection
        )
        {
            var newIndex = indexes[subsection] + 1;

            var nextSubsection = section.Subsections[newIndex];
                        
            return _addressBuilder.GetForSubsection(nextSubsection);
        }

        /// <summary>
        /// Reached only when the page is not the last in its subsection.
        /// </summary>
        private CourseAddress GetNextContentPageAddress(
            IDictionary<object, int> indexes, 
            ILifecycleSubsection subsection, 
            ILifecycleContentPage contentPage
        )
        {
            var newIndex = indexes[contentPage] + 1;

            var nextContentPage = subsection.ContentPages[newIndex];
                        
            return _addressBuilder.GetForContentPage(nextContentPage);
        }


        /// <summary>
        /// Maps each loaded object, keyed by the object itself, to its zero-based position in its
        /// parent's list. A non-null content page relies on a non-null subsection, and a subsection
        /// relies on a section, because each position is read from the parent.
        /// </summary>
        private IDictionary<object, int> GetIndexes(
            ILifecycleCourse course, 
            ILifecycleSection section, 
            ILifecycleSubsection subsection, 
            ILifecycleContentPage contentPage
        )
        {
            var indexes = new Dictionary<object, int>();

            if(contentPage != null)
            {
                indexes.Add(contentPage, subsection.ContentPages.IndexOf(contentPage));
            }
            if(subsection != null)
            {
                indexes.Add(subsection, section.Subsections.IndexOf(subsection));
            }
            if(section != null)
            {
                indexes.Add(section, course.Sections.IndexOf(section));
            }

            return indexes;
        }
    }
}
