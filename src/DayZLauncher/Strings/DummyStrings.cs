/*
 * Supplies one fixed text for each string property of IStrings. Each value is built as "DUMMY_"
 * plus the property's own name, so wherever a value shows up it names the key it was read from.
 * The class holds no fields and no state, reads no culture or resource data, and needs no setup or
 * call order. Every property is virtual, so a subclass can replace just the texts it needs and
 * inherit the marker for the rest. A value is never null or empty, and uses only letters, digits
 * and underscores.
 */
namespace Launcher
{
	/// <summary>
	/// Has no constructor and no fields, so any number of instances behave the same and can be
	/// shared across threads. There are 515 properties, and the values are pairwise distinct:
	/// property names are unique, and no name ends in "_DUMMY", so a suffixed value can never equal
	/// an unsuffixed one. Equal string literals are interned in C#, so repeated reads of one
	/// property return the same string reference.
	/// </summary>
	public class DummyStrings : IStrings
	{
		#region Implementation of IStrings

		/// <summary>
		/// First of 274 properties, ending at News_OpensPostInBrowser_Tooltip, whose value is
		/// "DUMMY_" + name + "_DUMMY". The length is therefore the name length plus 12. Here
		/// "News_ReportedBy" has 15 characters, so the value has 27.
		/// </summary>
		public virtual string News_ReportedBy { get { return "DUMMY_News_ReportedBy_DUMMY"; } }

		/// <summary>
		/// Has no placeholder such as "{0}" and no braces. String.Format on it therefore returns
		/// the text unchanged, ignores any extra arguments, and raises no format error.
		/// </summary>
		public virtual string News_Loading_Message { get { return "DUMMY_News_Loading_Message_DUMMY"; } }

		/// <summary>
		/// The four unit texts differ only in the unit word inside the marker. Where code picks one
		/// of them by size range, the text it produces shows which branch ran. Unit_Bytes has a
		/// 10-character name, so its value is 22 characters.
		/// </summary>
		public virtual string Unit_Bytes { get { return "DUMMY_Unit_Bytes_DUMMY"; } }

		public virtual string Unit_KiloBytes { get { return "DUMMY_Unit_KiloBytes_DUMMY"; } }

		public virtual string Unit_MegaBytes { get { return "DUMMY_Unit_MegaBytes_DUMMY"; } }

		public virtual string Unit_GigaBytes { get { return "DUMMY_Unit_GigaBytes_DUMMY"; } }

		/// <summary>
		/// Is a 36-character token (24-character name plus 12), not a single character. It contains
		/// neither '.' nor ','. Any text split or joined on it sees the whole marker.
		/// </summary>
		public virtual string Number_Decimal_Separator { get { return "DUMMY_Number_Decimal_Separator_DUMMY"; } }

		/// <summary>
		/// Like every value here, this one has no spaces, so text layout treats it as one
		/// unbreakable word.
		/// </summary>
		public virtual string Steam_Workshop_Enabled { get { return "DUMMY_Steam_Workshop_Enabled_DUMMY"; } }

		/// <summary>
		/// This and Number_Of_Available_Mods carry no "{0}"-style slot. A count formatted into
		/// either is dropped by String.Format and shows nowhere in the result.
		/// </summary>
		public virtual string Number_Of_Loaded_Mods { get { return "DUMMY_Number_Of_Loaded_Mods_DUMMY"; } }

		public virtual string Number_Of_Available_Mods { get { return "DUMMY_Number_Of_Available_Mods_DUMMY"; } }

		/// <summary>
		/// Is a fixed non-empty text. Code comparing a preset name against it only matches a name
		/// spelled exactly as this marker.
		/// </summary>
		public virtual string PresetName_UnsavedPreset { get { return "DUMMY_PresetName_UnsavedPreset_DUMMY"; } }

		public virtual string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed { get { return "DUMMY_PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed_DUMMY"; } }

		/// <summary>
		/// Has no slot for the length limit in its name. Any number passed to String.Format with
		/// this text is silently left out.
		/// </summary>
		public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit { get { return "DUMMY_PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit_DUMMY"; } }

		public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits { get { return "DUMMY_PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits_DUMMY"; } }

		/// <summary>
		/// Differs from the rename case on the next property only in the marker's wording. A check
		/// that returns one message or the other can be told apart by the text alone.
		/// </summary>
		public virtual string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists { get { return "DUMMY_PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists_DUMMY"; } }

		public virtual string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename { get { return "DUMMY_PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename_DUMMY"; } }

		/// <summary>
		/// Caption and body come as two properties with different markers. A dialog built from both
		/// shows two separate key names, not one joined text.
		/// </summary>
		public virtual string PresetsViewModel_Question_AllowOverride_Caption { get { return "DUMMY_PresetsViewModel_Question_AllowOverride_Caption_DUMMY"; } }

		public virtual string PresetsViewModel_Question_AllowOverride_Body { get { return "DUMMY_PresetsViewModel_Question_AllowOverride_Body_DUMMY"; } }

		/// <summary>
		/// Holds no path slot. Any folder path formatted into it with String.Format does not
		/// appear.
		/// </summary>
		public virtual string Addons_Message_UnableToOpenAddonFolder { get { return "DUMMY_Addons_Message_UnableToOpenAddonFolder_DUMMY"; } }

		/// <summary>
		/// Three source labels, Steam, Local and Unknown, give three distinct markers. A mod's
		/// source can be read off the shown text even without knowing the enum behind it.
		/// </summary>
		public virtual string ModSource_Steam { get { return "DUMMY_ModSource_Steam_DUMMY"; } }

		public virtual string ModSource_Local { get { return "DUMMY_ModSource_Local_DUMMY"; } }

		public virtual string ModSource_Unknown { get { return "DUMMY_ModSource_Unknown_DUMMY"; } }

		/// <summary>
		/// Export and import menu entries have distinct markers, one per property, and share no
		/// text that could be cut to a shorter common label.
		/// </summary>
		public virtual string Addons_MenuItem_ExportList { get { return "DUMMY_Addons_MenuItem_ExportList_DUMMY"; } }

		public virtual string Addons_MenuItem_ImportList { get { return "DUMMY_Addons_MenuItem_ImportList_DUMMY"; } }

		/// <summary>
		/// Button and tooltip for the same import action are separate keys. Overriding one in a
		/// subclass leaves the other as its marker.
		/// </summary>
		public virtual string Addons_Button_ImportPreset { get { return "DUMMY_Addons_Button_ImportPreset_DUMMY"; } }

		public virtual string Addons_Tooltip_ImportPreset { get { return "DUMMY_Addons_Tooltip_ImportPreset_DUMMY"; } }

		/// <summary>
		/// This hint differs from Parameters_Hint_FilterBox and SBS_Hint_FilterBox only by prefix.
		/// The SBS one also lacks the trailing "_DUMMY", so the three hints are told apart by both
		/// prefix and ending.
		/// </summary>
		public virtual string Addons_Hint_FilterBox { get { return "DUMMY_Addons_Hint_FilterBox_DUMMY"; } }

		/// <summary>
		/// Label and button for cancelling the search are distinct keys with distinct markers,
		/// although the names share the "CancelSearch" ending.
		/// </summary>
		public virtual string Addons_Label_CancelSearch { get { return "DUMMY_Addons_Label_CancelSearch_DUMMY"; } }

		public virtual string Addons_Button_CancelSearch { get { return "DUMMY_Addons_Button_CancelSearch_DUMMY"; } }

		/// <summary>
		/// Like every getter here, this one has no side effect. Binding it in a list that refreshes
		/// often costs only a constant lookup.
		/// </summary>
		public virtual string Addons_Label_Subscribing { get { return "DUMMY_Addons_Label_Subscribing_DUMMY"; } }

		/// <summary>
		/// The workshop and local remove tooltips differ in one word of the marker, so the shown
		/// text tells which remove path a row offers.
		/// </summary>
		public virtual string Addons_Tooltip_RemoveWorkshopMod { get { return "DUMMY_Addons_Tooltip_RemoveWorkshopMod_DUMMY"; } }

		public virtual string Addons_Tooltip_RemoveLocalMod { get { return "DUMMY_Addons_Tooltip_RemoveLocalMod_DUMMY"; } }

		/// <summary>
		/// Reset-to-default caption and body follow the same Caption/Body split as the preset
		/// override question.
		/// </summary>
		public virtual string Parameters_Question_ResetToDefault_Caption { get { return "DUMMY_Parameters_Question_ResetToDefault_Caption_DUMMY"; } }

		public virtual string Parameters_Question_ResetToDefault_Body { get { return "DUMMY_Parameters_Question_ResetToDefault_Body_DUMMY"; } }

		/// <summary>
		/// The prerequisite message comes in parts: a caption, a text before the list, three list
		/// items, and a text after the list. Each part is a complete marker on its own, so joining
		/// them in any order still shows every key used.
		/// </summary>
		public virtual string MissingPrerequirements_Caption { get { return "DUMMY_MissingPrerequirements_Caption_DUMMY"; } }

		public virtual string MissingPrerequirements_Body_BeforeList { get { return "DUMMY_MissingPrerequirements_Body_BeforeList_DUMMY"; } }

		/// <summary>
		/// The three list items differ only in the digits of their names, and their values differ
		/// the same way. Each is 6 + 14 + 6 = 26 characters long.
		/// </summary>
		public virtual string VcRedist2010X86 { get { return "DUMMY_VcRedist2010X86_DUMMY"; } }

		public virtual string VcRedist2012X86 { get { return "DUMMY_VcRedist2012X86_DUMMY"; } }

		public virtual string VcRedist2013X86 { get { return "DUMMY_VcRedist2013X86_DUMMY"; } }

		public virtual string MissingPrerequirements_Body_AfterList { get { return "DUMMY_MissingPrerequirements_Body_AfterList_DUMMY"; } }

		/// <summary>
		/// General buttons Repair, Update, Menu and Help give four distinct markers.
		/// Mod_Button_Repair, further down, is a separate key from this Button_Repair.
		/// </summary>
		public virtual string Button_Repair { get { return "DUMMY_Button_Repair_DUMMY"; } }

		public virtual string Button_Update { get { return "DUMMY_Button_Update_DUMMY"; } }

		public virtual string Button_Menu { get { return "DUMMY_Button_Menu_DUMMY"; } }

		public virtual string Button_Help { get { return "DUMMY_Button_Help_DUMMY"; } }

		public virtual string BEInstalling { get { return "DUMMY_BEInstalling_DUMMY"; } }

		public virtual string BEInstalled { get { return "DUMMY_BEInstalled_DUMMY"; } }

		public virtual string BEStarting { get { return "DUMMY_BEStarting_DUMMY"; } }

		public virtual string BEUpdating { get { return "DUMMY_BEUpdating_DUMMY"; } }

		public virtual string BELaunching { get { return "DUMMY_BELaunching_DUMMY"; } }

		public virtual string BEFileBlocked { get { return "DUMMY_BEFileBlocked_DUMMY"; } }

