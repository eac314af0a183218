/*
 * Exposes a fixed set of named UI texts as static read-only properties, each of which forwards to
 * whatever `IStrings` object is held in a private static field. The field starts with a
 * `ResourceDictionaryStrings` and can be replaced at any time through `Instance`. No text is
 * cached here, so every property read asks the current provider again. A separate, optional
 * decorator function is stored by `SetDecorator` and used only by the private `GetResource`. That
 * method looks keys up in the running WPF application's resource dictionary, with or without the
 * decorator in between.
 */
using System;
using System.Windows;
using JetBrains.Annotations;

namespace Launcher
{
    /// <summary>
    /// Static facade, so callers never hold the provider themselves. Every read goes through the
    /// shared field, which keeps all callers on the same provider after a swap.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// A static field initializer, so the default provider exists before any member of
        /// `Strings` is first used. Every forwarding property below reads this field at call time
        /// rather than copying it, which is what makes a later swap through `Instance` take effect
        /// immediately.
        /// </summary>
        private static IStrings _instance = new ResourceDictionaryStrings();

        /// <summary>
        /// `NotNull` is an analysis annotation only and is not checked at run time. Assigning null
        /// is accepted, and the next read of any text property then throws
        /// `NullReferenceException`. A swap only affects later reads, so text a caller has already
        /// fetched keeps the old provider's wording.
        /// </summary>
        [NotNull]
        public static IStrings Instance { get => _instance; set => _instance = value; }

        /// <summary>
        /// Null until `SetDecorator` is called. When set, it receives a lookup function and a key
        /// and decides what string to return, including whether it calls the lookup at all. Only
        /// `GetResource` consults it; the forwarding properties ignore it.
        /// </summary>
        private static Func<Func<string, string>, string, string> _decorator;

        /// <summary>
        /// Each property here and below is an expression-bodied getter, so it runs on every read
        /// and stores nothing in `Strings`. Its result is exactly what the current provider returns
        /// for the same-named member, null included.
        /// </summary>
        public static string News_ReportedBy => _instance.News_ReportedBy;
        public static string News_Loading_Message => _instance.News_Loading_Message;

        /// <summary>
        /// These four unit texts are separate reads. A caller that picks one per call gets it from
        /// whichever provider is current at that moment.
        /// </summary>
        public static string Unit_Bytes => _instance.Unit_Bytes;
        public static string Unit_KiloBytes => _instance.Unit_KiloBytes;
        public static string Unit_MegaBytes => _instance.Unit_MegaBytes;
        public static string Unit_GigaBytes => _instance.Unit_GigaBytes;

        /// <summary>
        /// The separator comes from the provider, not from `CultureInfo`. It therefore follows the
        /// provider's choice regardless of the thread's current culture, and it is a string, so it
        /// may hold more than one character.
        /// </summary>
        public static string Number_Decimal_Separator => _instance.Number_Decimal_Separator;

        public static string Steam_Workshop_Enabled => _instance.Steam_Workshop_Enabled;

        public static string Number_Of_Loaded_Mods => _instance.Number_Of_Loaded_Mods;

        public static string Number_Of_Available_Mods => _instance.Number_Of_Available_Mods;

        public static string PresetName_UnsavedPreset => _instance.PresetName_UnsavedPreset;

        public static string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed => _instance.PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed;

        public static string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit => _instance.PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit;

        public static string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits => _instance.PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits;

        public static string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists => _instance.PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists;

        public static string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename => _instance.PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename;

        public static string PresetsViewModel_Question_AllowOverride_Caption => _instance.PresetsViewModel_Question_AllowOverride_Caption;

        public static string PresetsViewModel_Question_AllowOverride_Body => _instance.PresetsViewModel_Question_AllowOverride_Body;

        public static string Addons_Message_UnableToOpenAddonFolder => _instance.Addons_Message_UnableToOpenAddonFolder;

        public static string ModSource_Steam => _instance.ModSource_Steam;

        public static string ModSource_Local => _instance.ModSource_Local;

        public static string ModSource_Unknown => _instance.ModSource_Unknown;

        public static string Addons_MenuItem_ExportList => _instance.Addons_MenuItem_ExportList;

        public static string Addons_MenuItem_ImportList => _instance.Addons_MenuItem_ImportList;

        public static string Addons_Button_ImportPreset => _instance.Addons_Button_ImportPreset;

        public static string Addons_Tooltip_ImportPreset => _instance.Addons_Tooltip_ImportPreset;

        public static string Addons_Hint_FilterBox => _instance.Addons_Hint_FilterBox;

        public static string Addons_Label_CancelSearch => _instance.Addons_Label_CancelSearch;

        public static string Addons_Button_CancelSearch => _instance.Addons_Button_CancelSearch;

        public static string Addons_Label_Subscribing => _instance.Addons_Label_Subscribing;

        public static string Addons_Tooltip_RemoveWorkshopMod => _instance.Addons_Tooltip_RemoveWorkshopMod;

        public static string Addons_Tooltip_RemoveLocalMod => _instance.Addons_Tooltip_RemoveLocalMod;

        public static string Parameters_Question_ResetToDefault_Caption => _instance.Parameters_Question_ResetToDefault_Caption;

        public static string Parameters_Question_ResetToDefault_Body => _instance.Parameters_Question_ResetToDefault_Body;

        public static string MissingPrerequirements_Caption => _instance.MissingPrerequirements_Caption;

        /// <summary>
        /// The text before the list and the text after the list (further down) are two independent
        /// members. If `Instance` is replaced between reading the two, they come from different
        /// providers.
        /// </summary>
        public static string MissingPrerequirements_Body_BeforeList => _instance.MissingPrerequirements_Body_BeforeList;

        public static string VcRedist2010X86 => _instance.VcRedist2010X86;

        public static string VcRedist2012X86 => _instance.VcRedist2012X86;

        public static string VcRedist2013X86 => _instance.VcRedist2013X86;

        public static string MissingPrerequirements_Body_AfterList => _instance.MissingPrerequirements_Body_AfterList;

        public static string Button_Repair => _instance.Button_Repair;

        public static string Button_Update => _instance.Button_Update;

        public static string Button_Menu => _instance.Button_Menu;

        public static string Button_Help => _instance.Button_Help;

        /// <summary>
        /// The display texts in this group and the `_LogMessage` texts that follow are distinct
        /// members. A provider may word them differently, and nothing in this class links a display
        /// text to its log counterpart.
        /// </summary>
        public static string BEInstalling => _instance.BEInstalling;

        public static string BEInstalled => _instance.BEInstalled;

        public static string BEStarting => _instance.BEStarting;

        public static string BEUpdating => _instance.BEUpdating;

        public static string BELaunching => _instance.BELaunching;

        public static string BEFileBlocked => _instance.BEFileBlocked;

        public static string BEFileBlockingNote => _instance.BEFileBlockingNote;

        public static string BEInstalling_LogMessage => _instance.BEInstalling_LogMessage;

