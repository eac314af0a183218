/*
 * Declares one public contract, IStrings: a set of get-only string properties for user-facing text
 * and log text, grouped by name prefix and by #region labels such as MainMenu, Notifications,
 * Parameters and ServerBrowser. It has no methods, events, setters or state, so it decides only
 * which texts an implementation must supply, not how they are produced. Code that holds an
 * IStrings reads a property and gets back whatever the implementation returns, so implementations
 * can be swapped without changing any caller. Every implementation must define every member, so
 * adding, renaming or removing a property here changes each implementing class as well as each
 * caller.
 */
namespace Launcher
{
    /// <summary>
    /// Being public, the interface can be implemented and consumed from other assemblies, so a
    /// change to any member here reaches them as well; the compiler rejects an implementing class
    /// that leaves out even one property.
    /// </summary>
    public interface IStrings
    {
        /// <summary>
        /// No member takes arguments. Text that must vary per use, such as a reporter's name or a
        /// count, cannot be passed in here, so the caller must combine the returned text with its
        /// own values.
        /// </summary>
        string News_ReportedBy { get; }
        string News_Loading_Message { get; }
        /// <summary>
        /// Four unit texts are declared from smallest to largest, followed by
        /// Number_Decimal_Separator. The interface fixes no conversion factor between units and no
        /// rounding, so any byte-size formatting that picks one of these texts does its own
        /// arithmetic before reading it.
        /// </summary>
        string Unit_Bytes { get; }
        string Unit_KiloBytes { get; }
        string Unit_MegaBytes { get; }
        string Unit_GigaBytes { get; }
        string Number_Decimal_Separator { get; }

        /// <summary>
        /// As with every member, the type says nothing about null or empty results. Any check for a
        /// missing value falls to the implementation or to the code that reads it.
        /// </summary>
        string Steam_Workshop_Enabled { get; }
        string Number_Of_Loaded_Mods { get; }
        string Number_Of_Available_Mods { get; }

        /// <summary>
        /// This group has eight members, five with the PresetNameErrorHandling_ErrorMessage_
        /// prefix. Only the message text is declared here; the length limit one message refers to,
        /// and the letter-and-digit rule another refers to, are not values this interface exposes.
        /// </summary>
        string PresetName_UnsavedPreset { get; }
        string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed { get; }
        string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit { get; }
        string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits { get; }
        string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists { get; }
        string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename { get; }
        /// <summary>
        /// Caption and Body are separate properties, so a question dialog needs two reads.
        /// Parameters_Question_ResetToDefault uses the same Caption and Body pairing.
        /// </summary>
        string PresetsViewModel_Question_AllowOverride_Caption { get; }
        string PresetsViewModel_Question_AllowOverride_Body { get; }

        /// <summary>
        /// Stands alone in its group, between the preset members and the ModSource_ members.
        /// </summary>
        string Addons_Message_UnableToOpenAddonFolder { get; }

        /// <summary>
        /// Three members share the ModSource_ prefix. No enum or lookup here ties them to a source
        /// value, so any mapping from a mod's origin to one of these texts is done by the code that
        /// reads them.
        /// </summary>
        string ModSource_Steam { get; }
        string ModSource_Local { get; }
        string ModSource_Unknown { get; }

        /// <summary>
        /// Ten Addons_ members follow, split by suffix kind into MenuItem, Button, Tooltip, Hint
        /// and Label texts. Addons_Label_CancelSearch and Addons_Button_CancelSearch are two
        /// distinct members that an implementation must both define.
        /// </summary>
        string Addons_MenuItem_ExportList { get; }
        string Addons_MenuItem_ImportList { get; }
        string Addons_Button_ImportPreset { get; }
        string Addons_Tooltip_ImportPreset { get; }
        string Addons_Hint_FilterBox { get; }
        string Addons_Label_CancelSearch { get; }
        string Addons_Button_CancelSearch { get; }
        string Addons_Label_Subscribing { get; }
        string Addons_Tooltip_RemoveWorkshopMod { get; }
        string Addons_Tooltip_RemoveLocalMod { get; }

        /// <summary>
        /// The reset question repeats the Caption and Body pairing used for the preset override
        /// question.
        /// </summary>
        string Parameters_Question_ResetToDefault_Caption { get; }
        string Parameters_Question_ResetToDefault_Body { get; }


        /// <summary>
        /// MissingPrerequirements_Body_BeforeList and MissingPrerequirements_Body_AfterList are
        /// separate properties, with the three VcRedist members declared between them. Nothing here
        /// joins them or chooses a separator, so any combined message is assembled by the code that
        /// reads them.
        /// </summary>
        string MissingPrerequirements_Caption { get; }
        string MissingPrerequirements_Body_BeforeList { get; }
        string VcRedist2010X86 { get; }
        string VcRedist2012X86 { get; }
        string VcRedist2013X86 { get; }
        string MissingPrerequirements_Body_AfterList { get; }
        /// <summary>
        /// Four generic Button_ texts. They are distinct from the Mod_Button_Repair member declared
        /// further down, which an implementation must also supply.
        /// </summary>
        string Button_Repair { get; }
        string Button_Update { get; }
        string Button_Menu { get; }
        string Button_Help { get; }

