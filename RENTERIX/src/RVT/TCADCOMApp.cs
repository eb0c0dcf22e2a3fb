using System;
using System.Collections.Generic;

namespace RENTERIX.RVT
{
    /// <summary>
    /// The add-in's part of the suite's catalog library: its kernel hands out the shared helpers.
    /// </summary>
    public static class TCADCOMApp
    {
        public static Kernel Kernel { get; } = new Kernel();
    }

    /// <summary>
    /// Hands out one instance of each helper type: the first request makes it, later ones get the
    /// same instance.
    /// </summary>
    public class Kernel
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public T Get<T>() where T : new()
        {
            lock (_instances)
            {
                if (!_instances.TryGetValue(typeof(T), out object instance))
                {
                    instance = new T();
                    _instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }
}
