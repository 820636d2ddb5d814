/*
 * Internal create operation taking the object and the Guid of its environment and returning a
 * DataPortalResult.
 */
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;

namespace BraviDor.Data.BusinessObjects.Server.Crud
{
    using System;

    internal interface ICreatable
    {
        DataPortalResult CreateInDataPortal(object obj, Guid environmentId);
    }
}