		public virtual string BEFileBlockingNote { get { return "DUMMY_BEFileBlockingNote_DUMMY"; } }

		/// <summary>
		/// The log twin of BEInstalling is 12 characters longer, the length of "_LogMessage" plus
		/// one underscore joining it, while the other 12 characters of affixes are the same in
		/// both.
		/// </summary>
		public virtual string BEInstalling_LogMessage { get { return "DUMMY_BEInstalling_LogMessage_DUMMY"; } }

		public virtual string BEInstalled_LogMessage { get { return "DUMMY_BEInstalled_LogMessage_DUMMY"; } }

		public virtual string BEStarting_LogMessage { get { return "DUMMY_BEStarting_LogMessage_DUMMY"; } }

		public virtual string BEUpdating_LogMessage { get { return "DUMMY_BEUpdating_LogMessage_DUMMY"; } }

		public virtual string BELaunching_LogMessage { get { return "DUMMY_BELaunching_LogMessage_DUMMY"; } }

		public virtual string BEFileBlocked_LogMessage { get { return "DUMMY_BEFileBlocked_LogMessage_DUMMY"; } }

		public virtual string BEFileBlockingNote_LogMessage { get { return "DUMMY_BEFileBlockingNote_LogMessage_DUMMY"; } }

		/// <summary>
		/// Has a log form only. No display property named BEUnknownStatus exists in this class, so
		/// an unknown state gives a log marker with no on-screen counterpart here.
		/// </summary>
		public virtual string BEUnknownStatus_LogMessage { get { return "DUMMY_BEUnknownStatus_LogMessage_DUMMY"; } }

		/// <summary>
		/// First of seven failure texts, through BEInitializationFailed. None of them has a log
		/// twin, and each marker differs, so the failing step can be read from the text.
		/// </summary>
		public virtual string BEInstallFailed { get { return "DUMMY_BEInstallFailed_DUMMY"; } }

		public virtual string BEStartupFailed { get { return "DUMMY_BEStartupFailed_DUMMY"; } }

		public virtual string BESCommFailed { get { return "DUMMY_BESCommFailed_DUMMY"; } }

		public virtual string BESUpdateFailed { get { return "DUMMY_BESUpdateFailed_DUMMY"; } }

		public virtual string BELaunchFailed { get { return "DUMMY_BELaunchFailed_DUMMY"; } }

		public virtual string BEExeNotFound { get { return "DUMMY_BEExeNotFound_DUMMY"; } }

		public virtual string BEInitializationFailed { get { return "DUMMY_BEInitializationFailed_DUMMY"; } }

		/// <summary>
		/// Differs from the next property only by the trailing digit, in both name and value. The
		/// two can still be told apart when shown side by side.
		/// </summary>
		public virtual string BEBattlEyeIsElevatedAndUnavailable { get { return "DUMMY_BEBattlEyeIsElevatedAndUnavailable_DUMMY"; } }

		public virtual string BEBattlEyeIsElevatedAndUnavailable2 { get { return "DUMMY_BEBattlEyeIsElevatedAndUnavailable2_DUMMY"; } }

		/// <summary>
		/// First of the PB progress texts, through PBSteamClientIsNotRunning. Each is a separate
		/// marker, so a progress bar shows which stage it was last set to.
		/// </summary>
		public virtual string PBUpdatingName { get { return "DUMMY_PBUpdatingName_DUMMY"; } }

		public virtual string PBUpdating { get { return "DUMMY_PBUpdating_DUMMY"; } }

		public virtual string PBWorking { get { return "DUMMY_PBWorking_DUMMY"; } }

		/// <summary>
		/// The "_Listed" variant at the next property extends this marker. Code that tells the two
		/// apart by prefix would match both, so only a full comparison separates them.
		/// </summary>
		public virtual string PBWaitingForSteamToDownloadMods { get { return "DUMMY_PBWaitingForSteamToDownloadMods_DUMMY"; } }

		public virtual string PBWaitingForSteamToDownloadMods_Listed { get { return "DUMMY_PBWaitingForSteamToDownloadMods_Listed_DUMMY"; } }

		/// <summary>
		/// Has no slot for a mod count or list. Whatever the caller formats in is dropped.
		/// </summary>
		public virtual string PBModsAreUpToDate { get { return "DUMMY_PBModsAreUpToDate_DUMMY"; } }

		public virtual string PBCheckingForUpdates { get { return "DUMMY_PBCheckingForUpdates_DUMMY"; } }

		public virtual string PBSyncing { get { return "DUMMY_PBSyncing_DUMMY"; } }

		public virtual string PBLoadingData { get { return "DUMMY_PBLoadingData_DUMMY"; } }

		public virtual string PBReadyToPlaySteamIsOnline { get { return "DUMMY_PBReadyToPlaySteamIsOnline_DUMMY"; } }

		public virtual string PBSteamClientIsOffline { get { return "DUMMY_PBSteamClientIsOffline_DUMMY"; } }

		public virtual string PBSteamClientIsNotRunning { get { return "DUMMY_PBSteamClientIsNotRunning_DUMMY"; } }

		/// <summary>
		/// Four not-ready reason titles, through NotInstalled_Title. Each marker ends in
		/// "_Title_DUMMY", so a title can be told from the ModStatus labels that follow even where
		/// the reason words overlap.
		/// </summary>
		public virtual string NotReadyReason_NotReady_Title { get { return "DUMMY_NotReadyReason_NotReady_Title_DUMMY"; } }

		public virtual string NotReadyReason_Corrupted_Title { get { return "DUMMY_NotReadyReason_Corrupted_Title_DUMMY"; } }

		public virtual string NotReadyReason_BeingProcessed_Title { get { return "DUMMY_NotReadyReason_BeingProcessed_Title_DUMMY"; } }

		public virtual string NotReadyReason_NotInstalled_Title { get { return "DUMMY_NotReadyReason_NotInstalled_Title_DUMMY"; } }

		/// <summary>
		/// Eight mod status labels, through DependenciesMissing, each distinct. NotReady here and
		/// NotReadyReason_NotReady_Title above are different keys with different markers.
		/// </summary>
		public virtual string ModStatus_Label_Working { get { return "DUMMY_ModStatus_Label_Working_DUMMY"; } }

		public virtual string ModStatus_Label_UpdateQueued { get { return "DUMMY_ModStatus_Label_UpdateQueued_DUMMY"; } }

		public virtual string ModStatus_Label_Corrupted { get { return "DUMMY_ModStatus_Label_Corrupted_DUMMY"; } }

		public virtual string ModStatus_Label_InstallQueued { get { return "DUMMY_ModStatus_Label_InstallQueued_DUMMY"; } }

		public virtual string ModStatus_Label_Listed { get { return "DUMMY_ModStatus_Label_Listed_DUMMY"; } }

		public virtual string ModStatus_Label_NotReady { get { return "DUMMY_ModStatus_Label_NotReady_DUMMY"; } }

		public virtual string ModStatus_Label_OK { get { return "DUMMY_ModStatus_Label_OK_DUMMY"; } }

		public virtual string ModStatus_Label_DependenciesMissing { get { return "DUMMY_ModStatus_Label_DependenciesMissing_DUMMY"; } }

		/// <summary>
		/// Tooltip for a mod included by dependency. It is a different key from the labels before
		/// it, so overriding labels does not change it.
		/// </summary>
		public virtual string ModStatus_Tooltip_WasAutoincluded { get { return "DUMMY_ModStatus_Tooltip_WasAutoincluded_DUMMY"; } }

		/// <summary>
		/// Placeholder author text. Where a mod has no author, the shown text is this marker rather
		/// than an empty string.
		/// </summary>
		public virtual string ExtensionDetail_Author_Unknown { get { return "DUMMY_ExtensionDetail_Author_Unknown_DUMMY"; } }

		/// <summary>
		/// Has no text tied to any particular modified field. Every starred item shows the same
		/// marker.
		/// </summary>
		public virtual string IsModifiedStarTooltip { get { return "DUMMY_IsModifiedStarTooltip_DUMMY"; } }

		public virtual string Branch_Public { get { return "DUMMY_Branch_Public_DUMMY"; } }

		public virtual string Branch_Development { get { return "DUMMY_Branch_Development_DUMMY"; } }

		public virtual string Branch_Other { get { return "DUMMY_Branch_Other_DUMMY"; } }

		public virtual string Branch_FullName_Public { get { return "DUMMY_Branch_FullName_Public_DUMMY"; } }

		public virtual string Branch_FullName_Development { get { return "DUMMY_Branch_FullName_Development_DUMMY"; } }

		public virtual string Branch_FullName_Other { get { return "DUMMY_Branch_FullName_Other_DUMMY"; } }

		/// <summary>
		/// Three signature states, Signed, NotSigned and PartiallySigned. Each has a "...Desc"
		/// description further on, plus one tooltip for the fully signed case and one general
		/// tooltip description.
		/// </summary>
		public virtual string ModSignatureStatus_Signed { get { return "DUMMY_ModSignatureStatus_Signed_DUMMY"; } }

		public virtual string ModSignatureStatus_NotSigned { get { return "DUMMY_ModSignatureStatus_NotSigned_DUMMY"; } }

		public virtual string ModSignatureStatus_PartiallySigned { get { return "DUMMY_ModSignatureStatus_PartiallySigned_DUMMY"; } }

		public virtual string ModSignatureToolTip_FullySigned { get { return "DUMMY_ModSignatureToolTip_FullySigned_DUMMY"; } }

		/// <summary>
		/// The description forms add "Desc" directly to the state name with no underscore, unlike
		/// the "_Sub" and "_LogMessage" forms elsewhere.
		/// </summary>
		public virtual string ModSignatureStatus_SignedDesc { get { return "DUMMY_ModSignatureStatus_SignedDesc_DUMMY"; } }

		public virtual string ModSignatureStatus_NotSignedDesc { get { return "DUMMY_ModSignatureStatus_NotSignedDesc_DUMMY"; } }

		public virtual string ModSignatureStatus_PartiallySignedDesc { get { return "DUMMY_ModSignatureStatus_PartiallySignedDesc_DUMMY"; } }

		public virtual string ModSignatureToolTip_Description { get { return "DUMMY_ModSignatureToolTip_Description_DUMMY"; } }

		/// <summary>
		/// First of five corruption reasons, through ExceptionOnCheck, each paired with a "_Sub"
		/// detail text. The pair's markers differ only by "_Sub", so a heading and its detail never
		/// repeat the same text.
		/// </summary>
		public virtual string ModCorruptionReason_UnknownPath { get { return "DUMMY_ModCorruptionReason_UnknownPath_DUMMY"; } }

		public virtual string ModCorruptionReason_UnknownPath_Sub { get { return "DUMMY_ModCorruptionReason_UnknownPath_Sub_DUMMY"; } }

		public virtual string ModCorruptionReason_NoModFolder { get { return "DUMMY_ModCorruptionReason_NoModFolder_DUMMY"; } }

