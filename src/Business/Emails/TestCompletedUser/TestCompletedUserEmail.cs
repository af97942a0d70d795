/*
 * Emails the user who completed a course test. SendToUser checks the user and course, builds the
 * model through GetModel with the base host and protocol, and sends an embedded Razor template to
 * the user's own address through the injected template emailer.
 */
using System;
using System.Reflection;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.Utils.Emails;
using Zalrivel.Sitefinity.Utils.Emails.Interfaces;
using Zalrivel.Sitefinity.Utils.Files;
using Zalrivel.Sitefinity.Utils.Files.Interfaces;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser
{
	public class TestCompletedUserEmail : EmailBase, ITestCompletedUserEmail
	{
		//
		// Constructor Methods
		//
		private const string TemplatePath = "Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedUser.Template.cshtml";
		private readonly IEmbeddedTemplateEmail _email;
		private readonly IHttpRequestWrapper _request;

		public TestCompletedUserEmail(IEmbeddedTemplateEmail email, IHttpRequestWrapper request, IAppSettings appSettings) : base(appSettings, request)
		{
			if (email == null)
				throw new ArgumentNullException(nameof(email));

			if (request == null)
				throw new ArgumentNullException(nameof(request));

			this._email = email;
			this._request = request;
		}

		/// <summary>
		/// No notification setting is needed here, unlike the admin email. The recipient is
		/// user.Email, which is not checked before sending.
		/// </summary>
		public void SendToUser(Zalrivel.Sitefinity.LMS.Business.Users.UserData user, Courses.Interfaces.ILifecycleCourse course, string downloadCertificateUrl)
		{
			if (user == null)
				throw new ArgumentNullException(nameof(user));

			if (course == null)
				throw new ArgumentNullException(nameof(course));

			TestCompletedUserModel model = this.GetModel(user, course, downloadCertificateUrl);

			// The template is read from this assembly's resources by its full manifest name, so
			// moving or renaming the template file changes the name needed here.
			IEmbeddedResource template = new EmbeddedResource(Assembly.GetExecutingAssembly(), TemplatePath);
			// A blank user subject falls back to the course title followed by " Test Completed".
			EmbeddedTemplateEmailArgs args = new EmbeddedTemplateEmailArgs
			{
				Template = template,
				Subject = string.IsNullOrWhiteSpace(course.Course.PassedUserEmailSubject) ? course.Course.Title + " Test Completed" : course.Course.PassedUserEmailSubject,
				ToAddresses = {user.Email }
			};

			this._email.SendTemplateEmail(args, model);
		}

		private TestCompletedUserModel GetModel(Users.UserData user, Courses.Interfaces.ILifecycleCourse course, string downloadCertificateUrl)
		{
			TestCompletedUserModel model = new TestCompletedUserModel
			{
				Course = course,
				User = user,
				UrlToCertificateDownload = downloadCertificateUrl
				
			};
			// Called after the initializer so the inherited Domain and UrlProtocol are filled in.
			this.LoadModel(model);
			return model;
		}
	}
}
