/*
 * Exposes every message box template the launcher uses as a static property that looks the
 * template up by string key in the running WPF application's resources. Each property follows the
 * same pattern: a key literal goes through GetResource and the result is cast to
 * MessageBoxTemplate. Nothing is cached, so each read is a fresh lookup against the resource
 * dictionary as it stands at that moment. The application and its resources must therefore be
 * loaded before any property is read.
 */
using System.Windows;
using SharedResources;

namespace Launcher
{
  /// <summary>
  /// Holds no fields, so this class keeps no state between reads. If the dictionary entry behind a
  /// key is replaced at run time, the next read of the matching property returns the new object.
  /// </summary>
  public static class MessageBoxTemplates
  {
    /// <summary>
    /// The key literal must equal the resource key exactly, because the dictionary lookup is an
    /// exact key match. Renaming a property is harmless, but changing its string without changing
    /// the resource entry breaks the lookup.
    /// </summary>
    public static MessageBoxTemplate CorruptedConfiguration => (MessageBoxTemplate) GetResource("CorruptedConfiguration");
    public static MessageBoxTemplate SafeMode_EnterMessage => (MessageBoxTemplate) GetResource("SafeMode_EnterMessage");
    public static MessageBoxTemplate SafeMode_ResetAllSettings => (MessageBoxTemplate) GetResource("SafeMode_ResetAllSettings");
    public static MessageBoxTemplate SafeModeHelloMessage_ResetAllSettingsDone => (MessageBoxTemplate) GetResource("SafeModeHelloMessage_ResetAllSettingsDone");
    public static MessageBoxTemplate SafeModeHelloMessage_DisableHwAcceleration => (MessageBoxTemplate) GetResource("SafeModeHelloMessage_DisableHwAcceleration");
    public static MessageBoxTemplate SafeModeHelloMessage_DisableHwAccelerationSaved => (MessageBoxTemplate) GetResource("SafeModeHelloMessage_DisableHwAccelerationSaved");
    public static MessageBoxTemplate ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason => (MessageBoxTemplate) GetResource("ExtensionManager_CanMarkCorruptedExtensionForLoad_Reason");
    public static MessageBoxTemplate ExtensionManager_CanMarkNotInstalledExtensionForLoad => (MessageBoxTemplate) GetResource("ExtensionManager_CanMarkNotInstalledExtensionForLoad");
    public static MessageBoxTemplate BEError => (MessageBoxTemplate) GetResource("BEError");
    public static MessageBoxTemplate AppStartCancelled => (MessageBoxTemplate) GetResource("AppStartCancelled");
    public static MessageBoxTemplate AppStartFailed => (MessageBoxTemplate) GetResource("AppStartFailed");
    public static MessageBoxTemplate BattlEyeEULADeclined => (MessageBoxTemplate) GetResource("BattlEyeEULADeclined");
    public static MessageBoxTemplate BattlEyeEULADeclinedNoHint => (MessageBoxTemplate) GetResource("BattlEyeEULADeclinedNoHint");
    /// <summary>
    /// The spelling of each literal is part of the match with the resource dictionary. Change a key
    /// only together with the entry it names.
    /// </summary>
    public static MessageBoxTemplate BattlEyeEULADeclinedNoLauch => (MessageBoxTemplate) GetResource("BattlEyeEULADeclinedNoLauch");
    public static MessageBoxTemplate BattlEyeEULADeclinedNoHintNoLauch => (MessageBoxTemplate) GetResource("BattlEyeEULADeclinedNoHintNoLauch");
    public static MessageBoxTemplate DayZExeNotFound => (MessageBoxTemplate) GetResource("DayZExeNotFound");
    public static MessageBoxTemplate DeleteAddonFromDrive => (MessageBoxTemplate) GetResource("DeleteAddonFromDrive");
    public static MessageBoxTemplate LoadingFailed_FileNotFound => (MessageBoxTemplate) GetResource("LoadingFailed_FileNotFound");
    public static MessageBoxTemplate LoadingFailed_FileNotFoundAssemblyMissing => (MessageBoxTemplate) GetResource("LoadingFailed_FileNotFoundAssemblyMissing");
    public static MessageBoxTemplate LoadingFailed_FileLoadException => (MessageBoxTemplate)GetResource("LoadingFailed_FileLoadException");
    public static MessageBoxTemplate LoadingFailed_GeneralError => (MessageBoxTemplate) GetResource("LoadingFailed_GeneralError");
    public static MessageBoxTemplate ConfigurationCorruptedEarly => (MessageBoxTemplate)GetResource("ConfigurationCorruptedEarly");
    public static MessageBoxTemplate ExportLogs => (MessageBoxTemplate) GetResource("ExportLogs");
    public static MessageBoxTemplate ExportLogsToDesktop => (MessageBoxTemplate) GetResource("ExportLogsToDesktop");
    public static MessageBoxTemplate ExportLogsFailed => (MessageBoxTemplate) GetResource("ExportLogsFailed");
    public static MessageBoxTemplate SteamFailedToConvertLegacyItems_ResubscribeNeeded => (MessageBoxTemplate) GetResource("SteamFailedToConvertLegacyItems_ResubscribeNeeded");
    public static MessageBoxTemplate Launcher_VersionInfoCopiedToClipboard => (MessageBoxTemplate) GetResource("Launcher_VersionInfoCopiedToClipboard");
    public static MessageBoxTemplate AddLocalMods_Exception => (MessageBoxTemplate) GetResource("AddLocalMods_Exception");
    public static MessageBoxTemplate UnableToDisplayCommonDialog => (MessageBoxTemplate) GetResource("UnableToDisplayCommonDialog");
    public static MessageBoxTemplate RunEditorMission => (MessageBoxTemplate) GetResource("RunEditorMission");
    public static MessageBoxTemplate UnsubscribeAllMods => (MessageBoxTemplate) GetResource("UnsubscribeAllMods");
    public static MessageBoxTemplate DayZFolderIsNotKnown => (MessageBoxTemplate) GetResource("DayZFolderIsNotKnown");
    public static MessageBoxTemplate RemoveWatchedFolder => (MessageBoxTemplate)GetResource("RemoveWatchedFolder");
    public static MessageBoxTemplate RunErrorRegistryCorrupted => (MessageBoxTemplate) GetResource("RunErrorRegistryCorrupted");
    public static MessageBoxTemplate RunErrorRegistryKeyNotFound => (MessageBoxTemplate) GetResource("RunErrorRegistryKeyNotFound");
    public static MessageBoxTemplate RestartNow => (MessageBoxTemplate) GetResource("RestartNow");
    public static MessageBoxTemplate OfflineModeUnsubscribe => (MessageBoxTemplate) GetResource("OfflineModeUnsubscribe");
    public static MessageBoxTemplate Unsubscribe => (MessageBoxTemplate) GetResource("Unsubscribe");
    public static MessageBoxTemplate UnsubscribeHasKnownDependencies => (MessageBoxTemplate) GetResource("UnsubscribeHasKnownDependencies");
    /// <summary>
    /// Properties are independent of one another. Adding a template means adding a property and a
    /// resource under the same key; there is no list to register it in.
    /// </summary>
    public static MessageBoxTemplate DirectoryTransferHelperNotEnoughSpaceCheckResult => (MessageBoxTemplate) GetResource("DirectoryTransferHelperNotEnoughSpaceCheckResult");
    public static MessageBoxTemplate DirectoryTransferHelperUnaccessibleCheckResult => (MessageBoxTemplate) GetResource("DirectoryTransferHelperUnaccessibleCheckResult");
    public static MessageBoxTemplate DirectoryTransferHelperCannotMoveToSubfolder => (MessageBoxTemplate) GetResource("DirectoryTransferHelperCannotMoveToSubfolder");
    public static MessageBoxTemplate DirectoryTransferHelperMoveQuestion => (MessageBoxTemplate) GetResource("DirectoryTransferHelperMoveQuestion");
    public static MessageBoxTemplate DirectoryTransferHelperRestartQuestion => (MessageBoxTemplate) GetResource("DirectoryTransferHelperRestartQuestion");
    public static MessageBoxTemplate DirectoryTransferSaveError => (MessageBoxTemplate) GetResource("DirectoryTransferSaveError");
    public static MessageBoxTemplate DirectoryTransferCannotMoveMods => (MessageBoxTemplate) GetResource("DirectoryTransferCannotMoveMods");
    public static MessageBoxTemplate OpenSteamCacheFolderOath => (MessageBoxTemplate) GetResource("OpenSteamCacheFolderOath");
    public static MessageBoxTemplate CloseGame => (MessageBoxTemplate) GetResource("CloseGame");
    public static MessageBoxTemplate PresetImport_PresetExists => (MessageBoxTemplate) GetResource("PresetImport_PresetExists");
    public static MessageBoxTemplate PresetImport_SteamOffline => (MessageBoxTemplate) GetResource("PresetImport_SteamOffline");
    public static MessageBoxTemplate PresetImport_ModsNotFound => (MessageBoxTemplate) GetResource("PresetImport_ModsNotFound");
    public static MessageBoxTemplate PresetDelete_DoYouWantTo => (MessageBoxTemplate) GetResource("PresetDelete_DoYouWantTo");
    public static MessageBoxTemplate ModExport_ExportType => (MessageBoxTemplate) GetResource("ModExport_ExportType");
    public static MessageBoxTemplate PresetExport_NonWorkshopModPresent => (MessageBoxTemplate) GetResource("PresetExport_NonWorkshopModPresent");
    public static MessageBoxTemplate ModListImport_SubscribeMissingMods => (MessageBoxTemplate) GetResource("ModListImport_SubscribeMissingMods");
    public static MessageBoxTemplate ModListImport_NothingNewToSubscribe => (MessageBoxTemplate) GetResource("ModListImport_NothingNewToSubscribe");
    public static MessageBoxTemplate SBFilePatchingMismatch_PatchingNotAllowed => (MessageBoxTemplate) GetResource("SBFilePatchingMismatch_PatchingNotAllowed");
    public static MessageBoxTemplate SBRestartGame => (MessageBoxTemplate) GetResource("SBRestartGame");
    /// <summary>
    /// All properties go through GetResource, so a change to how templates are found applies to
    /// each of them at once.
    /// </summary>
    public static MessageBoxTemplate SBBattlEyeRequired => (MessageBoxTemplate) GetResource("SBBattlEyeRequired");

    /// <summary>
    /// Reads through Application.Current, which is null when no WPF Application object exists, so
    /// reading any property outside a running application throws here. The Resources indexer does
    /// not throw for an unknown key, so a key missing from the dictionary is not reported at this
    /// point. A resource of another type makes the property's cast throw InvalidCastException.
    /// </summary>
    private static object GetResource(string resourceKey) { return Application.Current.Resources[resourceKey]; }
  }
}
