// Stand-in for the host CMS (Sitefinity), which no registry serves: the widget attributes, which
// the host reads and the stand-in only carries, and design mode, which is on when the request
// asks for it with the query value design=true.
using System;
using System.Web;
using System.Web.Mvc;

namespace Telerik.Sitefinity.Mvc
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ControllerToolboxItemAttribute : Attribute
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string SectionName { get; set; }
    }
}

namespace Telerik.Sitefinity.Mvc.ActionFilters
{
    /// <summary>
    /// A plain filter: the status codes that actions return reach the client as they are.
    /// </summary>
    public class HttpStatusCodeFilterAttribute : ActionFilterAttribute
    {
    }
}

namespace Telerik.Sitefinity.Services
{
    public static class SystemManager
    {
        public static bool IsDesignMode => HttpContext.Current?.Request.QueryString["design"] == "true";
    }
}
