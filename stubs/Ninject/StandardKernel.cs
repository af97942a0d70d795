// Stand-in for Ninject (not served by any registry): the kernel, its binding syntax and its errors,
// with only what this project's callers use. Constructor injection, transient by default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Syntax;

namespace Ninject
{
    /// <summary>Holds bindings and resolves services from them.</summary>
    public interface IKernel : IDisposable
    {
        IBindingToSyntax<T> Bind<T>();

        IBindingToSyntax<object> Bind(Type service);

        /// <summary>Removes every binding of <typeparamref name="T"/>, then binds it anew.</summary>
        IBindingToSyntax<T> Rebind<T>();

        void Load(params INinjectModule[] modules);

        T Get<T>();

        object Get(Type service);

        /// <summary>Resolves a service, passing the given values to constructor parameters of the same name.</summary>
        object Get(Type service, IDictionary<string, object> constructorArguments);

        /// <summary>Resolves every binding of <typeparamref name="T"/>.</summary>
        IEnumerable<T> GetAll<T>();
    }

    /// <summary>Thrown when a service cannot be resolved.</summary>
    public class ActivationException : Exception
    {
        public ActivationException(string message)
            : base(message)
        {
        }
    }

    /// <summary>The kernel.</summary>
    public class StandardKernel : IKernel
    {
        private readonly List<Binding> _bindings = new List<Binding>();

        public IBindingToSyntax<T> Bind<T>()
        {
            return new BindingBuilder<T>(AddBinding(typeof(T)));
        }

        public IBindingToSyntax<object> Bind(Type service)
        {
            return new BindingBuilder<object>(AddBinding(service ?? throw new ArgumentNullException(nameof(service))));
        }

        public IBindingToSyntax<T> Rebind<T>()
        {
            lock (_bindings)
            {
                _bindings.RemoveAll(b => b.Service == typeof(T));
            }
            return Bind<T>();
        }

        /// <summary>
        /// Calls OnLoad on each module in order and keeps no record of loaded modules, so a module
        /// loaded twice adds its bindings twice; Ninject's kernel instead rejects a second module
        /// whose name is already loaded.
        /// </summary>
        public void Load(params INinjectModule[] modules)
        {
            foreach (var module in modules ?? new INinjectModule[0])
            {
                module.OnLoad(this);
            }
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public object Get(Type service)
        {
            return Get(service, null);
        }

        public object Get(Type service, IDictionary<string, object> constructorArguments)
        {
            return Resolve(service ?? throw new ArgumentNullException(nameof(service)), constructorArguments, null);
        }

        /// <summary>
        /// Resolves every binding at once into a list, each in its own context with no parent and
        /// no arguments, whereas Ninject's GetAll returns a sequence that resolves as it is
        /// enumerated.
        /// </summary>
        public IEnumerable<T> GetAll<T>()
        {
            return FindBindings(typeof(T))
                .Select(b => (T)b.Resolve(this, new Context(this, typeof(T), null), null))
                .ToList();
        }

        /// <summary>
        /// Only clears the bindings and disposes no instance it created, whereas Ninject's kernel
        /// also releases the instances held in its cache.
        /// </summary>
        public void Dispose()
        {
            lock (_bindings)
            {
                _bindings.Clear();
            }
        }

        private Binding AddBinding(Type service)
        {
            var binding = new Binding(service);
            lock (_bindings)
            {
                _bindings.Add(binding);
            }
            return binding;
        }

        private List<Binding> FindBindings(Type service)
        {
            lock (_bindings)
            {
                return _bindings.Where(b => b.Service == service).ToList();
            }
        }

        private object Resolve(Type service, IDictionary<string, object> arguments, Context parent)
        {
            var bindings = FindBindings(service);
            var context = new Context(this, service, parent);
            if (bindings.Count > 1)
            {
                throw new ActivationException(string.Format(
                    "Error activating {0}: more than one matching binding is available ({1}).{2}",
                    service, string.Join(", ", bindings.Select(b => b.Describe())), parent?.Path()));
            }
            if (bindings.Count == 1)
            {
                return bindings[0].Resolve(this, context, arguments);
            }
            if (IsSelfBindable(service))
            {
                return Create(service, context, arguments);
            }
            throw new ActivationException(string.Format(
                "Error activating {0}: no matching binding is available, and the type is not self-bindable.{1}",
                service, parent?.Path()));
        }

        /// <summary>Builds an instance of a concrete class by constructor injection.</summary>
        internal object Create(Type type, Context context, IDictionary<string, object> arguments)
        {
            if (context.IsBuilding(type))
            {
                throw new ActivationException(string.Format(
                    "Error activating {0}: cyclical dependency.{1}", type, context.Path()));
            }
            context.Implementation = type;
            var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).ToList();
            // Takes the constructor with the most parameters that can all be supplied, or failing
            // that the longest one, and ignores any [Inject] attribute, which Ninject honours when
            // it chooses a constructor.
            var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p, arguments)))
                ?? constructors.FirstOrDefault()
                ?? throw new ActivationException(string.Format(
                    "Error activating {0}: it has no public constructor.{1}", type, context.Path()));

            var values = constructor.GetParameters().Select(p =>
                arguments != null && arguments.TryGetValue(p.Name, out var value) ? value
                : p.HasDefaultValue && !CanResolve(p.ParameterType) ? p.DefaultValue
                : Resolve(p.ParameterType, null, context)).ToArray();
            try
            {
                return constructor.Invoke(values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private bool CanResolve(ParameterInfo parameter, IDictionary<string, object> arguments)
        {
            return (arguments != null && arguments.ContainsKey(parameter.Name))
                || parameter.HasDefaultValue
                || CanResolve(parameter.ParameterType);
        }

        private bool CanResolve(Type type)
        {
            var count = FindBindings(type).Count;
            return count == 1 || (count == 0 && IsSelfBindable(type));
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && type != typeof(string) && !type.ContainsGenericParameters
                && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructors().Length > 0;
        }
    }
}

