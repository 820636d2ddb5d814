namespace BraviDor.Data.BusinessObjects.Server.ServiceContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Service contract data portal action response.
    /// </summary>
    [DataContract]
    public class DataPortalActionResponse
    {
        #region properties
        /// <summary>
        /// Gets and sets the response.
        /// </summary>
        [DataMember]
        public object Response { get; set; }
        #endregion
    }
}
