/*
 * Saves, deletes and describes a concrete business object through the data portal. Save validates
 * the object, checks lock conditions, and then DoSave inserts or updates according to IsNew.
 * Delete checks the same lock conditions before DoDelete. GetDomainItem bundles criteria and a
 * placeholder built from Id, Name and Icon.
 */
using BraviDor.Data.BusinessObjects.Cache;
using BraviDor.Data.BusinessObjects.Client;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.Data.BusinessObjects.Locking;

namespace BraviDor.Data.BusinessObjects
{
    public abstract partial class ConcreteObject<T> : BusinessObject<T>, IDomainItemProvider, IBusinessPlaceholderItem 
        where T : ConcreteObject<T> 
    {


        #region Saving


        /// <summary>
        /// Saves the business object to the database.
        /// </summary>
        /// <exception cref="InvalidBusinessObjectException"></exception>
        public virtual void Save()
        {
            // IsValid re-runs every rule, so any broken rule stops the save before the lock check
            // or any portal call.
            if (!IsValid())
            {
                throw new InvalidBusinessObjectException();
            }

            TryLockConditions();

            DoSave();
        }

        protected virtual void DoSave()
        {
            if (IsNew)
            {
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
            // Cleared only after the portal call returns, so a second Save on the same object goes
            // to DoUpdate instead of inserting again.
            IsNew = false;
        }



        protected virtual void DoUpdate()
        {
            DataPortal.Update(this, EnvironmentInfo);
        }

        protected virtual void DoInsert()
        {
            DataPortal.Insert(this,  EnvironmentInfo);
        }

        #endregion

        #region GetDomainItem, conversion to different types
        public IDomainItem GetDomainItem()
        {
            // Unlike GetCriteria, this reads EnvironmentInfo without a null check, so an
            // environment must be set first.
            var criteria = new Criteria(typeof(T), GetIdValue().ToString(), EnvironmentInfo.Id.ToString());
            var placeholder = new Placeholder(Id, Name, Icon);
            var parentPlaceholderItem = GetParentPlaceholderItem();
            return new AmDomainItem(placeholder, criteria, parentPlaceholderItem);
        }

        protected virtual IBusinessPlaceholderItem? GetParentPlaceholderItem() => null;



        #endregion





        #region Deleting

        /// <summary>
        /// Deletes the business object.
        /// </summary>
        public virtual void Delete()
        {

            TryLockConditions();

            DoDelete();

        }

        protected virtual void DoDelete()
        {

            // Without an environment, the criteria carries only the type and the id value.
            DataPortal.Delete<T>(EnvironmentInfo != null ? new Criteria(typeof(T), GetIdValue().ToString(), EnvironmentInfo.Id.ToString()) : new Criteria(typeof(T), GetIdValue().ToString()));
        }


        #endregion


        #region locking

        protected virtual void TryLockConditions()
        {
            // Objects that are not ILockable skip the check entirely.
            if (this is ILockable lockable)
                lockable.Lock.TryLockConditions();

        }

        #endregion
    }
}
