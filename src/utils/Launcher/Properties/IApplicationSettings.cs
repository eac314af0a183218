/*
 * Typed view of the launcher's application settings on top of ISettingsBase. Many options come as
 * a pair, a bool flag and a matching Value property, such as Connect with ConnectValue or Port
 * with PortValue. The remaining members cover window placement, language, theme, default page,
 * shutdown mode, the Steam workshop mods folder, upgrade state and the last run time.
 */
namespace Launcher.Properties
{
    using SharedResources;

    public interface IApplicationSettings : ISettingsBase
    {
        // from Settings.Designer.cs
        bool Mod { set; get; }
        bool NoSplash { set; get; }
        bool SkipIntro { set; get; }
        bool Window { set; get; }
        bool CheckSignatures { set; get; }
        string ModValue { set; get; }
        bool Name { set; get; }
        string NameValue { set; get; }
        bool UseBattleEye { set; get; }
        bool FilePatching { set; get; }
        bool AdvanceParams { set; get; }
        bool NoLogs { set; get; }
        bool DoLogs { set; get; }
        bool World { set; get; }
        string WorldValue { set; get; }
        bool Profiles { set; get; }
        string ProfilesValue { set; get; }
        bool Mission { set; get; }
        string MissionValue { set; get; }
        bool DoNothing { set; get; }
        bool NoPause { set; get; }
        string NoPauseValue { set; get; }
        bool NoSound { set; get; }
        bool NoLand { set; get; }
        bool Autotest { set; get; }
        bool Beta { set; get; }
        string BetaValue { set; get; }
        bool Connect { set; get; }
        string ConnectValue { set; get; }
        bool Port { set; get; }
        /// <summary>
        /// PortValue is an int, unlike the string values of most other pairs; ServerPortValue below
        /// is an int as well.
        /// </summary>
        int PortValue { set; get; }
        bool Password { set; get; }
        string PasswordValue { set; get; }
        bool Server { set; get; }
        bool ServerPort { set; get; }
        int ServerPortValue { set; get; }
        bool Pid { set; get; }
        string PidValue { set; get; }
        bool Cfg { set; get; }
        string CfgValue { set; get; }
        bool Config { set; get; }
        string ConfigValue { set; get; }
        bool BEPath { set; get; }
        string BEPathValue { set; get; }
        bool ServerIP { set; get; }
        string ServerIPValue { set; get; }
        bool Par { set; get; }
        string ParValue { set; get; }
        string CurrentSteamLanguage { set; get; }
        string CurrentLanguage { set; get; }
        bool Buldozer { set; get; }
        bool Debugger { set; get; }
        /// <summary>
        /// MainWindowPlacement and MainWindowPlacement2 are separate properties of different types,
        /// WindowPlacementRef and WindowPlacementData.
        /// </summary>
        WindowPlacementRef MainWindowPlacement { get; set; }
        /// <summary>
        /// IsUpgradeNeeded also appears in IPresetSettings; each settings interface carries its own
        /// flag.
        /// </summary>
        bool IsUpgradeNeeded { get; set; }
        System.DateTime LastRun { get; set; }
        bool Cmd { get; set; }
        string CmdValue { get; set; }
        string AutotestValue { get; set; }
        bool DisableHardwareAcceleration { set; get; }
        WindowPlacementData MainWindowPlacement2 { set; get; }
        bool ShowBeEULA { get; set; }
        WindowPlacementData BattlEyeEULAWindow { get; set; }
        string AddLocalModLastUsedDirectory { get; set; }
        bool UseSteamClientInsteadOfBrowser { set; get; }
        string SteamWorkshopModsDir { get; set; }
        bool MinimizeToTray { get; set; }
        /// <summary>
        /// Holds a LauncherShutdownMode value: DoNothing, Minimize, CloseBefore or CloseAfter.
        /// </summary>
        LauncherShutdownMode LauncherShutdownMode { get; set; }
        bool Client { get; set; }
        string DefaultPage { set; get; }
        /// <summary>
        /// ThemeIndex and DefaultPageIndex are ints, while DefaultPage above holds a string.
        /// </summary>
        int ThemeIndex { get; set; }
        int DefaultPageIndex { get; set; }
        bool EnableFilePatching { get; set; }
        bool UseOldFolderSelectionDialog { get; set; }
        bool PreselectedUnit { get; set; }
        string PreselectedUnitValue { get; set; }
    }
}
