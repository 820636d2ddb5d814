namespace BraviDor.Data.BusinessObjects.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Newtonsoft.Json;

    /// <summary>
    /// Version converter.
    /// </summary>
    public class VersionConverter : JsonConverter
    {
        #region Public Methods

        /// <summary>
        /// Writes the json.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        /// <summary>
        /// Reads the json.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // Version has a type converter on this runtime, so the serializer writes it as text.
            if (reader.TokenType == JsonToken.String)
            {
                return new Version((string)reader.Value);
            }
            // Switched off so the object reads as a plain name-to-number map, then restored to All
            // below to match the shared settings.
            serializer.TypeNameHandling = TypeNameHandling.None;

            // The camel-case serializer settings write the keys in lower case.
            var jsonProperties = new Dictionary<string, int>(serializer.Deserialize<Dictionary<string, int>>(reader), StringComparer.OrdinalIgnoreCase);

            // A missing key throws KeyNotFoundException.
            StringBuilder version = new StringBuilder(jsonProperties["Major"].ToString());
            // Version reports unset parts as -1, and each part is written only if the one before
            // it is set. Example: Major 1, Minor 2, Build -1 gives "1.2".
            if (jsonProperties["Minor"] >= 0)
            {
                version.Append($".{jsonProperties["Minor"]}");
                if (jsonProperties["Build"] >= 0)
                {
                    version.Append($".{jsonProperties["Build"]}");
                    if (jsonProperties["Revision"] >= 0)
                    {
                        version.Append($".{jsonProperties["Revision"]}");
                    }
                }
            }
            
            serializer.TypeNameHandling = TypeNameHandling.All;
            return new Version(version.ToString());
        }

        /// <summary>
        /// Checks if can convert.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>True if it can covert, false if not.</returns>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Version);
        }
        #endregion
    }
}
