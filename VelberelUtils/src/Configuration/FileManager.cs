using System.IO;

namespace Velberel.Utils.Configuration
{
    /// <summary>
    /// Folders of the application's files.
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// The application's temporary folder, created when missing, with a trailing separator.
        /// </summary>
        public static string GetTempPath()
        {
            string path = Path.Combine(Path.GetTempPath(), "Velberel") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
