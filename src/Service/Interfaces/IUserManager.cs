/*
 * Declares one method that returns an ILoginSession.
 */
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Service.Interfaces
{
    public interface IUserManager
    {
        ILoginSession GetLoginSession();
    }
}
