/*
 * Checks that ObjectMapper.From(...).To(...) copies data both ways between the Machine business
 * object and MachineEntity. It covers renamed and ignored properties, nested disk lists with
 * back-references to their parent, widening of value types, and the entity's custom-mapping hook.
 */
using System.Linq;
using BraviDor.Data.BusinessObjects.Mapper;
using BraviDor.Data.Domain.Tests;
using BraviDor.Data.Entities.Tests;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    public class MapperTests
    {
        [Fact]
        public void From_BusinessObjectTo_Entity()
        {
            // ComputerName carries MappedTo("HostName") and Notes carries MappingIgnore, so
            // "app01" must land in HostName, and the entity's own ComputerName and Notes must stay
            // null.
            var machine = new Machine { Name = "app", ComputerName = "app01", Notes = "private" };
            machine.Disks.Add(new Disk { Name = "os", Size = "40G" });
            machine.Disks.Add(new Disk { Name = "data", Size = "1T" });
            machine.Tags.Add("prod");
            var entity = new MachineEntity();

            ObjectMapper.From(machine).To(entity);

            // Id is never set here; the test only requires the entity to get whatever Id the
            // machine already holds.
            Assert.Equal(machine.Id, entity.Id);
            Assert.Equal("app", entity.Name);
            Assert.Equal("app01", entity.HostName);
            Assert.Null(entity.ComputerName);
            Assert.Null(entity.Notes);
            Assert.Equal(new[] { "os:40G", "data:1T" }, entity.Disks.Select(d => $"{d.Name}:{d.Size}"));
            // DiskEntity.Machine is marked MappedToDependableParent, so every mapped disk must
            // point back at the entity that received the list.
            Assert.All(entity.Disks, d => Assert.Same(entity, d.Machine));
            // Machine has no Summary; MachineEntity.DoCustomMapping builds it from the
            // already-copied Name and HostName, so "app" and "app01" give "app on app01".
            Assert.Equal("app on app01", entity.Summary);
            // Value types are converted to the target's type, nullable ones included.
            Assert.Equal(2L, entity.Cores);
            // The int list {80} on Machine becomes a List<long?> holding 80.
            Assert.Equal(new long?[] { 80 }, entity.Ports);
            Assert.Equal(new[] { "prod" }, entity.Tags);

            // An override keeps the mapping attribute of the base property.
            ObjectMapper.From(new ServerMachine { ComputerName = "srv01" }).To(entity);
            Assert.Equal("srv01", entity.HostName);
        }

        [Fact]
        public void From_EntityTo_BusinessObject()
        {
            // HostName is left null here, and the test expects ComputerName "db01" from the
            // entity's property of the same name.
            var entity = new MachineEntity { Name = "db", ComputerName = "db01", Disks = new System.Collections.Generic.List<DiskEntity> { new DiskEntity { Name = "log" } } };
            var machine = new Machine();

            ObjectMapper.From(entity).To(machine);

            Assert.Equal("db", machine.Name);
            Assert.Equal("db01", machine.ComputerName);
            // The business-object strategy hands the mapped list its new parent.
            Assert.Same(machine, machine.Disks.Single().Parent);
            Assert.Equal("log", machine.Disks[0].Name);
        }
    }
}
