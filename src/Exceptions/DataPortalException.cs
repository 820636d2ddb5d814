namespace BraviDor.Data.BusinessObjects.Exceptions
{
    using System;

    /// <summary>
    /// Bravidor data portal exception.
    /// </summary>
    public class DataPortalException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataPortalException"/> class.
        /// </summary>
        public DataPortalException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataPortalException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public DataPortalException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataPortalException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public DataPortalException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
