/*
 * WCF service contract for the data portal in which every operation takes a DataPortalRequest:
 * Fetch returns a DataPortalResult, SendRequest returns a DataPortalActionResponse, and Insert,
 * Update, Delete and Execute return nothing.
 */
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;

namespace BraviDor.Data.BusinessObjects.Server
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;
    using Data.Threading;

    [ServiceContract]
    public interface IDataPortalServer
    {
        [OperationContract]
        DataPortalResult Fetch(DataPortalRequest req);

        [OperationContract]
        void Insert(DataPortalRequest req);

        [OperationContract]
        void Update(DataPortalRequest req);

        [OperationContract]
        void Delete(DataPortalRequest req);

        [OperationContract]
        void Execute(DataPortalRequest req);
        /// <summary>
        /// Like SendRequestAsync below, this overload lacks OperationContract, so WCF exposes
        /// neither async method as a service operation; each adds a progress reporter and a
        /// cancellation token.
        /// </summary>
        Task ExecuteAsync(DataPortalRequest req, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);

        [OperationContract]
        DataPortalActionResponse SendRequest(DataPortalRequest req);
        Task<DataPortalActionResponse> SendRequestAsync(DataPortalRequest req, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
