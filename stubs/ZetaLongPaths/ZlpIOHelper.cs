// Stand-in for the ZetaLongPaths library (not served by NuGet): only the members the code calls,
// thin over System.IO.
using System.IO;

namespace ZetaLongPaths
{
    public static class ZlpIOHelper
    {
        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }
    }
}
