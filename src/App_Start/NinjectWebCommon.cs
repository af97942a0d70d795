/*
 * Sets up and tears down the application's Ninject kernel around the ASP.NET lifetime. Start
 * registers the one-per-request and Ninject HTTP modules, then hands CreateKernel to the shared
 * bootstrapper, which builds the kernel. Stop shuts the same bootstrapper down. Application
 * services are meant to be bound in RegisterServices, which CreateKernel calls after the framework
 * bindings.
 */
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using Ninject;
using Ninject.Extensions.Conventions;
using Ninject.Modules;
using Ninject.Web.Common;
using System;
using System.Web;
using WebActivatorEx;

[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(Zalrivel.Sitefinity.LMS.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivatorEx.ApplicationShutdownMethodAttribute(typeof(Zalrivel.Sitefinity.LMS.App_Start.NinjectWebCommon), "Stop")]

namespace Zalrivel.Sitefinity.LMS.App_Start
{
    public static class NinjectWebCommon
    {
        static readonly Bootstrapper bootstrapper = new Bootstrapper();

        public static void Start()
        {
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            // The modules are registered before the kernel is built, because this runs before
            // application start, when dynamic module registration is still allowed.
            bootstrapper.Initialize(CreateKernel);
        }

        public static void Stop()
        {
            bootstrapper.ShutDown();
        }

        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            try
            {
                // Binds a kernel factory that, when invoked, returns the kernel held by a new
                // Bootstrapper instance instead of capturing a reference during setup.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();
                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                // Disposes the partly configured kernel if any binding throws, then rethrows the
                // original exception unchanged.
                kernel.Dispose();
                throw;
            }
        }

        private static void RegisterServices(IKernel kernel)
        {
        }
    }
}
