// Stand-in for the host CMS (Sitefinity), which no registry serves: users and profiles from the
// content file, and sign-in. The signed-in user is the one whose user name (or id) the request
// cookie "StandInUser" carries; without the cookie nobody is signed in.
using System;
using System.Linq;
using System.Web;
using Telerik.Sitefinity.DynamicModules;
using Telerik.Sitefinity.Security.Model;

namespace Telerik.Sitefinity.Security.Model
{
    public class User
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }
    }

    public abstract class UserProfile
    {
        public Guid UserId { get; set; }
    }

    public class SitefinityProfile : UserProfile
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}

namespace Telerik.Sitefinity.Security
{
    public class SitefinityIdentity
    {
        public SitefinityIdentity(Guid userId, string name)
        {
            UserId = userId;
            Name = name;
        }

        public Guid UserId { get; }

        public string Name { get; }
    }

    public static class ClaimsManager
    {
        public const string CookieName = "StandInUser";

        /// <summary>
        /// The identity of the user the request's cookie names, or null.
        /// </summary>
        public static SitefinityIdentity GetCurrentIdentity()
        {
            var value = HttpContext.Current?.Request.Cookies[CookieName]?.Value;
            if (string.IsNullOrEmpty(value))
                return null;

            var user = DynamicModuleManager.GetManager().Users
                .FirstOrDefault(x => string.Equals(x.UserName, value, StringComparison.OrdinalIgnoreCase) || x.Id.ToString() == value);
            return user == null ? null : new SitefinityIdentity(user.Id, user.UserName);
        }
    }

    public class UserManager
    {
        public static UserManager GetManager() => new UserManager();

        /// <summary>
        /// The user with the id; throws when there is none, as the host does.
        /// </summary>
        public User GetUser(Guid id)
        {
            var user = DynamicModuleManager.GetManager().Users.FirstOrDefault(x => x.Id == id);
            if (user == null)
                throw new ArgumentException("No user with id " + id);
            return user;
        }
    }

    public class UserProfileManager
    {
        public static UserProfileManager GetManager() => new UserProfileManager();

        /// <summary>
        /// The user's profile of the type, or null.
        /// </summary>
        public T GetUserProfile<T>(User user) where T : UserProfile
        {
            return DynamicModuleManager.GetManager().Profiles.OfType<T>().FirstOrDefault(x => x.UserId == user.Id);
        }
    }
}
