namespace BraviDor.Data.BusinessObjects.Utilities
{
    using System.Reflection;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// determines if the property should be readable or writable.
    /// </summary>
    public class NonPublicPropertiesResolver : CamelCasePropertyNamesContractResolver
    {
        /// <summary>
        /// Determines if the reflected property can be readable or writable.
        /// </summary>
        /// <param name="member">MemberInfo object.</param>
        /// <param name="memberSerialization">Serialization method</param>
        /// <returns>Property information.</returns>
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty prop = base.CreateProperty(member, memberSerialization);
            // Fields keep the base settings; names are camel-cased by the base class.
            if (member is PropertyInfo pi)
            {
                // Accessors count whatever their access level, so private getters and setters take
                // part in reading and writing.
                prop.Readable = (pi.GetMethod != null);
                prop.Writable = (pi.SetMethod != null);
            }

            return prop;
        }
    }
}
