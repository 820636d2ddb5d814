namespace BraviDor.Data.BusinessObjects.Server.ServiceContracts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains context info used to execute the correct database entity code.
    /// </summary>
    [DataContract]
    public class ContextInfo
    {
        /// <summary>
        /// Gets or sets the environment identifier.
        /// </summary>
        [DataMember]
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextInfo"/> class.
        /// </summary>
        /// <param name="environmentId">Environment id.</param>
        /// <param name="user">User.</param>
        public ContextInfo(Guid environmentId, string user)
        {
            // DataContractSerializer does not run constructors, so a deserialized instance gets
            // its values from the data members alone.
            EnvironmentId = environmentId;
            User = user;
        }
    }
}