        /// <summary>
        /// This block of 24 BattlEye members begins with seven status texts: Installing, Installed,
        /// Starting, Updating, Launching, FileBlocked and FileBlockingNote. Each of the seven has a
        /// _LogMessage twin, so the text shown for a status and the text logged for it can differ.
        /// </summary>
        string BEInstalling { get; }        
        string BEInstalled { get; }        
        string BEStarting { get; }        
        string BEUpdating { get; }        
        string BELaunching { get; }        
        string BEFileBlocked { get; }        
        string BEFileBlockingNote { get; }        
        string BEInstalling_LogMessage { get; }        
        string BEInstalled_LogMessage { get; }        
        string BEStarting_LogMessage { get; }        
        string BEUpdating_LogMessage { get; }        
        string BELaunching_LogMessage { get; }        
        string BEFileBlocked_LogMessage { get; }        
        string BEFileBlockingNote_LogMessage { get; }       
        /// <summary>
        /// BEUnknownStatus_LogMessage has no counterpart without the _LogMessage suffix, so this
        /// group has no matching display member for an unknown status.
        /// </summary>
        string BEUnknownStatus_LogMessage { get; }        
        /// <summary>
        /// Nine failure texts follow. BEBattlEyeIsElevatedAndUnavailable and
        /// BEBattlEyeIsElevatedAndUnavailable2 are two separate members, and an implementation must
        /// define both.
        /// </summary>
        string BEInstallFailed { get; }        
        string BEStartupFailed { get; }        
        string BESCommFailed { get; }        
        string BESUpdateFailed { get; }        
        string BELaunchFailed { get; }        
        string BEExeNotFound { get; }        
        string BEInitializationFailed { get; }        
        string BEBattlEyeIsElevatedAndUnavailable { get; }        
        string BEBattlEyeIsElevatedAndUnavailable2 { get; }

        /// <summary>
        /// Twelve PB members. PBUpdatingName and PBUpdating are distinct properties, as are
        /// PBSteamClientIsOffline and PBSteamClientIsNotRunning.
        /// </summary>
        string PBUpdatingName { get; }        
        string PBUpdating { get; }        
        string PBWorking { get; }        
        string PBWaitingForSteamToDownloadMods { get; }        
        /// <summary>
        /// A separate _Listed variant of the preceding member. An implementation returns its own
        /// text for each, and nothing here says when either one is read.
        /// </summary>
        string PBWaitingForSteamToDownloadMods_Listed { get; }        
        string PBModsAreUpToDate { get; }        
        string PBCheckingForUpdates { get; }        
        string PBSyncing { get; }        
        string PBLoadingData { get; }        
        string PBReadyToPlaySteamIsOnline { get; }        
        string PBSteamClientIsOffline { get; }        
        string PBSteamClientIsNotRunning { get; }


        /// <summary>
        /// Four NotReadyReason_ titles are followed by eight ModStatus_Label_ texts and one
        /// ModStatus_Tooltip_ member. The interface does not link a title to a label, so any
        /// pairing between reason and status happens outside it.
        /// </summary>
        string NotReadyReason_NotReady_Title { get; }
        string NotReadyReason_Corrupted_Title { get; }
        string NotReadyReason_BeingProcessed_Title { get; }
        string NotReadyReason_NotInstalled_Title { get; }
        string ModStatus_Label_Working { get; }
        string ModStatus_Label_UpdateQueued { get; }
        string ModStatus_Label_Corrupted { get; }
        string ModStatus_Label_InstallQueued { get; }
        string ModStatus_Label_Listed { get; }
        string ModStatus_Label_NotReady { get; }
        string ModStatus_Label_OK { get; }
        string ModStatus_Label_DependenciesMissing { get; }
        string ModStatus_Tooltip_WasAutoincluded { get; }


        /// <summary>
        /// Branch_ members come in a short form and a FullName form for each of Public, Development
        /// and Other, six in all. A caller that wants both forms reads two properties.
        /// </summary>
        string ExtensionDetail_Author_Unknown { get; }
        string IsModifiedStarTooltip { get; }
        string Branch_Public { get; }
        string Branch_Development { get; }
        string Branch_Other { get; }
        string Branch_FullName_Public { get; }
        string Branch_FullName_Development { get; }
        string Branch_FullName_Other { get; }

        /// <summary>
        /// This group has eight members: three status texts (Signed, NotSigned, PartiallySigned), a
        /// matching _Desc member for each, and two ModSignatureToolTip_ texts. FullySigned appears
        /// only as a tooltip, not as a status.
        /// </summary>
        string ModSignatureStatus_Signed { get; }
        string ModSignatureStatus_NotSigned { get; }
        string ModSignatureStatus_PartiallySigned { get; }
        string ModSignatureToolTip_FullySigned { get; }
        string ModSignatureStatus_SignedDesc { get; }
        string ModSignatureStatus_NotSignedDesc { get; }
        string ModSignatureStatus_PartiallySignedDesc { get; }
        string ModSignatureToolTip_Description { get; }

        /// <summary>
        /// Five corruption reasons (UnknownPath, NoModFolder, NoAddonFolder, NoPboInAddonFolder,
        /// ExceptionOnCheck), each paired with a _Sub member, make ten properties. A reason and its
        /// _Sub text are read separately.
        /// </summary>
        string ModCorruptionReason_UnknownPath { get; }
        string ModCorruptionReason_UnknownPath_Sub { get; }
        string ModCorruptionReason_NoModFolder { get; }
        string ModCorruptionReason_NoModFolder_Sub { get; }
        string ModCorruptionReason_NoAddonFolder { get; }
        string ModCorruptionReason_NoAddonFolder_Sub { get; }
        string ModCorruptionReason_NoPboInAddonFolder { get; }
        string ModCorruptionReason_NoPboInAddonFolder_Sub { get; }
        string ModCorruptionReason_ExceptionOnCheck { get; }
        string ModCorruptionReason_ExceptionOnCheck_Sub { get; }

