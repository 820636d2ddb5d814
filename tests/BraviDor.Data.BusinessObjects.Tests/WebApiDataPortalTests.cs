/*
 * Runs WebApiDataPortal and ProgressHubProxy against the fixture's server. It checks hub progress
 * and completion, Machine save, fetch and delete through the portal, sync and async SumAction
 * runs, and file and folder transfer with deletion. Request(...) is imported from
 * DataPortalServerTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.BusinessObjects.Client;
using BraviDor.Data.BusinessObjects.Dependencies;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.Domain.Tests;
using Xunit;
using static BraviDor.Data.BusinessObjects.Tests.DataPortalServerTests;

namespace BraviDor.Data.BusinessObjects.Tests
{
    [Collection("StandIn")]
    public class WebApiDataPortalTests
    {
        private readonly StandInFixture _standIn;

        public WebApiDataPortalTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public async Task ProgressHubProxy_ReportsProgressUntilCompleted()
        {
            var progress = new ProgressLog();
            // The 20-second token keeps Wait from hanging if no completion arrives.
            var proxy = new ProgressHubProxy(progress, new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token);
            string taskId = Guid.NewGuid().ToString();
            // The task is registered before the hub sends anything for its id.
            await proxy.RegisterTask(taskId);

            _standIn.Hub.SendProgress(taskId, "{\"Progress\":30,\"Text\":\"copying\"}");
            // The completion JSON names its result type in $type, so the proxy can rebuild
            // TaskResult with IsFaulted false.
            _standIn.Hub.OnCompleted(taskId, "{\"$type\":\"BraviDor.Data.EventArgs.AmTaskResult`1[[System.Object, System.Private.CoreLib]], BraviDor.Data.BusinessObjects\",\"isFaulted\":false}");
            await proxy.Wait();

            Assert.Equal("copying", progress.Reports.Single().Text);
            Assert.False(proxy.TaskResult.IsFaulted);
        }

        /// <summary>
        /// Each access creates a new source, so every call gets its own 20-second limit.
        /// </summary>
        private static CancellationToken Timeout => new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token;

        [Fact]
        public void ConcreteObject_SavesFetchesAndDeletesThroughTheStandIn()
        {
            var portal = new WebApiDataPortal();
            // Routes Machine.Save and Delete through the web API. The finally block puts a plain
            // DataPortalServer back for other tests.
            ApplicationContext.Current.RegisterContext<IDataPortalServer>(portal);
            try
            {
                var environmentId = Guid.NewGuid();
                var machine = new Machine { Name = "remote" };
                machine.SetEnvironmentId(environmentId);
                Machine.ServerCalls.Clear();

                // The first Save inserts and the second updates, matching the first two expected
                // log lines.
                machine.Save();
                machine.Name = "remote2";
                machine.Save();
                Assert.Equal("remote2", portal.Fetch(Request(machine.GetCriteria())).Result);
                machine.Delete();

                // The delete line shows that the criteria's environment id and the server-side
                // object's EnvironmentInfo.Id both arrive as the id set above.
                Assert.Equal(new[] { $"insert remote {environmentId}", $"update remote2 {environmentId}", $"delete {machine.Id} {environmentId} {environmentId}" }, Machine.ServerCalls);
                // The store no longer has the key, so the server-side fetch throws and the portal
                // surfaces it as an exception.
                Assert.Throws<Exception>(() => portal.Fetch(Request(machine.GetCriteria())));
            }
            finally
            {
                ApplicationContext.Current.RegisterContext<IDataPortalServer>(new DataPortalServer());
            }
        }

        [Fact]
        public void ExecuteAndSendRequest_RunTheActionOnTheStandIn()
        {
            var portal = new WebApiDataPortal();
            // Read first because the counter is static and other tests also run SumAction.
            int executions = SumAction.Executions;

            portal.Execute(Request(new SumAction { A = 1, B = 1 }));
            DataPortalActionResponse response = portal.SendRequest(Request(new SumAction { A = 2, B = 3 }));

            Assert.Equal(executions + 2, SumAction.Executions);
            Assert.Equal(5, Convert.ToInt32(response.Response));
            // A = -2 with B = 0 sums to -2. The action's message must reach the caller unchanged.
            Assert.Equal("negative sum", Assert.Throws<Exception>(() => portal.Execute(Request(new SumAction { A = -2 }))).Message);
        }

        [Fact]
        public async Task AsyncCalls_ReportProgressAndCompleteWithTheResult()
        {
            var portal = new WebApiDataPortal();
            var progress = new ProgressLog();
            await portal.ExecuteAsync(Request(new SumAction { A = 1, B = 1 }), progress, Timeout);
            Assert.Equal(new[] { "adding", "added" }, progress.Reports.Select(r => r.Text));

            progress = new ProgressLog();
            DataPortalActionResponse response = await portal.SendRequestAsync(Request(new SumAction { A = 4, B = 5 }), progress, Timeout);
            Assert.Equal(9, Convert.ToInt32(response.Response));
            // The 50 and 100 come from the two reports in SumAction.ExecuteAsync.
            Assert.Equal(new[] { 50, 100 }, progress.Reports.Select(r => r.Progress));

            // Async failures arrive as DataPortalException carrying the action's message, both
            // with and without a response.
            var error = await Assert.ThrowsAsync<DataPortalException>(() => portal.SendRequestAsync(Request(new SumAction { A = -1 }), new ProgressLog(), Timeout));
            Assert.Equal("negative sum", error.Message);
            await Assert.ThrowsAsync<DataPortalException>(() => portal.ExecuteAsync(Request(new SumAction { A = -1 }), new ProgressLog(), Timeout));
        }

        [Fact]
        public async Task Files_UploadDownloadAndDelete()
        {
            var portal = new WebApiDataPortal();
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string source = Path.Combine(work, "image.bin");
            // 9000 bytes, with i * 7 truncated to a byte so the content is not uniform.
            byte[] content = Enumerable.Range(0, 9000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(source, content);
            var progress = new ProgressLog();

            string id = await portal.UploadFileAsync(source, progress, CancellationToken.None);
            // The exact percentage sequence is asserted, including two final reports of 100.
            Assert.Equal(new[] { 0, 45, 91, 100, 100 }, progress.Reports.Select(r => r.Progress));
            string copy = Path.Combine(work, "copy.bin");
            await portal.DownloadAsync(id, copy, new ProgressLog(), CancellationToken.None);
            Assert.Equal(content, File.ReadAllBytes(copy));

            // Parent of site\css is site, the folder that gets uploaded. Its id starts with
            // "site.", and files inside it are addressed by their relative path.
            string folder = Directory.CreateDirectory(Path.Combine(work, "site", "css")).Parent.FullName;
            File.WriteAllText(Path.Combine(folder, "css", "main.css"), "body{}");
            progress = new ProgressLog();
            string folderId = await portal.UploadFolderAsync(folder, progress, CancellationToken.None);
            Assert.StartsWith("site.", folderId);
            Assert.True(progress.Reports.Last().Completed);
            await portal.DownloadAsync($"{folderId}/css/main.css", copy, new ProgressLog(), CancellationToken.None);
            Assert.Equal("body{}", File.ReadAllText(copy));

            // After deletion the same id can no longer be downloaded, and the error text contains
            // "not found".
            await portal.DeleteFile(id);
            var error = await Assert.ThrowsAsync<Exception>(() => portal.DownloadAsync(id, copy, new ProgressLog(), CancellationToken.None));
            Assert.Contains("not found", error.Message);
            await portal.DeleteFile(folderId);
        }
    }
}