		public virtual string ModCorruptionReason_NoModFolder_Sub { get { return "DUMMY_ModCorruptionReason_NoModFolder_Sub_DUMMY"; } }

		public virtual string ModCorruptionReason_NoAddonFolder { get { return "DUMMY_ModCorruptionReason_NoAddonFolder_DUMMY"; } }

		public virtual string ModCorruptionReason_NoAddonFolder_Sub { get { return "DUMMY_ModCorruptionReason_NoAddonFolder_Sub_DUMMY"; } }

		public virtual string ModCorruptionReason_NoPboInAddonFolder { get { return "DUMMY_ModCorruptionReason_NoPboInAddonFolder_DUMMY"; } }

		public virtual string ModCorruptionReason_NoPboInAddonFolder_Sub { get { return "DUMMY_ModCorruptionReason_NoPboInAddonFolder_Sub_DUMMY"; } }

		/// <summary>
		/// Has no slot for exception text. Formatting an exception message into it drops that
		/// message.
		/// </summary>
		public virtual string ModCorruptionReason_ExceptionOnCheck { get { return "DUMMY_ModCorruptionReason_ExceptionOnCheck_DUMMY"; } }

		public virtual string ModCorruptionReason_ExceptionOnCheck_Sub { get { return "DUMMY_ModCorruptionReason_ExceptionOnCheck_Sub_DUMMY"; } }

		/// <summary>
		/// Shown text for a missing message is itself a non-empty marker, so the place it fills
		/// never ends up blank.
		/// </summary>
		public virtual string NoMessageFromBattlEye { get { return "DUMMY_NoMessageFromBattlEye_DUMMY"; } }

		public virtual string SteamHintButtonText { get { return "DUMMY_SteamHintButtonText_DUMMY"; } }

		/// <summary>
		/// Has no slot for a post title or id. It reads the same for every post that fails to load.
		/// </summary>
		public virtual string News_UnableToLoadPost { get { return "DUMMY_News_UnableToLoadPost_DUMMY"; } }

		/// <summary>
		/// First of the unusual-exit texts. Two of the following names spell "UnusuaProcessExit",
		/// and their values repeat that spelling exactly, so searching the code for the shown text
		/// finds the property.
		/// </summary>
		public virtual string UnusualProcessExit_Heading { get { return "DUMMY_UnusualProcessExit_Heading_DUMMY"; } }

		public virtual string UnusualProcessExit_ShowMoreInfoOnWiki { get { return "DUMMY_UnusualProcessExit_ShowMoreInfoOnWiki_DUMMY"; } }

		public virtual string UnusualProcessExit_Feedback_Tracker { get { return "DUMMY_UnusualProcessExit_Feedback_Tracker_DUMMY"; } }

		public virtual string UnusualProcessExit_SelrovelInteractiveSupport { get { return "DUMMY_UnusualProcessExit_SelrovelInteractiveSupport_DUMMY"; } }

		public virtual string UnusuaProcessExit_ShowDetailButtonText { get { return "DUMMY_UnusuaProcessExit_ShowDetailButtonText_DUMMY"; } }

		public virtual string UnusuaProcessExit_Instruction { get { return "DUMMY_UnusuaProcessExit_Instruction_DUMMY"; } }

		/// <summary>
		/// Has no exit-code slot. The number itself has to be shown next to this label, not inside
		/// it.
		/// </summary>
		public virtual string UnusualProcessExit_ExitCodeLabel { get { return "DUMMY_UnusualProcessExit_ExitCodeLabel_DUMMY"; } }

		/// <summary>
		/// First of the crash report texts, through ExportMoreInformationToolTip. Each of the 13
		/// keys has its own marker.
		/// </summary>
		public virtual string CrashReport_Button_SaveReport { get { return "DUMMY_CrashReport_Button_SaveReport_DUMMY"; } }

		public virtual string CrashReport_Button_TryAgain { get { return "DUMMY_CrashReport_Button_TryAgain_DUMMY"; } }

		public virtual string CrashReport_WindowTitle { get { return "DUMMY_CrashReport_WindowTitle_DUMMY"; } }

		public virtual string CrashReport_PreparingReport { get { return "DUMMY_CrashReport_PreparingReport_DUMMY"; } }

		public virtual string CrashReport_GeneratingError { get { return "DUMMY_CrashReport_GeneratingError_DUMMY"; } }

		public virtual string CrashReport_Desc { get { return "DUMMY_CrashReport_Desc_DUMMY"; } }

		public virtual string CrashReport_BasicIntelLabel { get { return "DUMMY_CrashReport_BasicIntelLabel_DUMMY"; } }

		public virtual string CrashReport_ShowMoreInfoOnWiki { get { return "DUMMY_CrashReport_ShowMoreInfoOnWiki_DUMMY"; } }

		/// <summary>
		/// Title, filter and saved message for the save dialog are three keys. The filter value,
		/// like all values here, holds only letters, digits and underscores.
		/// </summary>
		public virtual string CrashReport_SaveReportDialog_Title { get { return "DUMMY_CrashReport_SaveReportDialog_Title_DUMMY"; } }

		public virtual string CrashReport_SaveReportDialog_Filter { get { return "DUMMY_CrashReport_SaveReportDialog_Filter_DUMMY"; } }

		/// <summary>
		/// Has no path slot. A saved-file path formatted into it is dropped.
		/// </summary>
		public virtual string CrashReport_SaveReportDialog_SavedMessage { get { return "DUMMY_CrashReport_SaveReportDialog_SavedMessage_DUMMY"; } }

		public virtual string CrashReport_ExportMoreInformationCheckBoxLabel { get { return "DUMMY_CrashReport_ExportMoreInformationCheckBoxLabel_DUMMY"; } }

		public virtual string CrashReport_ExportMoreInformationToolTip { get { return "DUMMY_CrashReport_ExportMoreInformationToolTip_DUMMY"; } }

		/// <summary>
		/// Six main menu entries, through MainMenu_Servers, each a distinct marker. The blank lines
		/// after the first five carry trailing tabs only and change nothing.
		/// </summary>
		public virtual string MainMenu_News { get { return "DUMMY_MainMenu_News_DUMMY"; } }
		
		public virtual string MainMenu_Parameters { get { return "DUMMY_MainMenu_Parameters_DUMMY"; } }
		
		public virtual string MainMenu_Dashboard { get { return "DUMMY_MainMenu_Dashboard_DUMMY"; } }
		
		public virtual string MainMenu_Mods { get { return "DUMMY_MainMenu_Mods_DUMMY"; } }
		
		public virtual string MainMenu_BattlEye { get { return "DUMMY_MainMenu_BattlEye_DUMMY"; } }
		
		public virtual string MainMenu_Servers { get { return "DUMMY_MainMenu_Servers_DUMMY"; } }

		/// <summary>
		/// Transfer label and fatal error text are separate keys. The fatal error has no slot for
		/// error detail.
		/// </summary>
		public virtual string DirectoryTransfer_TransferingLabel { get { return "DUMMY_DirectoryTransfer_TransferingLabel_DUMMY"; } }

		public virtual string DirectoryTransfer_UnexpectedFatalError { get { return "DUMMY_DirectoryTransfer_UnexpectedFatalError_DUMMY"; } }

		/// <summary>
		/// This full name is 28 characters (16 + 12), while GameType_Unknown_Abbr on the next
		/// property is 33. Here the abbreviation key gives the longer text.
		/// </summary>
		public virtual string GameType_Unknown { get { return "DUMMY_GameType_Unknown_DUMMY"; } }

		public virtual string GameType_Unknown_Abbr { get { return "DUMMY_GameType_Unknown_Abbr_DUMMY"; } }

		/// <summary>
		/// Mark-all and single read buttons differ in the marker's last words, so each button shows
		/// its own key.
		/// </summary>
		public virtual string News_Button_MarkAllAsRead { get { return "DUMMY_News_Button_MarkAllAsRead_DUMMY"; } }

		public virtual string News_Button_Read { get { return "DUMMY_News_Button_Read_DUMMY"; } }

		/// <summary>
		/// First of four dashboard texts, through AcquiringLatestReports. The generic tooltip has
		/// no slot for the target being shown.
		/// </summary>
		public virtual string Dashboard_ShowOnWebGenericTooltip { get { return "DUMMY_Dashboard_ShowOnWebGenericTooltip_DUMMY"; } }

		public virtual string Dashboard_LatestReports { get { return "DUMMY_Dashboard_LatestReports_DUMMY"; } }

		public virtual string Dashboard_StayInTouch { get { return "DUMMY_Dashboard_StayInTouch_DUMMY"; } }

		public virtual string Dashboard_AcquiringLatestReports { get { return "DUMMY_Dashboard_AcquiringLatestReports_DUMMY"; } }

		/// <summary>
		/// A whole-message form plus a BeforeName/AfterName pair. If a name is placed between the
		/// two halves, the result reads marker, name, marker, and both keys stay visible around it.
		/// </summary>
		public virtual string Notification_Message_ModWasInstalled { get { return "DUMMY_Notification_Message_ModWasInstalled_DUMMY"; } }

		public virtual string Notification_Message_ModWasInstalled_BeforeName { get { return "DUMMY_Notification_Message_ModWasInstalled_BeforeName_DUMMY"; } }

		public virtual string Notification_Message_ModWasInstalled_AfterName { get { return "DUMMY_Notification_Message_ModWasInstalled_AfterName_DUMMY"; } }

		/// <summary>
		/// Action link for loading a mod. The DLC counterpart at the end of the class lacks the
		/// "_DUMMY" ending this one has.
		/// </summary>
		public virtual string Notification_ActionLink_LoadMod { get { return "DUMMY_Notification_ActionLink_LoadMod_DUMMY"; } }

		public virtual string Notification_Tooltip_Previous { get { return "DUMMY_Notification_Tooltip_Previous_DUMMY"; } }

		public virtual string Notification_Tooltip_Next { get { return "DUMMY_Notification_Tooltip_Next_DUMMY"; } }

		public virtual string Notification_Tooltip_Close { get { return "DUMMY_Notification_Tooltip_Close_DUMMY"; } }

		public virtual string Notification_Tooltip_CloseAll { get { return "DUMMY_Notification_Tooltip_CloseAll_DUMMY"; } }

		/// <summary>
		/// First of four mod buttons plus one tooltip, through Mod_Tooltip_MoreOptionsButtons. The
		/// "Mod_" prefix keeps these apart from the same-named general Button_Repair.
		/// </summary>
		public virtual string Mod_Button_Repair { get { return "DUMMY_Mod_Button_Repair_DUMMY"; } }

		public virtual string Mod_Button_OpenFolderInWindowExplorer { get { return "DUMMY_Mod_Button_OpenFolderInWindowExplorer_DUMMY"; } }

		public virtual string Mod_Button_CopyAsLocalMod { get { return "DUMMY_Mod_Button_CopyAsLocalMod_DUMMY"; } }

