namespace BraviDor.Hypervisor.Entities
{
    using System;

    /// <summary>
    /// A virtual machine to create or configure, with the task id its progress is reported under.
    /// </summary>
    public class VirtualMachineInfo
    {
        public string Name { get; set; }

        public int CpuNum { get; set; }

        public int MemoryMb { get; set; }

        public Guid TaskId { get; set; }

        public VirtualMachineTemplate Template { get; set; }

        /// <summary>
        /// Name of the host.
        /// </summary>
        public string Host { get; set; }

        public string NetworkName { get; set; }

        public string DataStoreName { get; set; }
    }
}
