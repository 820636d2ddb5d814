namespace BraviDor.Data.Mapping
{
    using System;

    /// <summary>
    /// The mapper does not copy this property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MappingIgnoreAttribute : MappingAttribute
    {
    }
}
