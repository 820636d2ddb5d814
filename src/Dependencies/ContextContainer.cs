namespace BraviDor.Data.BusinessObjects.Dependencies
{
    using System;
    using System.Collections.Generic;
    using BraviDor.Data.BusinessObjects.Server;
    using BraviDor.Data.BusinessObjects.Validation;

    /// <summary>
    /// Dependency container.
    /// </summary>
    public class ContextContainer
    {
        private readonly Dictionary<object, object> _dependencies = new Dictionary<object, object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextContainer"/> class.
        /// </summary>
        public ContextContainer()
        {
            // Every new container, including one made by Clone, starts with these two defaults.
            RegisterContext<IComplexValidationContainer>(new DefaultValidationContainer());
            RegisterContext<IDataPortalServer>(new DataPortalServer());
        }

        /// <summary>
        /// Registers a context service.
        /// </summary>
        /// <typeparam name="T">What kind of context.</typeparam>
        /// <param name="obj">What kind of object is used to register the context.</param>
        public void RegisterContext<T>(object obj)
        {
            RegisterContext(typeof(T), obj);
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <typeparam name="T">Service context</typeparam>
        /// <returns>Kind of a service</returns>
        public T GetContext<T>() where T : class
        {
            if (_dependencies.ContainsKey(typeof(T)))
            {
                // The cast throws InvalidCastException when the object registered under T is not a
                // T, since RegisterContext accepts any object.
                return (T)_dependencies[typeof(T)];
            }

            // An unregistered type yields null rather than an exception.
            return null;
        }

        internal void RegisterContext(Type contextType, object obj)
        {
            // A second registration for the same type replaces the first.
            if (_dependencies.ContainsKey(contextType))
            {
                _dependencies.Remove(contextType);
            }

            _dependencies.Add(contextType, obj);
        }

        internal ContextContainer Clone()
        {
            ContextContainer result = new ContextContainer();

            foreach (KeyValuePair<object, object> item in _dependencies)
            {
                // Keys are always Type here, because only RegisterContext adds entries.
                result.RegisterContext(item.Key as Type, item.Value);
            }

            return result;
        }
    }
}
