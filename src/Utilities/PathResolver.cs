namespace BraviDor.Data.BusinessObjects.Utilities
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Resolves paths.
    /// </summary>
    public static class PathResolver
    {
        /// <summary>
        /// Returns a  path path defined by source path, root Manual folder and destination root Manual folder.
        /// </summary>
        /// <param name="path">The source path.</param>
        /// <param name="sourceRootFolder">The source machine root folder.</param>
        /// <param name="rootFolder">The root Manual folder.</param>
        /// <returns>A new path.</returns>
        public static string ReturnPath(string path, string sourceRootFolder, string rootFolder)
        {
            List<string> manualFolder = path.Split('\\').ToList();
            // Exact, case-sensitive match on the first such segment.
            int index = manualFolder.FindIndex(p => p == sourceRootFolder);
            // Example: "C:\Data\Manual\a.txt", "Manual", "D:\Docs" gives "D:\Docs\a.txt". If the
            // folder is absent the index is -1, so all segments are kept and the first is
            // replaced.
            List<string> folders = manualFolder.Where((t, i) => i >= index).ToList();
            folders[0] = rootFolder;
            return string.Join(@"\", folders);
        }
    }
}
