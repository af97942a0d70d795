/*
 * Registers Ninject's HTTP module with ASP.NET before the application starts, so the module runs
 * on every request.
 */
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using Ninject.Web;
using WebActivatorEx;

[assembly: PreApplicationStartMethod(typeof(Zalrivel.Sitefinity.LMS.App_Start.NinjectWeb), "Start")]

namespace Zalrivel.Sitefinity.LMS.App_Start
{
    public static class NinjectWeb
    {
        public static void Start()
        {
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
        }
    }
}
