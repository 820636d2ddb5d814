using System;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// Guid helpers.
    /// </summary>
    public static class GuidUtilities
    {
        /// <summary>
        /// Parses the text as a Guid; null or text that is not a Guid gives Guid.Empty.
        /// </summary>
        public static Guid ParseGuid(string value)
        {
            return Guid.TryParse(value, out Guid result) ? result : Guid.Empty;
        }
    }
}
