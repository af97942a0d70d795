/*
 * Sends the test-completed message for an admin, given the user's data, the course and the
 * certificate link.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users;

namespace Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin.Interfaces
{
  public interface ITestCompletedAdminEmail
  {
    void Send(UserData user, ILifecycleCourse course, string downloadCertificateUrl);
  }
}
