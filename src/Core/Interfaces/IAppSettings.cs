/*
 * Exposes app settings; cookie cleaning spares the hosts on the whitelist.
 */
using System.Collections.Generic;

namespace TorroVia.Core.Interfaces
{
    public interface IAppSettings
    {
        IEnumerable<string> CookieWhitelist { get; }
    }
}
