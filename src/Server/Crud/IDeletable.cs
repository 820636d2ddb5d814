/*
 * Internal delete operation that selects what to remove by a Criteria.
 */
namespace BraviDor.Data.BusinessObjects.Server.Crud
{
    internal interface IDeletable
    {
        void DeleteInDataPortal(Criteria criteria);
    }
}
