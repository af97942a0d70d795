/*
 * Reads LMS options from the configuration's appSettings on every property access, with no
 * caching. A default applies when a key is missing or blank.
 */
using System.Configuration;

namespace Zalrivel.Sitefinity.LMS.Business.Settings
{
	public class AppSettings : Interfaces.IAppSettings
	{
		public string PracticeTestTitle
		{
			get
			{
				string value = ConfigurationManager.AppSettings["ZalrivelLMS_PracticeTestTitle"];
				if (string.IsNullOrWhiteSpace(value))
					value = "Practice Test";

				return value.Trim();
			}
		}

		public string EmailUrlProtocol
		{
			get
			{
				// " HTTPS " becomes "https"; a missing or blank value gives "http".
				string value = ConfigurationManager.AppSettings["ZalrivelLMS_EmailUrlProtocol"];
				if (string.IsNullOrWhiteSpace(value))
					value = "http";

				return value.Trim().ToLower();
			}
		}

		public string DefaultLandingPage
		{
			get
			{
				// Missing or blank gives "", so callers must handle an empty landing page.
				string value = ConfigurationManager.AppSettings["ZalrivelLMS_DefaultLandingPage"];
				if (string.IsNullOrWhiteSpace(value))
					value = "";

				return value.Trim().ToLower();
			}
		}

		/// <summary>
		/// Only "true", in any case and with any surrounding spaces, turns a flag on; a missing key
		/// or any other value means false.
		/// </summary>
		public bool HideBottomCourseNavigation => (ConfigurationManager.AppSettings["ZalrivelLMS_HideBottomCourseNavigation"] ?? "").Trim().ToLower() == "true";

		public bool DisableTestCompletedUserEmail => (ConfigurationManager.AppSettings["ZalrivelLMS_DisableTestCompletedUserEmail"] ?? "").Trim().ToLower() == "true";

		public bool DisableTestCompletedAdminEmail => (ConfigurationManager.AppSettings["ZalrivelLMS_DisableTestCompletedAdminEmail"] ?? "").Trim().ToLower() == "true";
	}
}
