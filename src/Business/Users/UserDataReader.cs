/*
 * Builds UserData from a Sitefinity user and its SitefinityProfile. GetFromUserId looks the user
 * up by id and passes it to GetFromUser. GetFromUser takes the email and id from the user record
 * and the first and last name from the profile.
 */
using System;
using Telerik.Sitefinity.Security.Model;
using Zalrivel.Sitefinity.Utils.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Users
{
	public class UserDataReader : Interfaces.IUserDataReader
	{
		//
		// Constructor Methods
		//
		private readonly IUserProfileManagerWrapper _userProfileManager;
		private readonly IUserManagerWrapper _userManager;

		/// <summary>
		/// Instantiates a UserDataReader.
		/// </summary>
		public UserDataReader(IUserProfileManagerWrapper userProfileManager, IUserManagerWrapper userManager)
		{
			this._userProfileManager = userProfileManager ?? throw new ArgumentNullException(nameof(userProfileManager));
			this._userManager = userManager ?? throw new ArgumentNullException(nameof(userManager));
		}

		//
		// Public Methods
		//
		public UserData GetFromUser(User user)
		{
			user = user ?? throw new ArgumentNullException(nameof(user));

			SitefinityProfile profile = this._userProfileManager.GetUserProfile<SitefinityProfile>(user);
			// A user with no profile raises ArgumentException carrying the id, so no partially
			// filled UserData is returned.
			if (profile == null)
				throw new ArgumentException($@"Could not find user profile for user id = {user.Id}");

			return new UserData
			{
				Email = user.Email,
				FirstName = profile.FirstName,
				LastName = profile.LastName,
				UserId = user.Id
			};
		}

		public UserData GetFromUserId(Guid userId)
		{
			// An empty Guid is rejected with ArgumentNullException before any lookup; an id with
			// no matching user raises ArgumentException.
			if(userId == default(Guid))
				throw new ArgumentNullException(nameof(userId));

			User user = this._userManager.GetUser(userId);
			if (user == null)
				throw new ArgumentException($@"Could not find user with id={userId}");

			return this.GetFromUser(user);
		}
	}
}
