/*
 * Exposes the signed-in Sitefinity user. The id is read from the current claims identity on each
 * access. The full UserData is loaded once through IUserDataReader and then kept on this instance.
 */
using System;
using Telerik.Sitefinity.Security;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.Utils.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Users
{
	public class LoginSession : ILoginSession
	{
		//
		// Constructor Methods
		//
		private readonly IClaimsManagerWrapper _claimsManager;
		private readonly IUserDataReader _userDataReader;

		/// <summary>
		/// Instantiates a LoginSession.
		/// </summary>
		public LoginSession(IClaimsManagerWrapper claimsManager, IUserDataReader userDataReader)
		{
			this._claimsManager = claimsManager ?? throw new ArgumentNullException(nameof(claimsManager));
			this._userDataReader = userDataReader ?? throw new ArgumentNullException(nameof(userDataReader));
		}

		//
		// Properties Methods
		//
		public Guid CurrentUserId
		{
			get
			{
				// A missing identity and an empty user id both give Guid.Empty, which IsLoggedIn
				// and CurrentUser treat as not logged in.
				SitefinityIdentity identity = this._claimsManager.GetCurrentIdentity();
				if (identity == null || identity.UserId == default(Guid))
					return default(Guid);
				
				return identity.UserId;
			}
		}

		//
		// Public Variables
		//
		private UserData _user;
		public UserData CurrentUser
		{
			get
			{
				if (this.CurrentUserId == default(Guid))
					return null;

				// After the first lookup the same object is returned, without checking it against
				// the current id again.
				if (this._user == null)
					this._user = _userDataReader.GetFromUserId(this.CurrentUserId);

				return this._user;
			}
		}

		public bool IsLoggedIn => this.CurrentUserId != default(Guid);
	}
}
