/*
 * Data the admin template renders: the course, the user who completed its test, and the
 * certificate download URL, plus the inherited host and protocol.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users;

namespace Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin
{
	public class TestCompletedAdminModel : EmailModelBase
	{
		public ILifecycleCourse Course { get; set; }
		public UserData User { get; set; }
		public string UrlToCertificateDownload { get; set; }
	}
}
