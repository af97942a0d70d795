/*
 * Read-only settings: a practice-test title, an email URL protocol, a default landing page, and
 * flags for hiding navigation or disabling either completion email.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces
{
  public interface IAppSettings
  {
    string PracticeTestTitle { get; }
    string EmailUrlProtocol { get; }
    bool HideBottomCourseNavigation { get; }
    string DefaultLandingPage { get; }
    bool DisableTestCompletedUserEmail { get; }
    bool DisableTestCompletedAdminEmail { get; }
  }
}
