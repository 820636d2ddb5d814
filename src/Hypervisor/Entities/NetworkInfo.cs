namespace BraviDor.Hypervisor.Entities
{
    /// <summary>
    /// A network that virtual machines can be connected to.
    /// </summary>
    public class NetworkInfo
    {
        public string Name { get; set; }
    }
}
