/*
 * A WCF client for IDataPortalServer. Each synchronous operation passes the request straight to
 * the channel that ClientBase opens for the chosen endpoint and returns the reply as the channel
 * gives it. The two progress-reporting asynchronous operations are not carried over this channel
 * and throw NotSupportedException at once. The constructors are internal and map one-to-one onto
 * the ClientBase constructors, which pick the endpoint by configuration name, address or binding.
 */
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.Threading;
using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace BraviDor.Data.BusinessObjects.Client
{
    public class ServicedDataPortal<T> : ClientBase<IDataPortalServer>, IDataPortalServer
    {
        #region Constructors

        /// <summary>
        /// Uses the default endpoint from the client configuration, as ClientBase does when given
        /// no arguments.
        /// </summary>
        internal ServicedDataPortal()
        {
        }

        internal ServicedDataPortal(string endpointConfigurationName)
                : base(endpointConfigurationName)
        {
        }

        internal ServicedDataPortal(string endpointConfigurationName, string remoteAddress)
                : base(endpointConfigurationName, remoteAddress)
        {
        }

        internal ServicedDataPortal(string endpointConfigurationName, EndpointAddress remoteAddress)
                : base(endpointConfigurationName, remoteAddress)
        {
        }

        internal ServicedDataPortal(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
                : base(binding, remoteAddress)
        {
        }

        #endregion

        #region Implementation of IDataPortalServer

        public DataPortalResult Fetch(DataPortalRequest req)
        {
            // Communication faults raised by the channel reach the caller unchanged.
            return Channel.Fetch(req);
        }

        public void Insert(DataPortalRequest req)
        {
            Channel.Insert(req);
        }

        public void Update(DataPortalRequest req)
        {
            Channel.Update(req);
        }

        public void Delete(DataPortalRequest req)
        {
            Channel.Delete(req);
        }

        public void Execute(DataPortalRequest req)
        {
            Channel.Execute(req);
        }

        public Task ExecuteAsync(DataPortalRequest req, IProgress<ProgressInfo> progress,
            CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public DataPortalActionResponse SendRequest(DataPortalRequest req)
        {
            return Channel.SendRequest(req);
        }

        public Task<DataPortalActionResponse> SendRequestAsync(DataPortalRequest req, IProgress<ProgressInfo> progress,
            CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
