/*
 * Internal update operation taking the object and an environment Guid and returning a
 * DataPortalResult.
 */
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;

namespace BraviDor.Data.BusinessObjects.Server.Crud
{
    using System;

    internal interface IUpdatable
    {
        DataPortalResult UpdateInDataPortal(object obj, Guid environmentId);
    }
}
