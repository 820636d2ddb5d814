/*
 * Moves files between caller paths and the shared folder from AmTemp.GetTempPath by copying them
 * on local disk. An upload stores a file, or a whole folder tree, under a new GUID-suffixed name
 * and returns that name. Download and delete take that name as their id. Every copy goes through
 * CopyFilesAsync, which streams in 4 KB blocks and reports percent progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.Api;
using BraviDor.Data.Threading;

namespace BraviDor.Data.BusinessObjects.Client
{
    public class LocalDataPortalClient : IDataPortalClient
    {
        #region Implementation of IDataPortalClient

        public async Task DownloadAsync(string id, string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The id is a name returned by UploadFileAsync or UploadFolderAsync, resolved under
            // the shared temp folder.
            string filePath = Path.Combine(AmTemp.GetTempPath(), id);
            using (var source = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // FileMode.Create overwrites any file already at path.
                using (var destination = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    await CopyFilesAsync(source, destination, progress, cancellationToken, "Downloading");
                }
            }
        }

        public async Task DeleteFile(string id)
        {
            string filePath = Path.Combine(AmTemp.GetTempPath(), id);
            // File.Delete is synchronous, so it runs on the thread pool; File.Delete does not
            // treat a missing file as an error.
            await Task.Run(() => File.Delete(filePath));
        }

        public async Task<string> UploadFileAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            Guid guid = Guid.NewGuid();
            var fileInfo = new FileInfo(path);
            // For report.pdf the stored name is report.pdf.<guid>, so uploads of the same file
            // name do not overwrite each other.
            string destinationFileName = string.Format("{0}.{1}", fileInfo.Name, guid);

            string destinationFilePath = Path.Combine(AmTemp.GetTempPath(), destinationFileName);
            using (var source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var destination = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write))
                {
                    await CopyFilesAsync(source, destination, progress, cancellationToken, "Uploading");
                }
            }
            return destinationFileName;
        }

        public async Task<string> UploadFolderAsync(string path, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            Guid guid = Guid.NewGuid();
            var folderInfo = new DirectoryInfo(path);
            // Only files are listed, so empty subfolders are not recreated, and an empty folder
            // returns its new name with nothing written.
            var files = folderInfo.GetFiles("*.*", SearchOption.AllDirectories);
            var folderName = $"{folderInfo.Name}.{guid}";

            foreach (var fileInfo in files)
            {
                // The file's full path is split on the platform's directory separator; the
                // relative layout under the upload root, file name included, is rebuilt from these
                // parts.
                List<string> directoryParts = fileInfo.FullName.Split(Path.DirectorySeparatorChar).ToList();
                // The root folder is the last part of the upload folder's own path, also when a
                // parent folder has the same name.
                int folderStartIndex = folderInfo.FullName.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar).Length - 1;
                string[] sourceFilePathParts = directoryParts.Where((t, i) => i >= folderStartIndex).ToArray();
                // Uploading C:\data\Reports with the file C:\data\Reports\sub\a.txt: the folder
                // path splits into 3 parts, so the start index is 2. The file parts from index 2
                // are Reports, sub, a.txt, and replacing the first gives Reports.<guid>\sub\a.txt.
                sourceFilePathParts[0] = folderName;

                string destinationFileName = Path.Combine(sourceFilePathParts);
                string destinationFilePath = Path.Combine(AmTemp.GetTempPath(), destinationFileName);
                Directory.CreateDirectory(Path.GetDirectoryName(destinationFilePath));

                using (var source = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var destination = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write))
                    {
                        // Progress starts at 0 and climbs to 100 again for each file, not once for
                        // the folder as a whole.
                        await CopyFilesAsync(source, destination, progress, cancellationToken, "Uploading");
                    }
                }
            }
            return folderName;
        }

        internal static async Task CopyFilesAsync(Stream source, Stream destination, IProgress<ProgressInfo> progress, CancellationToken cancellationToken, string actionName)
        {
            long totalBytes = source.Length;
            long totalBytesRead = 0;
            byte[] buffer = new byte[4096];
            progress.Report(new ProgressInfo {Progress = 0, Text = string.Format("{0}: {1}%", actionName, 0)});
            while (true)
            {
                int bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                if (bytesRead == 0) break;
                await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                totalBytesRead += bytesRead;
                // For a 10,000-byte file the reports are 40, 81, then 100 as 4096, 8192 and 10,000
                // bytes are copied. An empty file ends the loop before this division is reached.
                int currentProgress = (int)((totalBytesRead * 100) / totalBytes);
                progress.Report(new ProgressInfo {Progress = currentProgress, Text = String.Format("{0}: {1}%", actionName, currentProgress)});
            }
            // The final report marks completion and carries no text.
            progress.Report(new ProgressInfo { Progress = 100, Completed = true});
        }

        #endregion
    }
}
