namespace BraviDor.Data.BusinessObjects.Exceptions
{
    using System;

    /// <summary>
    /// Is thrown when criteria object is invalid or does not exist.
    /// </summary>
    public class InvalidCriteriaObjectException : DataPortalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCriteriaObjectException"/> class.
        /// </summary>
        public InvalidCriteriaObjectException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCriteriaObjectException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public InvalidCriteriaObjectException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCriteriaObjectException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public InvalidCriteriaObjectException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
