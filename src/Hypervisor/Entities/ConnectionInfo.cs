namespace BraviDor.Hypervisor.Entities
{
    /// <summary>
    /// The virtualization server and the credentials the web API connects with.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(string url, string user, string password)
        {
            Url = url;
            User = user;
            Password = password;
        }

        public string Url { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
    }
}
