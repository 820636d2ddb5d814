namespace BraviDor.Data.BusinessObjects.Exceptions
{
    using System;

    /// <summary>
    /// Is thrown when  object you are fetching doesn't exists.
    /// </summary>
    public class ObjectNotFoundDataPortalException : DataPortalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectNotFoundDataPortalException"/> class.
        /// </summary>
        public ObjectNotFoundDataPortalException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectNotFoundDataPortalException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public ObjectNotFoundDataPortalException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectNotFoundDataPortalException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="inner">Inner exception.</param>
        public ObjectNotFoundDataPortalException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
