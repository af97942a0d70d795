/*
 * Emails a course's notification addresses when a user completes its test. Send first checks its
 * inputs. It then builds the model through GetModel, which also calls the base LoadModel, and
 * hands an embedded Razor template, a subject and the recipient to the injected template emailer.
 */
using System;
using System.Reflection;
using Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.Utils.Emails;
using Zalrivel.Sitefinity.Utils.Emails.Interfaces;
using Zalrivel.Sitefinity.Utils.Files;
using Zalrivel.Sitefinity.Utils.Files.Interfaces;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin
{
	public class TestCompletedAdminEmail : EmailBase, ITestCompletedAdminEmail
	{
		//
		// Constructor Methods
		//
		private const string TemplatePath = "Zalrivel.Sitefinity.LMS.Business.Emails.TestCompletedAdmin.Template.cshtml";
		private readonly IEmbeddedTemplateEmail _email;
		private readonly IHttpRequestWrapper _request;

		public TestCompletedAdminEmail(IEmbeddedTemplateEmail email, IHttpRequestWrapper request, IAppSettings appSettings) : base(appSettings, request)
		{
			if (email == null)
				throw new ArgumentNullException(nameof(email));

			if (request == null)
				throw new ArgumentNullException(nameof(request));

			this._email = email;
			this._request = request;
		}

		public void Send(Zalrivel.Sitefinity.LMS.Business.Users.UserData user, Courses.Interfaces.ILifecycleCourse course, string downloadCertificateUrl)
		{
			if (user == null)
				throw new ArgumentNullException(nameof(user));

			if (course == null)
				throw new ArgumentNullException(nameof(course));

			// Send throws rather than sending when this field is null, empty or whitespace, so
			// callers must check it before calling.
			if(string.IsNullOrWhiteSpace(course.Course.NotificationEmailsForTestCompletion))
				throw new InvalidOperationException("The course doesnt have any notification emails set.");

			TestCompletedAdminModel model = this.GetModel(user, course, downloadCertificateUrl);

			// The template is read from this assembly's resources by its full manifest name, so
			// moving or renaming the template file changes the name needed here.
			IEmbeddedResource template = new EmbeddedResource(Assembly.GetExecutingAssembly(), TemplatePath);
			// A blank admin subject falls back to the title, e.g. "Safety 101" gives "Safety 101
			// Test Completed". The whole notification string goes in as a single ToAddresses
			// entry.
			EmbeddedTemplateEmailArgs args = new EmbeddedTemplateEmailArgs
			{
				Template = template,
				Subject = string.IsNullOrWhiteSpace(course.Course.PassedAdminEmailSubject) ? course.Course.Title + " Test Completed" : course.Course.PassedAdminEmailSubject,
				ToAddresses = { course.Course.NotificationEmailsForTestCompletion }
			};

			this._email.SendTemplateEmail(args, model);
		}

		/// <summary>
		/// downloadCertificateUrl is not checked and reaches the model as given.
		/// </summary>
		private TestCompletedAdminModel GetModel(Users.UserData user, Courses.Interfaces.ILifecycleCourse course, string downloadCertificateUrl)
		{
			TestCompletedAdminModel model = new TestCompletedAdminModel
			{
				Course = course,
				User = user,
				UrlToCertificateDownload = downloadCertificateUrl
			};
			// Runs after the initializer so Domain and UrlProtocol are set from the request and
			// settings.
			this.LoadModel(model);
			return model;
		}
	}
}
