/*
 * Synchronous and asynchronous variants of restoring state from a string and saving it back to
 * one.
 */
using System.Threading.Tasks;

namespace Launcher.Extensions
{
    public interface IPreloadable
    {
        void PreloadData(string data);
        string SaveData();
    }

    public interface IAsyncPreloadable
    {
        Task PreloadData(string data);
        string SaveData();
    }
}
