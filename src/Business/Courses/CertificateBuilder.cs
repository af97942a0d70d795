/*
 * Produces a filled-in PDF certificate for a user who has passed a course. GetCertificate checks
 * the pass state, looks up the certificate template document stored for the course user and
 * downloads it through the libraries manager. CreateFields gathers course, user and test values
 * into a name-to-text map, and the form filler writes that map into the downloaded PDF. The caller
 * receives the resulting MemoryStream and owns it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Files.Interfaces;
using Zalrivel.Sitefinity.Utils.Pdf.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class CertificateBuilder : ICertificateBuilder
    {
        private readonly IRepositoryFactory _repoFactory;
        private readonly IFormFiller _pdfFormFiller;
        private readonly ILibrariesManagerWrapper _librariesManager;
        private readonly IUserDataReader _userDataReader;

        /// <summary>
        /// Every dependency is required, so a null one fails here at construction rather than on
        /// first use.
        /// </summary>
        public CertificateBuilder(IRepositoryFactory repoFactory, IFormFiller pdfFormFiller, ILibrariesManagerWrapper librariesManager, IUserDataReader userDataReader)
        {
            _repoFactory = repoFactory ?? throw new ArgumentNullException(nameof(repoFactory));
            _pdfFormFiller = pdfFormFiller ?? throw new ArgumentNullException(nameof(pdfFormFiller));
            _librariesManager = librariesManager ?? throw new ArgumentNullException(nameof(librariesManager));
            _userDataReader = userDataReader ?? throw new ArgumentNullException(nameof(userDataReader));
        }

        public MemoryStream GetCertificate(ILifecycleCourse course)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            if (!course.CourseUser.Passed)
            {
                throw new InvalidOperationException("User must pass the test to have a certificate generated.");
            }

            // A course user with no template document is not an error: the method returns null,
            // and callers must handle that result.
            var certificateDoc = _repoFactory.CourseUserRepository.GetCertificateDocument(course.CourseUser.MasterId);
            if (certificateDoc == null)
            {
                return null;
            }

            IDictionary<string, string> fields = CreateFields(course);

            // The downloaded stream is disposed as soon as FillForm returns, so the filler must
            // finish reading it before returning.
            using (Stream original = _librariesManager.Download(certificateDoc))
            {
                return _pdfFormFiller.FillForm(original, fields);
            }
        }

        private IDictionary<string, string> CreateFields(ILifecycleCourse course)
        {
            // A missing user record stops certificate creation with an exception that names the
            // course user's MasterId.
            var userData = _userDataReader.GetFromUserId(course.CourseUser.UserId);
            if (userData == null)
            {
                throw new NullReferenceException("Couldnt find user for course user with course user master id = " + course.CourseUser.MasterId);
            }

            var fields = new Dictionary<string, string>();
            fields["CourseTitle"] = course.Course.Title;
            fields["FirstName"] = userData.FirstName;
            fields["LastName"] = userData.LastName;
            fields["Email"] = userData.Email;
            // TestCompleted, CertificationDate and, below, TestStarted are read through Value, so
            // each must be set for a passed user. Dates use the current culture's short date
            // format.
            fields["TestCompleted"] = course.CourseUser.TestCompleted.Value.ToShortDateString();
            fields["CertificationDate"] = course.CourseUser.CertificationDate.Value.ToShortDateString();
            fields["PercentRequired"] = course.CourseUser.PassScore.ToString();
            fields["PointsAchieved"] = course.CourseUser.PointsAchieved.ToString();
            fields["CourseUserId"] = course.CourseUser.MasterId.ToString();
            fields["FullName"] = userData.FirstName + " " + userData.LastName;

            // Hours and minutes are the TimeSpan components, each padded to two digits: a test
            // taking 1 h 5 min gives CompletedInHours 01 and CompletedInMinutes 05.
            var totalTime = course.CourseUser.TestCompleted.Value - course.CourseUser.TestStarted.Value;
            var mins = totalTime.Minutes < 10 ? "0" + totalTime.Minutes : totalTime.Minutes.ToString();
            var hours = totalTime.Hours < 10 ? "0" + totalTime.Hours : totalTime.Hours.ToString();
            fields["CompletedInHours"] = hours;
            fields["CompletedInMinutes"] = mins;

            // A missing PointsAchieved counts as zero, and the percentage is rounded up with
            // Math.Ceiling. A test with zero total points is reported as 100.
            if (course.Test.TotalPoints > 0)
            {
                var percent = course.CourseUser.PointsAchieved.GetValueOrDefault() / course.Test.TotalPoints * 100m;
                percent = Math.Ceiling(percent);
                fields["PercentAchieved"] = percent.ToString();
            }
            else
            {
                fields["PercentAchieved"] = "100";
            }

            return fields;
        }
    }
}
