namespace BraviDor.Data.BusinessObjects.Exceptions
{
    using System;

    /// <summary>
    /// Is thrown when business object has not implemented IFetchable, IInsertable, IUpdatable, IDeletable interface.
    /// </summary>
    public class InvalidBusinessObjectException : DataPortalException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidBusinessObjectException"/> class.
        /// </summary>
        public InvalidBusinessObjectException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidBusinessObjectException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public InvalidBusinessObjectException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidBusinessObjectException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public InvalidBusinessObjectException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
