namespace BraviDor.Data.BusinessObjects.Dependencies
{
    /// <summary>
    /// Application Context.
    /// </summary>
    public static class ApplicationContext
    {
        /// <summary>
        /// Used whenever no DTAP context is open, and becomes the default again after
        /// CloseDtapContext.
        /// </summary>
        private static readonly ContextContainer CurrentContainer = new ContextContainer();

        /// <summary>
        /// Gets a value indicating whether [initialized DTAP context].
        /// </summary>
        /// <value><c>true</c> if [initialized DTAP context]; otherwise, <c>false</c>.</value>
        public static DtapContexts DtapContext { get; private set; }

        /// <summary>
        /// Gets the default dependency container.
        /// </summary>
        public static ContextContainer Current
        {
            get { return GetDefaultContainer(); }
        }

        private static ContextContainer GetDefaultContainer()
        {
            // Until InitializeDtapContext runs, every caller shares this single static container.
            if (DtapContext == null) return CurrentContainer;
            
            return DtapContext.GetDefaultContainer();
        }

        /// <summary>
        /// Initializes the DTAP context.
        /// </summary>
        public static void InitializeDtapContext()
        {
            // Wraps whatever Current returns at this moment, so calling it while a context is
            // already open wraps that context's active container instead of the static one.
            DtapContext = new DtapContexts(Current);
        }
        
        /// <summary>
        /// Closes the DTAP context.
        /// </summary>
        public static void CloseDtapContext()
        {
            // Registrations made in either DTAP container are no longer reached once this runs.
            DtapContext = null;
        }
    }

    /// <summary>
    /// Dtap Context
    /// </summary>
    public class DtapContexts
    {
        private bool _currentIsDefault;

        internal DtapContexts(ContextContainer current)
        {
            Current = current;
            // Next starts with the same registrations and the same service instances as Current;
            // later registrations in one do not show in the other.
            Next = Current.Clone();
            _currentIsDefault = true;
        }

        /// <summary>
        /// Default DTAP context, by default set to Current.
        /// </summary>
        public ContextContainer Current { get; private set; }
        /// <summary>
        /// Experimental DTAP context, by default copied from the Current context upon object creation.
        /// </summary>
        public ContextContainer Next { get; private set; }

        /// <summary>
        /// Sets the current test context to be the default application context. Used for unit testing.
        /// </summary>
        public void SetCurrentAsDefault()
        {
            _currentIsDefault = true;
        }

        /// <summary>
        /// Sets the experimental test context to be the default application context. Used for experimental testing.
        /// </summary>
        public void SetNextAsDefault()
        {
            _currentIsDefault = false;
        }

        internal ContextContainer GetDefaultContainer()
        {
            // Next is used only after SetNextAsDefault; a new instance defaults to Current.
            if (!_currentIsDefault) return Next;
            
            return Current;
        }
    }
}
