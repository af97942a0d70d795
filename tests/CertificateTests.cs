/*
 * Fills the certificate through ICourseManager on the Ninject kernel that TestSite.Start builds
 * for one learner, with no HTTP in between. The passing test starts the course, writes the pass,
 * points and times through the repositories, then fetches the course again and reads the filled
 * PDF. ReadFields is also used by the download tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ninject;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// The certificate: example/App_Data/certificate.pdf, related to Basics in tests/content.json, filled
    /// for the signed-in learner.
    /// </summary>
    public class CertificateTests
    {
        [Fact]
        public void PassedLearnerGetsTheFilledCertificate()
        {
            var kernel = TestSite.Start(TestSite.Ann);
            var manager = kernel.Get<ICourseManager>();
            // Starting the course creates the course user record that is edited below.
            manager.GetCourse(TestSite.Basics).StartCourse();

            var started = new DateTime(2024, 5, 3, 9, 0, 0);
            var courseUser = manager.GetCourse(TestSite.Basics).CourseUser;
            courseUser.Passed = true;
            courseUser.PointsAchieved = 1.875m; // of the test's 3 points: 62.5 %, rounded up to 63
            courseUser.TestStarted = started;
            courseUser.TestCompleted = started.AddHours(1).AddMinutes(5);
            courseUser.CertificationDate = started.AddDays(1);
            var repositories = kernel.Get<IRepositoryFactory>();
            // Update and SaveChanges must run before the course is fetched again, so
            // GetCertificateStream sees the pass and the times.
            repositories.CourseUserRepository.Update(courseUser);
            repositories.SaveChanges();

            var course = manager.GetCourse(TestSite.Basics);
            Dictionary<string, string> fields;
            // The caller owns the returned stream, and the using block disposes it once the fields
            // are read.
            using (var pdf = manager.GetCertificateStream(course))
            {
                fields = ReadFields(pdf, out var needAppearances);
                // The form is filled without drawn field appearances, so the flag tells viewers to
                // draw them.
                Assert.True(needAppearances);
            }

            Assert.Equal("Basics", fields["CourseTitle"]);
            Assert.Equal("Ann", fields["FirstName"]);
            Assert.Equal("Lee", fields["LastName"]);
            Assert.Equal("Ann Lee", fields["FullName"]);
            Assert.Equal("ann@example.test", fields["Email"]);
            Assert.Equal("63", fields["PercentAchieved"]);
            Assert.Equal("50", fields["PercentRequired"]);
            Assert.Equal(1.875m.ToString(), fields["PointsAchieved"]);
            // The test took 10:05 minus 9:00, that is 1 h 5 min, written as two-digit "01" and
            // "05".
            Assert.Equal("01", fields["CompletedInHours"]);
            Assert.Equal("05", fields["CompletedInMinutes"]);
            // TestCompleted is on the same day as started (10:05), so both give the same short
            // date.
            Assert.Equal(started.ToShortDateString(), fields["TestCompleted"]);
            Assert.Equal(started.AddDays(1).ToShortDateString(), fields["CertificationDate"]);
            Assert.Equal(courseUser.MasterId.ToString(), fields["CourseUserId"]);
        }

        [Fact]
        public void LearnerWhoHasNotPassedIsRefused()
        {
            var manager = TestSite.Start(TestSite.Bob).Get<ICourseManager>();
            manager.GetCourse(TestSite.Basics).StartCourse();

            var course = manager.GetCourse(TestSite.Basics);
            // This precondition makes sure the throw is caused by the missing pass.
            Assert.False(course.CourseUser.Passed);
            Assert.Throws<InvalidOperationException>(() => manager.GetCertificateStream(course));
        }

        /// <summary>
        /// The top-level form fields by name, read from the PDF's dictionaries.
        /// </summary>
        internal static Dictionary<string, string> ReadFields(Stream pdf, out bool needAppearances)
        {
            // Import mode opens the document only for reading its objects.
            using (var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                var form = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                needAppearances = form.Elements.GetBoolean("/NeedAppearances");
                // Only the entries of the top-level /Fields array are read, so child fields nested
                // under a parent are not seen. If two fields share a /T name, the later one wins.
                var array = form.Elements.GetArray("/Fields");
                var fields = new Dictionary<string, string>();
                for (int i = 0; i < array.Elements.Count; i++)
                {
                    var field = array.Elements.GetDictionary(i);
                    fields[field.Elements.GetString("/T")] = field.Elements.GetString("/V");
                }
                return fields;
            }
        }
    }
}
