// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight.Ioc (the package is not served here): a container that maps a
// service type to a class or a factory.
using System;
using System.Collections.Generic;

namespace GalaSoft.MvvmLight.Ioc
{
    public class SimpleIoc
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public static SimpleIoc Default { get; } = new SimpleIoc();

        public void Register<TInterface, TClass>() where TInterface : class where TClass : class, TInterface, new()
        {
            Register<TInterface>(() => new TClass());
        }

        public void Register<TClass>(Func<TClass> factory) where TClass : class
        {
            lock (_factories)
            {
                _factories[typeof(TClass)] = factory;
            }
        }

        /// <summary>Returns a new instance of the service.</summary>
        public TService GetInstanceWithoutCaching<TService>()
        {
            Func<object> factory;
            lock (_factories)
            {
                if (!_factories.TryGetValue(typeof(TService), out factory))
                {
                    throw new InvalidOperationException($"Type not found in cache: {typeof(TService).FullName}.");
                }
            }

            return (TService)factory();
        }
    }
}