        public static string BEInstalled_LogMessage => _instance.BEInstalled_LogMessage;

        public static string BEStarting_LogMessage => _instance.BEStarting_LogMessage;

        public static string BEUpdating_LogMessage => _instance.BEUpdating_LogMessage;

        public static string BELaunching_LogMessage => _instance.BELaunching_LogMessage;

        public static string BEFileBlocked_LogMessage => _instance.BEFileBlocked_LogMessage;

        public static string BEFileBlockingNote_LogMessage => _instance.BEFileBlockingNote_LogMessage;

        public static string BEUnknownStatus_LogMessage => _instance.BEUnknownStatus_LogMessage;

        public static string BEInstallFailed => _instance.BEInstallFailed;

        public static string BEStartupFailed => _instance.BEStartupFailed;

        public static string BESCommFailed => _instance.BESCommFailed;

        public static string BESUpdateFailed => _instance.BESUpdateFailed;

        public static string BELaunchFailed => _instance.BELaunchFailed;

        public static string BEExeNotFound => _instance.BEExeNotFound;

        public static string BEInitializationFailed => _instance.BEInitializationFailed;

        public static string BEBattlEyeIsElevatedAndUnavailable => _instance.BEBattlEyeIsElevatedAndUnavailable;

        public static string BEBattlEyeIsElevatedAndUnavailable2 => _instance.BEBattlEyeIsElevatedAndUnavailable2;

        public static string PBUpdatingName => _instance.PBUpdatingName;

        public static string PBUpdating => _instance.PBUpdating;

        public static string PBWorking => _instance.PBWorking;

        public static string PBWaitingForSteamToDownloadMods => _instance.PBWaitingForSteamToDownloadMods;

        public static string PBWaitingForSteamToDownloadMods_Listed => _instance.PBWaitingForSteamToDownloadMods_Listed;

        public static string PBModsAreUpToDate => _instance.PBModsAreUpToDate;

        public static string PBCheckingForUpdates => _instance.PBCheckingForUpdates;

        public static string PBSyncing => _instance.PBSyncing;

        public static string PBLoadingData => _instance.PBLoadingData;

        public static string PBReadyToPlaySteamIsOnline => _instance.PBReadyToPlaySteamIsOnline;

        public static string PBSteamClientIsOffline => _instance.PBSteamClientIsOffline;

        public static string PBSteamClientIsNotRunning => _instance.PBSteamClientIsNotRunning;

        /// <summary>
        /// Each title here is a plain string lookup. Any mapping from a state value to one of these
        /// properties has to live with the caller, since this class takes no arguments.
        /// </summary>
        public static string NotReadyReason_NotReady_Title => _instance.NotReadyReason_NotReady_Title;

        public static string NotReadyReason_Corrupted_Title => _instance.NotReadyReason_Corrupted_Title;

        public static string NotReadyReason_BeingProcessed_Title => _instance.NotReadyReason_BeingProcessed_Title;

        public static string NotReadyReason_NotInstalled_Title => _instance.NotReadyReason_NotInstalled_Title;

        public static string ModStatus_Label_Working => _instance.ModStatus_Label_Working;

        public static string ModStatus_Label_UpdateQueued => _instance.ModStatus_Label_UpdateQueued;

        public static string ModStatus_Label_Corrupted => _instance.ModStatus_Label_Corrupted;

        public static string ModStatus_Label_InstallQueued => _instance.ModStatus_Label_InstallQueued;

        public static string ModStatus_Label_Listed => _instance.ModStatus_Label_Listed;

        public static string ModStatus_Label_NotReady => _instance.ModStatus_Label_NotReady;

        public static string ModStatus_Label_OK => _instance.ModStatus_Label_OK;

        public static string ModStatus_Label_DependenciesMissing => _instance.ModStatus_Label_DependenciesMissing;

        public static string ModStatus_Tooltip_WasAutoincluded => _instance.ModStatus_Tooltip_WasAutoincluded;

        public static string ExtensionDetail_Author_Unknown => _instance.ExtensionDetail_Author_Unknown;

        public static string IsModifiedStarTooltip => _instance.IsModifiedStarTooltip;

        public static string Branch_Public => _instance.Branch_Public;

        public static string Branch_Development => _instance.Branch_Development;

        public static string Branch_Other => _instance.Branch_Other;

        public static string Branch_FullName_Public => _instance.Branch_FullName_Public;

        public static string Branch_FullName_Development => _instance.Branch_FullName_Development;

        public static string Branch_FullName_Other => _instance.Branch_FullName_Other;

        public static string ModSignatureStatus_Signed => _instance.ModSignatureStatus_Signed;

        public static string ModSignatureStatus_NotSigned => _instance.ModSignatureStatus_NotSigned;

        public static string ModSignatureStatus_PartiallySigned => _instance.ModSignatureStatus_PartiallySigned;

        public static string ModSignatureToolTip_FullySigned => _instance.ModSignatureToolTip_FullySigned;

        public static string ModSignatureStatus_SignedDesc => _instance.ModSignatureStatus_SignedDesc;

        public static string ModSignatureStatus_NotSignedDesc => _instance.ModSignatureStatus_NotSignedDesc;

        public static string ModSignatureStatus_PartiallySignedDesc => _instance.ModSignatureStatus_PartiallySignedDesc;

        public static string ModSignatureToolTip_Description => _instance.ModSignatureToolTip_Description;

        public static string ModCorruptionReason_UnknownPath => _instance.ModCorruptionReason_UnknownPath;

        public static string ModCorruptionReason_UnknownPath_Sub => _instance.ModCorruptionReason_UnknownPath_Sub;

        public static string ModCorruptionReason_NoModFolder => _instance.ModCorruptionReason_NoModFolder;

        public static string ModCorruptionReason_NoModFolder_Sub => _instance.ModCorruptionReason_NoModFolder_Sub;

        public static string ModCorruptionReason_NoAddonFolder => _instance.ModCorruptionReason_NoAddonFolder;

        public static string ModCorruptionReason_NoAddonFolder_Sub => _instance.ModCorruptionReason_NoAddonFolder_Sub;

        public static string ModCorruptionReason_NoPboInAddonFolder => _instance.ModCorruptionReason_NoPboInAddonFolder;

        public static string ModCorruptionReason_NoPboInAddonFolder_Sub => _instance.ModCorruptionReason_NoPboInAddonFolder_Sub;

        public static string ModCorruptionReason_ExceptionOnCheck => _instance.ModCorruptionReason_ExceptionOnCheck;

        public static string ModCorruptionReason_ExceptionOnCheck_Sub => _instance.ModCorruptionReason_ExceptionOnCheck_Sub;

        public static string NoMessageFromBattlEye => _instance.NoMessageFromBattlEye;

        public static string SteamHintButtonText => _instance.SteamHintButtonText;

        public static string News_UnableToLoadPost => _instance.News_UnableToLoadPost;

        public static string UnusualProcessExit_Heading => _instance.UnusualProcessExit_Heading;

