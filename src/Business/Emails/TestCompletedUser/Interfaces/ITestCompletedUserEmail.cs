/*
 * Sends the test-completed message to the user, with the same user, course and certificate-link
 * inputs as the admin email.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users;

namespace Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser.Interfaces
{
  public interface ITestCompletedUserEmail
  {
    void SendToUser(UserData user, ILifecycleCourse course, string downloadCertificateUrl);
  }
}
