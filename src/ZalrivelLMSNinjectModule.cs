/*
 * Configures Ninject for this assembly: every class is bound in transient scope to all interfaces
 * it implements, then a generated course list factory and the layout model are bound explicitly.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Mvc.Models.LMS;
using Ninject.Extensions.Conventions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zalrivel.Sitefinity.LMS
{
    public class ZalrivelLMSNinjectModule : NinjectModule
    {
        /// <summary>
        /// Builds a new, empty list on each read, so the convention scan excludes no class.
        /// </summary>
        private static IList<Type> Excluding
        {
            get
            {
                IList<Type> excluding = new List<Type>();

                return excluding;
            }
        }

        public override void Load()
        {
            // Register all of our services.
            Kernel.Bind(x => x
                .From(Assembly.GetExecutingAssembly())
                .SelectAllClasses()
                .Excluding(Excluding)
                .BindAllInterfaces()
                .Configure(config => config.InTransientScope()));

            // ToFactory makes Ninject generate an ICourseListFactory implementation whose methods
            // create their results through the kernel.
            Bind<ICourseListFactory>().ToFactory();

            Bind<MasterModel>().ToSelf();
        }
    }
}
