// Stand-in for the product's data service: its data-portal web API, which runs each request
// through the library's own DataPortalServer.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.BusinessObjects.Utilities;
using BraviDor.Data.EventArgs;
using BraviDor.Data.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace BraviDor.DataService.StandIn
{
    /// <summary>
    /// POST api/dataportal/{operation} with a DataPortalRequest as JSON. The async operations
    /// answer at once and report their progress and completion on the ProgressHub, to the
    /// connection that registered the request's Id.
    /// </summary>
    public static class DataPortalApi
    {
        public static void Map(WebApplication app, ProgressHub hub)
        {
            IDataPortalServer server = new DataPortalServer();
            app.MapPost("/api/dataportal/{operation}", async (string operation, HttpRequest httpRequest) =>
            {
                DataPortalRequest request;
                using (var reader = new StreamReader(httpRequest.Body))
                {
                    request = JsonConvert.DeserializeObject<DataPortalRequest>(await reader.ReadToEndAsync(), AmJsonSerializerSettings.GetDeserializerSettings());
                }
                try
                {
                    switch (operation)
                    {
                        case "fetch":
                            return Json(server.Fetch(request));
                        case "insert":
                            server.Insert(request);
                            break;
                        case "update":
                            server.Update(request);
                            break;
                        case "delete":
                            server.Delete(request);
                            break;
                        case "execute":
                            server.Execute(request);
                            break;
                        case "sendrequest":
                            return Json(server.SendRequest(request));
                        case "executeasync":
                            RunTask<object>(hub, request.Id, async progress =>
                            {
                                await server.ExecuteAsync(request, progress, CancellationToken.None);
                                return null;
                            });
                            return Results.Accepted();
                        case "sendrequestasync":
                            RunTask(hub, request.Id, progress => server.SendRequestAsync(request, progress, CancellationToken.None));
                            return Results.Accepted();
                        default:
                            return Results.Text($"Unknown operation {operation}.", statusCode: StatusCodes.Status404NotFound);
                    }
                    return Results.Ok();
                }
                catch (Exception e)
                {
                    return Results.Text(e.Message, statusCode: StatusCodes.Status500InternalServerError);
                }
            });
        }

        private static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value, AmJsonSerializerSettings.GetSerializerSettings()), "application/json");
        }

        /// <summary>
        /// Runs the task in the background and sends its AmTaskResult, the result or the error,
        /// when it ends.
        /// </summary>
        private static void RunTask<TResult>(ProgressHub hub, string taskId, Func<IProgress<ProgressInfo>, Task<TResult>> run)
        {
            Task.Run(async () =>
            {
                var taskResult = new AmTaskResult<TResult>();
                try
                {
                    taskResult.Result = await run(new HubProgress(hub, taskId));
                }
                catch (Exception e)
                {
                    taskResult.IsFaulted = true;
                    taskResult.ErrorMessage = e.Message;
                }
                hub.OnCompleted(taskId, JsonConvert.SerializeObject(taskResult, AmJsonSerializerSettings.GetSerializerSettings()));
            });
        }

        /// <summary>
        /// Forwards each report to the hub as it is made, so reports keep their order.
        /// </summary>
        private class HubProgress : IProgress<ProgressInfo>
        {
            private readonly ProgressHub _hub;
            private readonly string _taskId;

            public HubProgress(ProgressHub hub, string taskId)
            {
                _hub = hub;
                _taskId = taskId;
            }

            public void Report(ProgressInfo value)
            {
                _hub.SendProgress(_taskId, JsonConvert.SerializeObject(value));
            }
        }
    }
}
