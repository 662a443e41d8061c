/*
 * Reads and changes whether a browser's user agent is anonymized.
 */
namespace TorroVia.Core.Interfaces
{
    public interface IAnonymize
    {
        bool IsUserAgentAnonymized();
        bool SetUserAgentAnonymized(bool enabled);
    }
}