        public static string UnusualProcessExit_ShowMoreInfoOnWiki => _instance.UnusualProcessExit_ShowMoreInfoOnWiki;

        public static string UnusualProcessExit_Feedback_Tracker => _instance.UnusualProcessExit_Feedback_Tracker;

        public static string UnusualProcessExit_SelrovelInteractiveSupport => _instance.UnusualProcessExit_SelrovelInteractiveSupport;

        public static string UnusuaProcessExit_ShowDetailButtonText => _instance.UnusuaProcessExit_ShowDetailButtonText;

        public static string UnusuaProcessExit_Instruction => _instance.UnusuaProcessExit_Instruction;

        public static string UnusualProcessExit_ExitCodeLabel => _instance.UnusualProcessExit_ExitCodeLabel;

        public static string CrashReport_Button_SaveReport => _instance.CrashReport_Button_SaveReport;

        public static string CrashReport_Button_TryAgain => _instance.CrashReport_Button_TryAgain;

        public static string CrashReport_WindowTitle => _instance.CrashReport_WindowTitle;

        public static string CrashReport_PreparingReport => _instance.CrashReport_PreparingReport;

        public static string CrashReport_GeneratingError => _instance.CrashReport_GeneratingError;

        public static string CrashReport_Desc => _instance.CrashReport_Desc;

        public static string CrashReport_BasicIntelLabel => _instance.CrashReport_BasicIntelLabel;

        public static string CrashReport_ShowMoreInfoOnWiki => _instance.CrashReport_ShowMoreInfoOnWiki;

        public static string CrashReport_SaveReportDialog_Title => _instance.CrashReport_SaveReportDialog_Title;

        public static string CrashReport_SaveReportDialog_Filter => _instance.CrashReport_SaveReportDialog_Filter;

        public static string CrashReport_SaveReportDialog_SavedMessage => _instance.CrashReport_SaveReportDialog_SavedMessage;

        public static string CrashReport_ExportMoreInformationCheckBoxLabel => _instance.CrashReport_ExportMoreInformationCheckBoxLabel;

        public static string CrashReport_ExportMoreInformationToolTip => _instance.CrashReport_ExportMoreInformationToolTip;

        public static string MainMenu_News => _instance.MainMenu_News;

        public static string MainMenu_Parameters => _instance.MainMenu_Parameters;

        public static string MainMenu_Dashboard => _instance.MainMenu_Dashboard;

        public static string MainMenu_Mods => _instance.MainMenu_Mods;

        public static string MainMenu_BattlEye => _instance.MainMenu_BattlEye;

        public static string MainMenu_Servers => _instance.MainMenu_Servers;

        public static string DirectoryTransfer_TransferingLabel => _instance.DirectoryTransfer_TransferingLabel;

        public static string DirectoryTransfer_UnexpectedFatalError => _instance.DirectoryTransfer_UnexpectedFatalError;

        public static string GameType_Unknown => _instance.GameType_Unknown;

        public static string GameType_Unknown_Abbr => _instance.GameType_Unknown_Abbr;

        public static string News_Button_MarkAllAsRead => _instance.News_Button_MarkAllAsRead;

        public static string News_Button_Read => _instance.News_Button_Read;

        public static string Dashboard_ShowOnWebGenericTooltip => _instance.Dashboard_ShowOnWebGenericTooltip;
        public static string Dashboard_LatestReports => _instance.Dashboard_LatestReports;

        public static string Dashboard_StayInTouch => _instance.Dashboard_StayInTouch;

        public static string Dashboard_AcquiringLatestReports => _instance.Dashboard_AcquiringLatestReports;

        public static string Notification_Message_ModWasInstalled => _instance.Notification_Message_ModWasInstalled;

        /// <summary>
        /// The texts before and after the name are fetched separately, with the same caveat as any
        /// other pair: each read uses the provider current at that moment.
        /// </summary>
        public static string Notification_Message_ModWasInstalled_BeforeName => _instance.Notification_Message_ModWasInstalled_BeforeName;

        public static string Notification_Message_ModWasInstalled_AfterName => _instance.Notification_Message_ModWasInstalled_AfterName;

        public static string Notification_ActionLink_LoadMod => _instance.Notification_ActionLink_LoadMod;

        public static string Notification_Tooltip_Previous => _instance.Notification_Tooltip_Previous;

        public static string Notification_Tooltip_Next => _instance.Notification_Tooltip_Next;

        public static string Notification_Tooltip_Close => _instance.Notification_Tooltip_Close;

        public static string Notification_Tooltip_CloseAll => _instance.Notification_Tooltip_CloseAll;

        public static string Mod_Button_Repair => _instance.Mod_Button_Repair;

        public static string Mod_Button_OpenFolderInWindowExplorer => _instance.Mod_Button_OpenFolderInWindowExplorer;

        public static string Mod_Button_CopyAsLocalMod => _instance.Mod_Button_CopyAsLocalMod;

        public static string Mod_Button_CopyToFolder => _instance.Mod_Button_CopyToFolder;

        public static string Mod_Tooltip_MoreOptionsButtons => _instance.Mod_Tooltip_MoreOptionsButtons;

        public static string Generic_Button_CloseGame => _instance.Generic_Button_CloseGame;

        public static string Parameters_Tooltip_CommandLineTooltip => _instance.Parameters_Tooltip_CommandLineTooltip;

        public static string FileDialog_AllFilesFilter => _instance.FileDialog_AllFilesFilter;

        public static string Parameters_Tab_Favorites => _instance.Parameters_Tab_Favorites;

        public static string Parameters_Tab_AllParameters => _instance.Parameters_Tab_AllParameters;

        public static string Parameters_Tooltip_NumberOfActiveParameters => _instance.Parameters_Tooltip_NumberOfActiveParameters;

        public static string Parameters_Tooltip_AddFavorite => _instance.Parameters_Tooltip_AddFavorite;

        public static string Parameters_Tooltip_RemoveFavorite => _instance.Parameters_Tooltip_RemoveFavorite;

        public static string Parameters_Hint_FilterBox => _instance.Parameters_Hint_FilterBox;

        public static string Parameters_Button_RestoreDefaults => _instance.Parameters_Button_RestoreDefaults;

        public static string Parameters_Label_NoFavoriteParameters => _instance.Parameters_Label_NoFavoriteParameters;

        public static string Parameters_Button_RestoreFavs => _instance.Parameters_Button_RestoreFavs;

        /// <summary>
        /// The parameter display names, descriptions and extra texts in this run are all
        /// independent reads. A provider that lacks one member still affects only that member's
        /// getter.
        /// </summary>
        public static string Parameter_Group_Basic_DisplayName => _instance.Parameter_Group_Basic_DisplayName;

        public static string Parameter_Group_Advanced_DisplayName => _instance.Parameter_Group_Advanced_DisplayName;

        public static string Parameter_Group_Client_DisplayName => _instance.Parameter_Group_Client_DisplayName;

        public static string Parameter_Group_Host_DisplayName => _instance.Parameter_Group_Host_DisplayName;

