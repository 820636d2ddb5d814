/*
 * Lets an object that does not derive from the business object bases live in a child list. It
 * forwards Save and Delete to the wrapped object and then reports the change to its parent.
 */
using System;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This class is for wrapping business objects that dont have business object base as ancestor type.
    /// </summary>
    [Serializable]
    public class Wrapper<T> : IConcreteChild, IChild, IEditableObject, ICloneable where T : IEditableObject
    {
        public T WrappedObject { get; set; }

        internal IParent Parent { get; private set; }

        public virtual int OrderNumber { get; set; }

        /// <summary>
        /// SetParent must be called first; the parent is told about the edit only after the wrapped
        /// save returns.
        /// </summary>
        public void Save()
        {
            WrappedObject.Save();
            Parent.ApplyEditChild(this);
        }

        public void Delete()
        {
            WrappedObject.Delete();
            Parent.RemoveChild(this);
        }

        protected object GetClone()
        {
            return ((ICloneable)this).Clone();
        }

        object ICloneable.Clone()
        {
            return ObjectCloner.Clone(this);
        }

        public Wrapper<T> Clone()
        {
            return (Wrapper<T>)GetClone();
        }

        public void SetParent(IParent parent)
        {
            Parent = parent;
        }
    }
}
