/*
 * Internal fetch operation that returns a DataPortalResult for the given Criteria.
 */
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;

namespace BraviDor.Data.BusinessObjects.Server.Crud
{
    internal interface IFetchable
    {
        DataPortalResult FetchInDataPortal(Criteria criteria);
    }
}
