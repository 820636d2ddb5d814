namespace BraviDor.Data.BusinessObjects.Server.ServiceContracts
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Data portal request.
    /// </summary>
    [DataContract]
    public class DataPortalRequest
    {
        private object _request;

        /// <summary>
        /// The unique id of the object.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Context information for the execution environment. Used when deserializing an entity.
        /// </summary>
        [DataMember]
        public ContextInfo ContextInfo { get; set; }

        /// <summary>
        /// Request object. Can either be Criteria, an Entity or an IDataPortalAction
        /// </summary>
        [DataMember]
        public object Request
        {
            get => _request;
            set
            {
                _request = value;
                // Kept in step with every assignment; Type.ToString gives the full name without
                // assembly, such as "System.Collections.Generic.List`1[System.String]". Null gives
                // an empty string.
                RequestType = _request == null ? string.Empty : _request.GetType().ToString();
            }
        }

        /// <summary>
        /// A request type name as a string.
        /// </summary>
        [DataMember]
        public string RequestType { get; private set; }

        /// <summary>
        /// Constructor for data portal request.
        /// </summary>
        /// <param name="request">Can either be Criteria, an Entity or an IDataPortalAction</param>
        /// <param name="contextInfo">Context information for the execution environment. Used when deserializing an entity.</param>
        public DataPortalRequest(object request, ContextInfo contextInfo)
        {
            // Each request gets a new random id, so two requests for the same object still differ.
            Id = Guid.NewGuid().ToString();
            ContextInfo = contextInfo;
            Request = request;
        }
    }
}
