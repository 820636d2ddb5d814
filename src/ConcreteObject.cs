using System;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base class from which most business objects will be derived.
    /// </summary>
    /// <typeparam name="T">Specific business object type.</typeparam>
    [Serializable()]
    public abstract partial class ConcreteObject<T> : BusinessObject<T>, IEditableObject, IAmIconContainer where T : ConcreteObject<T> 
    {
        //Our internal fields.
        public virtual IAmIcon? Icon { get; set; }

        /// <summary>
        /// Overridden here only to restate the property; it has no behaviour of its own beyond the
        /// base one.
        /// </summary>
        public override IIdObject EnvironmentInfo { get; set; }


    }
}
