// Stand-in for Ninject.Extensions.Factory (not served by any registry): ToFactory(), an implementation of a
// factory interface generated with Castle DynamicProxy; each method resolves its return type from the kernel,
// passing its arguments to the constructor parameters of the same names.
using System;
using System.Collections.Generic;
using Castle.DynamicProxy;
using Ninject.Syntax;

namespace Ninject.Extensions.Factory
{
    /// <summary>Adds <see cref="ToFactory{TInterface}"/> to the binding syntax.</summary>
    public static class FactoryExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>Binds a factory interface to a generated implementation.</summary>
        public static IBindingInSyntax<TInterface> ToFactory<TInterface>(this IBindingToSyntax<TInterface> syntax)
            where TInterface : class
        {
            if (!typeof(TInterface).IsInterface)
            {
                throw new ArgumentException(typeof(TInterface) + " is not an interface.");
            }
            return syntax.ToMethod(ctx =>
                (TInterface)Generator.CreateInterfaceProxyWithoutTarget(typeof(TInterface), new FactoryInterceptor(ctx.Kernel)));
        }

        private sealed class FactoryInterceptor : IInterceptor
        {
            private readonly IKernel _kernel;

            public FactoryInterceptor(IKernel kernel)
            {
                _kernel = kernel;
            }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.GetConcreteMethod();
                if (method.ReturnType == typeof(void))
                {
                    throw new NotSupportedException("Factory method " + method.Name + " returns nothing.");
                }
                var arguments = new Dictionary<string, object>();
                var parameters = method.GetParameters();
                for (var i = 0; i < parameters.Length; i++)
                {
                    arguments[parameters[i].Name] = invocation.Arguments[i];
                }
                invocation.ReturnValue = _kernel.Get(method.ReturnType, arguments);
            }
        }
    }
}
