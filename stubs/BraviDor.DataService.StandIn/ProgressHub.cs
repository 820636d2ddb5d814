// Stand-in for the "ProgressHub" SignalR 2 hub of the product's data service (and of the VMware
// web API): the parts of the SignalR 2 protocol that Microsoft.AspNet.SignalR.Client 2.4.2 uses,
// over server-sent events. No server package for SignalR 2 restores here, so this is written.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraviDor.DataService.StandIn
{
    /// <summary>
    /// Ties each task id to the connection that registered it, and pushes that task's progress and
    /// completion messages to that connection.
    /// </summary>
    public class ProgressHub
    {
        private const string HubName = "ProgressHub";

        private readonly ConcurrentDictionary<string, Channel<string>> _connections = new ConcurrentDictionary<string, Channel<string>>();
        private readonly ConcurrentDictionary<string, string> _taskConnections = new ConcurrentDictionary<string, string>();
        private long _messageId;

        /// <summary>
        /// Maps the hub's endpoints under /signalr.
        /// </summary>
        public void Map(WebApplication app)
        {
            app.MapGet("/signalr/negotiate", (HttpRequest request) =>
            {
                string connectionId = Guid.NewGuid().ToString();
                _connections[connectionId] = Channel.CreateUnbounded<string>();
                return Results.Text(JsonConvert.SerializeObject(new
                {
                    Url = "/signalr",
                    ConnectionToken = connectionId,
                    ConnectionId = connectionId,
                    KeepAliveTimeout = (double?)null,
                    DisconnectTimeout = 30.0,
                    ConnectionTimeout = 110.0,
                    TryWebSockets = false,
                    ProtocolVersion = request.Query["clientProtocol"].ToString(),
                    TransportConnectTimeout = 5.0,
                    LongPollDelay = 0.0
                }), "application/json");
            });
            app.MapGet("/signalr/connect", Connect);
            app.MapGet("/signalr/start", () => Results.Text("{\"Response\":\"started\"}", "application/json"));
            app.MapPost("/signalr/send", Send);
            app.MapPost("/signalr/abort", (HttpRequest request) =>
            {
                if (_connections.TryRemove(request.Query["connectionToken"].ToString(), out Channel<string> channel))
                {
                    channel.Writer.TryComplete();
                }
                return Results.Ok();
            });
        }

        /// <summary>
        /// Calls SendProgress(progressJson) on the connection that registered the task.
        /// </summary>
        public void SendProgress(string taskId, string progressJson) => Call(taskId, "SendProgress", progressJson);

        /// <summary>
        /// Calls OnCompleted(resultJson) on the connection that registered the task.
        /// </summary>
        public void OnCompleted(string taskId, string resultJson) => Call(taskId, "OnCompleted", resultJson);

        private void Call(string taskId, string method, string argument)
        {
            if (_taskConnections.TryGetValue(taskId, out string connectionId) && _connections.TryGetValue(connectionId, out Channel<string> channel))
            {
                var invocation = new JObject { ["H"] = HubName, ["M"] = method, ["A"] = new JArray(argument) };
                channel.Writer.TryWrite(CreateMessage(new JArray(invocation)).ToString(Formatting.None));
            }
        }

        private JObject CreateMessage(JArray messages)
        {
            return new JObject { ["C"] = Interlocked.Increment(ref _messageId).ToString(), ["M"] = messages };
        }

        /// <summary>
        /// The server-sent events stream of one connection.
        /// </summary>
        private async Task Connect(HttpContext context, IHostApplicationLifetime lifetime)
        {
            if (!_connections.TryGetValue(context.Request.Query["connectionToken"].ToString(), out Channel<string> channel))
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            context.Response.ContentType = "text/event-stream";
            using (var stopping = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, lifetime.ApplicationStopping))
            {
                try
                {
                    await WriteEvent(context, "initialized", stopping.Token);
                    JObject initialization = CreateMessage(new JArray());
                    initialization["S"] = 1;
                    await WriteEvent(context, initialization.ToString(Formatting.None), stopping.Token);
                    await foreach (string message in channel.Reader.ReadAllAsync(stopping.Token))
                    {
                        await WriteEvent(context, message, stopping.Token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private static async Task WriteEvent(HttpContext context, string data, CancellationToken cancellationToken)
        {
            await context.Response.WriteAsync($"data: {data}\n\n", cancellationToken);
            await context.Response.Body.FlushAsync(cancellationToken);
        }

        /// <summary>
        /// A hub invocation {"H","M","A","I"}: RegisterTask(taskId) ties the task to the calling
        /// connection; the answer is {"I"}.
        /// </summary>
        private async Task<IResult> Send(HttpRequest request)
        {
            string connectionId = request.Query["connectionToken"].ToString();
            string body;
            using (var reader = new StreamReader(request.Body))
            {
                body = await reader.ReadToEndAsync();
            }
            // The client posts "data=..." form-encoded, but without a Content-Type.
            JObject invocation = JObject.Parse(QueryHelpers.ParseQuery(body)["data"].ToString());
            if (string.Equals((string)invocation["M"], "RegisterTask", StringComparison.OrdinalIgnoreCase))
            {
                _taskConnections[(string)invocation["A"][0]] = connectionId;
            }
            return Results.Text(new JObject { ["I"] = invocation["I"] }.ToString(Formatting.None), "application/json");
        }
    }
}
