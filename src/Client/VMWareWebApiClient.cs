/*
 * Drives virtual machines through a web API by posting JSON. An instance first authenticates with
 * ConnectWebApi. It loads the templates, hosts, data stores and networks, then starts, restarts,
 * stops, deletes, reconfigures and creates machines. Before each machine action it registers a
 * fresh GUID task id with the progress hub, so the hub's progress and completion messages for that
 * task reach the two callbacks given to the constructor. CreateVM looks up names in the lists
 * filled by InitializeHypervisorData, so that method has to run first. A non-success HTTP status
 * becomes an Exception holding the response body.
 */
using BraviDor.Data.Api;
using BraviDor.Hypervisor.Entities;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace BraviDor.Data.BusinessObjects.Client
{
    /// <summary>
    /// Drives the virtualization server through its web API and receives task progress over a
    /// SignalR hub; it owns the HttpClient and the hub connection, and disposes them.
    /// </summary>
    public class VMWareWebApiClient : IDisposable
    {
        #region Fields

        /// <summary>
        /// Address of the virtualization server, sent only in the ConnectWebApi body; HTTP requests
        /// themselves go to VMWareWebApiUrl.BaseAddress.
        /// </summary>
        private readonly string _vmWareServerUrl;

        private readonly string _user;

        private readonly string _password;

        #endregion

        #region Properties

        private HttpClient HttpClient { get; set; }

        private HubConnection HubConnection { get; set; }

        private IHubProxy HubProxy { get; set; }

        /// <summary>
        /// The start of the hub connection; calls that register a task await it first.
        /// </summary>
        private Task HubStarted { get; set; }

        /// <summary>
        /// Templates, Hosts, Networks and DataStores are filled by InitializeHypervisorData and
        /// stay null until then; CreateVM reads all four.
        /// </summary>
        private IList<VirtualMachineTemplate> Templates { get; set; }

        private IList<Host> Hosts { get; set; }

        private IList<NetworkInfo> Networks { get; set; }

        private IList<DataStore> DataStores { get; set; }
        #endregion

        #region Constructors

        public VMWareWebApiClient(string vmWareServerUrl, string user, string password, Action<string> onSendprogressAction, Action<string> onCompletedAction)
        {
            _vmWareServerUrl = vmWareServerUrl;
            _user = user;
            _password = password;
            InitializeHttpClient();
            // The hub is started without being awaited; calls that register a task await the start,
            // so they do not run before the connection is up and see a failed start.
            HubStarted = InitializeProgressHub(onSendprogressAction, onCompletedAction);
        }
        #endregion

        #region Public Methods

        public async Task ConnectWebApi()
        {
            string connectionInfoJson = JsonConvert.SerializeObject(new ConnectionInfo(_vmWareServerUrl, _user, _password));
            // Encoding.Unicode sends the JSON as UTF-16, with that charset named in the content
            // type; every post in this class does the same.
            HttpResponseMessage result = await HttpClient.PostAsync(VMWareWebApiUrl.GetConnectActionRelativeUrl(), new StringContent(connectionInfoJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                // The exception message is the response body, whatever the server wrote there.
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }

        public async Task InitializeHypervisorData()
        {
            // The four lists load one after another. A failure stops the rest, and lists loaded
            // before it keep their new values.
            await GetTemplates();
            await GetHosts();
            await GetDataStores();
            await GetNetworks();
        }

        public async Task StartVM(string computerName)
        {
            string relativeUrl = VMWareWebApiUrl.GetStartActionRelativeUrl();
            // Building the body also registers a new task id with the hub, so the hub knows the
            // task before the server is asked to act.
            string requestJson = await CreateVMActionRequest(computerName);

            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(requestJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }

        public async Task RestartVM(string computerName, bool force = false)
        {
            string relativeUrl = VMWareWebApiUrl.GetRestartActionRelativeUrl();

            string requestJson = await CreateVMActionRequest(computerName);

            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(requestJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }

        public async Task StopVM(string computerName, bool force = false)
        {
            string relativeUrl = VMWareWebApiUrl.GetStopActionRelativeUrl();
            if (force)
            {
                // With force, the stop request goes to the same relative URL followed by /force.
                relativeUrl = $"{relativeUrl}/force";
            }
            string requestJson = await CreateVMActionRequest(computerName);

            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(requestJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }
        
        public async Task DeleteVM(string computerName, bool force = false)
        {
            string relativeUrl = VMWareWebApiUrl.GetDeleteActionRelativeUrl();
            if (force)
            {
                // With force, the delete goes to the relative URL followed by /permanently;
                // without it, the plain delete URL is used.
                relativeUrl = $"{relativeUrl}/permanently";
            }

            string requestJson = await CreateVMActionRequest(computerName);

            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(requestJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }
        
        public async Task SetVMResourcesConfiguration(string computerName, int cpuNum, int memoryMb)
        {
            var taskId = Guid.NewGuid();
            // Only name, CPU count, memory and task id are set; the other fields are serialized
            // with their default values.
            var virtualMachineInfo = new VirtualMachineInfo { Name = computerName, CpuNum = cpuNum, MemoryMb = memoryMb, TaskId = taskId };
            string actionRequest = JsonConvert.SerializeObject(virtualMachineInfo);
            // Waits for the hub start, and rethrows its failure, before the task is registered and
            // the request posted.
            await HubStarted;
            await HubProxy.Invoke("RegisterTask", taskId);
            string relativeUrl = VMWareWebApiUrl.GetConfigureActionRelativeUrl();
            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(actionRequest, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }

        public async Task CreateVM(string computerName, string templateName, string networkName, string hostName, string storageName)
        {
            // Names match ignoring case under the current culture, and with duplicates the first
            // in the loaded list wins. A missing name throws before any task is registered.
            var selectedTemplate = Templates.FirstOrDefault(t => string.Equals(t.Name, templateName, StringComparison.CurrentCultureIgnoreCase));
            if (selectedTemplate == null) throw new KeyNotFoundException($"Template named {templateName} not found");

            var selectedHost = Hosts.FirstOrDefault(h => string.Equals(h.Name, hostName, StringComparison.CurrentCultureIgnoreCase));
            if (selectedHost == null) throw new KeyNotFoundException($"Host named {hostName} not found");

            var selectedNetwork = Networks.FirstOrDefault(n => string.Equals(n.Name, networkName, StringComparison.CurrentCultureIgnoreCase));
            if (selectedNetwork == null) throw new KeyNotFoundException($"Network named {networkName} not found");

            var selectedDataStore = DataStores.FirstOrDefault(ds => string.Equals(ds.Name, storageName, StringComparison.CurrentCultureIgnoreCase));
            if (selectedDataStore == null) throw new KeyNotFoundException($"DataStore named {storageName} not found");
            Guid taskId = Guid.NewGuid();
            // The whole template object is sent, but only the names of the host, network and data
            // store.
            var virtualMachineInfo = new VirtualMachineInfo
            {
                Name = computerName,
                Template = selectedTemplate,
                Host = selectedHost.Name,
                NetworkName = selectedNetwork.Name,
                DataStoreName = selectedDataStore.Name,
                TaskId = taskId
            };
            // Serialized before the hub wait, so a serialization failure happens before any task
            // is registered.
            var vmInfoJson = JsonConvert.SerializeObject(virtualMachineInfo);

            await HubStarted;
            await HubProxy.Invoke("RegisterTask", taskId);
            string relativeUrl = VMWareWebApiUrl.GetCreateActionRelativeUrl();
            HttpResponseMessage result = await HttpClient.PostAsync(relativeUrl, new StringContent(vmInfoJson, Encoding.Unicode, "application/json"));
            if (!result.IsSuccessStatusCode)
            {
                throw new Exception(await result.Content.ReadAsStringAsync());
            }
        }

        #endregion

        #region Private methods
        
        private void InitializeHttpClient()
        {
            // The base address and accept header are set once and shared by every request this
            // instance makes.
            HttpClient = new HttpClient { BaseAddress = VMWareWebApiUrl.BaseAddress };
            HttpClient.DefaultRequestHeaders.Accept.Clear();
            HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// A failure to start the hub is thrown by the next call that registers a task.
        /// </summary>
        private async Task InitializeProgressHub(Action<string> onSendprogressAction, Action<string> onCompletedAction)
        {
            HubConnection = new HubConnection(VMWareWebApiUrl.BaseAddress.ToString());
            HubProxy = HubConnection.CreateHubProxy("ProgressHub");
            // The callbacks get the raw JSON string of each hub message; this class does not parse
            // it.
            HubProxy.On("SendProgress", onSendprogressAction);
            HubProxy.On("OnCompleted", onCompletedAction);

            // The handlers are attached before the start, so they are in place from the moment the
            // connection opens.
            await HubConnection.Start();
        }

        private async Task<string> CreateVMActionRequest(string virtualMachineName)
        {
            // A new GUID for each action, so each request's progress messages carry their own task
            // id.
            Guid taskId = Guid.NewGuid();
            await HubStarted;
            await HubProxy.Invoke("RegisterTask", taskId);
            var request = new VirtualMachineAction { VmName = virtualMachineName, TaskId = taskId };
            return JsonConvert.SerializeObject(request);
        }

        private async Task GetHosts()
        {
            HttpResponseMessage response = await HttpClient.GetAsync(VMWareWebApiUrl.GetHostsActionRelativeUrl());
            // The body is read before the status check, so a failure's exception message is the
            // server's reply; the other list loaders do the same.
            string json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(json);
            }
            Hosts = JsonConvert.DeserializeObject<List<Host>>(json);
        }

        private async Task GetTemplates()
        {
            HttpResponseMessage response = await HttpClient.GetAsync(VMWareWebApiUrl.GetTemplatesActionRelativeUrl());
            string json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(json);
            }
            Templates = JsonConvert.DeserializeObject<List<VirtualMachineTemplate>>(json);
        }

        private async Task GetDataStores()
        {
            // Unlike hosts and templates, the data store and network paths are written here rather
            // than taken from VMWareWebApiUrl.
            HttpResponseMessage response = await HttpClient.GetAsync("api/hypervisors/vmware/storage");
            string json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(json);
            }
            DataStores = JsonConvert.DeserializeObject<List<DataStore>>(json);
        }
        
        private async Task GetNetworks()
        {
            HttpResponseMessage response = await HttpClient.GetAsync("api/hypervisors/vmware/networks");
            string json = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(json);
            }
            Networks = JsonConvert.DeserializeObject<List<NetworkInfo>>(json);
        }

        public void Dispose()
        {
            // Both objects exist once the constructor returns, because the hub method creates its
            // connection synchronously, before its first await.
            HttpClient.Dispose();
            // Disposing the hub connection stops it.
            HubConnection.Dispose();
        }

        #endregion

    }
}
