using System.Collections.Generic;

namespace TorroVia.Core.Interfaces
{
    /// <summary>
    /// Handed in by the library's caller.
    /// </summary>
    public interface IAppSettings
    {
        /// <summary>
        /// Hosts whose cookies cookie cleaning keeps.
        /// </summary>
        IEnumerable<string> CookieWhitelist { get; }
    }
}
