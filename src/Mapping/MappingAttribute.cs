namespace BraviDor.Data.Mapping
{
    using System;

    /// <summary>
    /// Base of the attributes that steer the object mapper.
    /// </summary>
    public abstract class MappingAttribute : Attribute
    {
    }
}
