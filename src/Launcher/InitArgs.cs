/*
 * Holds startup options, either left at defaults by Default or copied from parsed command
 * parameters by FromParameter.
 */
namespace Launcher
{
	public class InitArgs
	{
		public string ExtraCommandLineArgs { get; private set; }

		public bool DisableHwAcceleration { get; set; }

        public bool ForceSafeMode { get; private set; }

		public bool DevModeEnabled { get; private set; }

		public bool NoLauncherUseBE { get; private set; }

        public bool IsPresentWin32 { get; set; }

		public static InitArgs Default()
		{
			return new InitArgs();
		}

		public static InitArgs FromParameter(ICommandParameters parameters)
		{
			// NoLauncherUseBE is true only when both the no-launcher and BattlEye switches are
			// present. Default leaves every flag false and ExtraCommandLineArgs null.
			return new InitArgs
			{
				ExtraCommandLineArgs = parameters.NonLauncherParameters,
				DisableHwAcceleration = parameters.IsPresentDisableHwAcceleration,
				ForceSafeMode = parameters.IsPresentLaunchWithSafeMode,
				DevModeEnabled = parameters.IsPresentDevMode,
				NoLauncherUseBE = parameters.IsPresentNoLauncher && parameters.IsUseBattleEyeParameterPresent,
                IsPresentWin32 = parameters.IsPresentWin32
			};
		}
	}
}
