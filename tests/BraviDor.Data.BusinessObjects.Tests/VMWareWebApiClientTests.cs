/*
 * Runs VMWareWebApiClient against the VMWareApi service inside the shared StandIn app. It checks
 * the connection details, creating VMs, state changes, refusal of unknown names, and how long the
 * progress hub subscription lasts. The completion callback releases a semaphore, and each test
 * waits on it before reading the VM from the server-side inventory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.BusinessObjects.Client;
using BraviDor.DataService.StandIn;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    [Collection("StandIn")]
    public class VMWareWebApiClientTests
    {
        /// <summary>
        /// The service instance from the fixture's container, so tests read the same inventory the
        /// client changed.
        /// </summary>
        private readonly VMWareApi _vmWare;
        private readonly ProgressHub _hub;
        /// <summary>
        /// Concurrent queues, because the callbacks can run on other threads than the test.
        /// </summary>
        private readonly ConcurrentQueue<string> _progress = new ConcurrentQueue<string>();
        private readonly ConcurrentQueue<string> _completions = new ConcurrentQueue<string>();
        /// <summary>
        /// Starts at zero and is released once per completion message, so each WaitForCompletion
        /// takes exactly one completion.
        /// </summary>
        private readonly SemaphoreSlim _completed = new SemaphoreSlim(0);

        public VMWareWebApiClientTests(StandInFixture standIn)
        {
            _vmWare = standIn.App.Services.GetRequiredService<VMWareApi>();
            _hub = standIn.Hub;
        }

        private VMWareWebApiClient NewClient()
        {
            // Progress messages are queued as they arrive. Each completion stores its JSON and
            // then releases the semaphore.
            return new VMWareWebApiClient("https://vcenter.test/sdk", "admin", "secret", _progress.Enqueue, json =>
            {
                _completions.Enqueue(json);
                _completed.Release();
            });
        }

        /// <summary>
        /// Builds the client as a caller does: construct, connect, read the inventory.
        /// </summary>
        private async Task<VMWareWebApiClient> Connect()
        {
            VMWareWebApiClient client = NewClient();
            await client.ConnectWebApi();
            await client.InitializeHypervisorData();
            return client;
        }

        private async Task<VMWareApi.VirtualMachine> WaitForCompletion(string vmName)
        {
            // Fails the test if no completion comes within 10 seconds. TryGetValue leaves vm null
            // for a VM no longer in the inventory, which the delete check at the end relies on.
            Assert.True(await _completed.WaitAsync(TimeSpan.FromSeconds(10)));
            _vmWare.VirtualMachines.TryGetValue(vmName, out VMWareApi.VirtualMachine vm);
            return vm;
        }

        [Fact]
        public async Task CreateVM_AddsItToTheInventoryAndReportsProgress()
        {
            using (VMWareWebApiClient client = await Connect())
            {
                Assert.Equal("admin", _vmWare.Connection.User);
                Assert.Equal("https://vcenter.test/sdk", _vmWare.Connection.Url);

                // The names are given in mixed case and still resolve. The inventory keeps the
                // template and network in their listed casing and the host and datastore in lower
                // case.
                await client.CreateVM("web01", "ubuntu 22.04", "vm network", "ESX02", "SSD01");
                VMWareApi.VirtualMachine vm = await WaitForCompletion("web01");

                Assert.Equal(VMWareApi.Stopped, vm.State);
                Assert.Equal("Ubuntu 22.04", vm.Info.Template.Name);
                Assert.Equal("esx02", vm.Info.Host);
                Assert.Equal("VM Network", vm.Info.NetworkName);
                Assert.Equal("ssd01", vm.Info.DataStoreName);
                // Exactly two progress messages and one completion mention creating web01.
                Assert.Equal(2, _progress.Count(p => p.Contains("Creating web01")));
                Assert.Contains("Creating web01", _completions.Single());
            }
        }

        [Fact]
        public async Task Actions_ChangeTheVMState()
        {
            using (VMWareWebApiClient client = await Connect())
            {
                await client.CreateVM("app01", "Windows Server 2019", "Backup", "esx01", "datastore1");
                await WaitForCompletion("app01");

                var states = new List<string>();
                // Awaits the action, then its completion, and records the VM's state at that
                // moment, or null if it is gone.
                async Task Record(Task action) { await action; states.Add((await WaitForCompletion("app01"))?.State); }
                await Record(client.StartVM("app01"));
                await Record(client.StopVM("app01"));
                await Record(client.RestartVM("app01"));
                // The two stop forms both end in Stopped but send different progress texts, which
                // are checked at the end.
                await Record(client.StopVM("app01", true));
                await Record(client.SetVMResourcesConfiguration("app01", 4, 8192));
                Assert.Equal(4, _vmWare.VirtualMachines["app01"].Info.CpuNum);
                Assert.Equal(8192, _vmWare.VirtualMachines["app01"].Info.MemoryMb);
                await Record(client.DeleteVM("app01"));
                // A VM removed from the inventory is unknown to later actions.
                await Assert.ThrowsAsync<Exception>(() => client.StartVM("app01"));
                // Restart ends Running, the resource change leaves the VM Stopped, and a plain
                // delete keeps the VM in the inventory as Removed.
                Assert.Equal(new[] { "Running", "Stopped", "Running", "Stopped", "Stopped", "Removed" }, states);

                await client.CreateVM("app02", "Windows Server 2019", "Backup", "esx01", "datastore1");
                await WaitForCompletion("app02");
                // Deleting with true takes the VM out of the inventory, so WaitForCompletion
                // returns null.
                await client.DeleteVM("app02", true);
                Assert.Null(await WaitForCompletion("app02"));
                Assert.Contains(_progress, p => p.Contains("Powering off app01"));
                Assert.Contains(_progress, p => p.Contains("Shutting down app01"));
            }
        }

        [Fact]
        public async Task Hub_StartsBeforeTheFirstActionAndStopsOnDispose()
        {
            Guid createTaskId;
            using (VMWareWebApiClient client = await Connect())
            {
                await client.CreateVM("hub01", "Ubuntu 22.04", "Backup", "esx01", "ssd01");
                // The task id is kept so a late message for it can be sent after the client is
                // gone.
                createTaskId = (await WaitForCompletion("hub01")).Info.TaskId;
            }
            // The disposed client's connection no longer receives its task's messages.
            _hub.OnCompleted(createTaskId.ToString(), "late");
            // One second is long enough to show that no completion arrived.
            Assert.False(await _completed.WaitAsync(TimeSpan.FromSeconds(1)));

            // Neither ConnectWebApi nor InitializeHypervisorData is called, yet StartVM must still
            // get its completion through the hub.
            using (VMWareWebApiClient client = NewClient())
            {
                await client.StartVM("hub01");
                Assert.Equal(VMWareApi.Running, (await WaitForCompletion("hub01")).State);
            }
        }

        [Fact]
        public async Task UnknownNames_AreRefused()
        {
            using (VMWareWebApiClient client = await Connect())
            {
                // Each call names one unknown item (template, host, network, then datastore) and
                // must be refused before any VM is added.
                await Assert.ThrowsAsync<KeyNotFoundException>(() => client.CreateVM("x", "Solaris", "Backup", "esx01", "ssd01"));
                await Assert.ThrowsAsync<KeyNotFoundException>(() => client.CreateVM("x", "Ubuntu 22.04", "Backup", "esx09", "ssd01"));
                await Assert.ThrowsAsync<KeyNotFoundException>(() => client.CreateVM("x", "Ubuntu 22.04", "Internet", "esx01", "ssd01"));
                await Assert.ThrowsAsync<KeyNotFoundException>(() => client.CreateVM("x", "Ubuntu 22.04", "Backup", "esx01", "nas"));
                Assert.False(_vmWare.VirtualMachines.ContainsKey("x"));

                var error = await Assert.ThrowsAsync<Exception>(() => client.StartVM("ghost"));
                Assert.Equal("Virtual machine ghost not found.", error.Message);
                // Refused calls send no progress at all.
                Assert.Empty(_progress);
            }
        }
    }
}
