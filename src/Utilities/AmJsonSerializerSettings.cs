/*
 * Builds Newtonsoft.Json settings used on both sides of a round trip, so objects keep their
 * runtime types, shared references and non-public setters. Each call builds a new settings
 * instance, so callers can change it without affecting others.
 */
namespace BraviDor.Data.BusinessObjects.Utilities
{
    using Newtonsoft.Json;

    /// <summary>
    /// AM Json settings
    /// </summary>
    public static class AmJsonSerializerSettings
    {
        #region Public Methods

        /// <summary>
        /// Gets the deserializer settings.
        /// </summary>
        /// <returns></returns>
        public static JsonSerializerSettings GetDeserializerSettings()
        {
            JsonSerializerSettings settings = GetSerializationSettings();
            // Deserializing also needs VersionConverter to read Version values back; serializing
            // does not add it.
            settings.Converters.Add(new VersionConverter());

            return settings;
        }

        /// <summary>
        /// Gets the serializer settings.
        /// </summary>
        /// <returns></returns>
        public static JsonSerializerSettings GetSerializerSettings()
        {
            return GetSerializationSettings();
        }

        /// <summary>
        /// Gets the serialization settings.
        /// </summary>
        /// <returns></returns>
        public static JsonSerializerSettings GetSerializationSettings()
        {
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings();
            serializerSettings.Formatting = Formatting.None;
            // Writes $id and $ref for repeated objects, so shared references come back as one
            // instance.
            serializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            serializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Serialize;
            // Writes type names on every value; VersionConverter switches this off briefly while
            // it reads and then sets it back to All.
            serializerSettings.TypeNameHandling = TypeNameHandling.All;
            serializerSettings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            // Camel-cases names and lets properties with private getters or setters be read and
            // written.
            serializerSettings.ContractResolver = new NonPublicPropertiesResolver();
            return serializerSettings;
        }
        #endregion
    }
}