        public static string Parameter_Group_Author_DisplayName => _instance.Parameter_Group_Author_DisplayName;

        public static string Parameter_Mission_DisplayName => _instance.Parameter_Mission_DisplayName;

        public static string Parameter_Mission_Description => _instance.Parameter_Mission_Description;

        public static string Parameter_Debugger_DisplayName => _instance.Parameter_Debugger_DisplayName;

        public static string Parameter_Debugger_Description => _instance.Parameter_Debugger_Description;

        public static string Parameter_Mod_DisplayName => _instance.Parameter_Mod_DisplayName;

        public static string Parameter_Mod_Description => _instance.Parameter_Mod_Description;

        public static string Parameter_Skipintro_DisplayName => _instance.Parameter_Skipintro_DisplayName;

        public static string Parameter_Skipintro_Description => _instance.Parameter_Skipintro_Description;

        public static string Parameter_Nosplash_DisplayName => _instance.Parameter_Nosplash_DisplayName;

        public static string Parameter_Nosplash_Description => _instance.Parameter_Nosplash_Description;

        public static string Parameter_Window_DisplayName => _instance.Parameter_Window_DisplayName;

        public static string Parameter_Window_Description => _instance.Parameter_Window_Description;

        public static string Parameter_Name_DisplayName => _instance.Parameter_Name_DisplayName;

        public static string Parameter_Name_Description => _instance.Parameter_Name_Description;

        public static string Parameter_CommandLine_DisplayName => _instance.Parameter_CommandLine_DisplayName;

        public static string Parameter_CommandLine_Description => _instance.Parameter_CommandLine_Description;

        public static string Parameter_CommandLine_Note => _instance.Parameter_CommandLine_Note;

        public static string Parameter_Par_DisplayName => _instance.Parameter_Par_DisplayName;

        public static string Parameter_Par_Description => _instance.Parameter_Par_Description;

        public static string Parameter_Par_ParameterFileFilter => _instance.Parameter_Par_ParameterFileFilter;

        public static string Parameter_Checksignatures_DisplayName => _instance.Parameter_Checksignatures_DisplayName;

        public static string Parameter_Checksignatures_Description => _instance.Parameter_Checksignatures_Description;

        public static string Parameter_Filepatching_DisplayName => _instance.Parameter_Filepatching_DisplayName;

        public static string Parameter_Filepatching_Description => _instance.Parameter_Filepatching_Description;

        public static string Parameter_Nologs_DisplayName => _instance.Parameter_Nologs_DisplayName;

        public static string Parameter_Nologs_Description => _instance.Parameter_Nologs_Description;

        public static string Parameter_Dologs_DisplayName => _instance.Parameter_Dologs_DisplayName;

        public static string Parameter_Dologs_Description => _instance.Parameter_Dologs_Description;

        public static string Parameter_World_DisplayName => _instance.Parameter_World_DisplayName;

        public static string Parameter_World_Description => _instance.Parameter_World_Description;

        public static string Parameter_World_Empty => _instance.Parameter_World_Empty;

        public static string Parameter_Profiles_DisplayName => _instance.Parameter_Profiles_DisplayName;

        public static string Parameter_Profiles_Description => _instance.Parameter_Profiles_Description;

        public static string Parameter_Connect_DisplayName => _instance.Parameter_Connect_DisplayName;

        public static string Parameter_Connect_Description => _instance.Parameter_Connect_Description;

        public static string Parameter_Port_DisplayName => _instance.Parameter_Port_DisplayName;

        public static string Parameter_Port_Description => _instance.Parameter_Port_Description;

        public static string Parameter_Password_DisplayName => _instance.Parameter_Password_DisplayName;

        public static string Parameter_Password_Description => _instance.Parameter_Password_Description;

        public static string Parameter_Server_DisplayName => _instance.Parameter_Server_DisplayName;

        public static string Parameter_Server_Description => _instance.Parameter_Server_Description;

        public static string Parameter_ServerPort_DisplayName => _instance.Parameter_ServerPort_DisplayName;

        public static string Parameter_ServerPort_Description => _instance.Parameter_ServerPort_Description;

        public static string Parameter_Pid_DisplayName => _instance.Parameter_Pid_DisplayName;

        public static string Parameter_Pid_Description => _instance.Parameter_Pid_Description;

        public static string Parameter_Cfg_DisplayName => _instance.Parameter_Cfg_DisplayName;

        public static string Parameter_Cfg_Description => _instance.Parameter_Cfg_Description;

        public static string Parameter_Cfg_ConfigFileFilter => _instance.Parameter_Cfg_ConfigFileFilter;

        public static string Parameter_Config_DisplayName => _instance.Parameter_Config_DisplayName;

        public static string Parameter_Config_Description => _instance.Parameter_Config_Description;

        public static string Parameter_Bepath_DisplayName => _instance.Parameter_Bepath_DisplayName;

        public static string Parameter_Bepath_Description => _instance.Parameter_Bepath_Description;

        public static string Parameter_Ip_DisplayName => _instance.Parameter_Ip_DisplayName;

        public static string Parameter_Ip_Description => _instance.Parameter_Ip_Description;

        public static string Parameter_Buldozer_DisplayName => _instance.Parameter_Buldozer_DisplayName;

        public static string Parameter_Buldozer_Description => _instance.Parameter_Buldozer_Description;

        public static string Parameter_Donothing_DisplayName => _instance.Parameter_Donothing_DisplayName;

        public static string Parameter_Donothing_Description => _instance.Parameter_Donothing_Description;

        public static string Parameter_Nopause_DisplayName => _instance.Parameter_Nopause_DisplayName;

        public static string Parameter_Nopause_Description => _instance.Parameter_Nopause_Description;

        public static string Parameter_Nopause_Graphics => _instance.Parameter_Nopause_Graphics;

        public static string Parameter_Nopause_Graphics_Sounds => _instance.Parameter_Nopause_Graphics_Sounds;

        public static string Parameter_Nosound_DisplayName => _instance.Parameter_Nosound_DisplayName;

        public static string Parameter_Nosound_Description => _instance.Parameter_Nosound_Description;

        public static string Parameter_Noland_DisplayName => _instance.Parameter_Noland_DisplayName;

        public static string Parameter_Noland_Description => _instance.Parameter_Noland_Description;

        public static string Parameter_Autotest_DisplayName => _instance.Parameter_Autotest_DisplayName;

        public static string Parameter_Autotest_Description => _instance.Parameter_Autotest_Description;

        public static string Parameter_Beta_DisplayName => _instance.Parameter_Beta_DisplayName;

        public static string Parameter_Beta_Description => _instance.Parameter_Beta_Description;

        /// <summary>
        /// Like every other member, these texts carry no formatting logic here. Any placeholders
        /// they contain are filled in, if at all, by the code that reads them.
        /// </summary>
        public static string ExtensionInfo_64bit => _instance.ExtensionInfo_64bit;

        public static string ExtensionInfo_None => _instance.ExtensionInfo_None;

