// Stand-in for the TinyIoC container (no registry serves it): registrations, singletons, and
// construction of unregistered concrete types through their widest public constructor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyIoC
{
    /// <summary>
    /// Resolve builds a registered or unregistered concrete type through its constructor with the
    /// most parameters, resolving each parameter the same way; after AsSingleton, the registration
    /// keeps the first instance built.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly Dictionary<Type, RegisterOptions> _registrations = new Dictionary<Type, RegisterOptions>();
        private readonly object _lock = new object();

        public sealed class RegisterOptions
        {
            internal Type Implementation;
            internal bool Singleton;
            internal object Instance;

            public RegisterOptions AsSingleton()
            {
                Singleton = true;
                return this;
            }
        }

        public RegisterOptions Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            var options = new RegisterOptions { Implementation = typeof(TImplementation) };
            lock (_lock)
            {
                _registrations[typeof(TInterface)] = options;
            }
            return options;
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            RegisterOptions options;
            lock (_lock)
            {
                _registrations.TryGetValue(type, out options);
            }
            if (options == null)
            {
                return Construct(type);
            }
            if (!options.Singleton)
            {
                return Construct(options.Implementation);
            }
            lock (options)
            {
                return options.Instance ?? (options.Instance = Construct(options.Implementation));
            }
        }

        private object Construct(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                // This stub throws InvalidOperationException here, whereas TinyIoC throws its own
                // TinyIoCResolutionException.
                throw new InvalidOperationException("Unable to resolve type: " + type.FullName);
            }
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }
}