namespace Ninject.Activation
{
    /// <summary>The context of one activation.</summary>
    public interface IContext
    {
        IKernel Kernel { get; }
    }

    internal sealed class Context : IContext
    {
        public Context(IKernel kernel, Type service, Context parent)
        {
            Kernel = kernel;
            Service = service;
            Parent = parent;
        }

        public IKernel Kernel { get; }

        public Type Service { get; }

        public Context Parent { get; }

        public Type Implementation { get; set; }

        public bool IsBuilding(Type type)
        {
            for (var c = this; c != null; c = c.Parent)
            {
                if (c.Implementation == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Describes the chain of requests, innermost first.</summary>
        public string Path()
        {
            var names = new List<string>();
            for (var c = this; c != null; c = c.Parent)
            {
                names.Add((c.Implementation ?? c.Service).ToString());
            }
            return " Requested by: " + string.Join(" <- ", names) + ".";
        }
    }
}

namespace Ninject.Syntax
{
    /// <summary>Chooses what a service is bound to.</summary>
    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;

        IBindingInSyntax<T> To(Type implementation);

        IBindingInSyntax<T> ToSelf();

        IBindingInSyntax<T> ToMethod(Func<IContext, T> method);

        IBindingInSyntax<T> ToConstant(T value);
    }

    /// <summary>Chooses the scope of a binding.</summary>
    public interface IBindingInSyntax<T>
    {
        IBindingInSyntax<T> InTransientScope();
    }

    internal sealed class BindingBuilder<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding)
        {
            _binding = binding;
        }

        public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T
        {
            return To(typeof(TImplementation));
        }

        public IBindingInSyntax<T> To(Type implementation)
        {
            if (implementation == null || !_binding.Service.IsAssignableFrom(implementation))
            {
                throw new ArgumentException(string.Format("{0} is not assignable to {1}.", implementation, _binding.Service));
            }
            _binding.Implementation = implementation;
            return this;
        }

        public IBindingInSyntax<T> ToSelf()
        {
            _binding.Implementation = _binding.Service;
            return this;
        }

        public IBindingInSyntax<T> ToMethod(Func<IContext, T> method)
        {
            _binding.Method = ctx => method(ctx);
            return this;
        }

        public IBindingInSyntax<T> ToConstant(T value)
        {
            _binding.Method = ctx => value;
            return this;
        }

        /// <summary>Every binding is transient here: each request creates a new instance.</summary>
        public IBindingInSyntax<T> InTransientScope()
        {
            return this;
        }
    }

    /// <summary>One binding: a service and what it is bound to.</summary>
    internal sealed class Binding
    {
        public Binding(Type service)
        {
            Service = service;
            Implementation = service;
        }

        public Type Service { get; }

        public Type Implementation { get; set; }

        public Func<IContext, object> Method { get; set; }

        public string Describe()
        {
            return Method != null ? "a method" : Implementation.ToString();
        }

        public object Resolve(StandardKernel kernel, Context context, IDictionary<string, object> arguments)
        {
            return Method != null ? Method(context) : kernel.Create(Implementation, context, arguments);
        }
    }
}