        public static string ExtensionInfo_ExtensionsLabel => _instance.ExtensionInfo_ExtensionsLabel;

        public static string ExtensionInfo_Flag64bitOnly => _instance.ExtensionInfo_Flag64bitOnly;

        public static string ExtensionInfo_Flag32bitOnly => _instance.ExtensionInfo_Flag32bitOnly;

        public static string ExtensionInfo_ToolTip_NoExtensions => _instance.ExtensionInfo_ToolTip_NoExtensions;

        public static string ExtensionInfo_ToolTip_Contain32bitOk => _instance.ExtensionInfo_ToolTip_Contain32bitOk;

        public static string ExtensionInfo_ToolTip_Contain32bitCorrupted => _instance.ExtensionInfo_ToolTip_Contain32bitCorrupted;

        public static string ExtensionInfo_ToolTip_Contain64bitOk => _instance.ExtensionInfo_ToolTip_Contain64bitOk;

        public static string ExtensionInfo_ToolTip_Contain64bitCorrupted => _instance.ExtensionInfo_ToolTip_Contain64bitCorrupted;

        public static string ExtensionInfo_CorruptedGameExtensionsLabel => _instance.ExtensionInfo_CorruptedGameExtensionsLabel;

        public static string BitnessMismatch_Instruction_No64bitOs => _instance.BitnessMismatch_Instruction_No64bitOs;

        public static string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible => _instance.BitnessMismatch_Instruction_ModsExclusivelyNotCompatible;

        public static string BitnessMismatch_Instruction_YouCanSwitchTo32bit => _instance.BitnessMismatch_Instruction_YouCanSwitchTo32bit;

        public static string BitnessMismatch_Instruction_YouCanSwitchTo64bit => _instance.BitnessMismatch_Instruction_YouCanSwitchTo64bit;

        public static string News_OpensPostInBrowser_Tooltip => _instance.News_OpensPostInBrowser_Tooltip;

        /// <summary>
        /// The server-browser texts below follow the same pass-through pattern. The long member
        /// names are part of the public surface, so renaming one here requires the matching
        /// `IStrings` member and every caller to change together.
        /// </summary>
        public static string SBS_Tooltip_RefreshServers => _instance.SBS_Tooltip_RefreshServers;

        public static string SBS_Tooltip_CancelRefreshServers => _instance.SBS_Tooltip_CancelRefreshServers;

        public static string SBS_Tooltip_AddToFavorites => _instance.SBS_Tooltip_AddToFavorites;

        public static string SBS_Tooltip_RemoveFromFavorites => _instance.SBS_Tooltip_RemoveFromFavorites;

        public static string SBS_Tooltip_RequiresAPassword => _instance.SBS_Tooltip_RequiresAPassword;

        public static string SBS_Tooltip_DoesNotRequireAPassword => _instance.SBS_Tooltip_DoesNotRequireAPassword;

        public static string SBS_Tooltip_IsProtectedByBattleyeAntiCheat => _instance.SBS_Tooltip_IsProtectedByBattleyeAntiCheat;

        public static string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat => _instance.SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat;

        public static string SBS_Tooltip_SortList => _instance.SBS_Tooltip_SortList;

        public static string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer => _instance.SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer;

        public static string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress => _instance.SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress;
        public static string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly => _instance.SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly;

        public static string SBS_Tooltip_RecentFilters => _instance.SBS_Tooltip_RecentFilters;

        public static string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters => _instance.SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters;

        public static string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton => _instance.SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton;

        public static string SBS_Label_GameVersion => _instance.SBS_Label_GameVersion;

        public static string SBS_Label_Map => _instance.SBS_Label_Map;

        public static string SBS_Label_Difficulty => _instance.SBS_Label_Difficulty;

        public static string SBS_Label_AILevel => _instance.SBS_Label_AILevel ;

        public static string SBS_Label_OfficialExpansions => _instance.SBS_Label_OfficialExpansions;

        public static string SBS_Label_OptionalDlcs => _instance.SBS_Label_OptionalDlcs;

        public static string SBS_Label_IPAddress => _instance.SBS_Label_IPAddress;

        public static string SBS_Label_ServerType => _instance.SBS_Label_ServerType;

        public static string SBS_Label_ServerShard => _instance.SBS_Label_ServerShard;

        public static string SBS_Label_ServerShardOfficial => _instance.SBS_Label_ServerShardOfficial;

        public static string SBS_Label_ServerShardPrivate => _instance.SBS_Label_ServerShardPrivate;

        public static string SBS_Label_ServerMode => _instance.SBS_Label_ServerMode;

        public static string SBS_Label_ServerMode1Person => _instance.SBS_Label_ServerMode1Person;

        public static string SBS_Label_ServerMode3Person => _instance.SBS_Label_ServerMode3Person;

        public static string SBS_Label_None => _instance.SBS_Label_None;

        public static string SBS_ColumnHeader_Name => _instance.SBS_ColumnHeader_Name;

        public static string SBS_ColumnHeader_Type => _instance.SBS_ColumnHeader_Type;

        public static string SBS_ColumnHeader_Time => _instance.SBS_ColumnHeader_Type;

        public static string SBS_ColumnHeader_Mission => _instance.SBS_ColumnHeader_Mission;

        public static string SBS_ColumnHeader_Players => _instance.SBS_ColumnHeader_Players;

        public static string SBS_ColumnHeader_Ping => _instance.SBS_ColumnHeader_Ping;

        public static string SBS_Label_MissingMods => _instance.SBS_Label_MissingMods;

        public static string SBS_Label_AvailableMods => _instance.SBS_Label_AvailableMods;

        public static string SBS_Label_UnrecognizedMods => _instance.SBS_Label_UnrecognizedMods;

        public static string SBS_Button_MoreDetails => _instance.SBS_Button_MoreDetails;

        public static string SBS_Button_Join => _instance.SBS_Button_Join;

        public static string SBS_Button_GetApex => _instance.SBS_Button_GetApex;

        public static string SBS_Button_GetDlcs => _instance.SBS_Button_GetDlcs;

        public static string SBS_Button_GetOptionalDlcs => _instance.SBS_Button_GetOptionalDlcs;

        public static string SBS_Button_Locked => _instance.SBS_Button_Locked;

        public static string SBS_Button_Apply => _instance.SBS_Button_Apply;

        public static string SBS_Button_Filters => _instance.SBS_Button_Filters;

        public static string SBS_TabHeader_Internet => _instance.SBS_TabHeader_Internet;
        public static string SBS_TabHeader_Official => _instance.SBS_TabHeader_Official;

        public static string SBS_TabHeader_Community => _instance.SBS_TabHeader_Community;
        public static string SBS_TabHeader_Favorites => _instance.SBS_TabHeader_Favorites;

        public static string SBS_TabHeader_Recent => _instance.SBS_TabHeader_Recent;
        public static string SBS_TabHeader_Friends => _instance.SBS_TabHeader_Friends;
        public static string SBS_TabHeader_Units => _instance.SBS_TabHeader_Units;
        public static string SBS_TabHeader_Lan => _instance.SBS_TabHeader_Lan;

