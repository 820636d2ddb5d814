// Stand-in for the product's data service: its file store. Uploads are kept in a folder under the
// machine's temporary path.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace BraviDor.DataService.StandIn
{
    /// <summary>
    /// Stores uploads under ids it assigns, serves downloads and deletes. A folder upload keeps
    /// the folder's tree under one id; a file in it is addressed as "folderId/relative/path".
    /// </summary>
    public static class FileApi
    {
        private static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BraviDorDataServiceStandIn")).FullName;

        public static void Map(WebApplication app)
        {
            app.MapPost("/api/files", (string name, HttpRequest request) => Store($"{name}.{Guid.NewGuid()}", request));
            app.MapPost("/api/folders", (string name) =>
            {
                string id = $"{name}.{Guid.NewGuid()}";
                Directory.CreateDirectory(Path.Combine(Root, id));
                return Results.Text(id);
            });
            app.MapPost("/api/folders/files", (string id, string path, HttpRequest request) => Store($"{id}/{path}", request));
            app.MapGet("/api/files", (string id) => File.Exists(Path.Combine(Root, id))
                ? Results.File(Path.Combine(Root, id), "application/octet-stream")
                : NotFound(id));
            app.MapDelete("/api/files", (string id) =>
            {
                string path = Path.Combine(Root, id);
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }
                else
                {
                    return NotFound(id);
                }
                return Results.Ok();
            });
        }

        private static IResult NotFound(string id)
        {
            return Results.Text($"File {id} not found.", statusCode: StatusCodes.Status404NotFound);
        }

        private static async Task<IResult> Store(string id, HttpRequest request)
        {
            string path = Path.Combine(Root, id);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
            {
                await request.Body.CopyToAsync(file);
            }
            return Results.Text(id);
        }
    }
}
