/*
 * Calls the data service's web API at the configured base address. Each data-portal call
 * serializes its request to JSON, posts it and returns the response body, or throws with that body
 * when the status fails. The async calls first register the request Id with a ProgressHubProxy.
 * They then post and wait on the proxy for the completion message, which is checked for a fault.
 * File and folder transfers stream through a shared copy routine that reports progress, and
 * uploads send the file length up front.
 */
using BraviDor.Data.Api;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.BusinessObjects.Utilities;
using BraviDor.Data.EventArgs;
using BraviDor.Data.Threading;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BraviDor.Data.BusinessObjects.Client
{
    /// <summary>
    /// Talks to the data service's web API at DataPortalWebApiUrl.BaseAddress: data-portal requests
    /// travel as JSON with the product's serializer settings, and the async calls hear their
    /// progress and completion on the ProgressHub.
    /// </summary>
    public static class DataPortalWebApiClient
    {
        /// <summary>
        /// One client for all calls, so connections are reused across requests; no base address or
        /// timeout is set on it, and each call builds its absolute URL with GetUrl.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();

        #region Data portal

        /// <summary>
        /// The deserializer settings have to agree with the serializer settings the service writes
        /// with, or the result's types do not round-trip.
        /// </summary>
        public static async Task<DataPortalResult> Fetch(DataPortalRequest request)
        {
            string json = await PostRequest("api/dataportal/fetch", request, CancellationToken.None);
            return JsonConvert.DeserializeObject<DataPortalResult>(json, AmJsonSerializerSettings.GetDeserializerSettings());
        }

        /// <summary>
        /// The route is "insert" though the method is named Create.
        /// </summary>
        public static Task Create(DataPortalRequest request)
        {
            return PostRequest("api/dataportal/insert", request, CancellationToken.None);
        }

        public static Task Update(DataPortalRequest request)
        {
            return PostRequest("api/dataportal/update", request, CancellationToken.None);
        }

        public static Task Delete(DataPortalRequest request)
        {
            return PostRequest("api/dataportal/delete", request, CancellationToken.None);
        }

        public static Task Execute(DataPortalRequest request)
        {
            return PostRequest("api/dataportal/execute", request, CancellationToken.None);
        }

        public static async Task<DataPortalActionResponse> SendRequest(DataPortalRequest request)
        {
            string json = await PostRequest("api/dataportal/sendrequest", request, CancellationToken.None);
            return JsonConvert.DeserializeObject<DataPortalActionResponse>(json, AmJsonSerializerSettings.GetDeserializerSettings());
        }

        /// <summary>
        /// Registers the request's Id on the ProgressHub before the request is posted, then waits
        /// for the task's completion message; a failed task throws with its error.
        /// </summary>
        public static async Task ExecuteAsync(DataPortalRequest request, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            var progressHubProxy = new ProgressHubProxy(progress, cancellationToken);
            // Registering before the post means a completion sent as soon as the service starts
            // the task still finds a listener.
            await progressHubProxy.RegisterTask(request.Id);
            await PostRequest("api/dataportal/executeasync", request, cancellationToken);
            // Wait returns once the completion message arrives; TaskResult is then read from the
            // proxy, and a faulted result throws before any result is used.
            await progressHubProxy.Wait();
            ThrowIfFaulted(progressHubProxy.TaskResult);
        }

        public static async Task<DataPortalActionResponse> SendRequestAsync(DataPortalRequest request, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            var progressHubProxy = new ProgressHubProxy<DataPortalActionResponse>(progress, cancellationToken);
            await progressHubProxy.RegisterTask(request.Id);
            await PostRequest("api/dataportal/sendrequestasync", request, cancellationToken);
            await progressHubProxy.Wait();
            ThrowIfFaulted(progressHubProxy.TaskResult);
            // Only reached when the task did not fault, so Result is the value the service sent.
            return progressHubProxy.TaskResult.Result;
        }

        #endregion

        #region Files

        /// <summary>
        /// Downloads the server file with the given id; progress is reported as the file is
        /// written.
        /// </summary>
        public static async Task DownloadAsync(string id, string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The id is URL-encoded, so characters such as '&' or '=' stay part of the query
            // value.
            HttpResponseMessage response = await HttpClient.GetAsync(GetUrl($"api/files?id={WebUtility.UrlEncode(id)}"), cancellationToken);
            // The status is checked before the destination is created, so a failed download throws
            // with the service's text and writes no file.
            await ReadSuccessfulResponse(response);
            using (var source = await response.Content.ReadAsStreamAsync())
            {
                // FileMode.Create replaces an existing file at the path.
                using (var destination = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    await LocalDataPortalClient.CopyFilesAsync(source, destination, progress, cancellationToken, "Downloading");
                }
            }
        }

        public static async Task DeleteFile(string id)
        {
            await ReadSuccessfulResponse(await HttpClient.DeleteAsync(GetUrl($"api/files?id={WebUtility.UrlEncode(id)}")));
        }

        /// <summary>
        /// Returns the id the server assigned to the file.
        /// </summary>
        public static Task<string> UploadFileAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Only the file name goes to the service; the local folder part of the path is not
            // sent.
            return Upload($"api/files?name={WebUtility.UrlEncode(Path.GetFileName(path))}", path, progress, cancellationToken);
        }

        /// <summary>
        /// The server assigns the folder's id first; every file of the tree is then uploaded under
        /// it with its path relative to the folder.
        /// </summary>
        public static async Task<string> UploadFolderAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            var folderInfo = new DirectoryInfo(path);
            // The response body of this POST, which has no content, is taken as the new folder's
            // id.
            string folderId = await ReadSuccessfulResponse(await HttpClient.PostAsync(GetUrl($"api/folders?name={WebUtility.UrlEncode(folderInfo.Name)}"), null, cancellationToken));

            // Files in every subfolder are included; an empty tree creates the folder and uploads
            // nothing.
            foreach (var fileInfo in folderInfo.GetFiles("*.*", SearchOption.AllDirectories))
            {
                string relativePath = Path.GetRelativePath(folderInfo.FullName, fileInfo.FullName).Replace(Path.DirectorySeparatorChar, '/');
                await Upload($"api/folders/files?id={WebUtility.UrlEncode(folderId)}&path={WebUtility.UrlEncode(relativePath)}", fileInfo.FullName, progress, cancellationToken);
            }
            return folderId;
        }

        #endregion

        #region Private methods

        private static Uri GetUrl(string relativeUrl)
        {
            return new Uri(DataPortalWebApiUrl.BaseAddress, relativeUrl);
        }

        private static async Task<string> PostRequest(string relativeUrl, DataPortalRequest request, CancellationToken cancellationToken)
        {
            // Sent as UTF-8 JSON, and the service decodes it with the matching deserializer
            // settings.
            string requestJson = JsonConvert.SerializeObject(request, AmJsonSerializerSettings.GetSerializerSettings());
            return await ReadSuccessfulResponse(await HttpClient.PostAsync(GetUrl(relativeUrl), new StringContent(requestJson, Encoding.UTF8, "application/json"), cancellationToken));
        }

        private static async Task<string> Upload(string relativeUrl, string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // FileShare.Read lets other readers open the file while it uploads. The stream stays
            // open until the awaited post has finished sending the content.
            using (var source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var content = new FileUploadContent(source, progress, cancellationToken);
                return await ReadSuccessfulResponse(await HttpClient.PostAsync(GetUrl(relativeUrl), content, cancellationToken));
            }
        }

        /// <summary>
        /// Returns the response's text, or throws with it when the status is a failure.
        /// </summary>
        private static async Task<string> ReadSuccessfulResponse(HttpResponseMessage response)
        {
            // The body is read before the status check, so a failed call's exception message is
            // exactly the service's error text.
            string body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(body);
            }
            return body;
        }

        /// <summary>
        /// Turns the hub's completion message into a DataPortalException that carries the service's
        /// error text.
        /// </summary>
        private static void ThrowIfFaulted(IAmTaskResult taskResult)
        {
            if (taskResult.IsFaulted)
            {
                throw new DataPortalException(taskResult.ErrorMessage);
            }
        }

        /// <summary>
        /// Request content that copies a file to the network with progress reports.
        /// </summary>
        private class FileUploadContent : HttpContent
        {
            private readonly FileStream _source;
            private readonly IProgress<ProgressInfo> _progress;
            private readonly CancellationToken _cancellationToken;

            public FileUploadContent(FileStream source, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
            {
                _source = source;
                _progress = progress;
                _cancellationToken = cancellationToken;
            }

            /// <summary>
            /// Called by HttpClient when the request body is sent; progress is reported under the
            /// text "Uploading".
            /// </summary>
            protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                return LocalDataPortalClient.CopyFilesAsync(_source, stream, _progress, _cancellationToken, "Uploading");
            }

            /// <summary>
            /// Returning the file length lets HttpClient send a Content-Length header instead of a
            /// chunked body; the length is that of the whole file, whose stream was just opened at
            /// its start.
            /// </summary>
            protected override bool TryComputeLength(out long length)
            {
                length = _source.Length;
                return true;
            }
        }

        #endregion
    }
}
