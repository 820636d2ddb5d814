/*
 * Chooses how parents are linked after mapping, based on the target's namespace as read by
 * CompatibilityParser: business objects get MappingStrategyToBusinessObjects and entities get
 * MappingStrategyToEntities.
 */
namespace BraviDor.Data.BusinessObjects.Mapper
{
    /// <summary>
    /// Mapping Strategy Factory that creates diferrent strategies for specific database or local machine storage.
    /// </summary>
    internal static class MappingStrategyFactory
    {
        internal static IMappingStrategy GetMappingStrategy(object obj)
        {
            IMappingStrategy mappingStrategy = null;
            switch (CompatibilityParser.GetCompatibilityLevel(obj))
            {
                case CompatibilityParser.CompatibilityLevel.BusinessObjects:
                    mappingStrategy = new MappingStrategyToBusinessObjects();
                    break;
                case CompatibilityParser.CompatibilityLevel.Entities:
                    mappingStrategy = new MappingStrategyToEntities();
                    break;
            }

            // Undefined targets leave this null.
            return mappingStrategy;
        }
    }
}
