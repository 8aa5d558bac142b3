using System;

namespace Cyrerio.Common
{
    /// <summary>
    /// One shared instance per T, created on first use of Instance.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T());

        public static T Instance => _instance.Value;
    }
}
