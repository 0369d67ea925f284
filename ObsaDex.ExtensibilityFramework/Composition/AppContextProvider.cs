using System;
using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    public class AppContextProvider : IAppContextProvider
    {
        private readonly Dictionary<Type, object> _contexts = new Dictionary<Type, object>();

        public void Add<T>(T context)
        {
            _contexts[typeof(T)] = context;
        }

        public T Get<T>()
        {
            return _contexts.TryGetValue(typeof(T), out var context) ? (T)context : default(T);
        }
    }
}
