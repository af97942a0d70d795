using System;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Users
{
	/// <summary>
	/// User snapshot combining the account Email with first and last names from the profile.
	/// </summary>
	public class UserData
	{
		/// <summary>
		/// Gets or sets the value of the UserId.
		/// </summary>
		public Guid UserId { get; set; }

		/// <summary>
		/// Gets or sets the value of the FirstName.
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the value of the LastName.
		/// </summary>
		public string LastName { get; set; }

		public string Email { get; set; }
	}
}
