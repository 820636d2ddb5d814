using System;
using System.Runtime.Serialization;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This class serves as identificator of specific object.
    /// </summary>
    [DataContract, KnownType(typeof(IIdObject))]
    public class Criteria:IIdObject
    {
        /// <summary>
        /// Id value.
        /// </summary>

        [DataMember]
        public string Id {get;set; }

        /// <summary>
        /// Parses the string Id. A non-empty value that is not a Guid makes Guid.Parse throw, for
        /// example when GetIdValue has been overridden.
        /// </summary>
        Guid IIdObject.Id
        {
            // A null or empty Id reads as Guid.Empty instead of throwing.
            get => !string.IsNullOrEmpty(Id)
                ? Guid.Parse(Id)
                : Guid.Empty;
            set => Id = value.ToString();
        }




        /// <summary>
        /// Environment id value.
        /// </summary>
        [DataMember]
        public string EnvironmentId { get; set; }

        /// <summary>
        /// The type of the Id value.
        /// </summary>
        [DataMember]
        public string TypeName { get; private set; }

        /// <summary>
        /// Parameterless constructor for data-contract deserialization; it leaves every value null.
        /// </summary>
        public Criteria()
        {
        }

        public Criteria(Type type, string id)
        {
            // Stores the assembly-qualified name so that GetContainedType can resolve the type
            // again with Type.GetType.
            TypeName = type.AssemblyQualifiedName;
            Id = id;
        }

        public Criteria(Type type, string id, string environmentId)
        {
            TypeName = type.AssemblyQualifiedName;
            Id = id;
            EnvironmentId=environmentId;
        }

        /// <summary>
        /// Example: an empty environment Guid is stored as "00000000-0000-0000-0000-000000000000",
        /// not as null.
        /// </summary>
        public Criteria(Type type, Guid id, Guid environmentId):this(type, id.ToString(),environmentId.ToString())
        {

        }



        /// <summary>
        /// Returns the type of the business object
        /// for which this criteria is meant.
        /// </summary>
        public Type GetContainedType()
        {
            // Returns null when the assembly or type cannot be resolved.
            return Type.GetType(TypeName);
        }



        /// <summary>
        /// A null or non-Guid EnvironmentId reads as Guid.Empty.
        /// </summary>
        public Guid GetEnvironmentId()
        {
            return GuidUtilities.ParseGuid(EnvironmentId);
        }
    }
}
