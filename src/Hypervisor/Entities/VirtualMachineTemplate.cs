namespace BraviDor.Hypervisor.Entities
{
    /// <summary>
    /// A template that new virtual machines are created from.
    /// </summary>
    public class VirtualMachineTemplate
    {
        public string Name { get; set; }
    }
}
