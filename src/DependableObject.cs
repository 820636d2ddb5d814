using BraviDor.Data.BusinessObjects.Server.ServiceContracts;

using System;

namespace BraviDor.Data.BusinessObjects
{/// <summary>
 /// This is the base class from which most business objects will be derived.
 /// </summary>
 /// <typeparam name="T">Specific business object type.</typeparam>
    [Serializable]
    public abstract class DependableObject<T> : BusinessObject<T>, IChild where T : DependableObject<T>
    {

        /// <summary>
        /// Dependable objects have parents.
        /// </summary>
        [NonSerialized()]
        private IParent? _parent;

        /// <summary>
        /// Gets the parent of this object.
        /// </summary>
        /// <value>A reference to the parent object.</value>
        public IParent Parent
        {
            // Returns null before SetParent has run, and again after cloning or deserialization,
            // because the field is NonSerialized.
            get { return _parent!; } private set => SetParent(value);
        }

        /// <summary>
        /// The hook runs before the assignment, so an override can still see the old parent through
        /// Parent.
        /// </summary>
        public void SetParent(IParent parent)
        {
            BeforeParentChanging(parent);

            _parent = parent;
        }


        /// <summary>
        /// Runs while _parent still holds the previous value; the base does nothing.
        /// </summary>
        protected virtual void BeforeParentChanging(IParent parent) 
        { }



        /// <summary>
        /// Dependable objects are never stored on their own through the data portal; every portal
        /// operation throws.
        /// </summary>
        protected override void DeleteInObject(Criteria criteria)
        {
            throw new NotSupportedException();
        }

        protected override DataPortalResult UpdateInObject(object obj, Guid environmentId)
        {
            throw new NotSupportedException();
        }

        protected override DataPortalResult FetchInObject(Criteria criteria)
        {
            throw new NotSupportedException();
        }

        protected override DataPortalResult CreateInObject(object obj, Guid environmentId)
        {
            throw new NotSupportedException();
        }
    }
}