        /// <summary>
        /// Two members that share no prefix with their neighbours or with each other.
        /// </summary>
        string NoMessageFromBattlEye { get; }
        string SteamHintButtonText { get; }

        #region DayZ Process Exit
        /// <summary>
        /// #region labels do not affect compilation. Placing News_UnableToLoadPost under this
        /// region, or moving any member between regions, changes nothing about how it is
        /// implemented or called.
        /// </summary>
        string News_UnableToLoadPost { get; }
        string UnusualProcessExit_Heading { get; }
        string UnusualProcessExit_ShowMoreInfoOnWiki { get; }
        string UnusualProcessExit_Feedback_Tracker { get; }
        string UnusualProcessExit_SelrovelInteractiveSupport { get; }
        string UnusuaProcessExit_ShowDetailButtonText { get; }
        string UnusuaProcessExit_Instruction { get; }
        /// <summary>
        /// The exit code itself is not part of this member; only the label text is declared, and
        /// the numeric value comes from elsewhere.
        /// </summary>
        string UnusualProcessExit_ExitCodeLabel { get; }

        /// <summary>
        /// Thirteen CrashReport_ members. Three of them carry the SaveReportDialog_ infix and cover
        /// title, filter and saved-message texts for one dialog.
        /// </summary>
        string CrashReport_Button_SaveReport { get; }
        string CrashReport_Button_TryAgain { get; }
        string CrashReport_WindowTitle { get; }
        string CrashReport_PreparingReport { get; }
        string CrashReport_GeneratingError { get; }
        string CrashReport_Desc { get; }
        string CrashReport_BasicIntelLabel { get; }
        string CrashReport_ShowMoreInfoOnWiki { get; }
        string CrashReport_SaveReportDialog_Title { get; }
        string CrashReport_SaveReportDialog_Filter { get; }
        string CrashReport_SaveReportDialog_SavedMessage { get; }
        /// <summary>
        /// The checkbox label and its tooltip are separate properties, read independently.
        /// </summary>
        string CrashReport_ExportMoreInformationCheckBoxLabel { get; }
        string CrashReport_ExportMoreInformationToolTip { get; }
        #endregion

        #region MainMenu
        /// <summary>
        /// Six MainMenu_ texts, one per menu entry named in the suffixes.
        /// </summary>
        string MainMenu_News { get; }
        string MainMenu_Parameters { get; }
        string MainMenu_Dashboard { get; }
        string MainMenu_Mods { get; }
        string MainMenu_BattlEye { get; }
        string MainMenu_Servers { get; }
        #endregion

        #region DirectoryTransfer
        /// <summary>
        /// Two DirectoryTransfer_ texts. No member here reports progress; only label and error text
        /// are declared.
        /// </summary>
        string DirectoryTransfer_TransferingLabel { get; }
        string DirectoryTransfer_UnexpectedFatalError { get; }
        #endregion
        #region News

        /// <summary>
        /// GameType_Unknown has a full form and an _Abbr form, giving a caller two texts to choose
        /// from for the same unknown case.
        /// </summary>
        string GameType_Unknown { get; }
        string GameType_Unknown_Abbr { get; }

        /// <summary>
        /// Two News_Button_ texts sit in this region alongside the GameType_ members.
        /// </summary>
        string News_Button_MarkAllAsRead { get; }
        string News_Button_Read { get; }

        #endregion
        #region Dashboard

        /// <summary>
        /// Four Dashboard_ texts. Dashboard_ShowOnWebGenericTooltip has no argument, so it cannot
        /// name the item being shown.
        /// </summary>
        string Dashboard_ShowOnWebGenericTooltip { get; }
        string Dashboard_LatestReports { get; }
        string Dashboard_StayInTouch { get; }
        string Dashboard_AcquiringLatestReports { get; }

        #endregion

        #region Notifications
        /// <summary>
        /// For an installed mod there is a whole-message member and a BeforeName/AfterName pair. No
        /// name parameter exists, so any message that includes the mod's name is built by the
        /// caller from the pair. The DLC notification at the end offers only the pair.
        /// </summary>
        string Notification_Message_ModWasInstalled { get; }
        string Notification_Message_ModWasInstalled_BeforeName { get; }
        string Notification_Message_ModWasInstalled_AfterName { get; }
        string Notification_ActionLink_LoadMod { get; }
        /// <summary>
        /// Four Notification_Tooltip_ texts, Previous, Next, Close and CloseAll, each a separate
        /// property.
        /// </summary>
        string Notification_Tooltip_Previous { get; }
        string Notification_Tooltip_Next { get; }
        string Notification_Tooltip_Close { get; }
        string Notification_Tooltip_CloseAll { get; }
        #endregion

        #region Mods

        /// <summary>
        /// Five Mod_ texts, four buttons and one tooltip. Mod_Button_Repair is separate from the
        /// generic Button_Repair declared earlier.
        /// </summary>
        string Mod_Button_Repair { get; }
        string Mod_Button_OpenFolderInWindowExplorer { get; }
        string Mod_Button_CopyAsLocalMod { get; }
        string Mod_Button_CopyToFolder { get; }
        string Mod_Tooltip_MoreOptionsButtons { get; }
        #endregion

