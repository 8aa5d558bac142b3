using System;
using System.Collections.Generic;

namespace Cyrerio.Common.IoC
{
    /// <summary>
    /// Keeps the services registered at startup: ready-made singletons, and the types that stand
    /// for an interface.
    /// </summary>
    public static class IoCProvider
    {
        private static readonly IDictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private static readonly IDictionary<Type, Type> _instances = new Dictionary<Type, Type>();

        public static void RegisterSingleton<T>(T singleton)
        {
            _singletons[typeof(T)] = singleton;
        }

        public static void RegisterInstance<T>(Type instanceType)
        {
            _instances[typeof(T)] = instanceType;
        }

        /// <summary>
        /// Throws KeyNotFoundException when nothing is registered for T.
        /// </summary>
        public static T GetSingleton<T>()
        {
            return (T)_singletons[typeof(T)];
        }

        public static void ClearInstance()
        {
            _instances.Clear();
        }

        public static void ClearSingleton()
        {
            _singletons.Clear();
        }
    }
}
