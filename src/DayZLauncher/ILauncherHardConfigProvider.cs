/*
 * Provides a LauncherHardConfig through a single GetHardConfig call.
 */
namespace Launcher
{
	internal interface ILauncherHardConfigProvider
	{
		LauncherHardConfig GetHardConfig();
	}
}
