/*
 * Checks the two test-completion e-mails, the one to the learner and the one to the course's
 * notification addresses, in-process through a kernel from TestSite.Start, by reading the .eml
 * files written to the pickup folder. Each run first empties that folder, because the counts and
 * Single calls assume only this run's mail is there. The request wrapper is rebound so links get a
 * host, and the second test rebinds IAppSettings to turn off one e-mail at a time.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// There is no "site" collection here: these tests need no running site and work through the
    /// kernel alone.
    /// </summary>
    public class EmailTests
    {
        /// <summary>
        /// App.config delivers mail to this folder (relative, so under the test assembly's folder).
        /// </summary>
        private static readonly string Pickup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mail");

        [Fact]
        public void CompletionEmailsRenderTheTemplatesAndGoToThePickupDirectory()
        {
            if (Directory.Exists(Pickup))
                Directory.Delete(Pickup, true);
            Directory.CreateDirectory(Pickup);
            var kernel = TestSite.Start();
            // The mail links are built from the request's HTTP_HOST, so the Request class below
            // supplies one; the asserted link joins http, this host and the relative path passed
            // to the senders.
            kernel.Rebind<IHttpRequestWrapper>().ToConstant(new Request());
            var manager = kernel.Get<ICourseManager>();
            // The course is read again after StartCourse so it carries the new CourseUser; Passed
            // is set only on this object, and the admin mail is expected to show it as "Passed".
            manager.GetCourse(TestSite.Basics).StartCourse();
            var course = manager.GetCourse(TestSite.Basics);
            course.CourseUser.Passed = true;
            // Two comma-separated recipients; the admin mail must contain both of them.
            course.Course.NotificationEmailsForTestCompletion = "boss@example.test, clerk@example.test";
            var ann = kernel.Get<IUserDataReader>().GetFromUserId(TestSite.Ann);

            kernel.Get<ITestCompletedUserEmail>().SendToUser(ann, course, "/DownloadCertificate?courseId=c1");
            kernel.Get<ITestCompletedAdminEmail>().Send(ann, course, "/DownloadCertificate?courseId=c1");

            // Text decodes base64 bodies so the asserts can search the rendered templates; there
            // must be exactly two files, one for each send.
            var mails = Directory.GetFiles(Pickup, "*.eml").Select(Text).ToList();
            Assert.Equal(2, mails.Count);
            // Single also proves that each greeting appears in only one of the two mails.
            var user = mails.Single(x => x.Contains("Dear: Ann Lee,"));
            var admin = mails.Single(x => x.Contains("Ann Lee has completed the certification test for <b>Basics</b>"));
            foreach (var mail in mails)
            {
                Assert.Contains("Subject: Basics Test Completed", mail);
                Assert.Contains("lms@test.example", mail);
                Assert.Contains("<a href=\"http://lms.example.test/DownloadCertificate?courseId=c1\">Download Certificate</a>", mail);
            }
            Assert.Contains("ann@example.test", user);
            // The typographic apostrophe is non-ASCII, so this assert only passes if Text decoded
            // the body.
            Assert.Contains("Supervisor\u2019s email address", user);
            Assert.Contains("The Management Team @", user);
            Assert.Contains("boss@example.test", admin);
            Assert.Contains("clerk@example.test", admin);
            Assert.Contains("<b>Status</b>: Passed", admin);
        }

        [Fact]
        public void SettingsSwitchTheCompletionEmailsOff()
        {
            // Two passes, the first with the user mail off and the admin mail on, the second the
            // reverse, each with a fresh kernel and an empty folder.
            foreach (var userEmailOff in new[] { true, false })
            {
                if (Directory.Exists(Pickup))
                    Directory.Delete(Pickup, true);
                Directory.CreateDirectory(Pickup);
                var kernel = TestSite.Start();
                kernel.Rebind<IHttpRequestWrapper>().ToConstant(new Request());
                // IAppSettings is replaced as a whole, so every other setting now comes from
                // EmailSettings, for example http as the URL protocol and an empty landing page.
                kernel.Rebind<IAppSettings>().ToConstant(new EmailSettings { DisableTestCompletedUserEmail = userEmailOff, DisableTestCompletedAdminEmail = !userEmailOff });

                // A right multiple-choice answer plus both keywords passes the test, and
                // finalising it is what sends the mail.
                Assert.True(ScoringTests.TakeBasics(kernel, true, "heart gloves mask").CourseUser.Passed);

                // Single requires that exactly the one enabled mail was written: the admin mail
                // when the user mail is off, and the learner's mail otherwise.
                var mail = Text(Directory.GetFiles(Pickup, "*.eml").Single());
                Assert.Contains(userEmailOff ? "admin@example.test" : "ann@example.test", mail);
            }
        }

        private class EmailSettings : IAppSettings
        {
            public string PracticeTestTitle => "Practice Test";
            public string EmailUrlProtocol => "http";
            public bool HideBottomCourseNavigation => false;
            public string DefaultLandingPage => "";
            public bool DisableTestCompletedUserEmail { get; set; }
            public bool DisableTestCompletedAdminEmail { get; set; }
        }

        /// <summary>
        /// An .eml file's text with a base64 body (Mono's choice for non-ASCII text) decoded.
        /// </summary>
        internal static string Text(string file)
        {
            var text = File.ReadAllText(file);
            // The first blank line ends the headers, which are kept as plain text; only the part
            // after it is base64-decoded, and Convert ignores the line breaks inside it.
            var split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            return text.Contains("Content-Transfer-Encoding: base64")
                ? text.Substring(0, split) + Encoding.UTF8.GetString(Convert.FromBase64String(text.Substring(split)))
                : text;
        }

        /// <summary>
        /// Only ServerVariables is implemented, and it carries nothing but the host.
        /// </summary>
        private class Request : IHttpRequestWrapper
        {
            public NameValueCollection ServerVariables { get; } = new NameValueCollection { { "HTTP_HOST", "lms.example.test" } };
        }
    }
}