		public virtual string Mod_Button_CopyToFolder { get { return "DUMMY_Mod_Button_CopyToFolder_DUMMY"; } }

		public virtual string Mod_Tooltip_MoreOptionsButtons { get { return "DUMMY_Mod_Tooltip_MoreOptionsButtons_DUMMY"; } }

		/// <summary>
		/// Is a single generic button text. Every place that uses it shows the same marker.
		/// </summary>
		public virtual string Generic_Button_CloseGame { get { return "DUMMY_Generic_Button_CloseGame_DUMMY"; } }

		/// <summary>
		/// First of the Parameters UI texts, through Parameters_Button_RestoreFavs. Each tab,
		/// tooltip, hint and button has its own key.
		/// </summary>
		public virtual string Parameters_Tooltip_CommandLineTooltip { get { return "DUMMY_Parameters_Tooltip_CommandLineTooltip_DUMMY"; } }

		public virtual string FileDialog_AllFilesFilter { get { return "DUMMY_FileDialog_AllFilesFilter_DUMMY"; } }

		public virtual string Parameters_Tab_Favorites { get { return "DUMMY_Parameters_Tab_Favorites_DUMMY"; } }

		public virtual string Parameters_Tab_AllParameters { get { return "DUMMY_Parameters_Tab_AllParameters_DUMMY"; } }

		/// <summary>
		/// Has no slot for the count. A number passed with String.Format is dropped.
		/// </summary>
		public virtual string Parameters_Tooltip_NumberOfActiveParameters { get { return "DUMMY_Parameters_Tooltip_NumberOfActiveParameters_DUMMY"; } }

		public virtual string Parameters_Tooltip_AddFavorite { get { return "DUMMY_Parameters_Tooltip_AddFavorite_DUMMY"; } }

		public virtual string Parameters_Tooltip_RemoveFavorite { get { return "DUMMY_Parameters_Tooltip_RemoveFavorite_DUMMY"; } }

		public virtual string Parameters_Hint_FilterBox { get { return "DUMMY_Parameters_Hint_FilterBox_DUMMY"; } }

		public virtual string Parameters_Button_RestoreDefaults { get { return "DUMMY_Parameters_Button_RestoreDefaults_DUMMY"; } }

		/// <summary>
		/// Empty-state label for the favorites tab. It is shown text in its own right, not an empty
		/// string.
		/// </summary>
		public virtual string Parameters_Label_NoFavoriteParameters { get { return "DUMMY_Parameters_Label_NoFavoriteParameters_DUMMY"; } }

		public virtual string Parameters_Button_RestoreFavs { get { return "DUMMY_Parameters_Button_RestoreFavs_DUMMY"; } }

		/// <summary>
		/// Five group display names: Basic, Advanced, Client, Host and Author. Each value ends
		/// "_DisplayName_DUMMY", matching the per-parameter names that follow.
		/// </summary>
		public virtual string Parameter_Group_Basic_DisplayName { get { return "DUMMY_Parameter_Group_Basic_DisplayName_DUMMY"; } }

		public virtual string Parameter_Group_Advanced_DisplayName { get { return "DUMMY_Parameter_Group_Advanced_DisplayName_DUMMY"; } }

		public virtual string Parameter_Group_Client_DisplayName { get { return "DUMMY_Parameter_Group_Client_DisplayName_DUMMY"; } }

		public virtual string Parameter_Group_Host_DisplayName { get { return "DUMMY_Parameter_Group_Host_DisplayName_DUMMY"; } }

		public virtual string Parameter_Group_Author_DisplayName { get { return "DUMMY_Parameter_Group_Author_DisplayName_DUMMY"; } }

		/// <summary>
		/// From here each parameter has a "_DisplayName" and a "_Description" key that differ only
		/// in that last word. A few add more keys: CommandLine_Note, Par_ParameterFileFilter,
		/// World_Empty, Cfg_ConfigFileFilter and the two Nopause graphics texts.
		/// </summary>
		public virtual string Parameter_Mission_DisplayName { get { return "DUMMY_Parameter_Mission_DisplayName_DUMMY"; } }

		public virtual string Parameter_Mission_Description { get { return "DUMMY_Parameter_Mission_Description_DUMMY"; } }

		public virtual string Parameter_Debugger_DisplayName { get { return "DUMMY_Parameter_Debugger_DisplayName_DUMMY"; } }

		public virtual string Parameter_Debugger_Description { get { return "DUMMY_Parameter_Debugger_Description_DUMMY"; } }

		public virtual string Parameter_Mod_DisplayName { get { return "DUMMY_Parameter_Mod_DisplayName_DUMMY"; } }

		public virtual string Parameter_Mod_Description { get { return "DUMMY_Parameter_Mod_Description_DUMMY"; } }

		public virtual string Parameter_Skipintro_DisplayName { get { return "DUMMY_Parameter_Skipintro_DisplayName_DUMMY"; } }

		public virtual string Parameter_Skipintro_Description { get { return "DUMMY_Parameter_Skipintro_Description_DUMMY"; } }

		public virtual string Parameter_Nosplash_DisplayName { get { return "DUMMY_Parameter_Nosplash_DisplayName_DUMMY"; } }

		public virtual string Parameter_Nosplash_Description { get { return "DUMMY_Parameter_Nosplash_Description_DUMMY"; } }

		public virtual string Parameter_Window_DisplayName { get { return "DUMMY_Parameter_Window_DisplayName_DUMMY"; } }

		public virtual string Parameter_Window_Description { get { return "DUMMY_Parameter_Window_Description_DUMMY"; } }

		public virtual string Parameter_Name_DisplayName { get { return "DUMMY_Parameter_Name_DisplayName_DUMMY"; } }

		public virtual string Parameter_Name_Description { get { return "DUMMY_Parameter_Name_Description_DUMMY"; } }

		public virtual string Parameter_CommandLine_DisplayName { get { return "DUMMY_Parameter_CommandLine_DisplayName_DUMMY"; } }

		public virtual string Parameter_CommandLine_Description { get { return "DUMMY_Parameter_CommandLine_Description_DUMMY"; } }

		/// <summary>
		/// A third text for CommandLine, beside its DisplayName and Description. It is a separate
		/// key, so overriding the description leaves this as a marker.
		/// </summary>
		public virtual string Parameter_CommandLine_Note { get { return "DUMMY_Parameter_CommandLine_Note_DUMMY"; } }

		public virtual string Parameter_Par_DisplayName { get { return "DUMMY_Parameter_Par_DisplayName_DUMMY"; } }

		public virtual string Parameter_Par_Description { get { return "DUMMY_Parameter_Par_Description_DUMMY"; } }

		/// <summary>
		/// Filter text for the parameter file picker. As with every value here, it holds letters,
		/// digits and underscores only.
		/// </summary>
		public virtual string Parameter_Par_ParameterFileFilter { get { return "DUMMY_Parameter_Par_ParameterFileFilter_DUMMY"; } }

		public virtual string Parameter_Checksignatures_DisplayName { get { return "DUMMY_Parameter_Checksignatures_DisplayName_DUMMY"; } }

		public virtual string Parameter_Checksignatures_Description { get { return "DUMMY_Parameter_Checksignatures_Description_DUMMY"; } }

		public virtual string Parameter_Filepatching_DisplayName { get { return "DUMMY_Parameter_Filepatching_DisplayName_DUMMY"; } }

		public virtual string Parameter_Filepatching_Description { get { return "DUMMY_Parameter_Filepatching_Description_DUMMY"; } }

		public virtual string Parameter_Nologs_DisplayName { get { return "DUMMY_Parameter_Nologs_DisplayName_DUMMY"; } }

		public virtual string Parameter_Nologs_Description { get { return "DUMMY_Parameter_Nologs_Description_DUMMY"; } }

		public virtual string Parameter_Dologs_DisplayName { get { return "DUMMY_Parameter_Dologs_DisplayName_DUMMY"; } }

		public virtual string Parameter_Dologs_Description { get { return "DUMMY_Parameter_Dologs_Description_DUMMY"; } }

		public virtual string Parameter_World_DisplayName { get { return "DUMMY_Parameter_World_DisplayName_DUMMY"; } }

		public virtual string Parameter_World_Description { get { return "DUMMY_Parameter_World_Description_DUMMY"; } }

		/// <summary>
		/// Text for the empty World choice. It is non-empty, so the empty option still has
		/// something to show.
		/// </summary>
		public virtual string Parameter_World_Empty { get { return "DUMMY_Parameter_World_Empty_DUMMY"; } }

		public virtual string Parameter_Profiles_DisplayName { get { return "DUMMY_Parameter_Profiles_DisplayName_DUMMY"; } }

		public virtual string Parameter_Profiles_Description { get { return "DUMMY_Parameter_Profiles_Description_DUMMY"; } }

		public virtual string Parameter_Connect_DisplayName { get { return "DUMMY_Parameter_Connect_DisplayName_DUMMY"; } }

		public virtual string Parameter_Connect_Description { get { return "DUMMY_Parameter_Connect_Description_DUMMY"; } }

		public virtual string Parameter_Port_DisplayName { get { return "DUMMY_Parameter_Port_DisplayName_DUMMY"; } }

		public virtual string Parameter_Port_Description { get { return "DUMMY_Parameter_Port_Description_DUMMY"; } }

		public virtual string Parameter_Password_DisplayName { get { return "DUMMY_Parameter_Password_DisplayName_DUMMY"; } }

		public virtual string Parameter_Password_Description { get { return "DUMMY_Parameter_Password_Description_DUMMY"; } }

		public virtual string Parameter_Server_DisplayName { get { return "DUMMY_Parameter_Server_DisplayName_DUMMY"; } }

		public virtual string Parameter_Server_Description { get { return "DUMMY_Parameter_Server_Description_DUMMY"; } }

		public virtual string Parameter_ServerPort_DisplayName { get { return "DUMMY_Parameter_ServerPort_DisplayName_DUMMY"; } }

		public virtual string Parameter_ServerPort_Description { get { return "DUMMY_Parameter_ServerPort_Description_DUMMY"; } }

		public virtual string Parameter_Pid_DisplayName { get { return "DUMMY_Parameter_Pid_DisplayName_DUMMY"; } }

		public virtual string Parameter_Pid_Description { get { return "DUMMY_Parameter_Pid_Description_DUMMY"; } }

		public virtual string Parameter_Cfg_DisplayName { get { return "DUMMY_Parameter_Cfg_DisplayName_DUMMY"; } }

		public virtual string Parameter_Cfg_Description { get { return "DUMMY_Parameter_Cfg_Description_DUMMY"; } }

		/// <summary>
		/// Filter text for the config file picker. It is a different key from
		/// Parameter_Par_ParameterFileFilter, so each picker shows its own marker.
		/// </summary>
		public virtual string Parameter_Cfg_ConfigFileFilter { get { return "DUMMY_Parameter_Cfg_ConfigFileFilter_DUMMY"; } }

