namespace BraviDor.Data.Api
{
    using System;

    /// <summary>
    /// Where the data service's web API and its ProgressHub are served.
    /// </summary>
    public static class DataPortalWebApiUrl
    {
        /// <summary>
        /// Base address of the data service; the caller sets it before the first call.
        /// </summary>
        public static Uri BaseAddress { get; set; }
    }
}
