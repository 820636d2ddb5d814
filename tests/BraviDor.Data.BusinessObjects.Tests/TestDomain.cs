/*
 * Holds the business objects, list, action, progress sink and entity types that the other tests
 * build on. Machine keeps its server-side effects in static ServerCalls and Store, so a test can
 * see what its data-portal calls did. The Disk and Disks types form a child list with Machine as
 * parent, and MachineEntity and DiskEntity are the mapping targets. The static state is shared,
 * which is why the assembly disables parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.BusinessObjects;
using BraviDor.Data.BusinessObjects.Actions;
using BraviDor.Data.BusinessObjects.Locking;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.BusinessObjects.Validation;
using BraviDor.Data.BusinessObjects.Validation.Attributes;
using BraviDor.Data.BusinessObjects.Validation.Rules;
using BraviDor.Data.FileLocking;
using BraviDor.Data.Mapping;
using BraviDor.Data.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraviDor.Data.Domain.Tests
{
    /// <summary>
    /// A business object whose server-side methods keep their data in a static store, so a test
    /// can see what reached the server.
    /// </summary>
    [Serializable]
    public class Machine : ConcreteObject<Machine>, ILockable, IParent
    {
        /// <summary>
        /// One log line is appended per server-side insert, update or delete, and every access is
        /// made under lock(Store). Tests clear the list before they compare it.
        /// </summary>
        public static readonly List<string> ServerCalls = new List<string>();
        /// <summary>
        /// Maps Machine.Id as a string to the Name last written. FetchInObject reads by
        /// criteria.Id, so an id that was deleted or never saved throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string> Store = new Dictionary<string, string>();

        /// <summary>
        /// Every new machine starts with Name "web", an unlocked TestLock and an empty Disks list
        /// whose parent is this machine.
        /// </summary>
        public Machine()
        {
            Name = "web";
            Lock = new TestLock();
            Disks = new Disks(this);
        }

        /// <summary>
        /// Length and the regex from GetCustomRules both validate ComputerName. MappedTo makes it
        /// HostName on entities.
        /// </summary>
        [AmStringLength(15)]
        [MappedTo("HostName")]
        public virtual string ComputerName { get; set; } = "pc01";

        public int Cores { get; set; } = 2;

        public List<string> Tags { get; set; } = new List<string>();

        /// <summary>
        /// Kept as List&lt;int&gt; so that mapping to MachineEntity.Ports (List&lt;long?&gt;) has
        /// to convert each element.
        /// </summary>
        public List<int> Ports { get; set; } = new List<int> { 80 };

        [MappingIgnore]
        public string Notes { get; set; }

        public Disks Disks { get; set; }

        public ILock Lock { get; set; }

        /// <summary>
        /// NonSerialized keeps the recorded children out of serialized copies of the machine.
        /// </summary>
        [NonSerialized] private List<IChild> _childEvents = new List<IChild>();

        public List<IChild> ChildEvents => _childEvents;

        /// <summary>
        /// Both IParent callbacks only append the child to ChildEvents, so tests can see which
        /// children called back.
        /// </summary>
        public void RemoveChild(IChild child) => _childEvents.Add(child);

        public void ApplyEditChild(IChild child) => _childEvents.Add(child);

        protected override List<IValidator> GetCustomRules()
        {
            // Allows only lowercase letters and digits: "app01" passes, "App01" or "app-01" fails.
            return new List<IValidator> { new Validator(nameof(ComputerName), new RegexRule("^[a-z0-9]+$")) };
        }

        protected override void DeleteInObject(Criteria criteria)
        {
            lock (Store)
            {
                // Logs the criteria's environment id next to the object's own EnvironmentInfo.Id,
                // so a test can check that both reached the server.
                ServerCalls.Add($"delete {criteria.Id} {criteria.GetEnvironmentId()} {EnvironmentInfo.Id}");
                Store.Remove(criteria.Id);
            }
        }

        protected override DataPortalResult UpdateInObject(object obj, Guid environmentId)
        {
            return Write("update", (Machine)obj, environmentId);
        }

        protected override DataPortalResult FetchInObject(Criteria criteria)
        {
            lock (Store)
            {
                return new DataPortalResult { Result = Store[criteria.Id] };
            }
        }

        protected override DataPortalResult CreateInObject(object obj, Guid environmentId)
        {
            return Write("insert", (Machine)obj, environmentId);
        }

        /// <summary>
        /// Shared by insert and update. The log line carries the name and environment id actually
        /// received, and the store is keyed by the machine's Id.
        /// </summary>
        private static DataPortalResult Write(string operation, Machine machine, Guid environmentId)
        {
            lock (Store)
            {
                ServerCalls.Add($"{operation} {machine.Name} {environmentId}");
                Store[machine.Id.ToString()] = machine.Name;
            }
            return new DataPortalResult();
        }
    }

    /// <summary>
    /// Overrides ComputerName without repeating its validation and mapping attributes.
    /// </summary>
    [Serializable]
    public class ServerMachine : Machine
    {
        public override string ComputerName { get; set; }
    }

    [Serializable]
    public class TestLock : ILock
    {
        public bool Locked { get; set; }

        public int Checks { get; set; }

        public FileLockMessage GetLockDetails() => new FileLockMessage();

        public FileLockMessage RequestLock() => new FileLockMessage();

        /// <summary>
        /// Counts every check before throwing when Locked, so a test can assert both that the lock
        /// was consulted and that a locked object was refused.
        /// </summary>
        public void TryLockConditions()
        {
            Checks++;
            if (Locked) throw new InvalidOperationException("locked");
        }

        /// <summary>
        /// Only clears Locked; Checks keeps its count.
        /// </summary>
        public void RemoveLock() => Locked = false;
    }

    [Serializable]
    public class Disk : DependableObject<Disk>
    {
        /// <summary>
        /// Defaults to "10G"; AmNotNull makes a null Size a validation failure.
        /// </summary>
        [AmNotNull]
        public string Size { get; set; } = "10G";
    }

    [Serializable]
    public class Disks : DependablesList<Disks, Disk>
    {
        private Disks() { }

        /// <summary>
        /// Only this constructor is public, and Machine passes itself as the parent.
        /// </summary>
        public Disks(IParent parent) : base(parent) { }
    }

    [Serializable]
    public class Note : IEditableObject
    {
        public string Text { get; set; }

        /// <summary>
        /// Save and Delete only bump these counters, so tests can count how often the list called
        /// them.
        /// </summary>
        public int Saves { get; set; }

        public int Deletes { get; set; }

        public void Save() => Saves++;

        public void Delete() => Deletes++;
    }

    [Serializable]
    public class NoteList : ConcreteObjectList<NoteList, Wrapper<Note>>
    {
        /// <summary>
        /// Goes through the explicit ICloneable.Clone and casts the result back to NoteList.
        /// </summary>
        public override NoteList Clone() => (NoteList)((ICloneable)this).Clone();

        public void SaveAll() => Update();
    }

    /// <summary>
    /// Adds its two numbers; the async run reports progress and fails on a negative sum.
    /// </summary>
    [Serializable]
    public class SumAction : DataPortalRequestAction<int>
    {
        public int A { get; set; }

        public int B { get; set; }

        /// <summary>
        /// Static and shared by every instance, and incremented with Interlocked. Tests compare it
        /// before and after a call rather than against a fixed value.
        /// </summary>
        public static int Executions;

        public override void Execute()
        {
            // The check runs before Response is set and before the counter moves. With A = -2 and
            // B = 0 nothing is counted and "negative sum" is thrown.
            if (A + B < 0) throw new InvalidOperationException("negative sum");
            Response = A + B;
            Interlocked.Increment(ref Executions);
        }

        /// <summary>
        /// Reports 50 before the base run and 100 with Completed afterwards. If the base run
        /// throws, only the 50 report is sent.
        /// </summary>
        public override async Task ExecuteAsync(IProgress<ProgressInfo> progress, CancellationToken cancellation)
        {
            progress.Report(new ProgressInfo { Progress = 50, Text = "adding" });
            await base.ExecuteAsync(progress, cancellation);
            progress.Report(new ProgressInfo { Progress = 100, Text = "added", Completed = true });
        }
    }

    /// <summary>
    /// Keeps every report in order, on the reporting thread.
    /// </summary>
    public class ProgressLog : IProgress<ProgressInfo>
    {
        public List<ProgressInfo> Reports { get; } = new List<ProgressInfo>();

        public void Report(ProgressInfo value)
        {
            // The lock keeps concurrent Report calls from corrupting the list.
            lock (Reports) Reports.Add(value);
        }
    }
}

namespace BraviDor.Data.Entities.Tests
{
    /// <summary>
    /// The mapper calls DoCustomMapping, which fills Summary. Cores is long?, so Machine's int
    /// Cores has to be converted.
    /// </summary>
    public class MachineEntity : ICustomMapping
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string HostName { get; set; }

        public string ComputerName { get; set; }

        public string Notes { get; set; }

        public List<DiskEntity> Disks { get; set; }

        public long? Cores { get; set; }

        public List<string> Tags { get; set; }

        public List<long?> Ports { get; set; }

        public string Summary { get; set; }

        public void DoCustomMapping() => Summary = $"{Name} on {HostName}";
    }

    public class DiskEntity
    {
        public string Name { get; set; }

        public string Size { get; set; }

        /// <summary>
        /// This attribute tells the mapper to set Machine to the entity that owns the disk list.
        /// </summary>
        [MappedToDependableParent]
        public MachineEntity Machine { get; set; }
    }
}
