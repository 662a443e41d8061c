using System.Collections.Generic;

namespace TorroVia.Core
{
    public interface ICookieInformationProvider
    {
        /// <summary>
        /// The distinct hosts holding cookies.
        /// </summary>
        IEnumerable<string> GetCookieHosts();
    }
}
