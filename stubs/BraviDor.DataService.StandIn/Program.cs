// Stand-in for the product's data service and VMware web API, which are not part of this library
// and can't be had here. See README.md: dotnet run --project stubs/BraviDor.DataService.StandIn -- --urls http://127.0.0.1:5080
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace BraviDor.DataService.StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the stand-in with its ProgressHub, data-portal, file and VMware endpoints; tests
        /// start it in their own process, where their business-object and action types are loaded.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton<ProgressHub>();
            builder.Services.AddSingleton<VMWareApi>();
            WebApplication app = builder.Build();
            var hub = app.Services.GetRequiredService<ProgressHub>();
            hub.Map(app);
            DataPortalApi.Map(app, hub);
            FileApi.Map(app);
            app.Services.GetRequiredService<VMWareApi>().Map(app, hub);
            return app;
        }
    }
}
