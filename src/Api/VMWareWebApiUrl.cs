namespace BraviDor.Data.Api
{
    using System;

    /// <summary>
    /// Where the VMware web API and its ProgressHub are served, and the relative URLs of its
    /// actions.
    /// </summary>
    public static class VMWareWebApiUrl
    {
        /// <summary>
        /// Base address of the VMware web API; the caller sets it before the client is built.
        /// </summary>
        public static Uri BaseAddress { get; set; }

        public static string GetConnectActionRelativeUrl() => "api/hypervisors/vmware/connect";

        public static string GetStartActionRelativeUrl() => "api/hypervisors/vmware/start";

        public static string GetRestartActionRelativeUrl() => "api/hypervisors/vmware/restart";

        public static string GetStopActionRelativeUrl() => "api/hypervisors/vmware/stop";

        public static string GetDeleteActionRelativeUrl() => "api/hypervisors/vmware/delete";

        public static string GetConfigureActionRelativeUrl() => "api/hypervisors/vmware/configure";

        public static string GetCreateActionRelativeUrl() => "api/hypervisors/vmware/create";

        public static string GetHostsActionRelativeUrl() => "api/hypervisors/vmware/hosts";

        public static string GetTemplatesActionRelativeUrl() => "api/hypervisors/vmware/templates";
    }
}
