/*
 * Runs the StandIn program inside the test process and waits until it is listening. It then sets
 * both static web-API base addresses to the address the server actually bound. The StandIn
 * collection shares one instance across every test class that joins it, so the server starts once
 * and is stopped in Dispose.
 */
using System;
using System.Linq;
using BraviDor.Data.Api;
using BraviDor.DataService.StandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    /// <summary>
    /// Starts the stand-in on a free loopback port in this process and points the library's web-API
    /// addresses at it.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public StandInFixture()
        {
            // Port 0 lets the server pick any free port, and the warning log level keeps request
            // logs out of test output.
            App = Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            App.StartAsync().GetAwaiter().GetResult();
            // The bound address is only known after StartAsync. The trailing slash makes relative
            // request paths resolve under it instead of replacing its last segment.
            var address = new Uri(App.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/");
            // Both addresses are static, so every client created afterwards, in any test of the
            // collection, calls this server.
            DataPortalWebApiUrl.BaseAddress = address;
            VMWareWebApiUrl.BaseAddress = address;
        }

        public WebApplication App { get; }

        public ProgressHub Hub => App.Services.GetRequiredService<ProgressHub>();

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// This name must match the [Collection("StandIn")] attribute on the test classes that share
    /// the fixture.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
