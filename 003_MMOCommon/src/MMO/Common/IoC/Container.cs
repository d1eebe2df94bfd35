using System;
using System.Collections.Generic;

namespace MMO.Common.IoC
{
    /// <summary>
    /// Keeps one instance per type. Config registers them; Resolve hands them out.
    /// </summary>
    public abstract class Container
    {
        private readonly Dictionary<Type, object> m_instances = new Dictionary<Type, object>();

        protected abstract void Config();

        /// <summary>
        /// Registers the instance for T, replacing any earlier one.
        /// </summary>
        public void Register<T>(T instance)
        {
            m_instances[typeof(T)] = instance;
        }

        /// <summary>
        /// Throws InvalidOperationException when nothing is registered for T.
        /// </summary>
        public T Resolve<T>()
        {
            object instance;
            if (!m_instances.TryGetValue(typeof(T), out instance))
                throw new InvalidOperationException("Nothing is registered for " + typeof(T).FullName);

            return (T)instance;
        }
    }
}
