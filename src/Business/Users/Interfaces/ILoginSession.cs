/*
 * Exposes the signed-in user's id and data, and whether anyone is logged in.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Users.Interfaces
{
  public interface ILoginSession
  {
    Guid CurrentUserId { get; }
    UserData CurrentUser { get; }
    bool IsLoggedIn { get; }
  }
}
