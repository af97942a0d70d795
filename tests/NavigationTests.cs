/*
 * Checks two ICourseManager routines on Basics, whose first section has one subsection with two
 * pages and whose second section has one subsection with one page. GetDirectionalNavigation takes
 * section, subsection and page master ids, with null for levels below the current one, and returns
 * Previous and Next addresses or null at either end. FindFirstIncompleteAddress returns the first
 * address not marked complete.
 */
using System.Linq;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void DirectionalNavigationWalksSectionsSubsectionsAndPagesInOrder()
        {
            var manager = TestSite.Start().Get<ICourseManager>();
            manager.GetCourse(TestSite.Basics).StartCourse();
            var course = manager.GetCourse(TestSite.Basics);
            var first = course.Sections[0];
            var sub = first.Subsections[0];
            var last = course.Sections[1].Subsections[0];

            // At a bare section there is no Previous, and Next is its first subsection with no
            // page id, so sections and subsections are each a stop of their own before the pages.
            var atSection = manager.GetDirectionalNavigation(course, first.Section.MasterId, null, null);
            Assert.Null(atSection.Previous);
            Assert.Equal(sub.Subsection.MasterId, atSection.Next.CourseUserSubsectionId);
            Assert.Null(atSection.Next.CourseUserContentPageId);

            var atPageA = manager.GetDirectionalNavigation(course, first.Section.MasterId, sub.Subsection.MasterId, sub.ContentPages[0].ContentPage.MasterId);
            // Going back from the first page leads to its subsection, with the page id null.
            Assert.Null(atPageA.Previous.CourseUserContentPageId);
            Assert.Equal(sub.ContentPages[1].ContentPage.MasterId, atPageA.Next.CourseUserContentPageId);

            var atPageB = manager.GetDirectionalNavigation(course, first.Section.MasterId, sub.Subsection.MasterId, sub.ContentPages[1].ContentPage.MasterId);
            // After the last page of the first section, Next is the second section itself, with no
            // subsection.
            Assert.Equal(course.Sections[1].Section.MasterId, atPageB.Next.CourseUserSectionId);
            Assert.Null(atPageB.Next.CourseUserSubsectionId);

            var atLastPage = manager.GetDirectionalNavigation(course, course.Sections[1].Section.MasterId, last.Subsection.MasterId, last.ContentPages[0].ContentPage.MasterId);
            // From the only page of the last subsection, Previous is that subsection and Next is
            // null because the course ends there.
            Assert.Equal(last.Subsection.MasterId, atLastPage.Previous.CourseUserSubsectionId);
            Assert.Null(atLastPage.Next);
        }

        [Fact]
        public void FirstIncompleteAddressIsTheFirstItemNotYetComplete()
        {
            var manager = TestSite.Start().Get<ICourseManager>();
            manager.GetCourse(TestSite.Basics).StartCourse();
            var course = manager.GetCourse(TestSite.Basics);

            // Right after enrolling, the first incomplete item is the first section itself rather
            // than a page.
            var address = manager.FindFirstIncompleteAddress(course);
            Assert.Equal(course.Sections[0].Section.MasterId, address.CourseUserSectionId);
            Assert.Null(address.CourseUserSubsectionId);

            // Section, subsection and page each have their own completion flag; marking these
            // three moves the address on to the second page.
            course.Sections[0].MarkComplete();
            course.Sections[0].Subsections[0].MarkComplete();
            course.Sections[0].Subsections[0].ContentPages[0].MarkComplete();
            course = manager.GetCourse(TestSite.Basics);
            address = manager.FindFirstIncompleteAddress(course);
            Assert.Equal(course.Sections[0].Subsections[0].ContentPages[1].ContentPage.MasterId, address.CourseUserContentPageId);

            // Once every level is marked complete, the address falls back to the first section and
            // progress reaches 100.
            foreach (var section in course.Sections)
            {
                section.MarkComplete();
                foreach (var subsection in section.Subsections)
                {
                    subsection.MarkComplete();
                    foreach (var page in subsection.ContentPages)
                        page.MarkComplete();
                }
            }
            // With everything complete the learner starts again at the first section.
            address = manager.FindFirstIncompleteAddress(manager.GetCourse(TestSite.Basics));
            Assert.Equal(course.Sections[0].Section.MasterId, address.CourseUserSectionId);
            Assert.Equal(100, manager.GetCourse(TestSite.Basics).PercentComplete);
        }
    }
}