        public static string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere => _instance.SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere;

        public static string SBS_Label_ThereAreNoServersYet => _instance.SBS_Label_ThereAreNoServersYet;

        public static string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant => _instance.SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant;

        public static string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment => _instance.SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment;

        public static string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection => _instance.SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection;

        public static string SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection => _instance.SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection;

        public static string SBS_Label_NoUnitServers => _instance.SBS_Label_NoUnitServers;

        public static string SBS_Label_LookingForServers => _instance.SBS_Label_LookingForServers;

        public static string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable => _instance.SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable;

        public static string SBS_Label_GameType => _instance.SBS_Label_GameType;

        public static string SBS_Label_ServerName => _instance.SBS_Label_ServerName;

        public static string SBS_Label_ServerNameOrAddress => _instance.SBS_Label_ServerNameOrAddress;

        public static string SBS_Label_MapName => _instance.SBS_Label_MapName;

        public static string SBS_Label_MissionName => _instance.SBS_Label_MissionName;

        public static string SBS_Label_Battleye => _instance.SBS_Label_Battleye;

        public static string SBS_Label_MaxPing => _instance.SBS_Label_MaxPing;

        public static string SBS_Label_Players => _instance.SBS_Label_Players;

        public static string SBS_Checkbox_ShowOnlyServersICanJoinRightAway => _instance.SBS_Checkbox_ShowOnlyServersICanJoinRightAway;

        public static string SBS_Checkbox_OfficialServersOnly => _instance.SBS_Checkbox_OfficialServersOnly;

        public static string SBS_Checkbox_NoPasswordRequired => _instance.SBS_Checkbox_NoPasswordRequired;

        public static string SBS_Checkbox_HideFullServers => _instance.SBS_Checkbox_HideFullServers;

        public static string SBS_Checkbox_HideEmptyServers => _instance.SBS_Checkbox_HideEmptyServers;

        public static string SBS_Checkbox_HideMonetizedServers => _instance.SBS_Checkbox_HideMonetizedServers;

        public static string SBS_Checkbox_HideLockedServers => _instance.SBS_Checkbox_HideLockedServers;

        public static string SBS_Checkbox_HideModdedServers => _instance.SBS_Checkbox_HideModdedServers;

        public static string SBS_Checkbox_HideVanillaServers => _instance.SBS_Checkbox_HideVanillaServers;

        public static string SBS_Label_FlightModel => _instance.SBS_Label_FlightModel;

        public static string SBS_Label_3RdPersonView => _instance.SBS_Label_3RdPersonView;

        public static string SBS_Label_WeaponCrosshair => _instance.SBS_Label_WeaponCrosshair;

        public static string SBS_Label_ServerState => _instance.SBS_Label_ServerState;

        public static string SBS_CheckBox_ServerIsDedicated => _instance.SBS_CheckBox_ServerIsDedicated;

        public static string SBS_CheckBox_HideServersUsingUnownedPremiumContent => _instance.SBS_CheckBox_HideServersUsingUnownedPremiumContent;

        public static string SBS_ComboBoxItem_Enabled => _instance.SBS_ComboBoxItem_Enabled;

        public static string SBS_ComboBoxItem_Disabled => _instance.SBS_ComboBoxItem_Disabled;

        public static string SBS_ComboBoxItem_FlightModelStandard => _instance.SBS_ComboBoxItem_FlightModelStandard;

        public static string SBS_ComboBoxItem_FlightModelAdvanced => _instance.SBS_ComboBoxItem_FlightModelAdvanced;

        public static string SBS_ComboBoxItem_Any => _instance.SBS_ComboBoxItem_Any;

        public static string SBS_ComboBoxItem_Any_NoParent => _instance.SBS_ComboBoxItem_Any_NoParent;

        public static string SBS_Label_Servers => _instance.SBS_Label_Servers;

        public static string SBS_Label_CustomDifficulty => _instance.SBS_Label_CustomDifficulty;

        public static string SBS_Label_Elite => _instance.SBS_Label_Elite;

        public static string SBS_Label_NoMods => _instance.SBS_Label_NoMods;

        public static string SBS_MenuItemGroupHeader_SortBy => _instance.SBS_MenuItemGroupHeader_SortBy;

        public static string SBS_MenuItem_DefaultSort => _instance.SBS_MenuItem_DefaultSort;

        public static string SBS_MenuItem_Ping => _instance.SBS_MenuItem_Ping;

        public static string SBS_MenuItem_ServerName => _instance.SBS_MenuItem_ServerName;

        public static string SBS_MenuItem_ServerState => _instance.SBS_MenuItem_ServerState;

        public static string SBS_MenuItem_GameType => _instance.SBS_MenuItem_GameType;

        public static string SBS_MenuItem_MissionName => _instance.SBS_MenuItem_MissionName;

        public static string SBS_MenuItem_RelativeFullness => _instance.SBS_MenuItem_RelativeFullness;

        public static string SBS_MenuItem_MaxPlayers => _instance.SBS_MenuItem_MaxPlayers;

        public static string SBS_MenuItem_CurrentPlayers => _instance.SBS_MenuItem_CurrentPlayers;

        public static string SBS_MenuItem_FreeSlots => _instance.SBS_MenuItem_FreeSlots;

        public static string SBS_MenuItemGroupHeader_SortOrder => _instance.SBS_MenuItemGroupHeader_SortOrder;

        public static string SBS_MenuItem_Ascending => _instance.SBS_MenuItem_Ascending;

        public static string SBS_MenuItem_Descending => _instance.SBS_MenuItem_Descending;

        public static string SBS_Label_Unknown => _instance.SBS_Label_Unknown;

        public static string SBS_Label_Undefined => _instance.SBS_Label_Undefined;

        public static string SBS_Label_SelectingMission => _instance.SBS_Label_SelectingMission;

        public static string SBS_Label_EditingMission => _instance.SBS_Label_EditingMission;

        public static string SBS_Label_AssigningRoles => _instance.SBS_Label_AssigningRoles;

        public static string SBS_Label_SendingMission => _instance.SBS_Label_SendingMission;

        public static string SBS_Label_LoadingGame => _instance.SBS_Label_LoadingGame;

        public static string SBS_Label_Briefing => _instance.SBS_Label_Briefing;

        public static string SBS_Label_Playing => _instance.SBS_Label_Playing;

        public static string SBS_Label_Debriefing => _instance.SBS_Label_Debriefing;

        public static string SBS_Label_MissionAborted => _instance.SBS_Label_MissionAborted;

        public static string SBS_WindowTitle_ConnectToTheServer => _instance.SBS_WindowTitle_ConnectToTheServer;

        public static string SBS_Label_Port => _instance.SBS_Label_Port;

        public static string SBS_Label_PasswordIfRequired => _instance.SBS_Label_PasswordIfRequired;

        public static string SBS_WindowTitle_PasswordRequired => _instance.SBS_WindowTitle_PasswordRequired;

