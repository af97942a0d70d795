/*
 * Gathers what a course page view needs: the current section, subsection and content page ids,
 * their lifecycle objects, loaded content, the nav tree and directional navigation. Its two
 * methods turn DirectionalNavigation into links. GetNextUrl chooses between a practice test, the
 * next address and a finished-course link. When it chooses a practice test, it passes along
 * GetReturnUrl so that leaving the test resumes where the learner would otherwise have gone.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.Utils.Web;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class CourseModel
    {
        public Guid? CourseUserSectionId { get; set; }
        public Guid? CourseUserSubsectionId { get; set; }
        public Guid? CourseUserContentPageId { get; set; }
        public ILifecycleCourse Course { get; set; }
        public ILifecycleSection Section { get; set; }
        public ILifecycleSubsection Subsection { get; set; }
        public ILifecycleContentPage ContentPage { get; set; }
        public DisplayContent DisplayContent { get; set; }
        public CourseNavTreeModel NavTree { get; set; }
        public DirectionalNavigationItem DirectionalNavigation { get; set; }
        public bool Done { get; set; }
        public bool HideBottomNavigationBar { get; set; }

        /// <summary>
        /// Targets the Next address from DirectionalNavigation. When there is no next address, it
        /// targets the course with all three ids set to Guid.Empty and Done=true.
        /// DirectionalNavigation and Course are dereferenced without checks, so both must be set.
        /// The chosen URL is passed through PathHelper.GenerateReturnUrl before returning.
        /// </summary>
        public string GetReturnUrl(UrlHelper urlHelper)
        {
            string url;

            if (DirectionalNavigation.Next != null)
            {
                url = urlHelper.Action("Course",
                    new
                    {
                        CourseId = Course.Course.MasterId,
                        CourseUserSectionId = DirectionalNavigation.Next.CourseUserSectionId,
                        CourseUserSubsectionId = DirectionalNavigation.Next.CourseUserSubsectionId,
                        CourseUserContentPageId = DirectionalNavigation.Next.CourseUserContentPageId
                    });
            }
            else
            {
                url = urlHelper.Action("Course",
                    new
                    {
                        CourseId = Course.Course.MasterId,
                        CourseUserSectionId = Guid.Empty,
                        CourseUserSubsectionId = Guid.Empty,
                        CourseUserContentPageId = Guid.Empty,
                        Done = true
                    });
            }

            return PathHelper.GenerateReturnUrl(url);
        }

        public string GetNextUrl(UrlHelper url)
        {
            // A practice test comes next only when all three conditions hold: the learner is on a
            // content page, the following address carries no content page id (there is no next
            // address, or it stops at a section or subsection), and this subsection's practice
            // test has at least one group. Example: on the last page of a subsection, where Next
            // has only section and subsection ids, a test with two groups is chosen; with zero
            // groups, normal navigation is used. Subsection is read only once the first two
            // conditions pass, and must be set then.
            bool hasPracticeTest = (CourseUserContentPageId.HasValue
                                    && (DirectionalNavigation.Next == null || !DirectionalNavigation.Next.CourseUserContentPageId.HasValue)
                                    && Subsection.PracticeTest != null && Subsection.PracticeTest.Groups.Count > 0);

            string nextUrl;

            if (hasPracticeTest)
            {
                // Use PracticeTest
                var returnUrl = GetReturnUrl(url);
                // The test opens at its first group. returnUrl is the address GetReturnUrl picks,
                // so finishing the test continues to the next page or to the completed course.
                nextUrl = url.Action("PracticeTest",
                    new
                    {
                        courseId = Course.Course.MasterId,
                        courseUserSectionId = CourseUserSectionId,
                        courseUserSubsectionId = CourseUserSubsectionId,
                        practiceTestGroupId = Subsection.PracticeTest.Groups.First().Group.MasterId,
                        returnUrl
                    });
            }
            else if (DirectionalNavigation.Next == null)
            {
                // No next page: the course marked Done, as in GetReturnUrl
                nextUrl = url.Action("Course",
                    new
                    {
                        CourseId = Course.Course.MasterId,
                        CourseUserSectionId = Guid.Empty,
                        CourseUserSubsectionId = Guid.Empty,
                        CourseUserContentPageId = Guid.Empty,
                        Done = true
                    });
            }
            else
            {
                // Use normal nav
                nextUrl = url.Action("Course",
                    new
                    {
                        CourseId = Course.Course.MasterId,
                        CourseUserSectionId = DirectionalNavigation.Next.CourseUserSectionId,
                        CourseUserSubsectionId = DirectionalNavigation.Next.CourseUserSubsectionId,
                        CourseUserContentPageId = DirectionalNavigation.Next.CourseUserContentPageId
                    });
            }

            return nextUrl;
        }
    }
}
