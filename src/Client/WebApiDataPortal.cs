/*
 * Adapts the static DataPortalWebApiClient to both the server and the client portal interfaces.
 * The synchronous server operations run the web call on the thread pool and block until it ends,
 * then unwrap any failure. The asynchronous and file operations return the web client's task
 * directly, so progress and cancellation reach it unchanged.
 */
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.Threading;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BraviDor.Data.BusinessObjects.Client
{
    public class WebApiDataPortal : IDataPortalServer, IDataPortalClient
    {

        #region Implementation of IDataPortalServer

        public DataPortalResult Fetch(DataPortalRequest request)
        {
            try
            {
                // Task.Run starts the web call on the thread pool, so its awaits do not need the
                // caller's synchronization context that Wait is blocking. This keeps a blocked UI
                // thread from deadlocking.
                var task = Task.Run(async () => await DataPortalWebApiClient.Fetch(request));
                task.Wait();
                return task.Result;
            }
            catch (Exception e)
            {
                // Wait wraps the failure in an AggregateException. Throwing its InnerException
                // passes on the web client's own exception, with a stack trace that starts here.
                throw e.InnerException;
            }
        }

        public void Insert(DataPortalRequest request)
        {
            try
            {
                var task = Task.Run(async () => { await DataPortalWebApiClient.Create(request); });
                task.Wait();
            }
            catch (Exception e)
            {
                throw e.InnerException;
            }
        }

        public void Update(DataPortalRequest request)
        {
            try
            {
                var task = Task.Run(async () => { await DataPortalWebApiClient.Update(request); });
                task.Wait();
            }
            catch (Exception e)
            {
                throw e.InnerException;
            }
        }

        public void Delete(DataPortalRequest request)
        {
            try
            {
                var task = Task.Run(async () => { await DataPortalWebApiClient.Delete(request); });
                task.Wait();
            }
            catch (Exception e)
            {
                throw e.InnerException;
            }
        }

        public void Execute(DataPortalRequest request)
        {
            try
            {
                var task = Task.Run(async () => { await DataPortalWebApiClient.Execute(request); });
                task.Wait();
            }
            catch (Exception e)
            {
                throw e.InnerException;
            }
        }

        public Task ExecuteAsync(DataPortalRequest request, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // No blocking here: the caller awaits the web client's task.
            return DataPortalWebApiClient.ExecuteAsync(request, progress, cancellationToken);
        }

        public DataPortalActionResponse SendRequest(DataPortalRequest request)
        {
            try
            {
                var task = Task.Run(async () => await DataPortalWebApiClient.SendRequest(request));
                task.Wait();
                return task.Result;
            }
            catch (Exception e)
            {
                throw e.InnerException;
            }
        }

        public Task<DataPortalActionResponse> SendRequestAsync(DataPortalRequest request, IProgress<ProgressInfo> progress,
            CancellationToken cancellationToken)
        {
            return DataPortalWebApiClient.SendRequestAsync(request, progress, cancellationToken);
        }
        #endregion

        #region Implementation of IDataPortalClient

        /// <summary>
        /// The ids taken by DownloadAsync and DeleteFile are the names returned by the web client's
        /// upload methods.
        /// </summary>
        public Task DownloadAsync(string id, string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return DataPortalWebApiClient.DownloadAsync(id, path, progress, cancellationToken);
        }

        public Task DeleteFile(string id)
        {
            return DataPortalWebApiClient.DeleteFile(id);
        }

        public Task<string> UploadFileAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return DataPortalWebApiClient.UploadFileAsync(path, progress, cancellationToken);
        }

        public Task<string> UploadFolderAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return DataPortalWebApiClient.UploadFolderAsync(path, progress, cancellationToken);
        }

        #endregion
    }
}