        public static string SBS_Label_ThisServerRequiresAPasswordToJoin => _instance.SBS_Label_ThisServerRequiresAPasswordToJoin;

        public static string SBS_Label_Password => _instance.SBS_Label_Password;

        public static string SBS_Button_Connect => _instance.SBS_Button_Connect;

        public static string SBS_WindowTitle_BattleyeAntiCheatRequired => _instance.SBS_WindowTitle_BattleyeAntiCheatRequired;

        public static string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled => _instance.SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled;
        public static string SBS_Label_DoYouWantToEnableItAutomatically => _instance.SBS_Label_DoYouWantToEnableItAutomatically;

        public static string SBS_Button_EnableBattleyeAndJoin => _instance.SBS_Button_EnableBattleyeAndJoin;

        public static string SBS_Button_CancelJoining => _instance.SBS_Button_CancelJoining;

        public static string SBS_WindowTitle_FilePatchingRequired => _instance.SBS_WindowTitle_FilePatchingRequired;

        public static string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled => _instance.SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled;

        public static string SBS_Label_AllowFilePatchingAndJoin => _instance.SBS_Label_AllowFilePatchingAndJoin;

        public static string SBS_WindowTitle_Mods => _instance.SBS_WindowTitle_Mods;
        
        public static string SBS_Label_ThisServerUsesTheFollowingMods => _instance.SBS_Label_ThisServerUsesTheFollowingMods;

        public static string SBS_CommandButton_SetupSteamWorkshopMods => _instance.SBS_CommandButton_SetupSteamWorkshopMods;

        public static string SBS_CommandButton_SetupModsAndJoin => _instance.SBS_CommandButton_SetupModsAndJoin;

        public static string SBS_CommandButton_JoinOnly => _instance.SBS_CommandButton_JoinOnly;

        public static string SBS_CommandButton_Locked => _instance.SBS_CommandButton_Locked;

        public static string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst => _instance.SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst;

        public static string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods => _instance.SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods;

        public static string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription => _instance.SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription;

        public static string SBS_CommandButton_ChangeModsInYourLibrary => _instance.SBS_CommandButton_ChangeModsInYourLibrary;

        public static string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere => _instance.SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere;

        public static string SBS_Label_ThisServerDoesntRequireAnyMods => _instance.SBS_Label_ThisServerDoesntRequireAnyMods;

        public static string SBS_Label_ServerRequiresTheExactVersionOfMods => _instance.SBS_Label_ServerRequiresTheExactVersionOfMods;

        public static string SBS_Label_ServerMayAllowAdditionalMods => _instance.SBS_Label_ServerMayAllowAdditionalMods;

        public static string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired => _instance.SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired;

        public static string SBS_WindowTitle_RestartGame => _instance.SBS_WindowTitle_RestartGame;

        public static string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest => _instance.SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest;

        public static string SBS_Button_RestartGameAndJoin => _instance.SBS_Button_RestartGameAndJoin;

        public static string SBS_Button_Cancel => _instance.SBS_Button_Cancel;

        public static string SBS_Label_Dedicated => _instance.SBS_Label_Dedicated;

        public static string SBS_Label_Monetized => _instance.SBS_Label_Monetized;

        public static string SBS_Label_Official => _instance.SBS_Label_Official;

        public static string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled => _instance.SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled;

        public static string SBS_Label_Subscribed => _instance.SBS_Label_Subscribed;

        public static string SBS_Label_DataDoesNotMatch => _instance.SBS_Label_DataDoesNotMatch;

        public static string SBS_Label_Unsubscribed => _instance.SBS_Label_Unsubscribed;

        public static string SBS_Label_Unidentified => _instance.SBS_Label_Unidentified;

        public static string SBS_Label_Calculating => _instance.SBS_Label_Calculating;

        public static string SBS_TabHeader_Required => _instance.SBS_TabHeader_Required;

        public static string SBS_TabHeader_Additional => _instance.SBS_TabHeader_Additional;

        public static string SBS_Label_TheServerDoesntRequireAnyMods => _instance.SBS_Label_TheServerDoesntRequireAnyMods;

        public static string SBS_Label_TheModsRequiredByTheServer => _instance.SBS_Label_TheModsRequiredByTheServer;

        public static string SBS_Label_TheModsYouHaveCurrentlyLoaded => _instance.SBS_Label_TheModsYouHaveCurrentlyLoaded;

        public static string SBS_Label_ThisServerDoesntAllowAdditionalMods => _instance.SBS_Label_ThisServerDoesntAllowAdditionalMods;

        public static string SBS_Label_ThisServerAllowsAdditionalMods => _instance.SBS_Label_ThisServerAllowsAdditionalMods;

        public static string SBS_CheckBox_EnableAnalytics => _instance.SBS_CheckBox_EnableAnalytics;

        public static string SBS_Label_MightBeChangedForTheNextGame => _instance.SBS_Label_MightBeChangedForTheNextGame;

        public static string SBS_Label_YoursGameVersion => _instance.SBS_Label_YoursGameVersion;

        public static string SBS_Label_Mods => _instance.SBS_Label_Mods;

        public static string SBS_Button_DirectConnect => _instance.SBS_Button_DirectConnect;

        public static string SBS_Button_NewServer => _instance.SBS_Button_NewServer;
        public static string SBS_TabHeader_Basic => _instance.SBS_TabHeader_Basic;

        public static string SBS_TabHeader_Advanced => _instance.SBS_TabHeader_Advanced;

        public static string SBS_Label_Sort => _instance.SBS_Label_Sort;

        public static string SBS_Label_SignatureDoesNotMatch => _instance.SBS_Label_SignatureDoesNotMatch;

        public static string SBS_Label_RecognizedSignature => _instance.SBS_Label_RecognizedSignature;

        public static string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods => _instance.SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods;

        public static string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified => _instance.SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified;

        public static string SBS_BlockInfo_SetupFinished => _instance.SBS_BlockInfo_SetupFinished;

        public static string SBS_Label_SteamClientIsNotOnline => _instance.SBS_Label_SteamClientIsNotOnline;

        public static string SBS_Label_ProtocolModsTruncated => _instance.SBS_Label_ProtocolModsTruncated;

        public static string SBS_Label_ProtocolSignaturesTruncated => _instance.SBS_Label_ProtocolSignaturesTruncated;

        public static string SBS_Label_Loaded => _instance.SBS_Label_Loaded;

        public static string SBS_Label_NotLoaded => _instance.SBS_Label_NotLoaded;

        public static string SBS_Tooltip_Status_VersionMismatch => _instance.SBS_Tooltip_Status_VersionMismatch;

        public static string SBS_Tooltip_Status_FilePatchingMismatch => _instance.SBS_Tooltip_Status_FilePatchingMismatch;

        public static string SBS_Tooltip_Status_PartialDataMatch => _instance.SBS_Tooltip_Status_PartialDataMatch;

