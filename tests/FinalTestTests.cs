/*
 * Takes a course's final test through the running example site the way a browser would: GET the
 * course page to enrol, GET the test page, then post each question group through Submit with Next,
 * Previous or Submit and follow the redirect. Submit rebuilds the form from the page's hidden
 * fields, checkbox labels and textareas, so these tests depend on the exact shape of the rendered
 * HTML. The facts cover answers kept when moving back, scoring and mail, the result list and
 * retakes, timing out, and unknown course ids.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    [Collection("site")]
    public class FinalTestTests
    {
        /// <summary>
        /// Id of the timed course, the same value as ScoringTests.Timed, kept as a string because
        /// it is put straight into URLs.
        /// </summary>
        private const string Timed = "00000000-0000-0000-0000-0000000000c7";
        private readonly SiteFixture _site;

        public FinalTestTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Posts the test page's form with the answers ticked (by title) and free text typed,
        /// pressing the button; returns where the site sends the learner.
        /// </summary>
        internal static string Submit(SiteFixture site, string user, string page, string button, string[] ticked, string freeText)
        {
            // The hidden fields identify the page's group; the ticked boxes, the text and the
            // button are added to them.
            var form = SiteFixture.HiddenFields(page);
            foreach (var title in ticked)
            {
                // The pattern takes the name and value of the input that comes just before the
                // label text; a title not on the page gives an empty name and value.
                var box = Regex.Match(page, "name=\"([^\"]+)\" value=\"([^\"]+)\"[^>]*/> " + Regex.Escape(title) + "</label>");
                form.Add(new KeyValuePair<string, string>(box.Groups[1].Value, box.Groups[2].Value));
            }
            // Every textarea gets the same free text, so a group with two free-text questions
            // posts identical answers.
            foreach (Match area in Regex.Matches(page, "<textarea name=\"([^\"]+)\""))
                form.Add(new KeyValuePair<string, string>(area.Groups[1].Value, freeText));
            // SubmitType tells the server which button was pressed, which decides the group it
            // redirects to or whether the test is finalised.
            form.Add(new KeyValuePair<string, string>("SubmitType", button));

            var response = site.Post("TestGroupSubmit", user, form);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The leading slash is trimmed so the address resolves relative to the fixture's base
            // address when passed to GetText.
            return response.Headers.Location.OriginalString.TrimStart('/');
        }

        /// <summary>
        /// Enrols the learner on Basics and passes its test with every answer right; returns the
        /// results page.
        /// </summary>
        internal static string PassBasics(SiteFixture site, string user)
        {
            site.Get("Course?courseId=" + TestSite.Basics, user);
            var first = site.GetText("Test?courseId=" + TestSite.Basics, user);
            // Group 1 gets Four ticked and a sentence naming the heart, group 2 gets nothing
            // ticked and a text naming gloves and mask; the full run below scores this as 100%.
            var second = site.GetText(Submit(site, user, first, "Next", new[] { "Four" }, "The heart pumps."), user);
            return site.GetText(Submit(site, user, second, "Submit", new string[0], "Gloves and a mask."), user);
        }

        [Fact]
        public void LearnerMovesThroughTheTestKeepingAnswersPassesAndIsMailed()
        {
            _site.Get("Course?courseId=" + TestSite.Basics, "ivy");
            var first = _site.GetText("Test?courseId=" + TestSite.Basics, "ivy");
            Assert.Contains("Group 1 of 2", first);
            var second = _site.GetText(Submit(_site, "ivy", first, "Next", new[] { "Four" }, "The heart pumps."), "ivy");
            Assert.Contains("Group 2 of 2", second);
            // Previous also posts this group's text, which is expected back when group 2 is shown
            // again.
            var back = _site.GetText(Submit(_site, "ivy", second, "Previous", new string[0], "Gloves and a mask."), "ivy");
            // Going back to group 1 shows the earlier tick and text again, so answers are saved on
            // every button, not only on Submit.
            Assert.Matches("checked />\\s*Four", back);
            Assert.Contains(">The heart pumps.</textarea>", back);
            second = _site.GetText(Submit(_site, "ivy", back, "Next", new[] { "Four" }, "The heart pumps."), "ivy");
            Assert.Contains(">Gloves and a mask.</textarea>", second);

            var results = _site.GetText(Submit(_site, "ivy", second, "Submit", new string[0], "Gloves and a mask."), "ivy");
            Assert.Contains("<b>Passed</b>", results);
            Assert.Contains("<td>100%</td>", results);
            Assert.Contains("Certified on", results);

            // The site's own pickup folder is read; SiteFixture empties it at start, and Contains
            // is used rather than a count because other tests in the collection send mail too.
            var mails = Directory.GetFiles(Path.Combine(SiteFixture.Root, "example/App_Data/mail")).Select(EmailTests.Text).ToList();
            Assert.Contains(mails, x => x.Contains("To: ivy@example.test") && x.Contains("Dear: Ivy Bay,"));
            Assert.Contains(mails, x => x.Contains("To: admin@example.test") && x.Contains("Ivy Bay has completed"));
        }

        [Fact]
        public void FailedLearnerSeesTheResultListAndRetakesTheTest()
        {
            string lastPath;
            // Walk goes through every content page first, submitting practice groups empty; the
            // last address is not needed here.
            _site.Walk(TestSite.Basics.ToString(), "jon", out lastPath);
            var first = _site.GetText("Test?courseId=" + TestSite.Basics, "jon");
            // Nothing ticked and empty text on both groups.
            var second = _site.GetText(Submit(_site, "jon", first, "Next", new string[0], ""), "jon");
            // Nothing answered is scored, not refused.
            var results = _site.GetText(Submit(_site, "jon", second, "Submit", new string[0], ""), "jon");
            Assert.Contains("<b>Failed</b>", results);
            Assert.Contains("<td>0%</td>", results);

            var list = _site.GetText("TestResultList", "jon");
            // The row is the course link, one further cell, then Failed.
            Assert.Matches(">Basics</a></td>\\s*<td>[^<]+</td>\\s*<td>Failed</td>", list);

            // The retake link answers with a redirect, which is followed by hand because the
            // fixture does not follow redirects.
            var retake = _site.Get(SiteFixture.Link(results, "Retake the test"), "jon");
            Assert.Equal(HttpStatusCode.Found, retake.StatusCode);
            var again = _site.GetText(retake.Headers.Location.OriginalString.TrimStart('/'), "jon");
            Assert.Contains("Group 1 of 2", again);
            // The restarted test shows no earlier answers, and the failed attempt is gone from the
            // result list.
            Assert.DoesNotContain("checked", again);
            Assert.Contains("You have not finished a test yet.", _site.GetText("TestResultList", "jon"));
        }

        [Fact]
        public void TestWhoseTimeRanOutIsFinalisedWithTheMessage()
        {
            // kim's test on Timed (30 minutes) started long ago (tests/content.json).
            var response = _site.Get("Test?courseId=" + Timed, "kim");
            // Opening a test whose time is up redirects to the results instead of showing a group.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);

            var results = _site.GetText(response.Headers.Location.OriginalString.TrimStart('/'), "kim");
            Assert.Contains("You have run out of time in taking your test.", results);
            Assert.Contains("<b>Failed</b>", results);
        }

        [Fact]
        public void TestOfAnUnknownCourseAnswersNotFound()
        {
            var unknown = "00000000-0000-0000-0000-000000000999";
            // An id with no course behind it gets 404 from both the test and results actions.
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("Test?courseId=" + unknown, "hal").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("TestResults?courseId=" + unknown, "hal").StatusCode);
        }
    }
}
