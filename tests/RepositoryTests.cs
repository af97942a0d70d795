/*
 * Queries the repositories of a kernel from TestSite.Start directly: GetCourses under the
 * CourseRepoArgs filters, per-enrolment record counts, and finders that must keep authored order.
 * Titles sorts its result, so the GetCourses asserts check the set of courses rather than the
 * order the repository returns. The finder test compares its results unsorted.
 */
using System;
using System.Linq;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.RepoArgs;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    public class RepositoryTests
    {
        private static string[] Titles(IRepositoryFactory repositories, CourseRepoArgs args)
        {
            return repositories.CourseRepository.GetCourses(args).Select(x => x.Title).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void GetCoursesKeepsTheCategorysReleasedUnterminatedCoursesBelowCapacity()
        {
            var repositories = TestSite.Start().Get<IRepositoryFactory>();

            // All four filters together leave three of the seven courses: those in the category,
            // released by now, not yet terminated and under their user cap.
            Assert.Equal(new[] { "Basics", "No Test", "Timed" }, Titles(repositories, new CourseRepoArgs
            {
                CategoryId = TestSite.Category,
                MaxReleaseDate = DateTime.Now,
                MinTerminationDate = DateTime.Now,
                CourseUsersDoesntExceedMax = true
            }));
            // A null argument leaves its filter off.
            Assert.Equal(new[] { "Basics", "Elsewhere", "Expired", "Full", "Future", "No Test", "Timed" }, Titles(repositories, new CourseRepoArgs()));
        }

        [Fact]
        public void GetCoursesFiltersOnTheUsersEnrolment()
        {
            var repositories = TestSite.Start().Get<IRepositoryFactory>();

            // Within the category, this learner is registered only on Full; NotSignedUpUserId
            // gives the other five, and Elsewhere is absent because it lies outside the category.
            Assert.Equal(new[] { "Full" }, Titles(repositories, new CourseRepoArgs { CategoryId = TestSite.Category, RegisteredUserId = TestSite.Bob }));
            Assert.Equal(new[] { "Basics", "Expired", "Future", "No Test", "Timed" }, Titles(repositories, new CourseRepoArgs { CategoryId = TestSite.Category, NotSignedUpUserId = TestSite.Bob }));
        }

        [Fact]
        public void CountsCoverAllOrOnlyCompletedRecordsOfTheLearner()
        {
            var kernel = TestSite.Start();
            var manager = kernel.Get<ICourseManager>();
            manager.GetCourse(TestSite.Basics).StartCourse();
            var course = manager.GetCourse(TestSite.Basics);
            // Enrolling creates records for 2 sections, 2 subsections and 3 pages; completing one
            // page makes the completed count 1 for pages and leaves 0 for sections, because the
            // bool limits a count to completed records.
            course.Sections[1].Subsections[0].ContentPages[0].MarkComplete();

            var repositories = kernel.Get<IRepositoryFactory>();
            var courseUserId = course.CourseUser.MasterId;
            Assert.Equal(2, repositories.CourseUserSectionRepository.GetCountForCourseUser(courseUserId, false));
            Assert.Equal(2, repositories.CourseUserSubsectionRepository.GetCountForCourseUser(courseUserId, false));
            Assert.Equal(3, repositories.CourseUserContentPageRepository.GetCountForCourseUser(courseUserId, false));
            Assert.Equal(1, repositories.CourseUserContentPageRepository.GetCountForCourseUser(courseUserId, true));
            Assert.Equal(0, repositories.CourseUserSectionRepository.GetCountForCourseUser(courseUserId, true));
        }

        [Fact]
        public void FindersReturnTheAuthoredOrder()
        {
            var repositories = TestSite.Start().Get<IRepositoryFactory>();

            var sections = repositories.LearningPackageSectionRepository.FindByLearningPackageId(new Guid("00000000-0000-0000-0000-0000000001a0"));
            // Sorted by title these would be reversed ("Name the organ…" before "Two plus two"),
            // so equality here proves authored order.
            Assert.Equal(new[] { "First section", "Second section" }, sections.Select(x => x.Title));
            var questions = repositories.QuestionRepository.FindByQuestionGroupId(new Guid("00000000-0000-0000-0000-0000000002c1"));
            Assert.Equal(new[] { "Two plus two", "Name the organ that pumps blood" }, questions.Select(x => x.Title));
        }
    }
}
