namespace BraviDor.Data.Api
{
    using System.IO;

    /// <summary>
    /// The product's folder for temporary files.
    /// </summary>
    public static class AmTemp
    {
        /// <summary>
        /// Returns the folder, creating it when it does not exist yet.
        /// </summary>
        public static string GetTempPath()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "AmTemp")).FullName;
        }
    }
}
