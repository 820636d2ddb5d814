using System;
using BraviDor.Data.BusinessObjects.Validation.Attributes;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base class from which most business objects will be derived.
    /// </summary>
    [Serializable()]
    public abstract class BusinessObject : MobileObject, ICloneable, IIdObject
    {

        //Our internal fields.
        [AmGuidNotEmpty]
        public Guid Id { get; set; }

        /// <summary>
        /// Starts true so a freshly constructed object is inserted on its first save; DoSave clears
        /// it after the first successful insert or update.
        /// </summary>
        protected bool IsNew = true;

        //Infrastructure

        /// <summary>
        /// Default constructor for BusinessObject. It initializes the ID.
        /// </summary>
        protected BusinessObject() 
        {
            // Every object gets a fresh non-empty Id, so the AmGuidNotEmpty rule on Id passes
            // unless a caller assigns Guid.Empty later.
            Id = Guid.NewGuid();
        }


        /// <summary>
        /// Forces the next Save to insert rather than update.
        /// </summary>
        public void MarkNew()
        {
            IsNew = true;
        }
        /// <summary>
        /// Forces the next Save to update rather than insert, for objects that already exist in
        /// storage.
        /// </summary>
        public void MarkOld()
        {
            IsNew = false;
        }






        #region Cloning


        /// <summary>
        /// Goes through the explicit ICloneable implementation so every clone uses ObjectCloner.
        /// </summary>
        protected object GetClone()
        {

            // We use ObjectCloner to Clone the underlying object graph automatically


            return ((ICloneable)this).Clone();
        }

        /// <summary>
        /// The copy does not carry the validation rules, because that field is NonSerialized;
        /// BusinessObject&lt;T&gt;.Clone rebuilds them afterwards.
        /// </summary>
        object ICloneable.Clone()
        {
            return ObjectCloner.Clone(this);
        }
        #endregion
    }
}
