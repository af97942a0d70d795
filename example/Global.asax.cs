using System;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using Ninject;
using Ninject.Web.Common;
using Zalrivel.Sitefinity.LMS;
using Zalrivel.Sitefinity.LMS.Mvc.Controllers;

namespace Example
{
    /// <summary>
    /// Does the host's part: loads the widget's module into the application kernel, builds the
    /// widget's controller from it with its property CategoryName set, finds views where the host
    /// keeps them (~/Mvc/Views) and routes every action to the widget.
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start()
        {
            var kernel = new Bootstrapper().Kernel;
            kernel.Load(new ZalrivelLMSNinjectModule());
            ControllerBuilder.Current.SetControllerFactory(new WidgetControllerFactory(kernel));

            ViewEngines.Engines.Add(new RazorViewEngine
            {
                ViewLocationFormats = new[] { "~/Mvc/Views/{1}/{0}.cshtml", "~/Mvc/Views/Shared/{0}.cshtml" },
                PartialViewLocationFormats = new[] { "~/Mvc/Views/{1}/{0}.cshtml", "~/Mvc/Views/Shared/{0}.cshtml" },
                MasterLocationFormats = new[] { "~/Mvc/Views/Shared/{0}.cshtml" }
            });

            RouteTable.Routes.MapRoute("LMS", "{action}", new { controller = "LMS" });
        }

        private class WidgetControllerFactory : DefaultControllerFactory
        {
            private readonly IKernel _kernel;

            public WidgetControllerFactory(IKernel kernel)
            {
                _kernel = kernel;
            }

            protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
            {
                if (controllerType == null)
                    throw new HttpException(404, "Not found: " + requestContext.HttpContext.Request.Path);

                var controller = (IController)_kernel.Get(controllerType);
                if (controller is LMSController widget)
                    widget.CategoryName = WebConfigurationManager.AppSettings["Example.CategoryName"];
                return controller;
            }
        }
    }
}
