/*
 * Runs after application start to register a view engine that serves Razor views precompiled into
 * this assembly.
 */
using RazorGenerator.Mvc;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

[assembly: WebActivatorEx.PostApplicationStartMethod(typeof(Zalrivel.Sitefinity.LMS.RazorGeneratorMvcStart), "Start")]

namespace Zalrivel.Sitefinity.LMS
{
    public static class RazorGeneratorMvcStart
    {
        public static void Start()
        {
            // Local requests use a physical view file when it is newer than the precompiled copy.
            // HttpContext.Current must exist when this runs.
            var engine = new PrecompiledMvcEngine(typeof(RazorGeneratorMvcStart).Assembly)
            {
                UsePhysicalViewsIfNewer = HttpContext.Current.Request.IsLocal
            };
            // Index 0 makes this engine the first one consulted.
            ViewEngines.Engines.Insert(0, engine);

            // StartPage lookups are done by WebPages. 
            VirtualPathFactoryManager.RegisterVirtualPathFactory(engine);
        }
    }
}
