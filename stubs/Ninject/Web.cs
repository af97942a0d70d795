// Stand-in for Ninject.Web.Common and Ninject.Web (not served by any registry): the bootstrapper that keeps
// the application's kernel, and the HTTP modules this project registers.
using System;
using System.Collections.Generic;
using System.Web;

namespace Ninject.Web.Common
{
    /// <summary>Keeps the one application kernel.</summary>
    public class Bootstrapper
    {
        private static readonly object Sync = new object();
        private static IKernel kernelInstance;

        /// <summary>The application kernel, or null before <see cref="Initialize"/> and after <see cref="ShutDown"/>.</summary>
        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        /// <summary>Creates the application kernel and binds <see cref="HttpContext"/> and <see cref="HttpContextBase"/> in it.</summary>
        public void Initialize(Func<IKernel> createKernelCallback)
        {
            lock (Sync)
            {
                if (kernelInstance != null)
                {
                    throw new InvalidOperationException("The bootstrapper is already initialised; call ShutDown first.");
                }
                var kernel = createKernelCallback();
                kernel.Bind<HttpContext>().ToMethod(ctx => HttpContext.Current);
                kernel.Bind<HttpContextBase>().ToMethod(ctx => new HttpContextWrapper(HttpContext.Current));
                kernelInstance = kernel;
            }
        }

        /// <summary>Disposes the application kernel.</summary>
        public void ShutDown()
        {
            lock (Sync)
            {
                kernelInstance?.Dispose();
                kernelInstance = null;
            }
        }
    }

    /// <summary>Initialises every <see cref="IHttpModule"/> bound in the application kernel.</summary>
    public class NinjectHttpModule : IHttpModule
    {
        private readonly List<IHttpModule> _modules = new List<IHttpModule>();

        public void Init(HttpApplication context)
        {
            var kernel = new Bootstrapper().Kernel;
            if (kernel == null)
            {
                return;
            }
            foreach (var module in kernel.GetAll<IHttpModule>())
            {
                module.Init(context);
                _modules.Add(module);
            }
        }

        public void Dispose()
        {
            foreach (var module in _modules)
            {
                module.Dispose();
            }
            _modules.Clear();
        }
    }

    /// <summary>Ends per-request scopes; this stand-in has no request scope, so it does nothing.</summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Injects into the application instance; nothing here has injected properties, so it does nothing.</summary>
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Ninject.Web
{
    /// <summary>
    /// The web-forms module (page injection, unused here). It does nothing, so the bound modules are not
    /// initialised twice when both this and <see cref="Common.NinjectHttpModule"/> are registered.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }
}
