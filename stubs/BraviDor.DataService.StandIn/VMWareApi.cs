// Stand-in for the VMware web API, which commands hypervisors and is not rebuilt here: it keeps an
// inventory in memory and reports each action's progress and end on the shared ProgressHub.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BraviDor.Data.Api;
using BraviDor.Data.EventArgs;
using BraviDor.Data.Threading;
using BraviDor.Hypervisor.Entities;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json;
using ConnectionInfo = BraviDor.Hypervisor.Entities.ConnectionInfo;

namespace BraviDor.DataService.StandIn
{
    /// <summary>
    /// Answers at the URLs VMWareWebApiUrl gives. Bodies are read in the charset their
    /// Content-Type names; the client posts UTF-16.
    /// </summary>
    public class VMWareApi
    {
        public const string Running = "Running";
        public const string Stopped = "Stopped";
        /// <summary>
        /// Removed from the inventory by a plain delete; its files stay on the datastore.
        /// </summary>
        public const string Removed = "Removed";

        public List<VirtualMachineTemplate> Templates { get; } = new List<VirtualMachineTemplate> { new VirtualMachineTemplate { Name = "Windows Server 2019" }, new VirtualMachineTemplate { Name = "Ubuntu 22.04" } };

        public List<Host> Hosts { get; } = new List<Host> { new Host { Name = "esx01" }, new Host { Name = "esx02" } };

        public List<DataStore> DataStores { get; } = new List<DataStore> { new DataStore { Name = "datastore1" }, new DataStore { Name = "ssd01" } };

        public List<NetworkInfo> Networks { get; } = new List<NetworkInfo> { new NetworkInfo { Name = "VM Network" }, new NetworkInfo { Name = "Backup" } };

        /// <summary>
        /// The virtual machines created through the stand-in, by name, ignoring case.
        /// </summary>
        public ConcurrentDictionary<string, VirtualMachine> VirtualMachines { get; } = new ConcurrentDictionary<string, VirtualMachine>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The server, user and password of the last connect.
        /// </summary>
        public ConnectionInfo Connection { get; private set; }

        public void Map(WebApplication app, ProgressHub hub)
        {
            app.MapPost(Route(VMWareWebApiUrl.GetConnectActionRelativeUrl()), async (HttpRequest request) =>
            {
                Connection = await Read<ConnectionInfo>(request);
                return Results.Ok();
            });
            app.MapGet(Route(VMWareWebApiUrl.GetTemplatesActionRelativeUrl()), () => Json(Templates));
            app.MapGet(Route(VMWareWebApiUrl.GetHostsActionRelativeUrl()), () => Json(Hosts));
            app.MapGet("/api/hypervisors/vmware/storage", () => Json(DataStores));
            app.MapGet("/api/hypervisors/vmware/networks", () => Json(Networks));

            app.MapPost(Route(VMWareWebApiUrl.GetCreateActionRelativeUrl()), async (HttpRequest request) =>
            {
                var info = await Read<VirtualMachineInfo>(request);
                if (info.Template == null || !Templates.Any(t => string.Equals(t.Name, info.Template.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    return Results.Text($"Template {info.Template?.Name} not found.", statusCode: StatusCodes.Status404NotFound);
                }
                return Act(hub, info.TaskId, $"Creating {info.Name}", () => VirtualMachines[info.Name] = new VirtualMachine { Info = info, State = Stopped });
            });
            app.MapPost(Route(VMWareWebApiUrl.GetConfigureActionRelativeUrl()), async (HttpRequest request) =>
            {
                var info = await Read<VirtualMachineInfo>(request);
                return Act(hub, info.Name, info.TaskId, $"Configuring {info.Name}", vm =>
                {
                    vm.Info.CpuNum = info.CpuNum;
                    vm.Info.MemoryMb = info.MemoryMb;
                });
            });
            MapAction(app, hub, VMWareWebApiUrl.GetStartActionRelativeUrl(), "Starting", vm => vm.State = Running);
            MapAction(app, hub, VMWareWebApiUrl.GetRestartActionRelativeUrl(), "Restarting", vm => vm.State = Running);
            MapAction(app, hub, VMWareWebApiUrl.GetStopActionRelativeUrl(), "Shutting down", vm => vm.State = Stopped);
            MapAction(app, hub, VMWareWebApiUrl.GetStopActionRelativeUrl() + "/force", "Powering off", vm => vm.State = Stopped);
            MapAction(app, hub, VMWareWebApiUrl.GetDeleteActionRelativeUrl(), "Removing", vm => vm.State = Removed);
            MapAction(app, hub, VMWareWebApiUrl.GetDeleteActionRelativeUrl() + "/permanently", "Deleting", vm => VirtualMachines.TryRemove(vm.Info.Name, out _));
        }

        private void MapAction(WebApplication app, ProgressHub hub, string relativeUrl, string actionName, Action<VirtualMachine> change)
        {
            app.MapPost(Route(relativeUrl), async (HttpRequest request) =>
            {
                var action = await Read<VirtualMachineAction>(request);
                return Act(hub, action.VmName, action.TaskId, $"{actionName} {action.VmName}", change);
            });
        }

        /// <summary>
        /// Refuses a name that is not in the inventory; a VM removed by a plain delete counts as
        /// unknown.
        /// </summary>
        private IResult Act(ProgressHub hub, string vmName, Guid taskId, string text, Action<VirtualMachine> change)
        {
            if (!VirtualMachines.TryGetValue(vmName, out VirtualMachine vm) || vm.State == Removed)
            {
                return Results.Text($"Virtual machine {vmName} not found.", statusCode: StatusCodes.Status404NotFound);
            }
            return Act(hub, taskId, text, () => change(vm));
        }

        /// <summary>
        /// Reports the start, makes the change, then reports the end and the completion to the
        /// connection that registered the task.
        /// </summary>
        private static IResult Act(ProgressHub hub, Guid taskId, string text, Action change)
        {
            string id = taskId.ToString();
            hub.SendProgress(id, JsonConvert.SerializeObject(new ProgressInfo { Progress = 0, Text = text }));
            change();
            hub.SendProgress(id, JsonConvert.SerializeObject(new ProgressInfo { Progress = 100, Text = text, Completed = true }));
            hub.OnCompleted(id, JsonConvert.SerializeObject(new AmTaskResult<string> { Result = text }));
            return Results.Ok();
        }

        private static string Route(string relativeUrl) => "/" + relativeUrl;

        private static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json");

        private static async Task<T> Read<T>(HttpRequest request)
        {
            Encoding encoding = MediaTypeHeaderValue.Parse(request.ContentType).Encoding ?? Encoding.UTF8;
            using (var reader = new StreamReader(request.Body, encoding))
            {
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
            }
        }

        /// <summary>
        /// A virtual machine of the inventory and its state: Running, Stopped or Removed.
        /// </summary>
        public class VirtualMachine
        {
            public VirtualMachineInfo Info { get; set; }

            public string State { get; set; }
        }
    }
}