        #region Parameter Window
        /// <summary>
        /// This region continues until after the BitnessMismatch_ members and encloses the nested
        /// Parameters region. Generic_Button_CloseGame and FileDialog_AllFilesFilter sit here
        /// despite their prefixes.
        /// </summary>
        string Generic_Button_CloseGame { get; }
        string Parameters_Tooltip_CommandLineTooltip { get; }
        string FileDialog_AllFilesFilter { get; }

        /// <summary>
        /// Two tab headers, Favorites and AllParameters.
        /// </summary>
        string Parameters_Tab_Favorites { get; }
        string Parameters_Tab_AllParameters { get; }

        /// <summary>
        /// Parameters_Tooltip_NumberOfActiveParameters takes no count, so the number itself is
        /// supplied by whoever shows the tooltip.
        /// </summary>
        string Parameters_Tooltip_NumberOfActiveParameters { get; }
        string Parameters_Tooltip_AddFavorite { get; }
        string Parameters_Tooltip_RemoveFavorite { get; }

        string Parameters_Hint_FilterBox { get; }
        string Parameters_Button_RestoreDefaults { get; }

        /// <summary>
        /// When there are no favourites, the message and the restore button are separate
        /// properties.
        /// </summary>
        string Parameters_Label_NoFavoriteParameters { get; }
        string Parameters_Button_RestoreFavs { get; }

        #region Parameters
        /// <summary>
        /// Five group display names (Basic, Advanced, Client, Host, Author). The interface does not
        /// link any parameter member to a group.
        /// </summary>
        string Parameter_Group_Basic_DisplayName { get; }
        string Parameter_Group_Advanced_DisplayName { get; }
        string Parameter_Group_Client_DisplayName { get; }
        string Parameter_Group_Host_DisplayName { get; }
        string Parameter_Group_Author_DisplayName { get; }

        /// <summary>
        /// 32 parameters each have a _DisplayName and a _Description member. Six extra members
        /// carry other suffixes: CommandLine_Note, Par_ParameterFileFilter, World_Empty,
        /// Cfg_ConfigFileFilter, Nopause_Graphics and Nopause_Graphics_Sounds. That makes 70
        /// properties in this region.
        /// </summary>
        string Parameter_Mission_DisplayName { get; }
        string Parameter_Mission_Description { get; }

        string Parameter_Debugger_DisplayName { get; }
        string Parameter_Debugger_Description { get; }

        string Parameter_Mod_DisplayName { get; }
        string Parameter_Mod_Description { get; }
        string Parameter_Skipintro_DisplayName { get; }
        string Parameter_Skipintro_Description { get; }
        string Parameter_Nosplash_DisplayName { get; }
        string Parameter_Nosplash_Description { get; }
        string Parameter_Window_DisplayName { get; }
        string Parameter_Window_Description { get; }
        string Parameter_Name_DisplayName { get; }
        string Parameter_Name_Description { get; }
        string Parameter_CommandLine_DisplayName { get; }
        string Parameter_CommandLine_Description { get; }
        /// <summary>
        /// The one extra _Note member among the parameters; no other parameter declares one.
        /// </summary>
        string Parameter_CommandLine_Note { get; }
        string Parameter_Par_DisplayName { get; }
        string Parameter_Par_Description { get; }
        /// <summary>
        /// A file-filter text tied to one parameter. Parameter_Cfg_ConfigFileFilter is a second
        /// one, separate from the generic FileDialog_AllFilesFilter.
        /// </summary>
        string Parameter_Par_ParameterFileFilter { get; }
        string Parameter_Checksignatures_DisplayName { get; }
        string Parameter_Checksignatures_Description { get; }
        string Parameter_Filepatching_DisplayName { get; }
        string Parameter_Filepatching_Description { get; }
        string Parameter_Nologs_DisplayName { get; }
        string Parameter_Nologs_Description { get; }
        string Parameter_Dologs_DisplayName { get; }
        string Parameter_Dologs_Description { get; }
        string Parameter_World_DisplayName { get; }
        string Parameter_World_Description { get; }
        /// <summary>
        /// The only parameter with an _Empty member, a text apart from its display name and
        /// description.
        /// </summary>
        string Parameter_World_Empty { get; }
        string Parameter_Profiles_DisplayName { get; }
        string Parameter_Profiles_Description { get; }
        string Parameter_Connect_DisplayName { get; }
        string Parameter_Connect_Description { get; }
        string Parameter_Port_DisplayName { get; }
        string Parameter_Port_Description { get; }
        /// <summary>
        /// Only the label and description text for this parameter are declared; the interface holds
        /// no parameter values.
        /// </summary>
        string Parameter_Password_DisplayName { get; }
        string Parameter_Password_Description { get; }
        string Parameter_Server_DisplayName { get; }
        string Parameter_Server_Description { get; }
        string Parameter_ServerPort_DisplayName { get; }
        string Parameter_ServerPort_Description { get; }
        string Parameter_Pid_DisplayName { get; }
        string Parameter_Pid_Description { get; }
        string Parameter_Cfg_DisplayName { get; }
        string Parameter_Cfg_Description { get; }
        string Parameter_Cfg_ConfigFileFilter { get; }
        string Parameter_Config_DisplayName { get; }
        string Parameter_Config_Description { get; }
        string Parameter_Bepath_DisplayName { get; }
        string Parameter_Bepath_Description { get; }
        string Parameter_Ip_DisplayName { get; }
        string Parameter_Ip_Description { get; }
        string Parameter_Buldozer_DisplayName { get; }
        string Parameter_Buldozer_Description { get; }
        string Parameter_Donothing_DisplayName { get; }
        string Parameter_Donothing_Description { get; }
        string Parameter_Nopause_DisplayName { get; }
        string Parameter_Nopause_Description { get; }
        /// <summary>
        /// Two extra Nopause texts beyond the display name and description. They are separate
        /// properties, and an implementation defines each.
        /// </summary>
        string Parameter_Nopause_Graphics { get; }
        string Parameter_Nopause_Graphics_Sounds { get; }
        string Parameter_Nosound_DisplayName { get; }
        string Parameter_Nosound_Description { get; }
        string Parameter_Noland_DisplayName { get; }
        string Parameter_Noland_Description { get; }
        string Parameter_Autotest_DisplayName { get; }
        string Parameter_Autotest_Description { get; }
        string Parameter_Beta_DisplayName { get; }
        string Parameter_Beta_Description { get; }
        #endregion

