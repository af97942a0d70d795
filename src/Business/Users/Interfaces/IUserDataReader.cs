/*
 * Builds UserData either from a Sitefinity User object or from a user id.
 */
using Telerik.Sitefinity.Security.Model;
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Users.Interfaces
{
  public interface IUserDataReader
  {
    UserData GetFromUser(User user);
    UserData GetFromUserId(Guid userId);
  }
}
