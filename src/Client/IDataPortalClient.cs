/*
 * Client-side file transfer contract: uploads of a file or a folder return a string identifier,
 * and downloads and deletes are addressed by such an identifier.
 */
namespace BraviDor.Data.BusinessObjects.Client
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Data.Threading;

    public interface IDataPortalClient
    {
        Task DownloadAsync(string id, string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the other members, deletion takes neither a progress reporter nor a cancellation
        /// token.
        /// </summary>
        Task DeleteFile(string id);
        Task<string> UploadFileAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        Task<string> UploadFolderAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