        /// <summary>
        /// Eleven ExtensionInfo_ members. The tooltips cover no extensions, plus an Ok and a
        /// Corrupted variant for each of 32-bit and 64-bit, so a caller picks one of five tooltip
        /// properties for the state it has found.
        /// </summary>
        string ExtensionInfo_64bit { get; }
        string ExtensionInfo_None { get; }
        string ExtensionInfo_ExtensionsLabel { get; }
        string ExtensionInfo_Flag64bitOnly { get; }
        string ExtensionInfo_Flag32bitOnly { get; }
        string ExtensionInfo_ToolTip_NoExtensions { get; }
        string ExtensionInfo_ToolTip_Contain32bitOk { get; }
        string ExtensionInfo_ToolTip_Contain32bitCorrupted { get; }
        string ExtensionInfo_ToolTip_Contain64bitOk { get; }
        string ExtensionInfo_ToolTip_Contain64bitCorrupted { get; }
        string ExtensionInfo_CorruptedGameExtensionsLabel { get; }

        /// <summary>
        /// Four BitnessMismatch_Instruction_ texts, including one for switching to 32-bit and one
        /// for switching to 64-bit. Which one to read is decided outside this interface.
        /// </summary>
        string BitnessMismatch_Instruction_No64bitOs { get; }
        string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible { get; }
        string BitnessMismatch_Instruction_YouCanSwitchTo32bit { get; }
        string BitnessMismatch_Instruction_YouCanSwitchTo64bit { get; }
        #endregion
        #region ServerBrowser

        /// <summary>
        /// This member has a News_ prefix but sits at the top of the ServerBrowser region. Every
        /// later member up to this region's #endregion carries the SBS_ prefix.
        /// </summary>
        string News_OpensPostInBrowser_Tooltip { get; }

        /// <summary>
        /// Fourteen SBS_Tooltip_ members, then one hint. Several come in opposite pairs, such as
        /// add/remove favourites, password/no password and protected/not protected, so a caller
        /// reads whichever matches the server's state.
        /// </summary>
        string SBS_Tooltip_RefreshServers { get; }
        string SBS_Tooltip_CancelRefreshServers { get; }
        string SBS_Tooltip_AddToFavorites { get; }
        string SBS_Tooltip_RemoveFromFavorites { get; }
        string SBS_Tooltip_RequiresAPassword { get; }
        string SBS_Tooltip_DoesNotRequireAPassword { get; }
        string SBS_Tooltip_IsProtectedByBattleyeAntiCheat { get; }
        string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat { get; }
        string SBS_Tooltip_SortList { get; }
        string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer { get; }
        string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress { get; }
        string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly { get; }
        string SBS_Tooltip_RecentFilters { get; }
        string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters { get; }
        string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton { get; }

        #region Basic Info
        /// <summary>
        /// Four labels for the basic info block. The values shown beside them are not part of this
        /// interface.
        /// </summary>
        string SBS_Label_GameVersion { get; }
        string SBS_Label_Map { get; }
        string SBS_Label_Difficulty { get; }
        string SBS_Label_AILevel { get; }
        #endregion
        #region Advanced Info

        /// <summary>
        /// Eleven advanced-info labels. ServerShard and ServerMode each have a general label plus
        /// two value texts (Official/Private and 1Person/3Person). SBS_Label_None is one more text
        /// for an empty value.
        /// </summary>
        string SBS_Label_OfficialExpansions { get; }
        string SBS_Label_OptionalDlcs { get; }
        string SBS_Label_IPAddress { get; }
        string SBS_Label_ServerType { get; }
        string SBS_Label_ServerShard { get; }
        string SBS_Label_ServerShardOfficial { get; }
        string SBS_Label_ServerShardPrivate { get; }
        string SBS_Label_ServerMode { get; }
        string SBS_Label_ServerMode1Person { get; }
        string SBS_Label_ServerMode3Person { get; }
        string SBS_Label_None { get; }
        #endregion
        #region Server List Headers

        /// <summary>
        /// Six column header texts, each a separate property.
        /// </summary>
        string SBS_ColumnHeader_Name { get; }
        string SBS_ColumnHeader_Type { get; }
        string SBS_ColumnHeader_Time { get; }
        string SBS_ColumnHeader_Mission { get; }
        string SBS_ColumnHeader_Players { get; }
        string SBS_ColumnHeader_Ping { get; }
        #endregion
        #region Server info expander headers
        /// <summary>
        /// Three expander headers for mod categories: missing, available and unrecognized.
        /// </summary>
        string SBS_Label_MissingMods { get; }
        string SBS_Label_AvailableMods { get; }
        string SBS_Label_UnrecognizedMods { get; }
        #endregion
        #region Common Buttons

