// Zalrivel.Sitefinity.Utils: wrappers over the host's users, claims, system and libraries, and
// the type resolution service that resolves the host's dynamic type names. Written from the
// widget's calls.
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Modules.Libraries;
using Telerik.Sitefinity.Security;
using Telerik.Sitefinity.Security.Model;
using Telerik.Sitefinity.Services;
using Zalrivel.Sitefinity.Utils.Files.Interfaces;
using Zalrivel.Sitefinity.Utils.SitefinitySystem.Interfaces;
using Zalrivel.Sitefinity.Utils.Users.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Sitefinity
{
    /// <summary>
    /// Resolves type names, the host's dynamic types included, through the host.
    /// </summary>
    public class SitefinityTypeResolutionService : ITypeResolutionService
    {
        /// <summary>
        /// Calls the two-argument overload with throwOnError set to false, so every GetType
        /// overload ends in the host's TypeResolutionService.ResolveType.
        /// </summary>
        public Type GetType(string name) => GetType(name, false);

        public Type GetType(string name, bool throwOnError) => Telerik.Sitefinity.Utilities.TypeConverters.TypeResolutionService.ResolveType(name, throwOnError);

        /// <summary>
        /// ignoreCase is not passed on, so names match under whatever case rule the host's resolver
        /// applies.
        /// </summary>
        public Type GetType(string name, bool throwOnError, bool ignoreCase) => GetType(name, throwOnError);

        public Assembly GetAssembly(AssemblyName name) => Assembly.Load(name);

        /// <summary>
        /// throwOnError is not consulted here, and Assembly.Load throws when the assembly cannot be
        /// found, whichever value is passed.
        /// </summary>
        public Assembly GetAssembly(AssemblyName name, bool throwOnError) => Assembly.Load(name);

        /// <summary>
        /// Loads the assembly only to read its Location, so the same load exceptions as GetAssembly
        /// apply.
        /// </summary>
        public string GetPathOfAssembly(AssemblyName name) => Assembly.Load(name).Location;

        public void ReferenceAssembly(AssemblyName name)
        {
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Users
{
    /// <summary>
    /// Forwards to the static ClaimsManager, so code that holds an IClaimsManagerWrapper reads the
    /// current identity without a static call.
    /// </summary>
    public class ClaimsManagerWrapper : IClaimsManagerWrapper
    {
        public SitefinityIdentity GetCurrentIdentity() => ClaimsManager.GetCurrentIdentity();
    }

    public class UserManagerWrapper : IUserManagerWrapper
    {
        /// <summary>
        /// The user with the id, or null.
        /// </summary>
        public User GetUser(Guid userId)
        {
            // Only an ArgumentException from the manager becomes null; any other exception reaches
            // the caller.
            try
            {
                // Takes the default user manager on every call instead of keeping one.
                return UserManager.GetManager().GetUser(userId);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }

    public class UserProfileManagerWrapper : IUserProfileManagerWrapper
    {
        /// <summary>
        /// The profile type T goes straight to the host's generic GetUserProfile on the default
        /// profile manager, fetched anew on each call.
        /// </summary>
        public T GetUserProfile<T>(User user) where T : UserProfile => UserProfileManager.GetManager().GetUserProfile<T>(user);
    }
}

namespace Zalrivel.Sitefinity.Utils.Users.Interfaces
{
    public interface IClaimsManagerWrapper
    {
        SitefinityIdentity GetCurrentIdentity();
    }

    public interface IUserManagerWrapper
    {
        User GetUser(Guid userId);
    }

    public interface IUserProfileManagerWrapper
    {
        T GetUserProfile<T>(User user) where T : UserProfile;
    }
}

namespace Zalrivel.Sitefinity.Utils.SitefinitySystem
{
    public class SystemManagerWrapper : ISystemManagerWrapper
    {
        /// <summary>
        /// Read from the host on each access and never cached, so it always follows the host's
        /// current mode.
        /// </summary>
        public bool IsDesignMode => SystemManager.IsDesignMode;
    }
}

namespace Zalrivel.Sitefinity.Utils.SitefinitySystem.Interfaces
{
    public interface ISystemManagerWrapper
    {
        bool IsDesignMode { get; }
    }
}

namespace Zalrivel.Sitefinity.Utils.Files
{
    public class LibrariesManagerWrapper : ILibrariesManagerWrapper
    {
        /// <summary>
        /// Fetches the default libraries manager on each call and hands its stream back unchanged.
        /// </summary>
        public Stream Download(Document document) => LibrariesManager.GetManager().Download(document);
    }
}

namespace Zalrivel.Sitefinity.Utils.Files.Interfaces
{
    public interface ILibrariesManagerWrapper
    {
        /// <summary>
        /// The document's content, as a stream that the caller owns.
        /// </summary>
        Stream Download(Document document);
    }
}