		public virtual string Parameter_Config_DisplayName { get { return "DUMMY_Parameter_Config_DisplayName_DUMMY"; } }

		public virtual string Parameter_Config_Description { get { return "DUMMY_Parameter_Config_Description_DUMMY"; } }

		public virtual string Parameter_Bepath_DisplayName { get { return "DUMMY_Parameter_Bepath_DisplayName_DUMMY"; } }

		public virtual string Parameter_Bepath_Description { get { return "DUMMY_Parameter_Bepath_Description_DUMMY"; } }

		public virtual string Parameter_Ip_DisplayName { get { return "DUMMY_Parameter_Ip_DisplayName_DUMMY"; } }

		public virtual string Parameter_Ip_Description { get { return "DUMMY_Parameter_Ip_Description_DUMMY"; } }

		public virtual string Parameter_Buldozer_DisplayName { get { return "DUMMY_Parameter_Buldozer_DisplayName_DUMMY"; } }

		public virtual string Parameter_Buldozer_Description { get { return "DUMMY_Parameter_Buldozer_Description_DUMMY"; } }

		public virtual string Parameter_Donothing_DisplayName { get { return "DUMMY_Parameter_Donothing_DisplayName_DUMMY"; } }

		public virtual string Parameter_Donothing_Description { get { return "DUMMY_Parameter_Donothing_Description_DUMMY"; } }

		public virtual string Parameter_Nopause_DisplayName { get { return "DUMMY_Parameter_Nopause_DisplayName_DUMMY"; } }

		public virtual string Parameter_Nopause_Description { get { return "DUMMY_Parameter_Nopause_Description_DUMMY"; } }

		/// <summary>
		/// Two extra Nopause option texts, Graphics and Graphics_Sounds. The second marker starts
		/// with the whole first one, so only a full comparison tells them apart.
		/// </summary>
		public virtual string Parameter_Nopause_Graphics { get { return "DUMMY_Parameter_Nopause_Graphics_DUMMY"; } }

		public virtual string Parameter_Nopause_Graphics_Sounds { get { return "DUMMY_Parameter_Nopause_Graphics_Sounds_DUMMY"; } }

		public virtual string Parameter_Nosound_DisplayName { get { return "DUMMY_Parameter_Nosound_DisplayName_DUMMY"; } }

		public virtual string Parameter_Nosound_Description { get { return "DUMMY_Parameter_Nosound_Description_DUMMY"; } }

		public virtual string Parameter_Noland_DisplayName { get { return "DUMMY_Parameter_Noland_DisplayName_DUMMY"; } }

		public virtual string Parameter_Noland_Description { get { return "DUMMY_Parameter_Noland_Description_DUMMY"; } }

		public virtual string Parameter_Autotest_DisplayName { get { return "DUMMY_Parameter_Autotest_DisplayName_DUMMY"; } }

		public virtual string Parameter_Autotest_Description { get { return "DUMMY_Parameter_Autotest_Description_DUMMY"; } }

		public virtual string Parameter_Beta_DisplayName { get { return "DUMMY_Parameter_Beta_DisplayName_DUMMY"; } }

		public virtual string Parameter_Beta_Description { get { return "DUMMY_Parameter_Beta_Description_DUMMY"; } }

		/// <summary>
		/// First of the extension info texts, through ExtensionInfo_CorruptedGameExtensionsLabel.
		/// The bitness flags use "64bit" and "32bit" as written in the names.
		/// </summary>
		public virtual string ExtensionInfo_64bit { get { return "DUMMY_ExtensionInfo_64bit_DUMMY"; } }

		public virtual string ExtensionInfo_None { get { return "DUMMY_ExtensionInfo_None_DUMMY"; } }

		public virtual string ExtensionInfo_ExtensionsLabel { get { return "DUMMY_ExtensionInfo_ExtensionsLabel_DUMMY"; } }

		public virtual string ExtensionInfo_Flag64bitOnly { get { return "DUMMY_ExtensionInfo_Flag64bitOnly_DUMMY"; } }

		public virtual string ExtensionInfo_Flag32bitOnly { get { return "DUMMY_ExtensionInfo_Flag32bitOnly_DUMMY"; } }

		public virtual string ExtensionInfo_ToolTip_NoExtensions { get { return "DUMMY_ExtensionInfo_ToolTip_NoExtensions_DUMMY"; } }

		public virtual string ExtensionInfo_ToolTip_Contain32bitOk { get { return "DUMMY_ExtensionInfo_ToolTip_Contain32bitOk_DUMMY"; } }

		public virtual string ExtensionInfo_ToolTip_Contain32bitCorrupted { get { return "DUMMY_ExtensionInfo_ToolTip_Contain32bitCorrupted_DUMMY"; } }

		public virtual string ExtensionInfo_ToolTip_Contain64bitOk { get { return "DUMMY_ExtensionInfo_ToolTip_Contain64bitOk_DUMMY"; } }

		public virtual string ExtensionInfo_ToolTip_Contain64bitCorrupted { get { return "DUMMY_ExtensionInfo_ToolTip_Contain64bitCorrupted_DUMMY"; } }

		public virtual string ExtensionInfo_CorruptedGameExtensionsLabel { get { return "DUMMY_ExtensionInfo_CorruptedGameExtensionsLabel_DUMMY"; } }

		/// <summary>
		/// Four bitness mismatch instructions, through YouCanSwitchTo64bit. The two switch texts
		/// differ only in their digits.
		/// </summary>
		public virtual string BitnessMismatch_Instruction_No64bitOs { get { return "DUMMY_BitnessMismatch_Instruction_No64bitOs_DUMMY"; } }

		public virtual string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible { get { return "DUMMY_BitnessMismatch_Instruction_ModsExclusivelyNotCompatible_DUMMY"; } }

		public virtual string BitnessMismatch_Instruction_YouCanSwitchTo32bit { get { return "DUMMY_BitnessMismatch_Instruction_YouCanSwitchTo32bit_DUMMY"; } }

		public virtual string BitnessMismatch_Instruction_YouCanSwitchTo64bit { get { return "DUMMY_BitnessMismatch_Instruction_YouCanSwitchTo64bit_DUMMY"; } }

		/// <summary>
		/// Last property whose value ends in "_DUMMY". From the next property on, values end right
		/// after the name.
		/// </summary>
		public virtual string News_OpensPostInBrowser_Tooltip { get { return "DUMMY_News_OpensPostInBrowser_Tooltip_DUMMY"; } }

		/// <summary>
		/// First of 241 properties, through the last one in the class, whose value is "DUMMY_" +
		/// name with no "_DUMMY" ending. The length is the name length plus 6, so "SBS_Label_None"
		/// (14 characters) gives 20.
		/// </summary>
		public virtual string SBS_Tooltip_RefreshServers { get { return "DUMMY_SBS_Tooltip_RefreshServers"; } }

		public virtual string SBS_Tooltip_CancelRefreshServers { get { return "DUMMY_SBS_Tooltip_CancelRefreshServers"; } }

		public virtual string SBS_Tooltip_AddToFavorites { get { return "DUMMY_SBS_Tooltip_AddToFavorites"; } }

		public virtual string SBS_Tooltip_RemoveFromFavorites { get { return "DUMMY_SBS_Tooltip_RemoveFromFavorites"; } }

		/// <summary>
		/// Tooltips for state come in positive and negative pairs, here password and no password
		/// and next BattlEye protected or not. The "Not" or "DoesNot" word in the name is the only
		/// difference.
		/// </summary>
		public virtual string SBS_Tooltip_RequiresAPassword { get { return "DUMMY_SBS_Tooltip_RequiresAPassword"; } }

		public virtual string SBS_Tooltip_DoesNotRequireAPassword { get { return "DUMMY_SBS_Tooltip_DoesNotRequireAPassword"; } }

		public virtual string SBS_Tooltip_IsProtectedByBattleyeAntiCheat { get { return "DUMMY_SBS_Tooltip_IsProtectedByBattleyeAntiCheat"; } }

		public virtual string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat { get { return "DUMMY_SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat"; } }

		public virtual string SBS_Tooltip_SortList { get { return "DUMMY_SBS_Tooltip_SortList"; } }

		/// <summary>
		/// A long tooltip name gives a long single-word value: 68 + 6 = 74 characters, with no
		/// space for text wrapping to break at.
		/// </summary>
		public virtual string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer { get { return "DUMMY_SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer"; } }

		public virtual string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress { get { return "DUMMY_SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress"; } }

		public virtual string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly { get { return "DUMMY_SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly"; } }

		public virtual string SBS_Tooltip_RecentFilters { get { return "DUMMY_SBS_Tooltip_RecentFilters"; } }

		public virtual string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters { get { return "DUMMY_SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters"; } }

		/// <summary>
		/// This hint has no "_DUMMY" ending, unlike Addons_Hint_FilterBox and
		/// Parameters_Hint_FilterBox, so the shape of the marker alone shows which filter box it
		/// came from.
		/// </summary>
		public virtual string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton { get { return "DUMMY_SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton"; } }

		/// <summary>
		/// First of the server detail labels, through SBS_Label_ServerMode3Person. The shard and
		/// mode values come in a header-plus-options layout, such as ServerShard with Official and
		/// Private.
		/// </summary>
		public virtual string SBS_Label_GameVersion { get { return "DUMMY_SBS_Label_GameVersion"; } }

		public virtual string SBS_Label_Map { get { return "DUMMY_SBS_Label_Map"; } }

		public virtual string SBS_Label_Difficulty { get { return "DUMMY_SBS_Label_Difficulty"; } }

		public virtual string SBS_Label_AILevel { get { return "DUMMY_SBS_Label_AILevel"; } }

		public virtual string SBS_Label_OfficialExpansions { get { return "DUMMY_SBS_Label_OfficialExpansions"; } }

		public virtual string SBS_Label_OptionalDlcs { get { return "DUMMY_SBS_Label_OptionalDlcs"; } }

		public virtual string SBS_Label_IPAddress { get { return "DUMMY_SBS_Label_IPAddress"; } }

		public virtual string SBS_Label_ServerType { get { return "DUMMY_SBS_Label_ServerType"; } }

		public virtual string SBS_Label_ServerShard { get { return "DUMMY_SBS_Label_ServerShard"; } }

		public virtual string SBS_Label_ServerShardOfficial { get { return "DUMMY_SBS_Label_ServerShardOfficial"; } }

		public virtual string SBS_Label_ServerShardPrivate { get { return "DUMMY_SBS_Label_ServerShardPrivate"; } }

		public virtual string SBS_Label_ServerMode { get { return "DUMMY_SBS_Label_ServerMode"; } }

		/// <summary>
		/// The two server mode values differ only in the digit, 1 or 3, inside the name.
		/// </summary>
		public virtual string SBS_Label_ServerMode1Person { get { return "DUMMY_SBS_Label_ServerMode1Person"; } }

		public virtual string SBS_Label_ServerMode3Person { get { return "DUMMY_SBS_Label_ServerMode3Person"; } }

