/*
 * Shared launcher enumerations: main view modes, parameter and options tabs, results of starting
 * the game, process exit codes, byte-size divisors, shutdown modes and a message code. They carry
 * no behavior of their own; other code compares against these values.
 */
namespace Launcher
{
    /// <summary>
    /// Members have explicit values 0 to 9, so an int in that range converts to the same member
    /// however the list is reordered, and None, being 0, is the default value.
    /// </summary>
    public enum MainViewMode
    {
        None = 0,
        News = 1,
        Parameters = 2,
        Addons = 3,
        Options = 4,
        BattlEyeStatus = 5,
        OptionsGeneral = 6,
        OptionsMods = 7,
        Servers = 8,
        Dashboard = 9
    }

    public enum ParametersTabs
    {
        Basic,
        Advanced
    }

    public enum OptionsTabs
    {
        General,
        Mods,
        Compatibility
    }

    public enum RunError
    {
        Ok,

        Failed,

        RegistryCorrupted,

        InstallDirNotFound,

        GameExecutableNotFound,

        BEExeNotFound,

        OkElevated,

        /// <summary>
        /// ERROR User cancelled the Elevation
        /// </summary>
        Cancelled
    }

    internal enum LauncherExitCodes
    {
        /// <summary>
        /// ERROR 102 FileNotFound
        /// </summary>
        FileNotFound = -102,

        /// <summary>
        /// ERROR 104 FileLoadError
        /// </summary>
        FileLoadError = -104,

        /// <summary>
        /// ERROR 103 GeneralError
        /// </summary>
        GeneralError = -103,

        /// <summary>
        /// ERROR 105 FileLoadError exit code 105 FileLoadErrorUnableLoadAssembly
        /// </summary>
        FileLoadErrorUnableLoadAssembly = -105,

        InvalidConfigForcedRestart = 101,

        InvalidAppConfig = -106
    }

    public enum LauncherBytesSizeConvereterMode
    {
        /// <summary>
        /// MB is KB times KB, which is 1,048,576, so dividing 5,242,880 bytes by MB gives 5.
        /// </summary>
        KB = 1024,
        MB = KB * KB
    }

    public enum LauncherShutdownMode
    {
        DoNothing,
        Minimize,
        CloseBefore,
        CloseAfter
    }

    public enum MsgCode
    {
        Invite
    }
}
