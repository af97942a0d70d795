// Stand-in for WebActivatorEx (not served by any registry): assembly attributes naming start and shutdown
// methods, and the ActivationManager that ASP.NET starts (through System.Web's PreApplicationStartMethod)
// to run them: pre-start at once, post-start and shutdown through an HTTP module.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web;
using System.Web.Compilation;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    /// <summary>Names a static method to run; the base of the three activation attributes.</summary>
    public abstract class BaseActivationMethodAttribute : Attribute
    {
        protected BaseActivationMethodAttribute(Type type, string methodName)
        {
            InitializationType = type;
            MethodName = methodName;
        }

        public Type InitializationType { get; }

        public string MethodName { get; }

        /// <summary>Runs the named public or non-public static method.</summary>
        public void InvokeMethod()
        {
            var method = InitializationType.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingMethodException(InitializationType.FullName, MethodName);
            try
            {
                method.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    /// <summary>A method run before the application starts.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : BaseActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    /// <summary>A method run after the application has started (when the first module is initialised).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PostApplicationStartMethodAttribute : BaseActivationMethodAttribute
    {
        public PostApplicationStartMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    /// <summary>A method run when the application shuts down.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : BaseActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    /// <summary>Runs the methods named by the activation attributes, each kind once.</summary>
    public static class ActivationManager
    {
        private static readonly HashSet<Type> Ran = new HashSet<Type>();

        /// <summary>Called by ASP.NET before start: runs the pre-start methods and registers the module for the rest.</summary>
        public static void Run()
        {
            RunOnce<PreApplicationStartMethodAttribute>();
            DynamicModuleUtility.RegisterModule(typeof(StartMethodCallingModule));
        }

        internal static void RunPostStartMethods()
        {
            RunOnce<PostApplicationStartMethodAttribute>();
        }

        internal static void RunShutdownMethods()
        {
            RunOnce<ApplicationShutdownMethodAttribute>();
        }

        private static void RunOnce<T>() where T : BaseActivationMethodAttribute
        {
            lock (Ran)
            {
                if (!Ran.Add(typeof(T)))
                {
                    return;
                }
            }
            foreach (var attribute in BuildManager.GetReferencedAssemblies().Cast<Assembly>().SelectMany(a => a.GetCustomAttributes<T>()).ToList())
            {
                attribute.InvokeMethod();
            }
        }
    }

    /// <summary>Runs the post-start methods on the first Init and the shutdown methods on the last Dispose.</summary>
    internal sealed class StartMethodCallingModule : IHttpModule
    {
        private static readonly object Sync = new object();
        private static int initialised;

        public void Init(HttpApplication context)
        {
            lock (Sync)
            {
                if (initialised++ == 0)
                {
                    ActivationManager.RunPostStartMethods();
                }
            }
        }

        public void Dispose()
        {
            lock (Sync)
            {
                if (--initialised == 0)
                {
                    ActivationManager.RunShutdownMethods();
                }
            }
        }
    }
}
