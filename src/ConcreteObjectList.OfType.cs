using System;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base class that should be used to define a list of 
    /// ConcreteObject objects.
    /// </summary>
    /// <typeparam name="T">
    /// Type of business objects list.
    /// </typeparam>
    /// <typeparam name="B">
    /// Type of business object.
    /// </typeparam>
    [Serializable()]
    public abstract class ConcreteObjectList<T, B> : BusinessListBase<B>
        where T : ConcreteObjectList<T, B> where B : IConcreteChild, ICloneable
    {
        #region Cloning

        /// <summary>
        /// Clones the list.
        /// </summary>
        /// <returns></returns>
        public abstract T Clone();

        /// <summary>
        /// Hides the List indexer with a read-only one, so items cannot be replaced by index
        /// through this type.
        /// </summary>
        public B this[int i]
        {
            get { return base[i]; }

        }


        /// <summary>
        /// Update all items as needed.
        /// </summary>
        protected virtual void Update()
        {
            // Saves in list order, and a failure stops the loop, leaving later items unsaved.
            foreach (var child in this)
            {
                child.Save();
            }
        }


        #endregion

        /// <summary>
        /// Hides List.Remove so that removal goes through the overridable Delete hook.
        /// </summary>
        public void Remove(B obj)
        {
            Delete(obj);
        }

        /// <summary>
        /// Delete child from list.
        /// </summary>
        protected virtual void Delete(B obj)
        {
            // Calls List.Remove, which removes only the first matching occurrence.
            base.Remove(obj);
        }
    }
}