		/// <summary>
		/// A 20-character marker stands for "no value". Code that checks for an empty string will
		/// not see this as empty.
		/// </summary>
		public virtual string SBS_Label_None { get { return "DUMMY_SBS_Label_None"; } }

		public virtual string SBS_ColumnHeader_Name { get { return "DUMMY_SBS_ColumnHeader_Name"; } }

		public virtual string SBS_ColumnHeader_Type { get { return "DUMMY_SBS_ColumnHeader_Type"; } }

		public virtual string SBS_ColumnHeader_Time { get { return "DUMMY_SBS_ColumnHeader_Time"; } }

		public virtual string SBS_ColumnHeader_Mission { get { return "DUMMY_SBS_ColumnHeader_Mission"; } }

		public virtual string SBS_ColumnHeader_Players { get { return "DUMMY_SBS_ColumnHeader_Players"; } }

		public virtual string SBS_ColumnHeader_Ping { get { return "DUMMY_SBS_ColumnHeader_Ping"; } }

		/// <summary>
		/// Missing, available and unrecognized mod labels give three distinct markers for the three
		/// groups.
		/// </summary>
		public virtual string SBS_Label_MissingMods { get { return "DUMMY_SBS_Label_MissingMods"; } }

		public virtual string SBS_Label_AvailableMods { get { return "DUMMY_SBS_Label_AvailableMods"; } }

		public virtual string SBS_Label_UnrecognizedMods { get { return "DUMMY_SBS_Label_UnrecognizedMods"; } }

		public virtual string SBS_Button_MoreDetails { get { return "DUMMY_SBS_Button_MoreDetails"; } }

		/// <summary>
		/// First of the server action buttons, through SBS_Button_Filters. Locked here is a
		/// different key from SBS_Button_ServerIsLocked and SBS_CommandButton_Locked further on.
		/// </summary>
		public virtual string SBS_Button_Join { get { return "DUMMY_SBS_Button_Join"; } }

		public virtual string SBS_Button_GetApex { get { return "DUMMY_SBS_Button_GetApex"; } }

		public virtual string SBS_Button_GetDlcs { get { return "DUMMY_SBS_Button_GetDlcs"; } }

		public virtual string SBS_Button_GetOptionalDlcs { get { return "DUMMY_SBS_Button_GetOptionalDlcs"; } }

		public virtual string SBS_Button_Locked { get { return "DUMMY_SBS_Button_Locked"; } }

		public virtual string SBS_Button_Apply { get { return "DUMMY_SBS_Button_Apply"; } }

		public virtual string SBS_Button_Filters { get { return "DUMMY_SBS_Button_Filters"; } }

		/// <summary>
		/// Eight tab headers, through SBS_TabHeader_Lan. Favorites here is a separate key from
		/// Parameters_Tab_Favorites.
		/// </summary>
		public virtual string SBS_TabHeader_Internet { get { return "DUMMY_SBS_TabHeader_Internet"; } }

		public virtual string SBS_TabHeader_Official { get { return "DUMMY_SBS_TabHeader_Official"; } }

		public virtual string SBS_TabHeader_Community { get { return "DUMMY_SBS_TabHeader_Community"; } }

		public virtual string SBS_TabHeader_Favorites { get { return "DUMMY_SBS_TabHeader_Favorites"; } }

		public virtual string SBS_TabHeader_Recent { get { return "DUMMY_SBS_TabHeader_Recent"; } }

		public virtual string SBS_TabHeader_Friends { get { return "DUMMY_SBS_TabHeader_Friends"; } }

		public virtual string SBS_TabHeader_Units { get { return "DUMMY_SBS_TabHeader_Units"; } }

		public virtual string SBS_TabHeader_Lan { get { return "DUMMY_SBS_TabHeader_Lan"; } }

		public virtual string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere { get { return "DUMMY_SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere"; } }

		public virtual string SBS_Label_ThereAreNoServersYet { get { return "DUMMY_SBS_Label_ThereAreNoServersYet"; } }

		public virtual string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant { get { return "DUMMY_SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant"; } }

		public virtual string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment { get { return "DUMMY_SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment"; } }

		public virtual string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection { get { return "DUMMY_SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection"; } }

		/// <summary>
		/// Differs from the previous property only by "Lan" in the name. The LAN failure text
		/// therefore shows differently from the internet one.
		/// </summary>
		public virtual string SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection { get { return "DUMMY_SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection"; } }

		public virtual string SBS_Label_NoUnitServers { get { return "DUMMY_SBS_Label_NoUnitServers"; } }

		public virtual string SBS_Label_LookingForServers { get { return "DUMMY_SBS_Label_LookingForServers"; } }

		public virtual string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable { get { return "DUMMY_SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable"; } }

		/// <summary>
		/// First of the filter field labels, through SBS_Label_Players. SBS_Label_Players here and
		/// SBS_ColumnHeader_Players are separate keys.
		/// </summary>
		public virtual string SBS_Label_GameType { get { return "DUMMY_SBS_Label_GameType"; } }

		public virtual string SBS_Label_ServerName { get { return "DUMMY_SBS_Label_ServerName"; } }

		public virtual string SBS_Label_ServerNameOrAddress { get { return "DUMMY_SBS_Label_ServerNameOrAddress"; } }

		public virtual string SBS_Label_MapName { get { return "DUMMY_SBS_Label_MapName"; } }

		public virtual string SBS_Label_MissionName { get { return "DUMMY_SBS_Label_MissionName"; } }

		public virtual string SBS_Label_Battleye { get { return "DUMMY_SBS_Label_Battleye"; } }

		public virtual string SBS_Label_MaxPing { get { return "DUMMY_SBS_Label_MaxPing"; } }

		public virtual string SBS_Label_Players { get { return "DUMMY_SBS_Label_Players"; } }

		/// <summary>
		/// First of nine checkbox labels, through SBS_Checkbox_HideVanillaServers. Two more,
		/// ServerIsDedicated and HideServersUsingUnownedPremiumContent, use "CheckBox" with a
		/// capital B, and the values keep that spelling.
		/// </summary>
		public virtual string SBS_Checkbox_ShowOnlyServersICanJoinRightAway { get { return "DUMMY_SBS_Checkbox_ShowOnlyServersICanJoinRightAway"; } }

		public virtual string SBS_Checkbox_OfficialServersOnly { get { return "DUMMY_SBS_Checkbox_OfficialServersOnly"; } }

		public virtual string SBS_Checkbox_NoPasswordRequired { get { return "DUMMY_SBS_Checkbox_NoPasswordRequired"; } }

		public virtual string SBS_Checkbox_HideFullServers { get { return "DUMMY_SBS_Checkbox_HideFullServers"; } }

		public virtual string SBS_Checkbox_HideEmptyServers { get { return "DUMMY_SBS_Checkbox_HideEmptyServers"; } }

		public virtual string SBS_Checkbox_HideMonetizedServers { get { return "DUMMY_SBS_Checkbox_HideMonetizedServers"; } }

		public virtual string SBS_Checkbox_HideLockedServers { get { return "DUMMY_SBS_Checkbox_HideLockedServers"; } }

		public virtual string SBS_Checkbox_HideModdedServers { get { return "DUMMY_SBS_Checkbox_HideModdedServers"; } }

		public virtual string SBS_Checkbox_HideVanillaServers { get { return "DUMMY_SBS_Checkbox_HideVanillaServers"; } }

		/// <summary>
		/// First of four advanced filter labels, through SBS_Label_ServerState. The combo items
		/// that follow supply their choices.
		/// </summary>
		public virtual string SBS_Label_FlightModel { get { return "DUMMY_SBS_Label_FlightModel"; } }

		public virtual string SBS_Label_3RdPersonView { get { return "DUMMY_SBS_Label_3RdPersonView"; } }

		public virtual string SBS_Label_WeaponCrosshair { get { return "DUMMY_SBS_Label_WeaponCrosshair"; } }

		public virtual string SBS_Label_ServerState { get { return "DUMMY_SBS_Label_ServerState"; } }

		public virtual string SBS_CheckBox_ServerIsDedicated { get { return "DUMMY_SBS_CheckBox_ServerIsDedicated"; } }

		public virtual string SBS_CheckBox_HideServersUsingUnownedPremiumContent { get { return "DUMMY_SBS_CheckBox_HideServersUsingUnownedPremiumContent"; } }

		/// <summary>
		/// Combo box items: Enabled, Disabled, two flight model choices, Any and Any_NoParent. The
		/// last two differ only by "_NoParent", so "Any" is a prefix of the other value.
		/// </summary>
		public virtual string SBS_ComboBoxItem_Enabled { get { return "DUMMY_SBS_ComboBoxItem_Enabled"; } }

		public virtual string SBS_ComboBoxItem_Disabled { get { return "DUMMY_SBS_ComboBoxItem_Disabled"; } }

		public virtual string SBS_ComboBoxItem_FlightModelStandard { get { return "DUMMY_SBS_ComboBoxItem_FlightModelStandard"; } }

		public virtual string SBS_ComboBoxItem_FlightModelAdvanced { get { return "DUMMY_SBS_ComboBoxItem_FlightModelAdvanced"; } }

		public virtual string SBS_ComboBoxItem_Any { get { return "DUMMY_SBS_ComboBoxItem_Any"; } }

		public virtual string SBS_ComboBoxItem_Any_NoParent { get { return "DUMMY_SBS_ComboBoxItem_Any_NoParent"; } }

		/// <summary>
		/// Has no slot for a server count. A number formatted into it is dropped.
		/// </summary>
		public virtual string SBS_Label_Servers { get { return "DUMMY_SBS_Label_Servers"; } }

		public virtual string SBS_Label_CustomDifficulty { get { return "DUMMY_SBS_Label_CustomDifficulty"; } }

		public virtual string SBS_Label_Elite { get { return "DUMMY_SBS_Label_Elite"; } }

		public virtual string SBS_Label_NoMods { get { return "DUMMY_SBS_Label_NoMods"; } }

		public virtual string SBS_MenuItemGroupHeader_SortBy { get { return "DUMMY_SBS_MenuItemGroupHeader_SortBy"; } }

		public virtual string SBS_MenuItem_DefaultSort { get { return "DUMMY_SBS_MenuItem_DefaultSort"; } }

		public virtual string SBS_MenuItem_Ping { get { return "DUMMY_SBS_MenuItem_Ping"; } }

		public virtual string SBS_MenuItem_ServerName { get { return "DUMMY_SBS_MenuItem_ServerName"; } }

		public virtual string SBS_MenuItem_ServerState { get { return "DUMMY_SBS_MenuItem_ServerState"; } }

		public virtual string SBS_MenuItem_GameType { get { return "DUMMY_SBS_MenuItem_GameType"; } }

		public virtual string SBS_MenuItem_MissionName { get { return "DUMMY_SBS_MenuItem_MissionName"; } }

		public virtual string SBS_MenuItem_RelativeFullness { get { return "DUMMY_SBS_MenuItem_RelativeFullness"; } }

