namespace BraviDor.Data.Mapping
{
    using System;

    /// <summary>
    /// Marks the property of a list item that holds its parent; the mapper sets it to the object
    /// that owns the list instead of copying a value into it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MappedToDependableParentAttribute : MappingAttribute
    {
    }
}
