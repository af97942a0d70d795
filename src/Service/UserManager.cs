using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Service
{
    /// <summary>
    /// Gives callers access to the current login session through IUserManager.
    /// </summary>
    public class UserManager : IUserManager
    {
        private readonly ILoginSession _loginSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManager" /> class.
        /// </summary>
        /// <param name="loginSession">The login session.</param>
        public UserManager(ILoginSession loginSession)
        {
            // No null check, so GetLoginSession may return null if none was injected.
            _loginSession = loginSession;
        }

        /// <summary>
        /// Gets the login session.
        /// </summary>
        public ILoginSession GetLoginSession()
        {
            return _loginSession;
        }
    }
}
