/*
 * Declares an empty class whose use demands at least Minimal ASP.NET hosting permission.
 */
using System.Web;
using System.Web.Caching;
using System.Web.UI;

namespace Zalrivel.Sitefinity.LMS
{
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class Resources
    {
    }
}
