namespace BraviDor.Hypervisor.Entities
{
    /// <summary>
    /// A hypervisor host that runs virtual machines.
    /// </summary>
    public class Host
    {
        public string Name { get; set; }
    }
}
