using System;
using System.Collections.Generic;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base type of all lists of business objects. It contains all the 
    /// functionality offered by the normal generic List type and adds cloning.
    /// </summary>
    /// <typeparam name="T">Type contained by the list.</typeparam>
    [Serializable()]
    public abstract class BusinessListBase<T> : List<T>, ICloneable where T : ICloneable
    {

        
        #region Cloneing by ICloneable

        /// <summary>
        /// Explicit implementation, so a caller must go through ICloneable; derived lists change
        /// the behaviour by overriding GetClone rather than this method.
        /// </summary>
        object ICloneable.Clone()
        {
            return GetClone();
        }

        /// <summary>
        /// Copies the whole list graph with ObjectCloner; DependablesList overrides this to clone
        /// item by item instead.
        /// </summary>
        protected virtual object GetClone()
        {
            return ObjectCloner.Clone(this);
        }

        #endregion

    }
}
