/*
 * Listens on a SignalR hub for the progress and final result of a server-side task, and lets a
 * caller wait for that result. The constructor connects at once and subscribes to the two hub
 * messages. The caller then registers a task id with RegisterTask and awaits Wait, which polls
 * until the completion handler has stored TaskResult and set the completion flag. Progress
 * messages are deserialized and handed to the caller's IProgress. The generic subclass replaces
 * only the completion handler so that it reads a typed result.
 */
using BraviDor.Data.Api;
using BraviDor.Data.BusinessObjects.Utilities;
using BraviDor.Data.EventArgs;
using BraviDor.Data.Threading;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BraviDor.Data.BusinessObjects.Client
{
    public class ProgressHubProxy
    {
        #region Properties

        protected IProgress<ProgressInfo> Progress { get; set; }

        protected CancellationToken CancellationToken { get; set; }

        protected HubConnection HubConnection { get; set; }

        protected IHubProxy HubProxy { get; set; }

        protected bool IsTaskCompleted { get; set; }

        public IAmTaskResult TaskResult { get; private set; }

        #endregion

        #region Events

        public event EventHandler ProgressChanged;

        public event EventHandler TaskCompleted;

        #endregion

        /// <summary>
        /// Sets nothing, so the progress sink, token and hub connection stay null.
        /// </summary>
        protected ProgressHubProxy() { }

        public ProgressHubProxy(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            Progress = progress;
            CancellationToken = cancellationToken;
            ConnectToSignalRHub();
        }

        protected void ConnectToSignalRHub()
        {
            // A connection replaced on reconnect is disposed, which stops it.
            HubConnection?.Dispose();
            HubConnection = new HubConnection(DataPortalWebApiUrl.BaseAddress.ToString());
            HubProxy = HubConnection.CreateHubProxy("ProgressHub");
            // Blocks until the connection is up; a failed start is thrown wrapped in an
            // AggregateException.
            HubConnection.Start().Wait();
            // The handlers are attached to the new proxy each time, so after a reconnect only the
            // new connection delivers messages.
            HubProxy.On<string>("SendProgress", OnProgressSent);
            // OnCompleted is virtual, so the delegate made here calls the generic subclass's
            // override when the result arrives.
            HubProxy.On<string>("OnCompleted", OnCompleted);
        }

        protected void OnProgressSent(string progressJson)
        {
            var progressInfo = JsonConvert.DeserializeObject<ProgressInfo>(progressJson);
            Progress.Report(progressInfo);
        }

        protected virtual void OnCompleted(string resultJson)
        {
            // Deserializing to an interface type relies on the type information in the JSON,
            // which the product's deserializer settings read.
            TaskResult = JsonConvert.DeserializeObject<IAmTaskResult>(resultJson, AmJsonSerializerSettings.GetDeserializerSettings());
            // Setting this after TaskResult is what ends the polling in Wait.
            IsTaskCompleted = true;
        }

        public async Task RegisterTask(string taskId)
        {
            bool succeeded = false;
            int tryCount = 0;
            // With a limit of three attempts, the first and second failures reconnect and retry,
            // the third rethrows, and a success on any attempt ends the loop.
            do
            {
                try
                {
                    tryCount++;
                    await HubProxy.Invoke("RegisterTask", taskId);
                    succeeded = true;
                }
                catch (Exception)
                {
                    if (tryCount == 3) throw;
                    ConnectToSignalRHub();
                }
            } while (!succeeded && tryCount < 3);
        }

        public void OnProgressChanged(System.EventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        public void OnTaskCompleted(System.EventArgs e)
        {
            TaskCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Polls every 500 ms until OnCompleted sets the flag; cancelling the token ends the wait
        /// by throwing from Task.Delay. Either way the hub connection is stopped.
        /// </summary>
        public async Task Wait()
        {
            try
            {
                while (!IsTaskCompleted)
                {
                    await Task.Delay(500, CancellationToken);
                }
            }
            finally
            {
                HubConnection?.Stop();
            }
        }
    }

    public class ProgressHubProxy<TResult> : ProgressHubProxy
    {
        #region Properties

        /// <summary>
        /// Hides the base TaskResult. Only this one is set by the override below, so through a
        /// ProgressHubProxy-typed reference the result reads null.
        /// </summary>
        public new AmTaskResult<TResult> TaskResult { get; private set; }

        #endregion

        public ProgressHubProxy(IProgress<ProgressInfo> progress, CancellationToken cancellationToken) : base(progress, cancellationToken) { }

        protected override void OnCompleted(string resultJson)
        {
            TaskResult = JsonConvert.DeserializeObject<AmTaskResult<TResult>>(resultJson, AmJsonSerializerSettings.GetDeserializerSettings());
            IsTaskCompleted = true;
        }
    }
}