        /// <summary>
        /// Six SBS_Button_ texts in this region. SBS_Button_Locked is distinct from
        /// SBS_CommandButton_Locked and SBS_Button_ServerIsLocked, declared later.
        /// </summary>
        string SBS_Button_MoreDetails { get; }
        string SBS_Button_Join { get; }
        string SBS_Button_GetApex { get; }
        string SBS_Button_GetDlcs { get; }
        string SBS_Button_GetOptionalDlcs { get; }
        string SBS_Button_Locked { get; }
        #endregion

        string SBS_Button_Apply { get; }
        string SBS_Button_Filters { get; }

        #region TabHeaders
        /// <summary>
        /// Eight tab header texts. SBS_TabHeader_Required, _Additional, _Basic and _Advanced are
        /// declared later, outside this region.
        /// </summary>
        string SBS_TabHeader_Internet { get; }
        string SBS_TabHeader_Official { get; }
        string SBS_TabHeader_Community { get; }
        string SBS_TabHeader_Favorites { get; }
        string SBS_TabHeader_Recent { get; }
        string SBS_TabHeader_Friends { get; }
        string SBS_TabHeader_Units { get; }
        string SBS_TabHeader_Lan { get; }
        #endregion
        #region Info Message
        /// <summary>
        /// Nine info-message labels. Internet and LAN list failures have separate members, so each
        /// can carry its own text.
        /// </summary>
        string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere { get; }
        string SBS_Label_ThereAreNoServersYet { get; }
        string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant { get; }
        string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment { get; }
        string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection { get; }
        string SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection { get; }
        string SBS_Label_NoUnitServers { get; }
        string SBS_Label_LookingForServers { get; }
        string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable { get; }
        #endregion
        #region Filter Panel
        /// <summary>
        /// Eight filter panel labels. SBS_Label_ServerName and SBS_Label_ServerNameOrAddress are
        /// separate members.
        /// </summary>
        string SBS_Label_GameType { get; }
        string SBS_Label_ServerName { get; }
        string SBS_Label_ServerNameOrAddress { get; }
        string SBS_Label_MapName { get; }
        string SBS_Label_MissionName { get; }
        string SBS_Label_Battleye { get; }
        string SBS_Label_MaxPing { get; }
        string SBS_Label_Players { get; }
        #endregion
        #region Checkboxes
        /// <summary>
        /// Nine checkbox texts. Opposite filters such as HideModdedServers and HideVanillaServers
        /// are independent properties.
        /// </summary>
        string SBS_Checkbox_ShowOnlyServersICanJoinRightAway { get; }
        string SBS_Checkbox_OfficialServersOnly { get; }
        string SBS_Checkbox_NoPasswordRequired { get; }
        string SBS_Checkbox_HideFullServers { get; }
        string SBS_Checkbox_HideEmptyServers { get; }
        string SBS_Checkbox_HideMonetizedServers { get; }
        string SBS_Checkbox_HideLockedServers { get; }
        string SBS_Checkbox_HideModdedServers { get; }
        string SBS_Checkbox_HideVanillaServers { get; }
        #endregion

        /// <summary>
        /// Four labels and two more checkbox texts, grouped outside any region.
        /// </summary>
        string SBS_Label_FlightModel { get; }
        string SBS_Label_3RdPersonView { get; }
        string SBS_Label_WeaponCrosshair { get; }
        string SBS_Label_ServerState { get; }
        string SBS_CheckBox_ServerIsDedicated { get; }
        string SBS_CheckBox_HideServersUsingUnownedPremiumContent { get; }

        /// <summary>
        /// Six combo box item texts. SBS_ComboBoxItem_Any and SBS_ComboBoxItem_Any_NoParent are two
        /// distinct members that an implementation must both define.
        /// </summary>
        string SBS_ComboBoxItem_Enabled { get; }
        string SBS_ComboBoxItem_Disabled { get; }
        string SBS_ComboBoxItem_FlightModelStandard { get; }
        string SBS_ComboBoxItem_FlightModelAdvanced { get; }
        string SBS_ComboBoxItem_Any { get; }
        string SBS_ComboBoxItem_Any_NoParent { get; }

        #region Server List Count
        /// <summary>
        /// Holds only the label text for the server count; the number is not part of this
        /// interface.
        /// </summary>
        string SBS_Label_Servers { get; }
        #endregion
        #region Additional Server Info
        /// <summary>
        /// Three additional-info labels.
        /// </summary>
        string SBS_Label_CustomDifficulty { get; }
        string SBS_Label_Elite { get; }
        string SBS_Label_NoMods { get; }
        #endregion

        #region Sort List Menu
        /// <summary>
        /// The sort menu has two group headers: SortBy with ten items and SortOrder with two.
        /// </summary>
        string SBS_MenuItemGroupHeader_SortBy { get; }
        string SBS_MenuItem_DefaultSort { get; }
        string SBS_MenuItem_Ping { get; }
        string SBS_MenuItem_ServerName { get; }
        string SBS_MenuItem_ServerState { get; }
        string SBS_MenuItem_GameType { get; }
        string SBS_MenuItem_MissionName { get; }
        string SBS_MenuItem_RelativeFullness { get; }
        string SBS_MenuItem_MaxPlayers { get; }
        string SBS_MenuItem_CurrentPlayers { get; }
        string SBS_MenuItem_FreeSlots { get; }

        string SBS_MenuItemGroupHeader_SortOrder { get; }
        string SBS_MenuItem_Ascending { get; }
        string SBS_MenuItem_Descending { get; }
        #endregion