        public static string SBS_Tooltip_Status_PartialDataMismatch => _instance.SBS_Tooltip_Status_PartialDataMismatch;

        public static string SBS_Tooltip_Status_AdditionalDataForPartialData => _instance.SBS_Tooltip_Status_AdditionalDataForPartialData;

        public static string SBS_Tooltip_Status_DataMatchForSameData => _instance.SBS_Tooltip_Status_DataMatchForSameData;

        public static string SBS_Tooltip_Status_DataMismatchForSameData => _instance.SBS_Tooltip_Status_DataMismatchForSameData;

        public static string SBS_Tooltip_Status_UnknownState => _instance.SBS_Tooltip_Status_UnknownState;

        public static string SBS_Tooltip_Status_NoModsRequired => _instance.SBS_Tooltip_Status_NoModsRequired;

        public static string SBS_Label_HashMatch => _instance.SBS_Label_HashMatch;

        public static string SBS_Label_StatusNotAllowed => _instance.SBS_Label_StatusNotAllowed;

        public static string SBS_Button_ServerIsLocked => _instance.SBS_Button_ServerIsLocked;

        public static string SBS_CommandButton_SetupModsAndJoin_Description => _instance.SBS_CommandButton_SetupModsAndJoin_Description;

        public static string SBS_CommandButton_JoinOnly_Description => _instance.SBS_CommandButton_JoinOnly_Description;

        public static string SBS_CommandButton_Locked_Description => _instance.SBS_CommandButton_Locked_Description;

        public static string SBS_Tooltip_ServerInUnit => _instance.SBS_Tooltip_ServerInUnit;

        public static string SBS_Tooltip_ServerLocked => _instance.SBS_Tooltip_ServerLocked;

        public static string SBS_Label_SomeDlcsAreMissingWarning => _instance.SBS_Label_SomeDlcsAreMissingWarning;

        public static string SBS_Label_SomeOptionalDlcsAreMissingWarning => _instance.SBS_Label_SomeOptionalDlcsAreMissingWarning;

        public static string SBS_ModWin_LabelProtected => _instance.SBS_ModWin_LabelProtected;

        public static string SBS_ModWin_LabelNotProtected => _instance.SBS_ModWin_LabelNotProtected;

        public static string SBS_ModWin_LabelPassworded => _instance.SBS_ModWin_LabelPassworded;

        public static string SBS_ModWin_LabelNotPassworded => _instance.SBS_ModWin_LabelNotPassworded;

        public static string SBS_ModWin_Label_TheseModsHaveToBeDownloaded => _instance.SBS_ModWin_Label_TheseModsHaveToBeDownloaded;

        public static string SBS_ActionQueue_State_Subscribed => _instance.SBS_ActionQueue_State_Subscribed;

        public static string SBS_ActionQueue_State_Waiting => _instance.SBS_ActionQueue_State_Waiting;

        public static string SBS_ActionQueue_State_Downloading => _instance.SBS_ActionQueue_State_Downloading;

        public static string SBS_ActionQueue_State_Downloaded => _instance.SBS_ActionQueue_State_Downloaded;

        public static string SBS_ActionQueue_State_Installed => _instance.SBS_ActionQueue_State_Installed;

        public static string SBS_Label_BattlEyeProtected => _instance.SBS_Label_BattlEyeProtected;

        public static string SBS_Label_PasswordRequired => _instance.SBS_Label_PasswordRequired;

        public static string SBS_Button_ShowMore => _instance.SBS_Button_ShowMore;

        public static string SBS_Button_Refresh => _instance.SBS_Button_Refresh;

        public static string SBS_Button_ShowLess => _instance.SBS_Button_ShowLess;

        public static string SBS_Tooltip_SteamWorkshopEnabled => _instance.SBS_Tooltip_SteamWorkshopEnabled;

        public static string SBS_GroupHeader_DlcsUsedByServer => _instance.SBS_GroupHeader_DlcsUsedByServer;

        public static string SBS_GroupHeader_RequiredMods => _instance.SBS_GroupHeader_RequiredMods;

        public static string SBS_Label_NoModsRequired => _instance.SBS_Label_NoModsRequired;

        public static string SBS_GroupHeader_AdditionalMods => _instance.SBS_GroupHeader_AdditionalMods;

        public static string SBS_Label_NoModsHere => _instance.SBS_Label_NoModsHere;

        public static string SBS_GroupHeader_NotAllowedMods => _instance.SBS_GroupHeader_NotAllowedMods;

        public static string SBS_Button_LoadAll => _instance.SBS_Button_LoadAll;

        public static string SBS_Button_IgnoreAll => _instance.SBS_Button_IgnoreAll;

        public static string SBS_MenuItem_CopyServerInfoToClipboard => _instance.SBS_MenuItem_CopyServerInfoToClipboard;

        public static string SBS_Message_ServerInfoCopied => _instance.SBS_Message_ServerInfoCopied;

        public static string SBS_Message_ServerInfoCopiedHeader => _instance.SBS_Message_ServerInfoCopiedHeader;

        public static string SBS_Hint_FilterBox => _instance.SBS_Hint_FilterBox;

        /// <summary>
        /// Separate before-name and after-name halves, read independently like the mod-installed
        /// pair above.
        /// </summary>
        public static string Notification_Message_DlcWasInstalled_BeforeName => _instance.Notification_Message_DlcWasInstalled_BeforeName;

        public static string Notification_Message_DlcWasInstalled_AfterName => _instance.Notification_Message_DlcWasInstalled_AfterName;

        public static string Notification_ActionLink_LoadDlc => _instance.Notification_ActionLink_LoadDlc;

        /// <summary>
        /// Resolves a key against `Application.Current.Resources`, which requires a running WPF
        /// `Application`; `Application.Current` is null without one. With no decorator, the raw
        /// resource object is returned uncast, so non-string resources pass through unchanged. With
        /// a decorator, the result is whatever string the decorator produces.
        /// </summary>
        private static object GetResource(string resourceKey)
        {
            // Example: after `SetDecorator(d)`, `GetResource("K")` calls `d(lookup, "K")`. If `d`
            // calls `lookup("K")`, the dictionary value is cast to string, and a non-string value
            // there throws `InvalidCastException`. The lambda reads `Application.Current` only
            // when the decorator invokes it, not when `GetResource` is entered.
            if (_decorator != null)
                return _decorator(r => (string)Application.Current.Resources[r], resourceKey);

            // Undecorated path: the `ResourceDictionary` indexer's result is returned as `object`,
            // including null when the key is not present.
            return Application.Current.Resources[resourceKey];
        }

        /// <summary>
        /// Replaces any previous decorator outright; decorators are not chained, so the earlier one
        /// stops being used. Passing null restores the undecorated lookup in `GetResource`. The
        /// forwarding properties are unaffected either way because they go through `Instance`, not
        /// `GetResource`.
        /// </summary>
        public static void SetDecorator(Func<Func<string, string>, string, string> decorator)
        {
            // A plain static field write, visible to every later `GetResource` call.
            _decorator = decorator;
        }
    }
}
