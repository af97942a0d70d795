// Stand-in for RazorGenerator.Mvc (not served by any registry): a view engine serving the precompiled view
// classes of an assembly by their [PageVirtualPath], also registered as a WebPages virtual path factory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    /// <summary>Finds and renders the compiled views of one assembly.</summary>
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> _views;
        private readonly DateTime _assemblyWriteTimeUtc;

        public PrecompiledMvcEngine(Assembly assembly)
        {
            // The only lookup locations are these two under ~/Mvc/Views, with no area formats,
            // whereas RazorGenerator's engine looks under ~/Views and the area folders.
            var formats = new[] { "~/Mvc/Views/{1}/{0}.cshtml", "~/Mvc/Views/Shared/{0}.cshtml" };
            ViewLocationFormats = formats;
            PartialViewLocationFormats = formats;
            MasterLocationFormats = formats;
            FileExtensions = new[] { "cshtml" };

            _views = assembly.GetTypes()
                .Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => new { Type = t, Attribute = t.GetCustomAttribute<PageVirtualPathAttribute>() })
                .Where(v => v.Attribute != null)
                .ToDictionary(v => v.Attribute.VirtualPath, v => v.Type, StringComparer.OrdinalIgnoreCase);

            _assemblyWriteTimeUtc = File.GetLastWriteTimeUtc(new Uri(assembly.CodeBase).LocalPath);
        }

        /// <summary>When true, a physical view file newer than the assembly wins over the compiled view.</summary>
        public bool UsePhysicalViewsIfNewer { get; set; }

        public bool Exists(string virtualPath)
        {
            return FindView(virtualPath) != null;
        }

        public object CreateInstance(string virtualPath)
        {
            var type = FindView(virtualPath);
            if (type == null)
            {
                return null;
            }
            var page = Activator.CreateInstance(type);
            var executing = page as WebPageExecutingBase;
            if (executing != null)
            {
                executing.VirtualPath = virtualPath;
            }
            return page;
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return Exists(virtualPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledView(partialPath, FindView(partialPath));
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledView(viewPath, FindView(viewPath));
        }

        private Type FindView(string virtualPath)
        {
            Type type;
            if (virtualPath == null || !_views.TryGetValue(virtualPath, out type))
            {
                return null;
            }
            return UsePhysicalViewsIfNewer && IsPhysicalFileNewer(virtualPath) ? null : type;
        }

        private bool IsPhysicalFileNewer(string virtualPath)
        {
            var path = HttpContext.Current.Server.MapPath(virtualPath);
            return File.Exists(path) && File.GetLastWriteTimeUtc(path) > _assemblyWriteTimeUtc;
        }

        /// <summary>Renders one compiled view class.</summary>
        private sealed class PrecompiledView : IView
        {
            private readonly string _virtualPath;
            private readonly Type _type;

            public PrecompiledView(string virtualPath, Type type)
            {
                _virtualPath = virtualPath;
                _type = type ?? throw new InvalidOperationException("No compiled view at " + virtualPath + ".");
            }

            public void Render(ViewContext viewContext, TextWriter writer)
            {
                var page = Activator.CreateInstance(_type) as WebViewPage
                    ?? throw new InvalidOperationException(_type + " at " + _virtualPath + " is not a WebViewPage.");
                page.VirtualPath = _virtualPath;
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                page.InitHelpers();
                var pageContext = new WebPageContext(viewContext.HttpContext, null, viewContext.ViewData.Model);
                // No start page is given, so no _ViewStart page runs before the view, unlike
                // RazorGenerator's view, which runs them.
                page.ExecutePageHierarchy(pageContext, writer, null);
            }
        }
    }
}
