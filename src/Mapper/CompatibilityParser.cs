namespace BraviDor.Data.BusinessObjects.Mapper
{
    /// <summary>
    /// Determines the type of an object.
    /// </summary>
    internal static class CompatibilityParser
    {
        /// <summary>
        /// Gets the type of the adapter based on the type of the passed in object.
        /// </summary>
        /// <param name="obj">Object to check against.</param>
        /// <returns>Compatibility type</returns>
        internal static CompatibilityLevel GetCompatibilityLevel(object obj)
        {
            // A null obj throws NullReferenceException here.
            string objType = obj.GetType().FullName;
            // These prefixes are checked first because they also start with "BraviDor.Data";
            // swapping the checks would classify every business object as an entity.
            if (objType.StartsWith("BraviDor.Data.Domain") || objType.StartsWith("BraviDor.Data.BusinessObjects"))
            {
                return CompatibilityLevel.BusinessObjects;
            }
            if (objType.StartsWith("BraviDor.Data"))
            {
                return CompatibilityLevel.Entities;
            }

            // Types outside the BraviDor.Data namespaces, including system types, get Undefined.
            return CompatibilityLevel.Undefined;
        }

        #region enums
        /// <summary>
        /// Adapter types.
        /// </summary>
        internal enum CompatibilityLevel
        {
            /// <summary>
            /// Adapter is not specified.
            /// </summary>
            Undefined = 0,

            /// <summary>
            /// Business object adapter.
            /// </summary>
            BusinessObjects = 1,

            /// <summary>
            /// Entity adapter.
            /// </summary>
            Entities = 2
        }
        #endregion
    }
}
