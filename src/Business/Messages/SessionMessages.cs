/*
 * Keeps at most one success and one error message in session state under fixed keys, so each set
 * replaces the earlier message. The getters read a message back for display and can clear it,
 * giving show-once behaviour.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Messages.Interfaces;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Messages
{
	public class SessionMessages : IMessages
	{
		//
		// Constructor Methods
		//
		private readonly ISessionState _session;

		public SessionMessages(ISessionState session)
		{
			this._session = session ?? throw new ArgumentNullException(nameof(session));
		}

		//
		// Constant Methods
		//
		public const string SuccessKey = "Zalrivel.Sitefinity.LMS.Business.Messages.Success";
		public const string ErrorKey = "Zalrivel.Sitefinity.LMS.Business.Messages.Error";

		//
		// Public Methods
		//
		public void SetSuccess(string message) => this._session.Set(SuccessKey, message);
		public void SetError(string message) => this._session.Set(ErrorKey, message);

		/// <summary>
		/// Reads before clearing, so with reset true the message is returned once and later calls
		/// get "". A missing value also comes back as "" rather than null.
		/// </summary>
		public string GetSuccess(bool reset = false)
		{
			string success = this._session.Get<string>(SuccessKey);
			if (reset)
				this._session.Set<string>(SuccessKey, null);

			return success ?? "";
		}

		public string GetError(bool reset = false)
		{
			string error = this._session.Get<string>(ErrorKey);
			if (reset)
				this._session.Set<string>(ErrorKey, null);

			return error ?? "";
		}
	}
}
