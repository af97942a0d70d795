// Stand-in for Ninject (not served by any registry): modules, which add bindings to a kernel when loaded.
using System;
using Ninject.Syntax;

namespace Ninject.Modules
{
    /// <summary>A set of bindings that a kernel loads.</summary>
    public interface INinjectModule
    {
        /// <summary>Called by the kernel when it loads the module.</summary>
        void OnLoad(IKernel kernel);
    }

    /// <summary>Base class of modules: override <see cref="Load"/> and bind there.</summary>
    public abstract class NinjectModule : INinjectModule
    {
        /// <summary>The kernel that loaded the module.</summary>
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel ?? throw new ArgumentNullException(nameof(kernel));
            Load();
        }

        public abstract void Load();

        protected IBindingToSyntax<T> Bind<T>()
        {
            return Kernel.Bind<T>();
        }
    }
}
