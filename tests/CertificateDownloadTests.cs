/*
 * Drives certificate download through the running site with the shared SiteFixture, and reads the
 * returned PDF's form fields with CertificateTests.ReadFields. A learner who has passed Basics
 * downloads the certificate from the results page. The link in the completion email works with no
 * sign-in. A learner who has not passed is refused, and an unknown course gives 404. Each test
 * uses its own learner (lou, max, ned), so their records stay apart in the shared site.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    [Collection("site")]
    public class CertificateDownloadTests
    {
        private readonly SiteFixture _site;

        public CertificateDownloadTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Wraps the response bytes in a stream and drops the NeedAppearances flag, which only
        /// CertificateTests checks.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> Fields(byte[] pdf)
        {
            bool needAppearances;
            return CertificateTests.ReadFields(new MemoryStream(pdf), out needAppearances);
        }

        [Fact]
        public void PassedLearnerDownloadsTheCertificateFromTheResults()
        {
            var results = FinalTestTests.PassBasics(_site, "lou");

            var response = _site.Get(SiteFixture.Link(results, "Download the certificate"), "lou");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            // The file name is the course title followed by "-certificate.pdf".
            Assert.Contains("Basics-certificate.pdf", response.Content.Headers.ContentDisposition.ToString());
            var fields = Fields(response.Content.ReadAsByteArrayAsync().Result);
            Assert.Equal("Lou Oak", fields["FullName"]);
            Assert.Equal("Basics", fields["CourseTitle"]);
            Assert.Equal("100", fields["PercentAchieved"]);
            Assert.Equal("50", fields["PercentRequired"]);
        }

        [Fact]
        public void LinkInTheCompletionEmailGivesTheCertificateWithoutSignIn()
        {
            FinalTestTests.PassBasics(_site, "max");
            // Exactly one mail in the folder may be addressed to max; Single fails the test on
            // zero or several.
            var mail = Directory.GetFiles(Path.Combine(SiteFixture.Root, "example/App_Data/mail")).Select(EmailTests.Text)
                .Single(x => x.Contains("To: max@example.test"));
            // HtmlDecode turns entities in the href, such as &amp; between query values, back into
            // the plain link.
            var link = WebUtility.HtmlDecode(Regex.Match(mail, "href=\"([^\"]+)\">Download Certificate").Groups[1].Value);

            var response = _site.Get(link, null);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var fields = Fields(response.Content.ReadAsByteArrayAsync().Result);
            Assert.Equal("Max", fields["FirstName"]);
            Assert.Equal("max@example.test", fields["Email"]);
        }

        [Fact]
        public void NoCertificateWithoutAPassOrForAnUnknownCourse()
        {
            // Ned opens the course but never passes, so the refusal comes from the missing pass.
            _site.Get("Course?courseId=" + TestSite.Basics, "ned");
            var refused = _site.Get("DownloadCertificate?courseId=" + TestSite.Basics, "ned");
            Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
            Assert.Contains("User must pass the test to have a certificate generated.", refused.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.NotFound, _site.Get("DownloadCertificate?courseId=00000000-0000-0000-0000-000000000999", "ned").StatusCode);
        }
    }
}