		public virtual string SBS_MenuItem_MaxPlayers { get { return "DUMMY_SBS_MenuItem_MaxPlayers"; } }

		public virtual string SBS_MenuItem_CurrentPlayers { get { return "DUMMY_SBS_MenuItem_CurrentPlayers"; } }

		public virtual string SBS_MenuItem_FreeSlots { get { return "DUMMY_SBS_MenuItem_FreeSlots"; } }

		public virtual string SBS_MenuItemGroupHeader_SortOrder { get { return "DUMMY_SBS_MenuItemGroupHeader_SortOrder"; } }

		public virtual string SBS_MenuItem_Ascending { get { return "DUMMY_SBS_MenuItem_Ascending"; } }

		public virtual string SBS_MenuItem_Descending { get { return "DUMMY_SBS_MenuItem_Descending"; } }

		/// <summary>
		/// Unknown and Undefined are separate keys with separate markers, so the two cases stay
		/// apart in the shown text.
		/// </summary>
		public virtual string SBS_Label_Unknown { get { return "DUMMY_SBS_Label_Unknown"; } }

		public virtual string SBS_Label_Undefined { get { return "DUMMY_SBS_Label_Undefined"; } }

		/// <summary>
		/// First of eight server state labels, through SBS_Label_MissionAborted, each its own
		/// marker. SBS_MenuItem_ServerState, the sort entry, is another key.
		/// </summary>
		public virtual string SBS_Label_SelectingMission { get { return "DUMMY_SBS_Label_SelectingMission"; } }

		public virtual string SBS_Label_EditingMission { get { return "DUMMY_SBS_Label_EditingMission"; } }

		public virtual string SBS_Label_AssigningRoles { get { return "DUMMY_SBS_Label_AssigningRoles"; } }

		public virtual string SBS_Label_SendingMission { get { return "DUMMY_SBS_Label_SendingMission"; } }

		public virtual string SBS_Label_LoadingGame { get { return "DUMMY_SBS_Label_LoadingGame"; } }

		public virtual string SBS_Label_Briefing { get { return "DUMMY_SBS_Label_Briefing"; } }

		public virtual string SBS_Label_Playing { get { return "DUMMY_SBS_Label_Playing"; } }

		public virtual string SBS_Label_Debriefing { get { return "DUMMY_SBS_Label_Debriefing"; } }

		public virtual string SBS_Label_MissionAborted { get { return "DUMMY_SBS_Label_MissionAborted"; } }

		/// <summary>
		/// Texts for the direct connect dialog: title, port and password labels. The password
		/// dialog that follows has its own title and labels.
		/// </summary>
		public virtual string SBS_WindowTitle_ConnectToTheServer { get { return "DUMMY_SBS_WindowTitle_ConnectToTheServer"; } }

		public virtual string SBS_Label_Port { get { return "DUMMY_SBS_Label_Port"; } }

		public virtual string SBS_Label_PasswordIfRequired { get { return "DUMMY_SBS_Label_PasswordIfRequired"; } }

		public virtual string SBS_WindowTitle_PasswordRequired { get { return "DUMMY_SBS_WindowTitle_PasswordRequired"; } }

		public virtual string SBS_Label_ThisServerRequiresAPasswordToJoin { get { return "DUMMY_SBS_Label_ThisServerRequiresAPasswordToJoin"; } }

		public virtual string SBS_Label_Password { get { return "DUMMY_SBS_Label_Password"; } }

		public virtual string SBS_Button_Connect { get { return "DUMMY_SBS_Button_Connect"; } }

		/// <summary>
		/// First of the BattlEye required dialog texts, through SBS_Button_CancelJoining. The
		/// button that enables and joins is its own key, separate from the cancel button.
		/// </summary>
		public virtual string SBS_WindowTitle_BattleyeAntiCheatRequired { get { return "DUMMY_SBS_WindowTitle_BattleyeAntiCheatRequired"; } }

		public virtual string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled { get { return "DUMMY_SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled"; } }

		public virtual string SBS_Label_DoYouWantToEnableItAutomatically { get { return "DUMMY_SBS_Label_DoYouWantToEnableItAutomatically"; } }

		public virtual string SBS_Button_EnableBattleyeAndJoin { get { return "DUMMY_SBS_Button_EnableBattleyeAndJoin"; } }

		public virtual string SBS_Button_CancelJoining { get { return "DUMMY_SBS_Button_CancelJoining"; } }

		public virtual string SBS_WindowTitle_FilePatchingRequired { get { return "DUMMY_SBS_WindowTitle_FilePatchingRequired"; } }

		public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled { get { return "DUMMY_SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled"; } }

		public virtual string SBS_Label_AllowFilePatchingAndJoin { get { return "DUMMY_SBS_Label_AllowFilePatchingAndJoin"; } }

		/// <summary>
		/// First of the server mods window texts, through
		/// SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired. Each command button
		/// and its explanation line is a separate key.
		/// </summary>
		public virtual string SBS_WindowTitle_Mods { get { return "DUMMY_SBS_WindowTitle_Mods"; } }

		public virtual string SBS_Label_ThisServerUsesTheFollowingMods { get { return "DUMMY_SBS_Label_ThisServerUsesTheFollowingMods"; } }

		public virtual string SBS_CommandButton_SetupSteamWorkshopMods { get { return "DUMMY_SBS_CommandButton_SetupSteamWorkshopMods"; } }

		public virtual string SBS_CommandButton_SetupModsAndJoin { get { return "DUMMY_SBS_CommandButton_SetupModsAndJoin"; } }

		public virtual string SBS_CommandButton_JoinOnly { get { return "DUMMY_SBS_CommandButton_JoinOnly"; } }

		public virtual string SBS_CommandButton_Locked { get { return "DUMMY_SBS_CommandButton_Locked"; } }

		/// <summary>
		/// At 96 + 6 = 102 characters, this is one of the longest values, with no space for text
		/// wrapping to break at.
		/// </summary>
		public virtual string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst { get { return "DUMMY_SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst"; } }

		public virtual string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods { get { return "DUMMY_SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods"; } }

		public virtual string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription { get { return "DUMMY_SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription"; } }

		public virtual string SBS_CommandButton_ChangeModsInYourLibrary { get { return "DUMMY_SBS_CommandButton_ChangeModsInYourLibrary"; } }

		public virtual string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere { get { return "DUMMY_SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere"; } }

		public virtual string SBS_Label_ThisServerDoesntRequireAnyMods { get { return "DUMMY_SBS_Label_ThisServerDoesntRequireAnyMods"; } }

		public virtual string SBS_Label_ServerRequiresTheExactVersionOfMods { get { return "DUMMY_SBS_Label_ServerRequiresTheExactVersionOfMods"; } }

		public virtual string SBS_Label_ServerMayAllowAdditionalMods { get { return "DUMMY_SBS_Label_ServerMayAllowAdditionalMods"; } }

		public virtual string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired { get { return "DUMMY_SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired"; } }

		/// <summary>
		/// Restart dialog: title, body, restart button and cancel. SBS_Button_Cancel is a separate
		/// key from SBS_Button_CancelJoining.
		/// </summary>
		public virtual string SBS_WindowTitle_RestartGame { get { return "DUMMY_SBS_WindowTitle_RestartGame"; } }

		public virtual string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest { get { return "DUMMY_SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest"; } }

		public virtual string SBS_Button_RestartGameAndJoin { get { return "DUMMY_SBS_Button_RestartGameAndJoin"; } }

		public virtual string SBS_Button_Cancel { get { return "DUMMY_SBS_Button_Cancel"; } }

		/// <summary>
		/// Dedicated, Monetized and Official labels are separate from the SBS_Checkbox_* filter
		/// texts for the same ideas.
		/// </summary>
		public virtual string SBS_Label_Dedicated { get { return "DUMMY_SBS_Label_Dedicated"; } }

		public virtual string SBS_Label_Monetized { get { return "DUMMY_SBS_Label_Monetized"; } }

		public virtual string SBS_Label_Official { get { return "DUMMY_SBS_Label_Official"; } }

		public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled { get { return "DUMMY_SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled"; } }

		/// <summary>
		/// Five mod match states, through SBS_Label_Calculating. Calculating is itself a fixed
		/// non-empty marker, not a blank while work runs.
		/// </summary>
		public virtual string SBS_Label_Subscribed { get { return "DUMMY_SBS_Label_Subscribed"; } }

		public virtual string SBS_Label_DataDoesNotMatch { get { return "DUMMY_SBS_Label_DataDoesNotMatch"; } }

		public virtual string SBS_Label_Unsubscribed { get { return "DUMMY_SBS_Label_Unsubscribed"; } }

		public virtual string SBS_Label_Unidentified { get { return "DUMMY_SBS_Label_Unidentified"; } }

		public virtual string SBS_Label_Calculating { get { return "DUMMY_SBS_Label_Calculating"; } }

		/// <summary>
		/// Required and Additional tab headers, then labels for each tab. The allow and disallow
		/// labels differ only by "Doesnt" in the name.
		/// </summary>
		public virtual string SBS_TabHeader_Required { get { return "DUMMY_SBS_TabHeader_Required"; } }

		public virtual string SBS_TabHeader_Additional { get { return "DUMMY_SBS_TabHeader_Additional"; } }

		public virtual string SBS_Label_TheServerDoesntRequireAnyMods { get { return "DUMMY_SBS_Label_TheServerDoesntRequireAnyMods"; } }

		public virtual string SBS_Label_TheModsRequiredByTheServer { get { return "DUMMY_SBS_Label_TheModsRequiredByTheServer"; } }

		public virtual string SBS_Label_TheModsYouHaveCurrentlyLoaded { get { return "DUMMY_SBS_Label_TheModsYouHaveCurrentlyLoaded"; } }

		public virtual string SBS_Label_ThisServerDoesntAllowAdditionalMods { get { return "DUMMY_SBS_Label_ThisServerDoesntAllowAdditionalMods"; } }

		public virtual string SBS_Label_ThisServerAllowsAdditionalMods { get { return "DUMMY_SBS_Label_ThisServerAllowsAdditionalMods"; } }

		/// <summary>
		/// Checkbox label with no tie to any stored setting. Reading it changes nothing.
		/// </summary>
		public virtual string SBS_CheckBox_EnableAnalytics { get { return "DUMMY_SBS_CheckBox_EnableAnalytics"; } }

		public virtual string SBS_Label_MightBeChangedForTheNextGame { get { return "DUMMY_SBS_Label_MightBeChangedForTheNextGame"; } }

		/// <summary>
		/// Has no slot for a version number. The version shown with it must come from elsewhere.
		/// </summary>
		public virtual string SBS_Label_YoursGameVersion { get { return "DUMMY_SBS_Label_YoursGameVersion"; } }

		public virtual string SBS_Label_Mods { get { return "DUMMY_SBS_Label_Mods"; } }

