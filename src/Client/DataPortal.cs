using BraviDor.Data.BusinessObjects.Dependencies;
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using System;

namespace BraviDor.Data.BusinessObjects.Client
{
    /// <summary>
    /// Client side of the data portal: wraps each call in a DataPortalRequest and hands it to the
    /// IDataPortalServer registered in ApplicationContext.Current.
    /// </summary>
    public static class DataPortal
    {
        /// <summary>
        /// Inserts the object in the given environment.
        /// </summary>
        public static void Insert(object obj, IIdObject environmentInfo)
        {
            GetDataPortalServer().Insert(CreateRequest(obj, environmentInfo?.Id ?? Guid.Empty));
        }

        /// <summary>
        /// Updates the object in the given environment.
        /// </summary>
        public static void Update(object obj, IIdObject environmentInfo)
        {
            GetDataPortalServer().Update(CreateRequest(obj, environmentInfo?.Id ?? Guid.Empty));
        }

        /// <summary>
        /// Deletes the object that the criteria identify, in the criteria's environment.
        /// </summary>
        public static void Delete<T>(Criteria criteria)
        {
            GetDataPortalServer().Delete(CreateRequest(criteria, criteria.GetEnvironmentId()));
        }

        private static IDataPortalServer GetDataPortalServer()
        {
            return ApplicationContext.Current.GetContext<IDataPortalServer>();
        }

        private static DataPortalRequest CreateRequest(object request, Guid environmentId)
        {
            return new DataPortalRequest(request, new ContextInfo(environmentId, Environment.UserName));
        }
    }
}
