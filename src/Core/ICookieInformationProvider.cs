/*
 * Supplies cookie host names, either for one profile or combined across a browser.
 */
using System.Collections.Generic;

namespace TorroVia.Core
{
    public interface ICookieInformationProvider
    {
        IEnumerable<string> GetCookieHosts();
    }
}
