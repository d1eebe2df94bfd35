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

        public T Resolve<T>()
        {
            return (T)m_instances[typeof(T)];
        }
    }
}
