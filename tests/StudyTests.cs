/*
 * Tests of the study flow, run over HTTP through the shared site fixture as separate named users
 * so that one user's progress cannot affect another's assertions. Each test fetches pages, follows
 * links found by their text, posts forms and then checks status codes and rendered HTML. Walk goes
 * page by page through a course, returning the headings it saw and, through an out parameter, the
 * path of the last page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// xUnit gives every class in the "site" collection the same SiteFixture instance and runs
    /// those classes one after another.
    /// </summary>
    [Collection("site")]
    public class StudyTests
    {
        private const string NoTest = "00000000-0000-0000-0000-0000000000c6";
        private readonly SiteFixture _site;

        public StudyTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void StudyWalksEveryPageThroughThePracticeTestToFullProgress()
        {
            string lastPath;
            var headings = _site.Walk(TestSite.Basics.ToString(), "eve", out lastPath);
            var last = _site.GetText(lastPath, "eve");

            Assert.Equal(new[] { "First section", "Sub one", "Page A", "Page B", "Practice", "Practice", "Second section", "Sub two", "Page C" }, headings);
            Assert.NotNull(SiteFixture.Link(last, "Previous"));
            Assert.NotNull(SiteFixture.Link(last, "Take the test"));
            Assert.Contains("100% complete", last);
            Assert.Matches(">Basics</a></td>\\s*<td>100%</td>", _site.GetText("Index", "eve"));
        }

        [Fact]
        public void PracticeTestFromTheTreeSavesTheChoicesAndShowsRightAndWrong()
        {
            var course = _site.GetText("Course?courseId=" + TestSite.Basics, "fay");
            var practice = _site.GetText(SiteFixture.Link(course, "Practice Test"), "fay");
            // Group 1 captures the checkbox field name of question 0 and group 2 captures the
            // value of its Blue choice.
            var blue = Regex.Match(practice, "name=\"(Questions\\[0\\]\\.SelectedChoices)\" value=\"([^\"]+)\"\\s*/> Blue");
            var form = SiteFixture.HiddenFields(practice);
            // Only Blue is added, so Green stays unchosen, which is what the result line for Green
            // checks.
            form.Add(new KeyValuePair<string, string>(blue.Groups[1].Value, blue.Groups[2].Value));

            var response = _site.Post("PracticeTestGroupSubmit", "fay", form);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The redirect location starts with '/', and it is trimmed so the path has the same
            // relative form as the other requests.
            var results = _site.GetText(response.Headers.Location.OriginalString.TrimStart('/'), "fay");

            Assert.Contains("Blue: chosen, correct", results);
            Assert.Contains("Green: not chosen, not correct", results);
            Assert.Contains(">Right<", results);
            Assert.StartsWith("Course?courseId=" + TestSite.Basics, SiteFixture.Link(results, "Continue"));
        }

        [Fact]
        public void DoneNoTestEndsACourseWithoutATest()
        {
            // Neither a course that is not yet complete nor one with a started test is ended.
            _site.Get("Course?courseId=" + NoTest, "gus");
            // Gus has only opened the course and has not finished it, so ending it is refused.
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("DoneNoTest?courseId=" + NoTest, "gus").StatusCode);
            _site.Get("Course?courseId=" + TestSite.Basics, "hal");
            _site.Get("Test?courseId=" + TestSite.Basics, "hal");
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("DoneNoTest?courseId=" + TestSite.Basics, "hal").StatusCode);
            // The test still opens after the refused call, which shows that the call did not end
            // the course.
            Assert.Equal(HttpStatusCode.OK, _site.Get("Test?courseId=" + TestSite.Basics, "hal").StatusCode);

            string lastPath;
            _site.Walk(NoTest, "gus", out lastPath);
            var done = _site.Get(SiteFixture.Link(_site.GetText(lastPath, "gus"), "Finish the course"), "gus");
            Assert.Equal(HttpStatusCode.Found, done.StatusCode);

            var courses = _site.GetText("Courses", "gus");
            // Only the text after the Completed heading is searched, so the match must be in the
            // completed list.
            Assert.Contains(">No Test</a>", courses.Substring(courses.IndexOf(">Completed<")));
            Assert.Contains("You have completed this course.", _site.GetText(lastPath, "gus"));
        }

        [Fact]
        public void UnknownCourseOrSectionAnswersNotFound()
        {
            // No course or section in the loaded content has this id.
            var unknown = "00000000-0000-0000-0000-000000000999";
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("Course?courseId=" + unknown, "hal").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("Course?courseId=" + TestSite.Basics + "&courseUserSectionId=" + unknown, "hal").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("Course?courseId=" + TestSite.Basics + "&courseUserSubsectionId=" + unknown, "hal").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("DoneNoTest?courseId=" + unknown, "hal").StatusCode);
        }
    }
}