        /// <summary>
        /// Eleven server-state labels, from Unknown and Undefined through mission phases to
        /// MissionAborted. The interface defines no numeric state, so mapping a state value to one
        /// of these is done by the code that reads them.
        /// </summary>
        string SBS_Label_Unknown { get; }
        string SBS_Label_Undefined { get; }
        string SBS_Label_SelectingMission { get; }
        string SBS_Label_EditingMission { get; }
        string SBS_Label_AssigningRoles { get; }
        string SBS_Label_SendingMission { get; }
        string SBS_Label_LoadingGame { get; }
        string SBS_Label_Briefing { get; }
        string SBS_Label_Playing { get; }
        string SBS_Label_Debriefing { get; }
        string SBS_Label_MissionAborted { get; }

        #region Join Windows
        /// <summary>
        /// The join dialogs have four SBS_WindowTitle_ members in this region: ConnectToTheServer,
        /// PasswordRequired, BattleyeAntiCheatRequired and FilePatchingRequired, each followed by
        /// its own labels and buttons.
        /// </summary>
        string SBS_WindowTitle_ConnectToTheServer { get; }
        string SBS_Label_Port { get; }
        string SBS_Label_PasswordIfRequired { get; }

        string SBS_WindowTitle_PasswordRequired { get; }
        string SBS_Label_ThisServerRequiresAPasswordToJoin { get; }
        string SBS_Label_Password { get; }
        string SBS_Button_Connect { get; }

        string SBS_WindowTitle_BattleyeAntiCheatRequired { get; }
        string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled { get; }
        string SBS_Label_DoYouWantToEnableItAutomatically { get; }
        string SBS_Button_EnableBattleyeAndJoin { get; }
        string SBS_Button_CancelJoining { get; }

        string SBS_WindowTitle_FilePatchingRequired { get; }
        /// <summary>
        /// This label covers file patching that must be disabled. The member for file patching that
        /// must be enabled is declared later, outside this region.
        /// </summary>
        string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled { get; }
        string SBS_Label_AllowFilePatchingAndJoin { get; }
        #endregion
        #region Mod Windows
        //main window
        string SBS_WindowTitle_Mods { get; }
        /// <summary>
        /// The mods window: a label, then nine SBS_CommandButton_ members. Some of these read as
        /// longer descriptive texts rather than short captions.
        /// </summary>
        string SBS_Label_ThisServerUsesTheFollowingMods { get; }
        string SBS_CommandButton_SetupSteamWorkshopMods { get; }
        string SBS_CommandButton_SetupModsAndJoin { get; }
        string SBS_CommandButton_JoinOnly { get; }
        string SBS_CommandButton_Locked { get; }
        string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst { get; }
        string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods { get; }
        string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription { get; }
        string SBS_CommandButton_ChangeModsInYourLibrary { get; }
        string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere { get; }

        /// <summary>
        /// Four labels describing what the server requires or allows for mods.
        /// </summary>
        string SBS_Label_ThisServerDoesntRequireAnyMods { get; }
        string SBS_Label_ServerRequiresTheExactVersionOfMods { get; }
        string SBS_Label_ServerMayAllowAdditionalMods { get; }
        string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired { get; }

        /// <summary>
        /// Four members for the restart-game dialog, including its own SBS_Button_Cancel, separate
        /// from SBS_Button_CancelJoining.
        /// </summary>
        string SBS_WindowTitle_RestartGame { get; }
        string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest { get; }
        string SBS_Button_RestartGameAndJoin { get; }
        string SBS_Button_Cancel { get; }
        #endregion
        /// <summary>
        /// A long run of members outside any region. Required and Additional tab headers,
        /// loaded-mods labels and additional-mods labels appear here next to each other.
        /// </summary>
        string SBS_Label_Dedicated { get; }
        string SBS_Label_Monetized { get; }
        string SBS_Label_Official { get; }
        string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled { get; }
        string SBS_Label_Subscribed { get; }
        string SBS_Label_DataDoesNotMatch { get; }
        string SBS_Label_Unsubscribed { get; }
        string SBS_Label_Unidentified { get; }
        string SBS_Label_Calculating { get; }
        string SBS_TabHeader_Required { get; }
        string SBS_TabHeader_Additional { get; }
        string SBS_Label_TheServerDoesntRequireAnyMods { get; }
        string SBS_Label_TheModsRequiredByTheServer { get; }
        string SBS_Label_TheModsYouHaveCurrentlyLoaded { get; }
        string SBS_Label_ThisServerDoesntAllowAdditionalMods { get; }
        string SBS_Label_ThisServerAllowsAdditionalMods { get; }
        string SBS_CheckBox_EnableAnalytics { get; }
        string SBS_Label_MightBeChangedForTheNextGame { get; }
        string SBS_Label_YoursGameVersion { get; }
        string SBS_Label_Mods { get; }
        #region commandButtons worth remembering
        /// <summary>
        /// Two button texts in their own region, distinct from the SBS_Tooltip_ members for the
        /// same actions declared near the top of the server browser.
        /// </summary>
        string SBS_Button_DirectConnect { get; }
        string SBS_Button_NewServer { get; }
        #endregion
        string SBS_TabHeader_Basic { get; }
        string SBS_TabHeader_Advanced { get; }
        string SBS_Label_Sort { get; }
        string SBS_Label_SignatureDoesNotMatch { get; }
        string SBS_Label_RecognizedSignature { get; }
        /// <summary>
        /// Three SBS_BlockInfo_ texts, the only members with that infix.
        /// </summary>
        string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods { get; }
        string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified { get; }
        string SBS_BlockInfo_SetupFinished { get; }
        string SBS_Label_SteamClientIsNotOnline { get; }
        /// <summary>
        /// Two Truncated labels, one for mods and one for signatures.
        /// </summary>
        string SBS_Label_ProtocolModsTruncated { get; }
        string SBS_Label_ProtocolSignaturesTruncated { get; }
        string SBS_Label_Loaded { get; }
        string SBS_Label_NotLoaded { get; }
        /// <summary>
        /// Nine SBS_Tooltip_Status_ texts. A caller picks one to match the comparison result it
        /// has; the interface holds no result values.
        /// </summary>
        string SBS_Tooltip_Status_VersionMismatch { get; }
        string SBS_Tooltip_Status_FilePatchingMismatch { get; }
        string SBS_Tooltip_Status_PartialDataMatch { get; }
        string SBS_Tooltip_Status_PartialDataMismatch { get; }
        string SBS_Tooltip_Status_AdditionalDataForPartialData { get; }
        string SBS_Tooltip_Status_DataMatchForSameData { get; }
        string SBS_Tooltip_Status_DataMismatchForSameData { get; }
        string SBS_Tooltip_Status_UnknownState { get; }
        string SBS_Tooltip_Status_NoModsRequired { get; }

