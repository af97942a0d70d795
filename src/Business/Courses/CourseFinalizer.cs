/*
 * Closes out a user's course once they are done. It checks that the course can be finalized, then
 * ends the course and any test still open. For auto-evaluated courses with a test, it also
 * processes the test results and sends completion emails on a pass. The user email and the admin
 * email can each be switched off in app settings, and the admin email also needs the course's
 * notification addresses to be set.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class CourseFinalizer : ICourseFinalizer
    {
        private readonly ITestResultProcessor _testResultProcessor;
        private readonly ITestCompletedUserEmail _testCompletedUserEmail;
        private readonly ITestCompletedAdminEmail _testCompletedAdminEmail;
        private readonly IUserDataReader _userDataReader;
        private readonly IAppSettings _appSettings;

        public CourseFinalizer(ITestResultProcessor testResultProcessor, ITestCompletedUserEmail testCompletedUserEmail, ITestCompletedAdminEmail testCompletedAdminEmail, IUserDataReader userDataReader, IAppSettings appSettings)
        {
            _testResultProcessor = testResultProcessor;
            _testCompletedUserEmail = testCompletedUserEmail;
            _testCompletedAdminEmail = testCompletedAdminEmail;
            _userDataReader = userDataReader;
            _appSettings = appSettings;
        }

        public void FinalizeCourse(ILifecycleCourse course, string downloadCertificateUrl)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            // A course with no test may be finalized without any test state, but a course with a
            // test must have had its test started first.
            if (!course.IsRegistered)
            {
                throw new InvalidOperationException("Cant finalize course when user is not registered for the course.");
            }

            if (course.Test.HasTest && !course.Test.IsStarted)
            {
                throw new InvalidOperationException("Cant finalize course when the user hasnt started the test.");
            }

            // Ending is skipped when it has already happened, so calling this again on a finished
            // course does not end the course or the test twice.
            if (!course.IsEnded)
            {
                course.EndCourse();
            }

            if (course.Test.HasTest && !course.Test.IsEnded)
            {
                course.Test.EndTest();
            }         

            // Without AutoEvaluate, no results are processed and no emails are sent here.
            if (course.Test.HasTest && course.Course.AutoEvaluate)
            {
                //process results
                _testResultProcessor.ProcessTestResults(course);

                var userData = this._userDataReader.GetFromUserId(course.CourseUser.UserId);

                //send emails if passed
                if (course.CourseUser.Passed)
                {
                    // Any exception thrown while sending either email is caught and not rethrown,
                    // so finalization still completes. A failure in the user email also skips the
                    // admin email.
                    try
                    {
                        if (!this._appSettings.DisableTestCompletedUserEmail)
                        {
                            _testCompletedUserEmail.SendToUser(userData, course, downloadCertificateUrl);
                        }

                        if (!string.IsNullOrWhiteSpace(course.Course.NotificationEmailsForTestCompletion) &&
                            !this._appSettings.DisableTestCompletedAdminEmail)
                        {
                            _testCompletedAdminEmail.Send(userData, course, downloadCertificateUrl);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
