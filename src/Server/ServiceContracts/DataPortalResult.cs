namespace BraviDor.Data.BusinessObjects.Server.ServiceContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains the result of the data portal operation.
    /// </summary>
    [DataContract]
    public class DataPortalResult : IDataPortalResult
    {
        #region Properties

        /// <summary>
        /// Gets and sets the result.
        /// </summary>
        [DataMember]
        public object Result { get; set; }
        #endregion
    }
}
