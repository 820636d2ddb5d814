/*
 * Tests the business-object base types through the test domain types: validation by attributes and
 * custom rules, save and delete through the data portal, cloning, parent links and criteria. Each
 * test builds its objects from scratch. Machine.ServerCalls is a static log of what reached the
 * server side, so tests that read it clear it first and then compare the exact calls in order.
 * Lock checks are counted on the machine's TestLock, which shows whether a save got past
 * validation.
 */
using System;
using System.Linq;
using BraviDor.Data.BusinessObjects;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.Data.BusinessObjects.Validation;
using BraviDor.Data.Domain.Tests;
using BraviDor.Data.Exceptions;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    public class BusinessObjectTests
    {
        [Fact]
        public void Validation_ReportsAttributeAndCustomRules()
        {
            // A fresh machine starts valid, so every broken rule below comes from the changes the
            // test makes.
            var machine = new Machine();
            Assert.True(machine.IsValid());
            Assert.Empty(machine.GetBrokenRules());

            // The 26-character value breaks the 15-character attribute limit and the custom rule.
            // That is why ComputerName is expected twice, and the empty Name adds the third entry.
            machine.ComputerName = "Web Server 2019 Datacenter";
            machine.Name = "";
            Assert.False(machine.IsValid());
            // Both lists are sorted, so only which properties broke is checked, not the order the
            // rules ran in.
            Assert.Equal(new[] { "ComputerName", "Name", "ComputerName" }.OrderBy(n => n), machine.GetBrokenRules().Select(r => r.PropertyName).OrderBy(n => n));
            Assert.Contains("can not be longer than \"15\"", machine.GetBrokenRules().ToString());

            // IsPropertyValid runs the attribute rules only, not the custom regex rule.
            Assert.Equal(new[] { "Property \"ComputerName\" can not be longer than \"15\" characters" }, machine.IsPropertyValid("ComputerName").ErrorMessages);
            // "PC01" satisfies the length rule, so the property check passes while the object
            // stays invalid because Name is still empty.
            machine.ComputerName = "PC01";
            Assert.True(machine.IsPropertyValid("ComputerName").IsValid);
            Assert.False(machine.IsValid());
            Assert.Equal(2, machine.GetBrokenRules(true).Count);

            // An override keeps the validation attribute of the base property.
            var server = new ServerMachine { ComputerName = "averyveryverylongname" };
            Assert.False(server.IsPropertyValid("ComputerName").IsValid);
            Assert.False(server.IsValid());
        }

        [Fact]
        public void Validation_NestedObjectThroughSimpleValidator()
        {
            // The nested disk has a null Name, and the holder passes all its own checks. Any
            // message the validator reports must therefore come from the Disk property named in
            // its constructor.
            var disk = new Disk { Name = null };
            var holder = new DiskHolder { Disk = disk };
            // The disk's own rules run first, before the holder is validated through the
            // SimpleValidator.
            disk.IsValid();

            var validator = new SimpleValidator(nameof(DiskHolder.Disk));
            validator.Validate(holder);
            Assert.Equal(new[] { "Property \"Name\" cannot be empty" }, validator.ValidationResult.ErrorMessages);

            // With no nested object there is nothing to check, so the same validator reports the
            // holder as valid.
            holder.Disk = null;
            validator.Validate(holder);
            Assert.True(validator.ValidationResult.IsValid);
        }

        [Fact]
        public void Validation_NullValueThrowsFromRules()
        {
            // A null ComputerName is not reported as a broken rule; the rules throw instead.
            var machine = new Machine { ComputerName = null };
            Assert.Throws<NoNullValueAllowedException>(() => machine.IsValid());
        }

        [Fact]
        public void Save_InsertsThenUpdatesWithEnvironmentId()
        {
            var environmentId = Guid.NewGuid();
            var machine = new Machine { Name = "db" };
            machine.SetEnvironmentId(environmentId);
            // The static call log is cleared so that only this test's two saves are compared.
            Machine.ServerCalls.Clear();

            // The first save of a new object is an insert and the second is an update, and both
            // carry the environment id set above. The lock is checked once per save, giving a
            // count of 2.
            machine.Save();
            machine.Name = "db2";
            machine.Save();

            Assert.Equal(new[] { $"insert db {environmentId}", $"update db2 {environmentId}" }, Machine.ServerCalls);
            Assert.Equal(2, ((TestLock)machine.Lock).Checks);
        }

        [Fact]
        public void Save_InvalidObjectThrowsBeforeTheLockCheck()
        {
            // Validation fails before anything else, so the lock is never consulted and its check
            // count stays 0.
            var machine = new Machine { ComputerName = "not valid!" };
            Assert.Throws<InvalidBusinessObjectException>(() => machine.Save());
            Assert.Equal(0, ((TestLock)machine.Lock).Checks);
        }

        [Fact]
        public void SaveAndDelete_LockedObjectStopsBeforeThePortal()
        {
            var machine = new Machine();
            // A locked object must throw before reaching the server, which the empty call log then
            // proves for both save and delete.
            machine.Lock.Locked = true;
            Machine.ServerCalls.Clear();

            Assert.Throws<InvalidOperationException>(() => machine.Save());
            Assert.Throws<InvalidOperationException>(() => machine.Delete());
            Assert.Empty(Machine.ServerCalls);
        }

        [Fact]
        public void Delete_ReachesDeleteInObjectWithTheCriteria()
        {
            var environmentId = Guid.NewGuid();
            var machine = new Machine();
            machine.SetEnvironmentId(environmentId);
            Machine.ServerCalls.Clear();

            machine.Delete();
            // The recorded call holds the machine id and the environment id, which appears twice.
            Assert.Equal(new[] { $"delete {machine.Id} {environmentId} {environmentId}" }, Machine.ServerCalls);

            // Without an environment, the criteria carries none and the server sees Guid.Empty.
            machine.EnvironmentInfo = null;
            machine.Delete();
            // Index 1 is used because the first delete's entry is still in the log.
            Assert.Equal($"delete {machine.Id} {Guid.Empty} {Guid.Empty}", Machine.ServerCalls[1]);
        }

        [Fact]
        public void Clone_CopiesGraphAndRebuildsRules()
        {
            var machine = new Machine { Name = "app", ComputerName = "app01" };
            machine.Disks.Add(new Disk { Name = "os" });

            // The clone keeps the same Id but gets its own copies of the disks. A copied disk has
            // no parent, because this Clone overload is given none.
            var clone = machine.Clone();

            Assert.NotSame(machine, clone);
            Assert.Equal(machine.Id, clone.Id);
            Assert.Equal("app01", clone.ComputerName);
            Assert.Equal("os", clone.Disks.Single().Name);
            Assert.NotSame(machine.Disks[0], clone.Disks[0]);
            Assert.Null(clone.Disks[0].Parent);
            // Breaking the clone's name invalidates only the clone, which shows its rules are
            // rebuilt against the copy rather than shared with the original.
            clone.ComputerName = "bad name";
            Assert.False(clone.IsValid());
            Assert.True(machine.IsValid());
        }

        [Fact]
        public void Clone_DependablesListReparentsItems()
        {
            var machine = new Machine();
            machine.Disks.Add(new Disk { Name = "os" });
            var otherParent = new Machine();

            // Cloning the list with a parent gives each copied item that parent, while the
            // original items keep theirs.
            Disks clone = machine.Disks.Clone(otherParent);

            Assert.Same(otherParent, clone.Single().Parent);
            Assert.NotSame(machine.Disks[0], clone[0]);
            Assert.True(clone[0].IsValid());
            Assert.Same(machine, machine.Disks[0].Parent);
        }

        [Fact]
        public void Clone_WrapperCopiesWrappedObject()
        {
            var wrapper = new Wrapper<Note> { WrappedObject = new Note { Text = "hello" }, OrderNumber = 3 };

            // The wrapped object is copied rather than shared, and OrderNumber carries over.
            Wrapper<Note> clone = wrapper.Clone();

            Assert.NotSame(wrapper.WrappedObject, clone.WrappedObject);
            Assert.Equal("hello", clone.WrappedObject.Text);
            Assert.Equal(3, clone.OrderNumber);
        }

        [Fact]
        public void ParentLinks_DependablesListAddSetParentAndGetItem()
        {
            var machine = new Machine();
            var disk = new Disk { Name = "data" };
            // Adding to the dependables list sets the item's parent. GetItem finds an item by id
            // and returns null for an unknown id.
            machine.Disks.Add(disk);

            Assert.Same(machine, disk.Parent);
            Assert.Same(disk, machine.Disks.GetItem(disk.Id));
            Assert.Null(machine.Disks.GetItem(Guid.NewGuid()));

            var newParent = new Machine();
            // SetParent on the list reparents the items already in it and also applies to items
            // added later.
            machine.Disks.SetParent(newParent);
            Assert.Same(newParent, disk.Parent);
            var later = new Disk();
            machine.Disks.Add(later);
            Assert.Same(newParent, later.Parent);
        }

        [Fact]
        public void ParentLinks_WrapperTellsItsParentAndListUpdatesAndRemoves()
        {
            var parent = new Machine();
            var first = new Wrapper<Note> { WrappedObject = new Note() };
            var second = new Wrapper<Note> { WrappedObject = new Note() };
            first.SetParent(parent);
            second.SetParent(parent);
            var list = new NoteList { first, second };

            // SaveAll saves each wrapped object once. Each wrapper reports itself to its parent,
            // so ChildEvents lists the two wrappers in list order.
            list.SaveAll();
            Assert.Equal(1, first.WrappedObject.Saves);
            Assert.Equal(1, second.WrappedObject.Saves);
            Assert.Equal(new IChild[] { first, second }, parent.ChildEvents);

            // Deleting through the wrapper deletes the wrapped object and reports to the parent
            // again, as the third event.
            second.Delete();
            Assert.Equal(1, second.WrappedObject.Deletes);
            Assert.Same(second, parent.ChildEvents[2]);

            list.Remove(first);
            Assert.Same(second, list.Single());
        }

        [Fact]
        public void Criteria_CarriesTypeIdAndEnvironment()
        {
            var environmentId = Guid.NewGuid();
            var machine = new Machine();
            machine.SetEnvironmentId(environmentId);

            // The criteria carries the object's type, its id and its environment id, and the
            // machine's ToString is just its id.
            Criteria criteria = machine.GetCriteria();
            Assert.Equal(typeof(Machine), criteria.GetContainedType());
            Assert.Equal(machine.Id, ((IIdObject)criteria).Id);
            Assert.Equal(environmentId, criteria.GetEnvironmentId());
            Assert.Equal(machine.Id.ToString(), machine.ToString());

            // GetEnvironmentId falls back to Guid.Empty when there is no environment, when the
            // third argument is not a Guid, or when there is no third argument.
            machine.EnvironmentInfo = null;
            Assert.Equal(Guid.Empty, machine.GetCriteria().GetEnvironmentId());
            Assert.Equal(Guid.Empty, new Criteria(typeof(Machine), "x", "not a guid").GetEnvironmentId());
            Assert.Equal(Guid.Empty, new Criteria(typeof(Machine), "x").GetEnvironmentId());
        }

        [Fact]
        public void GetDomainItem_HoldsPlaceholderAndCriteria()
        {
            var environmentId = Guid.NewGuid();
            var machine = new Machine { Name = "mail" };
            machine.SetEnvironmentId(environmentId);

            var item = machine.GetDomainItem();

            Assert.Equal(machine.Id, item.BusinessItem.Id);
            Assert.Equal("mail", item.BusinessItem.Name);
            // The domain item's text is "name--id", for example "mail--" followed by the machine's
            // Guid.
            Assert.Equal($"mail--{machine.Id}", item.ToString());
            Assert.Equal(environmentId, item.Criteria.GetEnvironmentId());
            Assert.Equal(typeof(Machine), item.Criteria.GetContainedType());
            Assert.Null(item.Parent);
        }
    }

    /// <summary>
    /// A validatable holder whose own checks always pass and report no rules, with no environment.
    /// It lets the nested Disk property be validated on its own.
    /// </summary>
    public class DiskHolder : ISimpleValidatable
    {
        public Disk Disk { get; set; }

        public IIdObject EnvironmentInfo => null;

        public bool IsValid() => true;

        public ValidationRules GetBrokenRules() => new ValidationRules();

        public ValidationRules GetBrokenRules(bool force) => new ValidationRules();
    }
}
