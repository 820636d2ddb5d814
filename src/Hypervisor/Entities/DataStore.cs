namespace BraviDor.Hypervisor.Entities
{
    /// <summary>
    /// A datastore that holds virtual machine disks.
    /// </summary>
    public class DataStore
    {
        public string Name { get; set; }
    }
}
