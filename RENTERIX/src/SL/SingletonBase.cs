/*
 * Gives T one lazily created shared instance, built on first access, even through a non-public
 * parameterless constructor.
 */
using System;

namespace RENTERIX.SL
{
    public class SingletonBase<T> where T : class
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => Activator.CreateInstance(typeof(T), true) as T);

        public static T Instance => instance.Value;
    }
}
