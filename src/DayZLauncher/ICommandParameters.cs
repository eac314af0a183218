/*
 * Flags for recognised launcher command-line options plus a NonLauncherParameters string. Only
 * IsPresentWin32 and IsPresentWin64 have setters; all other members are read-only.
 */
namespace Launcher
{
	public interface ICommandParameters
	{
		bool IsPresentDisableHwAcceleration { get; }

		bool IsPresentLaunchWithSafeMode { get; }

		bool IsPresentNoLauncher { get; }

		bool IsPresentDevMode { get; }

		bool HasNoParameter { get; }

		bool HasOnlyRestartCommand { get; }

		bool IsUseBattleEyeParameterPresent { get; }

		string NonLauncherParameters { get; }

		bool RunUIWithoutArgs { get; }

		bool IsPresentWin32 { get; set; }

		bool IsPresentWin64 { get; set; }
	}
}
