/*
 * Names the host column for cookie queries; it defaults to host.
 */
namespace TorroVia.Core.Models.Cookies
{
    public class ColumnNames
    {
        public string Host { get; set; } = "host";
    }
}
