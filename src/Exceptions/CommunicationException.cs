namespace BraviDor.Data.BusinessObjects.Exceptions
{
    using System;

    /// <summary>
    /// Exception thrown when communication between a client and a server fail.
    /// </summary>
    public class CommunicationException : DataPortalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationException"/> class.
        /// </summary>
        public CommunicationException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public CommunicationException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