        string SBS_Label_HashMatch { get; }
        string SBS_Label_StatusNotAllowed { get; }

        string SBS_Button_ServerIsLocked { get; }
        /// <summary>
        /// _Description companions for SetupModsAndJoin, JoinOnly and Locked. Each also has a plain
        /// SBS_CommandButton_ member declared earlier, so an implementation defines both forms.
        /// </summary>
        string SBS_CommandButton_SetupModsAndJoin_Description { get; }
        string SBS_CommandButton_JoinOnly_Description { get; }
        string SBS_CommandButton_Locked_Description { get; }
        string SBS_Tooltip_ServerInUnit { get; }
        string SBS_Tooltip_ServerLocked { get; }

        /// <summary>
        /// Separate warnings for missing DLCs and missing optional DLCs.
        /// </summary>
        string SBS_Label_SomeDlcsAreMissingWarning { get; }
        string SBS_Label_SomeOptionalDlcsAreMissingWarning { get; }

        /// <summary>
        /// Five SBS_ModWin_ texts, protected and password states in opposite pairs plus a download
        /// label.
        /// </summary>
        string SBS_ModWin_LabelProtected { get; }
        string SBS_ModWin_LabelNotProtected { get; }
        string SBS_ModWin_LabelPassworded { get; }
        string SBS_ModWin_LabelNotPassworded { get; }
        string SBS_ModWin_Label_TheseModsHaveToBeDownloaded { get; }


        /// <summary>
        /// Five action-queue state texts. Their declared order implies no order among states, since
        /// interface members carry no sequence.
        /// </summary>
        string SBS_ActionQueue_State_Subscribed { get; }
        string SBS_ActionQueue_State_Waiting { get; }
        string SBS_ActionQueue_State_Downloading { get; }
        string SBS_ActionQueue_State_Downloaded { get; }
        string SBS_ActionQueue_State_Installed { get; }

        string SBS_Label_BattlEyeProtected { get; }
        string SBS_Label_PasswordRequired { get; }

        #region Button Content
        /// <summary>
        /// Three button texts. Show more and show less are separate properties.
        /// </summary>
        string SBS_Button_ShowMore { get; }
        string SBS_Button_Refresh { get; }
        string SBS_Button_ShowLess { get; }
        #endregion
        string SBS_Tooltip_SteamWorkshopEnabled { get; }

        #region ServerList Details View
        /// <summary>
        /// The details view has three group headers (required, additional, not allowed) and two
        /// empty-list labels. No label is declared for an empty not-allowed group.
        /// </summary>
        string SBS_GroupHeader_DlcsUsedByServer { get; }
        string SBS_GroupHeader_RequiredMods { get; }
        string SBS_Label_NoModsRequired { get; }
        string SBS_GroupHeader_AdditionalMods { get; }
        string SBS_Label_NoModsHere { get; }
        string SBS_GroupHeader_NotAllowedMods { get; }
        #endregion

        /// <summary>
        /// Two bulk-action button texts.
        /// </summary>
        string SBS_Button_LoadAll { get; }
        string SBS_Button_IgnoreAll { get; }

        #region Server Window Context Menu
        /// <summary>
        /// The context menu has one item, plus a message and a header for the copied confirmation,
        /// read as separate properties.
        /// </summary>
        string SBS_MenuItem_CopyServerInfoToClipboard { get; }
        string SBS_Message_ServerInfoCopied { get; }
        string SBS_Message_ServerInfoCopiedHeader { get; }
        #endregion

        /// <summary>
        /// A separate filter hint for the server browser, distinct from Addons_Hint_FilterBox and
        /// Parameters_Hint_FilterBox.
        /// </summary>
        string SBS_Hint_FilterBox { get; }
        #endregion

        #region DLC details window
        /// <summary>
        /// The DLC notification declares only a BeforeName and AfterName pair and a load link.
        /// There is no whole-message member as there is for installed mods, so any DLC message is
        /// built by the caller from the pair.
        /// </summary>
        string Notification_Message_DlcWasInstalled_BeforeName { get; }
        string Notification_Message_DlcWasInstalled_AfterName { get; }
        string Notification_ActionLink_LoadDlc { get; } 
        #endregion
    }
}
