// Stand-in for Ninject.Extensions.Conventions (not served by any registry): binding by convention, only the
// chain this project uses: From(assembly).SelectAllClasses().Excluding(types).BindAllInterfaces().Configure(...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ninject.Syntax;

namespace Ninject.Extensions.Conventions
{
    /// <summary>Adds convention binding to the kernel.</summary>
    public static class ExtensionsForIKernel
    {
        /// <summary>Binds the classes that <paramref name="configure"/> selects.</summary>
        public static void Bind(this IKernel kernel, Action<IFromSyntax> configure)
        {
            var builder = new ConventionBuilder();
            configure(builder);
            builder.Apply(kernel);
        }
    }

    public interface IFromSyntax
    {
        ISelectSyntax From(Assembly assembly);
    }

    public interface ISelectSyntax
    {
        /// <summary>Selects the public, non-abstract classes.</summary>
        IExcludeSyntax SelectAllClasses();
    }

    public interface IExcludeSyntax : IBindSyntax
    {
        IBindSyntax Excluding(IEnumerable<Type> types);
    }

    public interface IBindSyntax
    {
        /// <summary>Binds each selected class to every interface it implements.</summary>
        IConfigureSyntax BindAllInterfaces();
    }

    public interface IConfigureSyntax
    {
        void Configure(Action<IBindingInSyntax<object>> configure);
    }

    internal sealed class ConventionBuilder : IFromSyntax, IExcludeSyntax, ISelectSyntax, IConfigureSyntax
    {
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly HashSet<Type> _excluded = new HashSet<Type>();
        private bool _allClasses;
        private bool _allInterfaces;
        private Action<IBindingInSyntax<object>> _configure;

        public ISelectSyntax From(Assembly assembly)
        {
            _assemblies.Add(assembly ?? throw new ArgumentNullException(nameof(assembly)));
            return this;
        }

        public IExcludeSyntax SelectAllClasses()
        {
            _allClasses = true;
            return this;
        }

        public IBindSyntax Excluding(IEnumerable<Type> types)
        {
            _excluded.UnionWith(types ?? Enumerable.Empty<Type>());
            return this;
        }

        public IConfigureSyntax BindAllInterfaces()
        {
            _allInterfaces = true;
            return this;
        }

        public void Configure(Action<IBindingInSyntax<object>> configure)
        {
            _configure = configure;
        }

        public void Apply(IKernel kernel)
        {
            if (!_allClasses || !_allInterfaces)
            {
                return;
            }
            var classes = _assemblies.SelectMany(a => a.GetExportedTypes())
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && !_excluded.Contains(t)
                    && !t.IsDefined(typeof(CompilerGeneratedAttribute), false));
            foreach (var type in classes)
            {
                foreach (var service in type.GetInterfaces())
                {
                    var binding = kernel.Bind(service).To(type);
                    _configure?.Invoke(binding);
                }
            }
        }
    }
}
