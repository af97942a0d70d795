/*
 * Shared base for the email senders. A subclass passes in the app settings and the request
 * wrapper. LoadModel then stamps a model with the current host and the configured URL protocol
 * before the template is sent.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Emails
{
	public abstract class EmailBase
	{
		//
		// Constructor Methods
		//
		private readonly IAppSettings _appSettings;
		private readonly IHttpRequestWrapper _requestWrapper;

		protected EmailBase(IAppSettings appSettings, IHttpRequestWrapper requestWrapper)
		{
			if (appSettings == null)
				throw new ArgumentNullException(nameof(appSettings));

			if (requestWrapper == null)
				throw new ArgumentNullException(nameof(requestWrapper));

			this._appSettings = appSettings;
			this._requestWrapper = requestWrapper;
		}

		//
		// Protected Methods
		//
		protected virtual void LoadModel(EmailModelBase model)
		{
			if (model == null)
				throw new ArgumentNullException(nameof(model));

			// The host is read from the current request's HTTP_HOST server variable, so LoadModel
			// only gives a usable Domain while a request is active.
			model.Domain = this._requestWrapper.ServerVariables["HTTP_HOST"];
			model.UrlProtocol = this._appSettings.EmailUrlProtocol;
		}
	}
}