		public virtual string SBS_Button_DirectConnect { get { return "DUMMY_SBS_Button_DirectConnect"; } }

		public virtual string SBS_Button_NewServer { get { return "DUMMY_SBS_Button_NewServer"; } }

		public virtual string SBS_TabHeader_Basic { get { return "DUMMY_SBS_TabHeader_Basic"; } }

		public virtual string SBS_TabHeader_Advanced { get { return "DUMMY_SBS_TabHeader_Advanced"; } }

		public virtual string SBS_Label_Sort { get { return "DUMMY_SBS_Label_Sort"; } }

		/// <summary>
		/// Signature mismatch and recognized signature labels are separate keys, so each result
		/// shows its own marker.
		/// </summary>
		public virtual string SBS_Label_SignatureDoesNotMatch { get { return "DUMMY_SBS_Label_SignatureDoesNotMatch"; } }

		public virtual string SBS_Label_RecognizedSignature { get { return "DUMMY_SBS_Label_RecognizedSignature"; } }

		/// <summary>
		/// Three block info texts, through SetupFinished. The first two cite different server rules
		/// in their names and values.
		/// </summary>
		public virtual string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods { get { return "DUMMY_SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods"; } }

		public virtual string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified { get { return "DUMMY_SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified"; } }

		public virtual string SBS_BlockInfo_SetupFinished { get { return "DUMMY_SBS_BlockInfo_SetupFinished"; } }

		public virtual string SBS_Label_SteamClientIsNotOnline { get { return "DUMMY_SBS_Label_SteamClientIsNotOnline"; } }

		/// <summary>
		/// The mods and signatures truncation labels differ only in that one word.
		/// </summary>
		public virtual string SBS_Label_ProtocolModsTruncated { get { return "DUMMY_SBS_Label_ProtocolModsTruncated"; } }

		public virtual string SBS_Label_ProtocolSignaturesTruncated { get { return "DUMMY_SBS_Label_ProtocolSignaturesTruncated"; } }

		public virtual string SBS_Label_Loaded { get { return "DUMMY_SBS_Label_Loaded"; } }

		public virtual string SBS_Label_NotLoaded { get { return "DUMMY_SBS_Label_NotLoaded"; } }

		/// <summary>
		/// First of nine status tooltips, through SBS_Tooltip_Status_NoModsRequired. Each case has
		/// its own marker, so the tooltip shows which status branch was chosen.
		/// </summary>
		public virtual string SBS_Tooltip_Status_VersionMismatch { get { return "DUMMY_SBS_Tooltip_Status_VersionMismatch"; } }

		public virtual string SBS_Tooltip_Status_FilePatchingMismatch { get { return "DUMMY_SBS_Tooltip_Status_FilePatchingMismatch"; } }

		public virtual string SBS_Tooltip_Status_PartialDataMatch { get { return "DUMMY_SBS_Tooltip_Status_PartialDataMatch"; } }

		public virtual string SBS_Tooltip_Status_PartialDataMismatch { get { return "DUMMY_SBS_Tooltip_Status_PartialDataMismatch"; } }

		public virtual string SBS_Tooltip_Status_AdditionalDataForPartialData { get { return "DUMMY_SBS_Tooltip_Status_AdditionalDataForPartialData"; } }

		public virtual string SBS_Tooltip_Status_DataMatchForSameData { get { return "DUMMY_SBS_Tooltip_Status_DataMatchForSameData"; } }

		public virtual string SBS_Tooltip_Status_DataMismatchForSameData { get { return "DUMMY_SBS_Tooltip_Status_DataMismatchForSameData"; } }

		public virtual string SBS_Tooltip_Status_UnknownState { get { return "DUMMY_SBS_Tooltip_Status_UnknownState"; } }

		public virtual string SBS_Tooltip_Status_NoModsRequired { get { return "DUMMY_SBS_Tooltip_Status_NoModsRequired"; } }

		/// <summary>
		/// Hash match and status-not-allowed labels are separate keys.
		/// </summary>
		public virtual string SBS_Label_HashMatch { get { return "DUMMY_SBS_Label_HashMatch"; } }

		public virtual string SBS_Label_StatusNotAllowed { get { return "DUMMY_SBS_Label_StatusNotAllowed"; } }

		public virtual string SBS_Button_ServerIsLocked { get { return "DUMMY_SBS_Button_ServerIsLocked"; } }

		public virtual string SBS_CommandButton_SetupModsAndJoin_Description { get { return "DUMMY_SBS_CommandButton_SetupModsAndJoin_Description"; } }

		public virtual string SBS_CommandButton_JoinOnly_Description { get { return "DUMMY_SBS_CommandButton_JoinOnly_Description"; } }

		public virtual string SBS_CommandButton_Locked_Description { get { return "DUMMY_SBS_CommandButton_Locked_Description"; } }

		/// <summary>
		/// Unit and locked server tooltips. The locked one is separate from
		/// SBS_Button_ServerIsLocked and SBS_Button_Locked.
		/// </summary>
		public virtual string SBS_Tooltip_ServerInUnit { get { return "DUMMY_SBS_Tooltip_ServerInUnit"; } }

		public virtual string SBS_Tooltip_ServerLocked { get { return "DUMMY_SBS_Tooltip_ServerLocked"; } }

		/// <summary>
		/// The DLC and optional DLC warnings differ only by "Optional" in the name.
		/// </summary>
		public virtual string SBS_Label_SomeDlcsAreMissingWarning { get { return "DUMMY_SBS_Label_SomeDlcsAreMissingWarning"; } }

		public virtual string SBS_Label_SomeOptionalDlcsAreMissingWarning { get { return "DUMMY_SBS_Label_SomeOptionalDlcsAreMissingWarning"; } }

		public virtual string SBS_ModWin_LabelProtected { get { return "DUMMY_SBS_ModWin_LabelProtected"; } }

		public virtual string SBS_ModWin_LabelNotProtected { get { return "DUMMY_SBS_ModWin_LabelNotProtected"; } }

		public virtual string SBS_ModWin_LabelPassworded { get { return "DUMMY_SBS_ModWin_LabelPassworded"; } }

		public virtual string SBS_ModWin_LabelNotPassworded { get { return "DUMMY_SBS_ModWin_LabelNotPassworded"; } }

		/// <summary>
		/// Has no slot for the list. The mod names must be shown next to it.
		/// </summary>
		public virtual string SBS_ModWin_Label_TheseModsHaveToBeDownloaded { get { return "DUMMY_SBS_ModWin_Label_TheseModsHaveToBeDownloaded"; } }

		/// <summary>
		/// Five action queue states, through Installed, each its own marker. Subscribed here is a
		/// separate key from SBS_Label_Subscribed.
		/// </summary>
		public virtual string SBS_ActionQueue_State_Subscribed { get { return "DUMMY_SBS_ActionQueue_State_Subscribed"; } }

		public virtual string SBS_ActionQueue_State_Waiting { get { return "DUMMY_SBS_ActionQueue_State_Waiting"; } }

		public virtual string SBS_ActionQueue_State_Downloading { get { return "DUMMY_SBS_ActionQueue_State_Downloading"; } }

		public virtual string SBS_ActionQueue_State_Downloaded { get { return "DUMMY_SBS_ActionQueue_State_Downloaded"; } }

		public virtual string SBS_ActionQueue_State_Installed { get { return "DUMMY_SBS_ActionQueue_State_Installed"; } }

		public virtual string SBS_Label_BattlEyeProtected { get { return "DUMMY_SBS_Label_BattlEyeProtected"; } }

		public virtual string SBS_Label_PasswordRequired { get { return "DUMMY_SBS_Label_PasswordRequired"; } }

		/// <summary>
		/// ShowMore and ShowLess are separate keys. Refresh, declared between them, is a third key
		/// distinct from both.
		/// </summary>
		public virtual string SBS_Button_ShowMore { get { return "DUMMY_SBS_Button_ShowMore"; } }

		public virtual string SBS_Button_Refresh { get { return "DUMMY_SBS_Button_Refresh"; } }

		public virtual string SBS_Button_ShowLess { get { return "DUMMY_SBS_Button_ShowLess"; } }

		public virtual string SBS_Tooltip_SteamWorkshopEnabled { get { return "DUMMY_SBS_Tooltip_SteamWorkshopEnabled"; } }

		/// <summary>
		/// Group headers for DLCs, required, additional and not-allowed mods. The required and
		/// additional groups each have an empty-state label, NoModsRequired and NoModsHere.
		/// </summary>
		public virtual string SBS_GroupHeader_DlcsUsedByServer { get { return "DUMMY_SBS_GroupHeader_DlcsUsedByServer"; } }

		public virtual string SBS_GroupHeader_RequiredMods { get { return "DUMMY_SBS_GroupHeader_RequiredMods"; } }

		public virtual string SBS_Label_NoModsRequired { get { return "DUMMY_SBS_Label_NoModsRequired"; } }

		public virtual string SBS_GroupHeader_AdditionalMods { get { return "DUMMY_SBS_GroupHeader_AdditionalMods"; } }

		public virtual string SBS_Label_NoModsHere { get { return "DUMMY_SBS_Label_NoModsHere"; } }

		public virtual string SBS_GroupHeader_NotAllowedMods { get { return "DUMMY_SBS_GroupHeader_NotAllowedMods"; } }

		/// <summary>
		/// LoadAll and IgnoreAll buttons carry distinct markers for the two bulk actions.
		/// </summary>
		public virtual string SBS_Button_LoadAll { get { return "DUMMY_SBS_Button_LoadAll"; } }

		public virtual string SBS_Button_IgnoreAll { get { return "DUMMY_SBS_Button_IgnoreAll"; } }

		/// <summary>
		/// Menu item, message and message header for copying server info. The message has no slot
		/// for the copied text.
		/// </summary>
		public virtual string SBS_MenuItem_CopyServerInfoToClipboard { get { return "DUMMY_SBS_MenuItem_CopyServerInfoToClipboard"; } }

		public virtual string SBS_Message_ServerInfoCopied { get { return "DUMMY_SBS_Message_ServerInfoCopied"; } }

		public virtual string SBS_Message_ServerInfoCopiedHeader { get { return "DUMMY_SBS_Message_ServerInfoCopiedHeader"; } }

		public virtual string SBS_Hint_FilterBox { get { return "DUMMY_SBS_Hint_FilterBox"; } }

		public virtual string Notification_Message_DlcWasInstalled_BeforeName { get { return "DUMMY_Notification_Message_DlcWasInstalled_BeforeName"; } }

		public virtual string Notification_Message_DlcWasInstalled_AfterName { get { return "DUMMY_Notification_Message_DlcWasInstalled_AfterName"; } }

		/// <summary>
		/// Last property of the class. Its 37-character name gives a 43-character value, with no
		/// "_DUMMY" ending.
		/// </summary>
		public virtual string Notification_ActionLink_LoadDlc { get { return "DUMMY_Notification_ActionLink_LoadDlc"; } }

		#endregion Implementation of IStrings

	}
}
