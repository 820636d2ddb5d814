/*
 * Exercises LocalDataPortalClient's file transfers against real files in fresh temporary folders.
 * It covers a file's upload with progress, its download and byte-for-byte comparison and its
 * delete, and a folder upload that keeps its subfolders. Stored items are checked directly under
 * AmTemp.GetTempPath(), where the local client keeps them.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.Api;
using BraviDor.Data.BusinessObjects.Client;
using BraviDor.Data.Domain.Tests;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    public class LocalDataPortalClientTests
    {
        [Fact]
        public async Task UploadDownloadAndDelete_WithProgress()
        {
            var client = new LocalDataPortalClient();
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string source = Path.Combine(work, "report.bin");
            // The 10000 bytes cycle through 0 to 255, so any reordered or dropped chunk makes the
            // round-trip comparison fail.
            byte[] content = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(source, content);
            var progress = new ProgressLog();

            string id = await client.UploadFileAsync(source, progress, CancellationToken.None);
            Assert.StartsWith("report.bin.", id);
            // The exact sequence of progress values is pinned, and the last report is the
            // completed one.
            Assert.Equal(new[] { 0, 40, 81, 100, 100 }, progress.Reports.Select(r => r.Progress));
            Assert.True(progress.Reports.Last().Completed);

            string copy = Path.Combine(work, "copy.bin");
            await client.DownloadAsync(id, copy, new ProgressLog(), CancellationToken.None);
            Assert.Equal(content, File.ReadAllBytes(copy));

            await client.DeleteFile(id);
            // After the delete, nothing with that id remains in the local store.
            Assert.False(File.Exists(Path.Combine(AmTemp.GetTempPath(), id)));
        }

        [Fact]
        public async Task UploadFolder_KeepsTheTree()
        {
            var client = new LocalDataPortalClient();
            // The folder has one file at its top level and one in a css subfolder, so the test
            // checks that the nested path is kept.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "site")).FullName;
            Directory.CreateDirectory(Path.Combine(folder, "css"));
            File.WriteAllText(Path.Combine(folder, "index.html"), "<html/>");
            File.WriteAllText(Path.Combine(folder, "css", "main.css"), "body{}");
            var progress = new ProgressLog();

            string id = await client.UploadFolderAsync(folder, progress, CancellationToken.None);

            string stored = Path.Combine(AmTemp.GetTempPath(), id);
            Assert.StartsWith("site.", id);
            Assert.Equal("<html/>", File.ReadAllText(Path.Combine(stored, "index.html")));
            Assert.Equal("body{}", File.ReadAllText(Path.Combine(stored, "css", "main.css")));
            Assert.Equal(2, progress.Reports.Count(r => r.Completed));
            // The test owns the stored copy and removes it itself.
            Directory.Delete(stored, true);
        }
    }
}
