/*
 * Empty result type meaning the mod check found no problem.
 */
namespace Launcher.Extensions
{
    internal class ModOkResult : IModIntegrityCheckerResult
    {
    }
}
