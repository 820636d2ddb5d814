using BraviDor.Data.BusinessObjects.Server.Crud;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using System;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base type for business objects and defines the 
    /// common data portal functionality. 
    /// </summary>
    [Serializable()]
    public abstract class MobileObject : IFetchable, ICreatable, IUpdatable, IDeletable
    {
#region Server-side methods

        /// <summary>
        /// Contains persistance access methods implementation (Delete).
        /// </summary>
        /// <param name="criteria">Managed service criteria object.</param>
        protected abstract void DeleteInObject(Criteria criteria);

        /// <summary>
        /// Contains persistance access methods implementation (Update).
        /// </summary>
        /// <param name="obj">Managed service in middle tier.</param>
        /// <param name="environmentId">Environment guid.</param>
        protected abstract DataPortalResult UpdateInObject(object obj, Guid environmentId);

        /// <summary>
        /// Contains persistance access methods implementation (Fetch).
        /// </summary>
        /// <param name="criteria">Managed service criteria object.</param>
        protected abstract DataPortalResult FetchInObject(Criteria criteria);

        /// <summary>
        /// Contains persistance access methods implementation (Insert).
        /// </summary>
        /// <param name="obj">Managed service in middle tier.</param>
        /// <param name="environmentId">Environment guid.</param>
        protected abstract DataPortalResult CreateInObject(object obj, Guid environmentId);
#endregion
        #region Explicit method implementations

        /// <summary>
        /// Explicit implementations keep the portal entry points off the public surface, so only
        /// the data portal, calling through the interfaces, reaches the protected methods.
        /// </summary>
        void IDeletable.DeleteInDataPortal(Criteria criteria)
        {
            DeleteInObject(criteria);
        }



        /// <summary>
        /// Passes the environment id through unchanged; the subclass's UpdateInObject decides what
        /// to persist.
        /// </summary>
        DataPortalResult IUpdatable.UpdateInDataPortal(object obj, Guid environmentId)
        {
            return UpdateInObject(obj, environmentId);
        }





        /// <summary>
        /// Fetch gets the whole criteria, including its type name and environment id.
        /// </summary>
        DataPortalResult IFetchable.FetchInDataPortal(Criteria criteria)
        {
            return FetchInObject(criteria);
        }



        DataPortalResult ICreatable.CreateInDataPortal(object obj, Guid environmentId)
        {
            return CreateInObject(obj, environmentId);
        }

        #endregion


    }
}
