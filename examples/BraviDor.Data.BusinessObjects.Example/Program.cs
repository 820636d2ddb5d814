/*
 * Shows a validated business object end to end, with the data portal's server-side hooks
 * overridden to keep host names in a static in-memory table. Main checks the validation rules,
 * fixes the host name, saves twice, clones, maps to an entity and deletes. Each hook prints the
 * operation and the table's size, so the console shows how each call on the object reached the
 * storage. Every Server instance shares the one table, keyed by the Id as text.
 */
using System;
using System.Collections.Generic;
using BraviDor.Data.BusinessObjects;
using BraviDor.Data.BusinessObjects.Mapper;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.BusinessObjects.Validation.Attributes;
using BraviDor.Data.Entities.Example;

namespace BraviDor.Data.Domain.Example
{
    /// <summary>
    /// A business object with validation attributes; its server-side methods keep it in memory.
    /// </summary>
    [Serializable]
    public class Server : ConcreteObject<Server>
    {
        /// <summary>
        /// Static, so clones and separate instances read and write the same entries; it holds only
        /// host names, keyed by the Id's string form.
        /// </summary>
        private static readonly Dictionary<string, string> Storage = new Dictionary<string, string>();

        [AmStringLength(15)]
        [AmRegex("^[a-z0-9-]+$")]
        public string HostName { get; set; }

        protected override DataPortalResult CreateInObject(object obj, Guid environmentId) => Store("insert", (Server)obj);

        protected override DataPortalResult UpdateInObject(object obj, Guid environmentId) => Store("update", (Server)obj);

        /// <summary>
        /// Result is the stored host name, not a Server. An id that was never stored, or was
        /// deleted, makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        protected override DataPortalResult FetchInObject(Criteria criteria) => new DataPortalResult { Result = Storage[criteria.Id] };

        protected override void DeleteInObject(Criteria criteria)
        {
            // Remove of an absent key returns false and does nothing, so a second delete only
            // prints an unchanged count.
            Storage.Remove(criteria.Id);
            Console.WriteLine($"  server: delete {criteria.Id}, {Storage.Count} stored");
        }

        private static DataPortalResult Store(string operation, Server server)
        {
            // The indexer adds or replaces, so insert and update share this path and saving one Id
            // twice still leaves a single entry.
            Storage[server.Id.ToString()] = server.HostName;
            Console.WriteLine($"  server: {operation} {server.Name} ({server.HostName}), {Storage.Count} stored");
            return new DataPortalResult();
        }
    }

    public static class Program
    {
        public static void Main()
        {
            // "Web Server 01" is 13 characters, within the length of 15, but its capitals and
            // spaces fall outside the pattern's character class.
            var server = new Server { Name = "Web server", HostName = "Web Server 01" };
            Console.WriteLine($"1. Valid: {server.IsValid()}");
            Console.Write(server.GetBrokenRules().ToString());

            // "web-01" holds only lower-case letters, digits and a hyphen, and is 6 characters
            // long.
            server.HostName = "web-01";
            Console.WriteLine($"2. Valid after fixing the host name: {server.IsValid()}");

            Console.WriteLine("3. Save twice through the default data portal:");
            server.Save();
            server.HostName = "web-02";
            server.Save();

            Server clone = server.Clone();
            // Prints whether the copy keeps the Id and whether it is a separate instance.
            Console.WriteLine($"4. Clone: {clone.Name} ({clone.HostName}), same id: {clone.Id == server.Id}, same object: {ReferenceEquals(clone, server)}");

            // ServerEntity has Id, Name and HostName, the same names as the values printed from
            // server.
            var entity = new ServerEntity();
            ObjectMapper.From(server).To(entity);
            Console.WriteLine($"5. Mapped to an entity: {entity.Name} ({entity.HostName}), id {entity.Id}");

            Console.WriteLine("6. Delete:");
            server.Delete();
        }
    }
}

namespace BraviDor.Data.Entities.Example
{
    /// <summary>
    /// The storage-side shape of a server.
    /// </summary>
    public class ServerEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string HostName { get; set; }
    }
}
