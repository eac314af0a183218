/*
 * Marker interface for mod check outcomes such as ModOkResult and ModCorruptedResult.
 */
namespace Launcher.Extensions
{
    public interface IModIntegrityCheckerResult
    {
    }
}
