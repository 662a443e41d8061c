namespace TorroVia.Core.Models.Cookies
{
    /// <summary>
    /// Column names of a browser's cookie table.
    /// </summary>
    public class ColumnNames
    {
        public string Host { get; set; } = "host";
    }
}
