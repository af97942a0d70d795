/*
 * Checks in-process, through a kernel from TestSite.Start, that the widget resolves, that the
 * category's courses are listed in order, that StartCourse registers the learner, and that a
 * completed page counts toward progress. After each change the course is read again through
 * GetCourse, so the asserts see the state as read back.
 */
using System.Linq;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Mvc.Controllers;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    public class JoiningTests
    {
        [Fact]
        public void ModuleResolvesTheWidgetListsCoursesAndStartsOne()
        {
            var kernel = TestSite.Start();
            Assert.NotNull(kernel.Get<LMSController>());
            var manager = kernel.Get<ICourseManager>();

            var courses = manager.GetCourseList(TestSite.Category, CourseListTypes.AllCourses).Courses;
            // The order of titles is asserted, not only which titles appear.
            Assert.Equal(new[] { "Basics", "No Test", "Timed" }, courses.Select(x => x.Course.Title));
            Assert.False(courses[0].IsRegistered);

            courses[0].StartCourse();

            var course = manager.GetCourse(TestSite.Basics);
            Assert.True(course.IsRegistered);
            Assert.Equal(new[] { "First section", "Second section" }, course.Sections.Select(x => x.Section.Title));
            Assert.Equal(0, course.PercentComplete);

            course.Sections[0].Subsections[0].ContentPages[0].MarkComplete();

            course = manager.GetCourse(TestSite.Basics);
            Assert.Equal(1, course.TotalCompletedContentPages);
            // One page of several is done, so progress must be strictly between 0 and 100; no
            // exact figure is fixed.
            Assert.InRange(course.PercentComplete, 1, 99);
            Assert.Single(manager.GetCourseList(TestSite.Category, CourseListTypes.RegisteredCourses).Courses);
        }
    }
}
