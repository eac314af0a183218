/*
 * Prepares a package of game logs and returns a string for it.
 */
namespace Launcher.Reporting
{
    public interface IGameLogGatherer
    {
        string PrepareLogPackage();
    }
}
