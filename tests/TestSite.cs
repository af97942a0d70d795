using System;
using System.IO;
using System.Web;
using Ninject;
using Telerik.Sitefinity.DynamicModules;
using Telerik.Sitefinity.Security;
using Xunit;
using Zalrivel.Sitefinity.Utils.Users.Interfaces;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// Joins the widget as the host does: a kernel loaded with the widget's module, over the host
    /// stand-in's content (tests/content.json, loaded anew per test). Outside a web request the
    /// signed-in user and the HTTP context are handed in here.
    /// </summary>
    public static class TestSite
    {
        public static readonly Guid Category = new Guid("00000000-0000-0000-0000-0000000000ca");
        public static readonly Guid Basics = new Guid("00000000-0000-0000-0000-0000000000c1");
        public static readonly Guid Ann = new Guid("00000000-0000-0000-0000-0000000000a1");
        public static readonly Guid Bob = new Guid("00000000-0000-0000-0000-0000000000a2");

        public static IKernel Start(Guid? userId = null)
        {
            DynamicModuleManager.LoadContent(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "content.json"));

            var kernel = new StandardKernel();
            kernel.Load(new ZalrivelLMSNinjectModule());
            kernel.Bind<HttpContextBase>().ToConstant(new NoHttpContext());
            kernel.Rebind<IClaimsManagerWrapper>().ToConstant(new SignedIn(userId ?? Ann));
            return kernel;
        }

        private class NoHttpContext : HttpContextBase
        {
        }

        private class SignedIn : IClaimsManagerWrapper
        {
            private readonly Guid _userId;

            public SignedIn(Guid userId)
            {
                _userId = userId;
            }

            public SitefinityIdentity GetCurrentIdentity() => new SitefinityIdentity(_userId, "test");
        }
    }
}
