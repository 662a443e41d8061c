// Stand-in for the ZetaLongPaths library (not served by NuGet): only the members the code calls,
// thin over System.IO.
using System.IO;
using System.Linq;

namespace ZetaLongPaths
{
    public static class ZlpPathHelper
    {
        // Null parts are left out, so a missing folder leaves a bare file name.
        public static string Combine(params string[] paths)
        {
            return Path.Combine(paths.Where(p => p != null).ToArray());
        }
    }
}
