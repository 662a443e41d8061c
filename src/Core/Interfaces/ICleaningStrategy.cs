/*
 * One cleaning task, run through Clean, which returns a bool result.
 */
namespace TorroVia.Core.Interfaces
{
    public interface ICleaningStrategy
    {
        bool Clean();
    }
}
