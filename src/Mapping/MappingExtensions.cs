/*
 * Answers, for one property, which mapping attributes apply, with every query built on the same
 * attribute lookup.
 */
namespace BraviDor.Data.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Reads the mapping attributes of a property.
    /// </summary>
    public static class MappingExtensions
    {
        /// <summary>
        /// Returns the property's mapping attributes, inherited ones included.
        /// </summary>
        public static List<MappingAttribute> GetMappingAttributes(this PropertyInfo property)
        {
            // Attribute.GetCustomAttributes with inherit true also finds attributes declared on
            // the base class's version of an overridden property, which
            // PropertyInfo.GetCustomAttributes does not.
            return Attribute.GetCustomAttributes(property, true).OfType<MappingAttribute>().ToList();
        }

        /// <summary>
        /// Each of these checks repeats the reflection lookup instead of caching it.
        /// </summary>
        public static bool ContainsMappingAttributes(this PropertyInfo property)
        {
            return property.GetMappingAttributes().Any();
        }

        public static bool IsMappingIgnored(this PropertyInfo property)
        {
            return property.GetMappingAttributes().OfType<MappingIgnoreAttribute>().Any();
        }

        public static bool IsMappedToDependableParent(this PropertyInfo property)
        {
            return property.GetMappingAttributes().OfType<MappedToDependableParentAttribute>().Any();
        }
    }
}
