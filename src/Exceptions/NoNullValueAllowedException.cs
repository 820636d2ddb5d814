namespace BraviDor.Data.Exceptions
{
    using System;

    using BraviDor.Data.BusinessObjects.Exceptions;

    /// <summary>
    /// Is thrown when a validated value is null where a value is required.
    /// </summary>
    public class NoNullValueAllowedException : DataPortalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoNullValueAllowedException"/> class.
        /// </summary>
        public NoNullValueAllowedException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoNullValueAllowedException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public NoNullValueAllowedException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoNullValueAllowedException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public NoNullValueAllowedException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
