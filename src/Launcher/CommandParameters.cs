/*
 * Flags recording which launcher switches appeared on the command line, together with the
 * parameters that are not the launcher's own, kept as one string.
 */
namespace Launcher
{
    internal class CommandParameters : ICommandParameters
    {
        public bool IsPresentDisableHwAcceleration { get; set; }
        public bool IsPresentLaunchWithSafeMode { get; set; }
        public bool IsPresentNoLauncher { get; set; }
        public bool IsPresentDevMode { get; set; }
        public bool HasNoParameter { get; set; }
        public bool HasOnlyRestartCommand { get; set; }
        public bool IsUseBattleEyeParameterPresent { get; set; }
        public string NonLauncherParameters { get; set; }

        public bool RunUIWithoutArgs
        {
            // Running the UI without arguments requires IsPresentNoLauncher to be false, plus
            // either no parameters or only the restart command. If IsPresentNoLauncher is true,
            // this is false in every case.
            get { return !IsPresentNoLauncher && (HasNoParameter || HasOnlyRestartCommand); }
        }

        public bool IsPresentWin32 { get; set; }
        public bool IsPresentWin64 { get; set; }
    }
}
