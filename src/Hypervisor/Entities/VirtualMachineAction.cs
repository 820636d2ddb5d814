namespace BraviDor.Hypervisor.Entities
{
    using System;

    /// <summary>
    /// An action on one virtual machine, with the task id its progress is reported under.
    /// </summary>
    public class VirtualMachineAction
    {
        public string VmName { get; set; }

        public Guid TaskId { get; set; }
    }
}
