/*
 * A small dependency-injection container: callers register a service type with an implementation
 * type, a ready instance or a factory, then call GetService to get an object. Every registration
 * becomes a ServiceDescriptor kept in one set, and ServiceDescriptorComparer decides which
 * descriptors count as equal. GetService finds the descriptor through FindRegistration, which can
 * also close an open generic registration for a requested closed type and add the result to the
 * set. The descriptor is then served in this order: a stored instance, a factory, or a constructor
 * whose parameters are resolved by calling GetService again. Singleton results are written back
 * into their descriptor, so later calls return the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Container
{
    /// <summary>
    ///     IoC: Inversion of Control container: https://en.wikipedia.org/wiki/Inversion_of_control.
    /// </summary>
    public partial class IoC : IDisposable
    {
        /// <summary>
        /// GetService only caches for Singleton, so Transient and Scoped both build a new object on
        /// every call, and RegisterFactory rejects Scoped outright.
        /// </summary>
        public enum ServiceLifetime
        {
            Singleton,
            Transient,
            Scoped
        }

        // A set of registrations of service instances and builder functions. This is where we store everything needed to create new service objects.
        private readonly HashSet<ServiceDescriptor> _descriptors = new HashSet<ServiceDescriptor>(new ServiceDescriptorComparer());

        /// <summary>
        ///     Registers the given type.
        /// </summary>
        /// <typeparam name="TService">The type to register.</typeparam>
        /// <remarks>Must not be an interface or an abstract class. The container will try to create an instance by calling each constructor in turn using resolved parameters for each argument.</remarks>
        /// <returns>The current builder.</returns>
        public IoC RegisterSingleton<TService>()
            where TService : class
        {
            // No implementation type is stored, so GetService builds TService itself from its
            // public constructors and keeps the first instance it builds.
            _descriptors.Add(new ServiceDescriptor(typeof(TService), ServiceLifetime.Singleton));
            return this;
        }

        /// <summary>
        ///     Registers the given type.
        /// </summary>
        /// <typeparam name="TService">The type to register in the container as.</typeparam>
        /// <typeparam name="TImplementation">The type to register the container as.</typeparam>
        /// <remarks>The type must implement or extend TService. </remarks>
        /// <returns>The current builder</returns>
        public IoC RegisterSingleton<TService, TImplementation>()
            where TImplementation : class, TService
        {
            // GetService builds TImplementation when it is asked for TService, and keeps the first
            // instance it builds.
            _descriptors.Add(new ServiceDescriptor(typeof(TService), typeof(TImplementation), ServiceLifetime.Singleton));
            return this;
        }

        /// <summary>
        ///     Registers the given instance.
        /// </summary>
        /// <typeparam name="TService">The type to register the instance for.</typeparam>
        /// <param name="implementation">The instance.</param>
        /// <returns>The current builder</returns>
        public IoC RegisterSingleton<TService>(TService implementation)
            where TService : class
        {
            // This descriptor takes its service type from TService, so
            // RegisterSingleton<ILog>(new FileLog()) is found by asking for ILog, and it replaces
            // an equal earlier registration.
            var descriptor = new ServiceDescriptor(typeof(TService), (object)implementation, ServiceLifetime.Singleton);
            _descriptors.Remove(descriptor);
            _descriptors.Add(descriptor);
            return this;
        }

        /// <summary>
        ///     Registers the given instance.
        /// </summary>
        /// <typeparam name="TService">The type to register the instance for.</typeparam>
        /// <typeparam name="TImplementation">The type to register the container as.</typeparam>
        /// <param name="implementation">The instance.</param>
        /// <returns>The current builder</returns>
        public IoC RegisterSingleton<TService, TImplementation>(TImplementation implementation)
            where TImplementation : class, TService
        {
            // Unlike the single-type overload, the key here is typeof(TService), so asking for the
            // interface returns this exact instance.
            var descriptor = new ServiceDescriptor(typeof(TService), implementation, ServiceLifetime.Singleton);
            _descriptors.Remove(descriptor);
            _descriptors.Add(descriptor);
            return this;
        }

        /// <summary>
        ///     Registers the type. Every time the instance will be returned from the GetService method.
        /// </summary>
        /// <typeparam name="TService">The type to register.</typeparam>
        /// <remarks>Must not be an interface or an abstract class. The container will try to create an instance by calling each constructor in turn using resolved parameters for each argument.</remarks>
        /// <returns>The current builder</returns>
        public IoC RegisterTransient<TService>()
            where TService : class
        {
            // No instance is ever cached, so each GetService call runs a constructor again.
            _descriptors.Add(new ServiceDescriptor(typeof(TService), ServiceLifetime.Transient));
            return this;
        }

        /// <summary>
        ///     Registers the given type. Every time the instance will be returned from the GetService method.
        /// </summary>
        /// <typeparam name="TService">The type to register the container as.</typeparam>
        /// <typeparam name="TImplementation">The type to register.</typeparam>
        /// <remarks>The type must implement or extend TService. Must not be an interface or an abstract class. The container will try to create an instance by calling each constructor in turn using resolved parameters for each argument.</remarks>
        /// <returns>The current builder</returns>
        public IoC RegisterTransient<TService, TImplementation>()
            where TImplementation : class, TService
        {
            // Routed through the Type overload so that the same open-generic check applies to both
            // forms.
            RegisterTransient(typeof(TService), typeof(TImplementation));
            return this;
        }

        /// <summary>
        ///     Registers the given type in transient mode (Every time the instance will be returned from the GetService method).
        /// </summary>
        /// <param name="serviceType">Service (or open generic service) type.</param>
        /// <param name="implementationType">Implementation (or open generic implementation) type.</param>
        /// <returns>The current builder</returns>
        /// <remarks>Both parameters should be open generic types (with free type parameters). It's allowed to mix open and closed generic types, f.i. <c>ISomeService&lt;int&gt;</c> and <c>SomeImplementation&lt;T&gt;</c>.</remarks>
        public IoC RegisterTransient(Type serviceType, Type implementationType)
        {
            // If either type is an open generic definition then both must be: (IRepo<>, Repo<>)
            // passes, (IRepo<int>, Repo<>) throws, and two closed or non-generic types skip the
            // check.
            if (serviceType.IsGenericTypeDefinition || implementationType.IsGenericTypeDefinition)
                if (!serviceType.IsGenericTypeDefinition || !implementationType.IsGenericTypeDefinition)
                    throw new ArgumentException("Both service and implementation must be open generic types.");

            _descriptors.Add(new ServiceDescriptor(serviceType, implementationType, ServiceLifetime.Transient));
            return this;
        }

        /// <summary>
        ///     Registers the given factory with the given lifetime strategy.
        /// </summary>
        /// <typeparam name="TService">The type to register.</typeparam>
        /// <param name="factory">The function that returns a new instance.</param>
        /// <param name="lifetime">The lifetime strategy.</param>
        /// <returns>The current builder</returns>
        /// <remarks>Only singleton and transient strategies are supported.</remarks>
        public IoC RegisterFactory<TService>(Func<IoC, TService> factory, ServiceLifetime lifetime)
            where TService : class
        {
            if (factory == null)
                throw new ArgumentNullException("factory");

            // GetService caches only Singleton factory results, so any other lifetime would simply
            // act as Transient.
            if (lifetime != ServiceLifetime.Singleton && lifetime != ServiceLifetime.Transient)
                throw new ArgumentException("Only Singleton and Transient lifetimes are supported for factory registrations.", "lifetime");

            // The typed factory is wrapped as Func<IoC, object>, and the comparer treats any two
            // non-null factories as equal, so a second factory for the same type and lifetime
            // compares equal to the first and replaces it.
            var descriptor = new ServiceDescriptor(typeof(TService), c => factory(c), lifetime);
            _descriptors.Remove(descriptor);
            _descriptors.Add(descriptor);
            return this;
        }

        /// <summary>
        ///     Registers the given factory as singleton.
        /// </summary>
        /// <typeparam name="TService">The type to register.</typeparam>
        /// <param name="factory">The function that returns a new instance.</param>
        /// <returns>The current builder</returns>
        /// <remarks>Only singleton and transient strategies are supported.</remarks>
        public IoC RegisterSingleton<TService>(Func<IoC, TService> factory)
            where TService : class
        {
            return RegisterFactory(factory, ServiceLifetime.Singleton);
        }

        /// <summary>
        ///     Registers the given factory as transient.
        /// </summary>
        /// <typeparam name="TService">The type to register.</typeparam>
        /// <param name="factory">The function that returns a new instance.</param>
        /// <returns>The current builder</returns>
        /// <remarks>Only singleton and transient strategies are supported.</remarks>
        public IoC RegisterTransient<TService>(Func<IoC, TService> factory)
            where TService : class
        {
            return RegisterFactory(factory, ServiceLifetime.Transient);
        }

        /// <summary>
        ///     The main method of the IoC container: returns instance of the given type.
        /// </summary>
        /// <param name="serviceType">The type of the service to resolve.</param>
        /// <param name="suppressException">Whether to throw exception when registration not found, or return null.</param>
        /// <returns>Implementation of the required service.</returns>
        /// <exception cref="Exception">Whenever something goes wrong.</exception>
        public object GetService(Type serviceType, bool suppressException)
        {
            // Besides finding an exact match, this may add a closed generic descriptor to the set,
            // and it throws when two descriptors share the requested type.
            ServiceDescriptor descriptor = FindRegistration(serviceType);

            if (descriptor == null)
            {
                // suppressException only covers a missing registration; failures while building an
                // object still throw below.
                if (suppressException) return null;
                throw new Exception("Service of type " + serviceType + " isn't registered");
            }

            // Holds either a registered instance or a singleton that an earlier call has already
            // built.
            if (descriptor.Implementation != null)
                return descriptor.Implementation; // The requested type has been registered with an instance, or has been already built in a singleton scenario
            if (descriptor.ImplementationFactory != null)
            {
                // The factory receives the container so it can resolve its own dependencies. A
                // singleton factory that returns null leaves Implementation null, so the factory
                // runs again on the next call.
                var instance = descriptor.ImplementationFactory(this);
                if (descriptor.Lifetime == ServiceLifetime.Singleton)
                    descriptor.Implementation = instance; // Convert lazy singleton into regular singleton

                return instance;
            }

            // ImplementationType is null for single-type registrations, so the service type itself
            // is built.
            Type targetType = descriptor.ImplementationType ?? descriptor.ServiceType;
            if (targetType.IsAbstract || targetType.IsInterface)
                throw new Exception("Cannot instantiate abstract classes or interfaces");

            // At this point we have to construct the type. We try each constructor in turn and recursively resolve all of its arguments.
            object result = null;

            List<Exception> exceptionList = new List<Exception>();
            // Only public constructors are tried, in the order reflection returns them. A type
            // with none skips the loop and ends in the "Cannot resolve" exception with no
            // last-error text.
            ConstructorInfo[] constructorAll = targetType.GetConstructors();

            for (int i = 0; i < constructorAll.Length; i++)
            {
                try
                {
                    var constructor = constructorAll[i];
                    // Each parameter is resolved recursively without suppression, so an
                    // unregistered parameter type, even a string or int, throws, and control moves
                    // to the next constructor.
                    var args = constructor.GetParameters().Select(c => GetService(c.ParameterType, false)).ToArray();

                    // Activator.CreateInstance matches a constructor by the runtime types of the
                    // resolved arguments.
                    result = Activator.CreateInstance(targetType, args);

                    // The singleton is stored in its descriptor before leaving the loop, so a
                    // later call returns it from the Implementation check above.
                    if (descriptor.Lifetime == ServiceLifetime.Singleton)
                        descriptor.Implementation = result;

                    if (result != null)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // A failed constructor is recorded and logged, and the loop goes on to the
                    // next one rather than stopping.
                    exceptionList.Add(ex);
                    GeneralFunction.GetService<ICustomLogger>()
                        .Log(new Exception("Creating instance for type " + targetType + " fails"));
                    GeneralFunction.GetService<ICustomLogger>().Log(ex);
                }
            }

            if (result == null)
            {
                // Only the last failure reaches the message: if two constructors fail, only the
                // second one's exception type and text appear.
                var lastException = exceptionList?.LastOrDefault();
                var lastErrorMessage = lastException == null
                    ? string.Empty
                    : " Last error: " + lastException.GetType() + ": " + lastException.Message;
                throw new Exception("Cannot resolve the required service " + serviceType +
                                       ". A problem occurred when resolving one or more of its dependencies." +
                                       lastErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// Resolves service instance of given type.
        /// </summary>
        /// <typeparam name="T">Type of the service</typeparam>
        /// <param name="suppressException">Whether to throw exception when registration not found, or return default type value. </param>
        /// <returns>Implementation of the required service.</returns>
        /// <exception cref="Exception">Whenever something goes wrong.</exception>
        public T GetService<T>(bool suppressException = false)
        {
            try
            {
                // The cast throws InvalidCastException if the resolved object is not a T.
                return (T)GetService(typeof(T), suppressException);
            }
            catch (Exception)
            {
                // With suppression on, every failure, including construction errors and a bad
                // cast, ends in default(T); with it off the original exception is rethrown
                // unchanged.
                if (!suppressException)
                    throw;
            }

            return default(T);
        }

        public void Unregister<TService>()
        {
            // Only the first descriptor with this exact service type is removed. Descriptors with
            // other lifetimes, and closed descriptors already built from an open generic
            // registration, stay registered.
            var item = _descriptors.FirstOrDefault(d => d.ServiceType == typeof(TService));
            if (item != null)
                _descriptors.Remove(item);
        }

        /// <summary>
        ///     Disposes the container.
        /// </summary>
        public void Dispose()
        {
            // Only the registrations are dropped; cached singleton instances are not disposed
            // here.
            _descriptors.Clear();
        }

        private ServiceDescriptor FindRegistration(Type d)
        {
            // SingleOrDefault throws InvalidOperationException if two descriptors share a service
            // type. This happens, for example, when one type is registered as both Singleton and
            // Transient, because the comparer keeps both.
            var registration = _descriptors.SingleOrDefault(r => r.ServiceType == d);
            if (registration != null)
                return registration;
            // Fallback for a closed generic request such as IRepo<int> when only the open IRepo<>
            // is registered.
            if (d.IsGenericType)
            {
                var genericTypeDefinition = d.GetGenericTypeDefinition();
                var genericRegistration =
                    _descriptors.SingleOrDefault(r => r.ServiceType == genericTypeDefinition);
                if (genericRegistration != null)
                {
                    var genericArguments = d.GetGenericArguments();
                    Type closedImplementationType = null;
                    if (genericRegistration.ImplementationType != null)
                    {
                        // An open registration can only be closed when its implementation is also
                        // an open definition.
                        if (!genericRegistration.ImplementationType.IsGenericTypeDefinition)
                            throw new Exception($"Cannot close generic type for {d} because implementation {genericRegistration.ImplementationType} is not a generic definition.");

                        // The requested type arguments are applied to the implementation, so
                        // IRepo<int> with Repo<> gives Repo<int>.
                        closedImplementationType =
                            genericRegistration.ImplementationType.MakeGenericType(genericArguments);
                    }

                    // A factory registration keeps its factory. Without an implementation type or
                    // factory, the requested closed type itself is the one built.
                    var closedRegistration = genericRegistration.ImplementationFactory != null
                        ? new ServiceDescriptor(d, genericRegistration.ImplementationFactory, genericRegistration.Lifetime)
                        : new ServiceDescriptor(d, closedImplementationType ?? d, genericRegistration.Lifetime);

                    // The closed descriptor is cached in the set so the next lookup hits the exact
                    // match. It gets its own singleton slot per closed type, copied lifetime and
                    // all.
                    _descriptors.Add(closedRegistration);
                    return closedRegistration;
                }
            }

            return null;
        }

        /// <summary>
        /// One registration. In practice only one of ImplementationType, Implementation or
        /// ImplementationFactory is set, and GetService checks them in the order instance, factory,
        /// type.
        /// </summary>
        public class ServiceDescriptor
        {
            public ServiceDescriptor(object implementation, ServiceLifetime lifetime)
            {
                ServiceType = implementation.GetType();
                Implementation = implementation;
                Lifetime = lifetime;
            }

            public ServiceDescriptor(Type serviceType, ServiceLifetime lifetime)
            {
                ServiceType = serviceType;
                Lifetime = lifetime;
            }

            public ServiceDescriptor(Type serviceType, object implementation, ServiceLifetime lifetime)
            {
                ServiceType = serviceType;
                Implementation = implementation;
                Lifetime = lifetime;
            }

            public ServiceDescriptor(Type serviceType, Type implementationType, ServiceLifetime lifetime)
            {
                ServiceType = serviceType;
                ImplementationType = implementationType;
                Lifetime = lifetime;
            }

            public ServiceDescriptor(Type serviceType, Func<IoC, object> implementationFactory, ServiceLifetime lifetime)
            {
                ServiceType = serviceType;
                ImplementationFactory = implementationFactory;
                Lifetime = lifetime;
            }

            public Type ServiceType { get; private set; }
            public Type ImplementationType { get; private set; }
            /// <summary>
            /// Writable so that GetService can store a built singleton after construction.
            /// </summary>
            public object Implementation { get; set; }
            public ServiceLifetime Lifetime { get; private set; }
            public Func<IoC, object> ImplementationFactory { get; private set; }
        }

        public partial class ServiceDescriptorComparer : IEqualityComparer<ServiceDescriptor>
        {
            /// <summary>
            /// Either side null, even both, gives false, and otherwise descriptors match on service
            /// type, lifetime, implementation type and factory presence; the stored instance is
            /// never compared.
            /// </summary>
            public bool Equals(ServiceDescriptor x, ServiceDescriptor y)
            {
                if (x == null || y == null) return false;
                if (ReferenceEquals(x, y)) return true;

                return Equals(x.ServiceType, y.ServiceType)
                    && Equals(x.Lifetime, y.Lifetime)
                    && Equals(x.ImplementationType, y.ImplementationType)
                    && EqualsImplememtation(x.ImplementationFactory, y.ImplementationFactory);
            }

            /// <summary>
            /// Any two non-null factories count as equal, because delegates are not compared; two
            /// null factories are equal too, while one null and one non-null are not.
            /// </summary>
            private static bool EqualsImplememtation(Func<IoC, object> x, Func<IoC, object> y)
            {
                if (x == null || y == null)
                    return Equals(x, y);

                return true;
            }
        }
    }
}
