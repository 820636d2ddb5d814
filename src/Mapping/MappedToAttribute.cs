namespace BraviDor.Data.Mapping
{
    using System;

    /// <summary>
    /// On a property: the name of the target property it maps to. On a class: the name of the
    /// type it maps to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class MappedToAttribute : MappingAttribute
    {
        public MappedToAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
