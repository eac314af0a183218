/*
 * Returns a result for the game executable path and exposes the locator settings.
 */
namespace Launcher
{
	public interface IGameLocator
	{
		GameLocatorResult GetGameExecutablePath();
		GameLocatorSettings Settings { get; }
	}
}
