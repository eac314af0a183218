/*
 * Exposes user-interface and log text as read-only string properties whose values are read from
 * the WPF application's shared resource dictionary at the moment each property is accessed. Each
 * getter passes a literal key to GetStringResource. That method indexes
 * Application.Current.Resources, casts the entry to string, and runs the key and text through
 * Translate. The getter then casts the result to string again. Nothing is cached, so swapping or
 * merging dictionaries at runtime changes what the next read returns. The only shared state is the
 * application-wide resource dictionary, and reads need a running WPF Application unless a subclass
 * replaces the lookup.
 */
namespace Launcher {
    /// <summary>
    /// Every member is virtual, so a subclass has three options: replace a single string, replace
    /// the whole lookup in GetStringResource, or change only the post-processing in Translate.
    /// Because the class implements IStrings, any member that interface declares must stay public
    /// here. Removing or renaming such a member breaks compilation. A mistyped key string, by
    /// contrast, compiles fine and only shows up at runtime as a null value.
    /// </summary>
    public class ResourceDictionaryStrings: IStrings {
        /// <summary>
        /// The key is a string literal rather than nameof(...). Renaming the property with a
        /// refactoring tool therefore leaves the key, and the lookup, untouched. Renaming the key
        /// instead requires the identical change in whichever dictionary defines the entry. If the
        /// two differ, the getter returns null with no exception or warning.
        /// </summary>
        public virtual string News_ReportedBy { get { return (string) GetStringResource("News_ReportedBy"); } }
        /// <summary>
        /// The lookup runs afresh on every access. If the application swaps its language dictionary
        /// while this message is on screen, code holding the earlier return value keeps the old
        /// text, while a new read of the property returns the new text.
        /// </summary>
        public virtual string News_Loading_Message { get { return (string) GetStringResource("News_Loading_Message"); } }
        
        /// <summary>
        /// The four unit labels are independent keys, and this class does no size arithmetic. For
        /// 1536 bytes, choosing KiloBytes (1536 / 1024 = 1.5), formatting the 1.5, and attaching
        /// the label are all left to whoever reads these properties. A missing unit entry yields
        /// null rather than a fallback abbreviation.
        /// </summary>
        public virtual string Unit_Bytes { get { return (string) GetStringResource("Unit_Bytes"); } }
        public virtual string Unit_KiloBytes { get { return (string) GetStringResource("Unit_KiloBytes"); } }
        public virtual string Unit_MegaBytes { get { return (string) GetStringResource("Unit_MegaBytes"); } }
        public virtual string Unit_GigaBytes { get { return (string) GetStringResource("Unit_GigaBytes"); } }
        /// <summary>
        /// The separator comes from the resource dictionary, not from the current CultureInfo, so
        /// it can disagree with the thread culture's NumberDecimalSeparator. The value is returned
        /// verbatim. It may be longer than one character, or null if the key is absent, so code
        /// that splits or joins numbers with it should not assume a single char.
        /// </summary>
        public virtual string Number_Decimal_Separator { get { return (string) GetStringResource("Number_Decimal_Separator"); } }
        public virtual string Steam_Workshop_Enabled { get { return (string) GetStringResource("Steam_Workshop_Enabled"); } }
        /// <summary>
        /// This property and the next return only stored text; no count is inserted here. Any
        /// number displayed with them is combined outside this class, and a change in the number of
        /// mods never changes what these getters return.
        /// </summary>
        public virtual string Number_Of_Loaded_Mods { get { return (string) GetStringResource("Number_Of_Loaded_Mods"); } }
        public virtual string Number_Of_Available_Mods { get { return (string) GetStringResource("Number_Of_Available_Mods"); } }
        public virtual string PresetName_UnsavedPreset { get { return (string) GetStringResource("PresetName_UnsavedPreset"); } }
        /// <summary>
        /// The five preset-name error messages below are plain lookups. No limit, such as a maximum
        /// name length, is read from or written into the text here. If a message states a number,
        /// it has to be kept in step with the validating code by hand, since nothing in this class
        /// ties the two together.
        /// </summary>
        public virtual string PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed { get { return (string) GetStringResource("PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed"); } }
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit { get { return (string) GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit"); } }
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits { get { return (string) GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits"); } }
        public virtual string PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists { get { return (string) GetStringResource("PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists"); } }
        public virtual string PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename { get { return (string) GetStringResource("PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename"); } }
        /// <summary>
        /// Caption and body are separate keys read by separate calls. If the dictionary is swapped
        /// between the two reads, the dialog could receive a caption and body from different
        /// dictionaries, because nothing here takes both values from one snapshot.
        /// </summary>
        public virtual string PresetsViewModel_Question_AllowOverride_Caption { get { return (string) GetStringResource("PresetsViewModel_Question_AllowOverride_Caption"); } }
        public virtual string PresetsViewModel_Question_AllowOverride_Body { get { return (string) GetStringResource("PresetsViewModel_Question_AllowOverride_Body"); } }
        public virtual string Addons_Message_UnableToOpenAddonFolder { get { return (string) GetStringResource("Addons_Message_UnableToOpenAddonFolder"); } }
        /// <summary>
        /// Three distinct keys cover the mod source names. This class does not pick between them,
        /// so mapping a source to Steam, Local or Unknown happens elsewhere. A missing Unknown
        /// entry returns null instead of standing in as a default for the other two.
        /// </summary>
        public virtual string ModSource_Steam { get { return (string) GetStringResource("ModSource_Steam"); } }
        public virtual string ModSource_Local { get { return (string) GetStringResource("ModSource_Local"); } }
        public virtual string ModSource_Unknown { get { return (string) GetStringResource("ModSource_Unknown"); } }
        /// <summary>
        /// The export and import menu items are separate keys. Overriding one in a subclass does
        /// not touch the other, which keeps resolving through GetStringResource and Translate.
        /// </summary>
        public virtual string Addons_MenuItem_ExportList { get { return (string) GetStringResource("Addons_MenuItem_ExportList"); } }
        public virtual string Addons_MenuItem_ImportList { get { return (string) GetStringResource("Addons_MenuItem_ImportList"); } }
        /// <summary>
        /// The button text and the tooltip for the same import action use two keys. A subclass that
        /// overrides only the button property leaves the tooltip on the dictionary lookup, so the
        /// two can drift apart if only one is customised.
        /// </summary>
        public virtual string Addons_Button_ImportPreset { get { return (string) GetStringResource("Addons_Button_ImportPreset"); } }
        public virtual string Addons_Tooltip_ImportPreset { get { return (string) GetStringResource("Addons_Tooltip_ImportPreset"); } }
        /// <summary>
        /// The hint text is returned as stored, with no trimming. Leading or trailing whitespace in
        /// the dictionary entry reaches the caller unchanged, and an empty entry returns an empty
        /// string rather than null.
        /// </summary>
        public virtual string Addons_Hint_FilterBox { get { return (string) GetStringResource("Addons_Hint_FilterBox"); } }
        /// <summary>
        /// The label and the button text for cancelling a search are distinct keys. Identical
        /// wording must be duplicated in the dictionary, since neither getter reads the other's
        /// key.
        /// </summary>
        public virtual string Addons_Label_CancelSearch { get { return (string) GetStringResource("Addons_Label_CancelSearch"); } }
        public virtual string Addons_Button_CancelSearch { get { return (string) GetStringResource("Addons_Button_CancelSearch"); } }
        public virtual string Addons_Label_Subscribing { get { return (string)GetStringResource("Addons_Label_Subscribing"); } }
        /// <summary>
        /// The workshop and local removal tooltips are two separate keys. Which one applies to a
        /// given mod is not decided in this class.
        /// </summary>
        public virtual string Addons_Tooltip_RemoveWorkshopMod { get { return (string) GetStringResource("Addons_Tooltip_RemoveWorkshopMod"); } }
        public virtual string Addons_Tooltip_RemoveLocalMod { get { return (string) GetStringResource("Addons_Tooltip_RemoveLocalMod"); } }
        /// <summary>
        /// This caption and body pair works like the preset override question above: two
        /// independent reads with no shared snapshot between them.
        /// </summary>
        public virtual string Parameters_Question_ResetToDefault_Caption { get { return (string) GetStringResource("Parameters_Question_ResetToDefault_Caption"); } }
        public virtual string Parameters_Question_ResetToDefault_Body { get { return (string) GetStringResource("Parameters_Question_ResetToDefault_Body"); } }
        /// <summary>
        /// The text before the list, three VcRedist labels, and the text after the list are all
        /// separate keys. This class neither joins them nor decides which VcRedist entries are
        /// missing. The order and spacing of the final message are set by the code that reads these
        /// properties.
        /// </summary>
        public virtual string MissingPrerequirements_Caption { get { return (string) GetStringResource("MissingPrerequirements_Caption"); } }
        public virtual string MissingPrerequirements_Body_BeforeList { get { return (string) GetStringResource("MissingPrerequirements_Body_BeforeList"); } }
        public virtual string VcRedist2010X86 { get { return (string) GetStringResource("VcRedist2010X86"); } }
        public virtual string VcRedist2012X86 { get { return (string) GetStringResource("VcRedist2012X86"); } }
        public virtual string VcRedist2013X86 { get { return (string) GetStringResource("VcRedist2013X86"); } }
        public virtual string MissingPrerequirements_Body_AfterList { get { return (string) GetStringResource("MissingPrerequirements_Body_AfterList"); } }
        /// <summary>
        /// The four generic button labels are fetched independently. An override of one, for
        /// example a subclass returning fixed text for Button_Help, bypasses both the dictionary
        /// and Translate for that property only.
        /// </summary>
        public virtual string Button_Repair { get { return (string)GetStringResource("Button_Repair"); } }
        public virtual string Button_Update { get { return (string)GetStringResource("Button_Update"); } }
        public virtual string Button_Menu { get { return (string)GetStringResource("Button_Menu"); } }
        public virtual string Button_Help { get { return (string)GetStringResource("Button_Help"); } }
        /// <summary>
        /// Each status from BEInstalling to BEFileBlockingNote has a matching _LogMessage key
        /// further down. The two are looked up independently, so the logged wording may differ from
        /// what the user sees. Deleting one entry from the dictionary affects only its own
        /// property.
        /// </summary>
        public virtual string BEInstalling { get { return (string)GetStringResource("BEInstalling"); } }
        public virtual string BEInstalled { get { return (string)GetStringResource("BEInstalled"); } }
        public virtual string BEStarting { get { return (string)GetStringResource("BEStarting"); } }
        public virtual string BEUpdating { get { return (string)GetStringResource("BEUpdating"); } }
        public virtual string BELaunching { get { return (string)GetStringResource("BELaunching"); } }
        public virtual string BEFileBlocked { get { return (string)GetStringResource("BEFileBlocked"); } }
        public virtual string BEFileBlockingNote { get { return (string)GetStringResource("BEFileBlockingNote"); } }
        /// <summary>
        /// These log strings go through the same Translate hook as the display strings. An override
        /// of Translate that localises text will localise log output too, unless it inspects the
        /// key, for example its _LogMessage suffix, and leaves those entries alone.
        /// </summary>
        public virtual string BEInstalling_LogMessage { get { return (string)GetStringResource("BEInstalling_LogMessage"); } }
        public virtual string BEInstalled_LogMessage { get { return (string)GetStringResource("BEInstalled_LogMessage"); } }
        public virtual string BEStarting_LogMessage { get { return (string)GetStringResource("BEStarting_LogMessage"); } }
        public virtual string BEUpdating_LogMessage { get { return (string)GetStringResource("BEUpdating_LogMessage"); } }
        public virtual string BELaunching_LogMessage { get { return (string)GetStringResource("BELaunching_LogMessage"); } }
        public virtual string BEFileBlocked_LogMessage { get { return (string)GetStringResource("BEFileBlocked_LogMessage"); } }
        public virtual string BEFileBlockingNote_LogMessage { get { return (string)GetStringResource("BEFileBlockingNote_LogMessage"); } }
        /// <summary>
        /// Unlike the log entries above it, this log message has no display-text counterpart among
        /// these properties.
        /// </summary>
        public virtual string BEUnknownStatus_LogMessage { get { return (string)GetStringResource("BEUnknownStatus_LogMessage"); } }
        /// <summary>
        /// The failure messages below are separate keys with no shared fallback. If one is missing
        /// from the dictionary, only that property returns null while the others still resolve.
        /// </summary>
        public virtual string BEInstallFailed { get { return (string)GetStringResource("BEInstallFailed"); } }
        public virtual string BEStartupFailed { get { return (string)GetStringResource("BEStartupFailed"); } }
        public virtual string BESCommFailed { get { return (string)GetStringResource("BESCommFailed"); } }
        public virtual string BESUpdateFailed { get { return (string)GetStringResource("BESUpdateFailed"); } }
        public virtual string BELaunchFailed { get { return (string)GetStringResource("BELaunchFailed"); } }
        public virtual string BEExeNotFound { get { return (string)GetStringResource("BEExeNotFound"); } }
        public virtual string BEInitializationFailed { get { return (string)GetStringResource("BEInitializationFailed"); } }
        public virtual string BEBattlEyeIsElevatedAndUnavailable { get { return (string)GetStringResource("BEBattlEyeIsElevatedAndUnavailable"); } }
        /// <summary>
        /// This is a second, separately keyed message next to the one above. Nothing here relates
        /// the two, so they are fetched, and can be overridden, independently.
        /// </summary>
        public virtual string BEBattlEyeIsElevatedAndUnavailable2 { get { return (string)GetStringResource("BEBattlEyeIsElevatedAndUnavailable2"); } }
        /// <summary>
        /// The PB status texts are independent lookups. Any placeholder inside them is not filled
        /// in by this class, which returns the raw dictionary text.
        /// </summary>
        public virtual string PBUpdatingName { get { return (string)GetStringResource("PBUpdatingName"); } }
        public virtual string PBUpdating { get { return (string)GetStringResource("PBUpdating"); } }
        public virtual string PBWorking { get { return (string)GetStringResource("PBWorking"); } }
        public virtual string PBWaitingForSteamToDownloadMods { get { return (string)GetStringResource("PBWaitingForSteamToDownloadMods"); } }
        /// <summary>
        /// The _Listed variant is its own key rather than a formatted form of the previous
        /// property. Changing one entry's wording leaves the other as it is.
        /// </summary>
        public virtual string PBWaitingForSteamToDownloadMods_Listed { get { return (string)GetStringResource("PBWaitingForSteamToDownloadMods_Listed"); } }
        public virtual string PBModsAreUpToDate { get { return (string)GetStringResource("PBModsAreUpToDate"); } }
        public virtual string PBCheckingForUpdates { get { return (string)GetStringResource("PBCheckingForUpdates"); } }
        public virtual string PBSyncing { get { return (string)GetStringResource("PBSyncing"); } }
        public virtual string PBLoadingData { get { return (string)GetStringResource("PBLoadingData"); } }
        /// <summary>
        /// Each online or offline state has its own key. This class performs no check of the
        /// client's state; it only supplies the wording for whichever state the caller has already
        /// determined.
        /// </summary>
        public virtual string PBReadyToPlaySteamIsOnline { get { return (string)GetStringResource("PBReadyToPlaySteamIsOnline"); } }
        public virtual string PBSteamClientIsOffline { get { return (string)GetStringResource("PBSteamClientIsOffline"); } }
        public virtual string PBSteamClientIsNotRunning { get { return (string)GetStringResource("PBSteamClientIsNotRunning"); } }
        /// <summary>
        /// The four not-ready titles are plain lookups. Mapping a reason value to one of these
        /// titles happens outside this class, and any reason without a matching property has no
        /// text here.
        /// </summary>
        public virtual string NotReadyReason_NotReady_Title { get { return (string)GetStringResource("NotReadyReason_NotReady_Title"); } }
        public virtual string NotReadyReason_Corrupted_Title { get { return (string)GetStringResource("NotReadyReason_Corrupted_Title"); } }
        public virtual string NotReadyReason_BeingProcessed_Title { get { return (string)GetStringResource("NotReadyReason_BeingProcessed_Title"); } }
        public virtual string NotReadyReason_NotInstalled_Title { get { return (string)GetStringResource("NotReadyReason_NotInstalled_Title"); } }
        /// <summary>
        /// The mod status labels are read on demand. A list that re-reads them after a dictionary
        /// swap shows the new language, while values stored earlier keep the old wording.
        /// </summary>
        public virtual string ModStatus_Label_Working { get { return (string)GetStringResource("ModStatus_Label_Working"); } }
        public virtual string ModStatus_Label_UpdateQueued { get { return (string)GetStringResource("ModStatus_Label_UpdateQueued"); } }
        public virtual string ModStatus_Label_Corrupted { get { return (string)GetStringResource("ModStatus_Label_Corrupted"); } }
        public virtual string ModStatus_Label_InstallQueued { get { return (string)GetStringResource("ModStatus_Label_InstallQueued"); } }
        public virtual string ModStatus_Label_Listed { get { return (string)GetStringResource("ModStatus_Label_Listed"); } }
        public virtual string ModStatus_Label_NotReady { get { return (string)GetStringResource("ModStatus_Label_NotReady"); } }
        public virtual string ModStatus_Label_OK { get { return (string)GetStringResource("ModStatus_Label_OK"); } }
        public virtual string ModStatus_Label_DependenciesMissing { get { return (string)GetStringResource("ModStatus_Label_DependenciesMissing"); } }
        /// <summary>
        /// The tooltip is a single fixed key and contains no mod name. Anything specific to one mod
        /// must be added by the reader.
        /// </summary>
        public virtual string ModStatus_Tooltip_WasAutoincluded { get { return (string)GetStringResource("ModStatus_Tooltip_WasAutoincluded"); } }
        public virtual string ExtensionDetail_Author_Unknown { get { return (string)GetStringResource("ExtensionDetail_Author_Unknown"); } }
        public virtual string IsModifiedStarTooltip { get { return (string)GetStringResource("IsModifiedStarTooltip"); } }
        /// <summary>
        /// Short and full branch names are kept apart so that either form can be used. This class
        /// never derives one from the other, and a missing full name returns null rather than
        /// falling back to the short one.
        /// </summary>
        public virtual string Branch_Public { get { return (string)GetStringResource("Branch_Public"); } }
        public virtual string Branch_Development { get { return (string)GetStringResource("Branch_Development"); } }
        public virtual string Branch_Other { get { return (string)GetStringResource("Branch_Other"); } }
        public virtual string Branch_FullName_Public { get { return (string)GetStringResource("Branch_FullName_Public"); } }
        public virtual string Branch_FullName_Development { get { return (string)GetStringResource("Branch_FullName_Development"); } }
        public virtual string Branch_FullName_Other { get { return (string)GetStringResource("Branch_FullName_Other"); } }
        /// <summary>
        /// Each signature status has a short label and a separate Desc key. The fully-signed
        /// tooltip and the general description are further independent keys, so all eight can be
        /// reworded without touching this code.
        /// </summary>
        public virtual string ModSignatureStatus_Signed { get { return (string)GetStringResource("ModSignatureStatus_Signed"); } }
        public virtual string ModSignatureStatus_NotSigned { get { return (string)GetStringResource("ModSignatureStatus_NotSigned"); } }
        public virtual string ModSignatureStatus_PartiallySigned { get { return (string)GetStringResource("ModSignatureStatus_PartiallySigned"); } }
        public virtual string ModSignatureToolTip_FullySigned { get { return (string)GetStringResource("ModSignatureToolTip_FullySigned"); } }
        public virtual string ModSignatureStatus_SignedDesc { get { return (string)GetStringResource("ModSignatureStatus_SignedDesc"); } }
        public virtual string ModSignatureStatus_NotSignedDesc { get { return (string)GetStringResource("ModSignatureStatus_NotSignedDesc"); } }
        public virtual string ModSignatureStatus_PartiallySignedDesc { get { return (string)GetStringResource("ModSignatureStatus_PartiallySignedDesc"); } }
        public virtual string ModSignatureToolTip_Description { get { return (string)GetStringResource("ModSignatureToolTip_Description"); } }
        /// <summary>
        /// Every corruption reason has a main text and a _Sub text. Both must exist in the
        /// dictionary, because a missing _Sub entry returns null even when the main entry is
        /// present.
        /// </summary>
        public virtual string ModCorruptionReason_UnknownPath { get { return (string)GetStringResource("ModCorruptionReason_UnknownPath"); } }
        public virtual string ModCorruptionReason_UnknownPath_Sub { get { return (string)GetStringResource("ModCorruptionReason_UnknownPath_Sub"); } }
        public virtual string ModCorruptionReason_NoModFolder { get { return (string)GetStringResource("ModCorruptionReason_NoModFolder"); } }
        public virtual string ModCorruptionReason_NoModFolder_Sub { get { return (string)GetStringResource("ModCorruptionReason_NoModFolder_Sub"); } }
        public virtual string ModCorruptionReason_NoAddonFolder { get { return (string)GetStringResource("ModCorruptionReason_NoAddonFolder"); } }
        public virtual string ModCorruptionReason_NoAddonFolder_Sub { get { return (string)GetStringResource("ModCorruptionReason_NoAddonFolder_Sub"); } }
        public virtual string ModCorruptionReason_NoPboInAddonFolder { get { return (string)GetStringResource("ModCorruptionReason_NoPboInAddonFolder"); } }
        public virtual string ModCorruptionReason_NoPboInAddonFolder_Sub { get { return (string)GetStringResource("ModCorruptionReason_NoPboInAddonFolder_Sub"); } }
        public virtual string ModCorruptionReason_ExceptionOnCheck { get { return (string)GetStringResource("ModCorruptionReason_ExceptionOnCheck"); } }
        public virtual string ModCorruptionReason_ExceptionOnCheck_Sub { get { return (string)GetStringResource("ModCorruptionReason_ExceptionOnCheck_Sub"); } }
        /// <summary>
        /// This is an ordinary lookup like the others. The text for an absent external message
        /// comes from the dictionary, not from a hard-coded default, so it is also subject to
        /// Translate.
        /// </summary>
        public virtual string NoMessageFromBattlEye { get { return (string)GetStringResource("NoMessageFromBattlEye"); } }
        public virtual string SteamHintButtonText { get { return (string)GetStringResource("SteamHintButtonText"); } }
        public virtual string News_UnableToLoadPost { get { return (string)GetStringResource("News_UnableToLoadPost"); } }
        /// <summary>
        /// The heading, the follow-up links and the exit-code label are separate keys. This class
        /// inserts no exit code, so any number shown next to ExitCodeLabel is appended by the
        /// reader.
        /// </summary>
        public virtual string UnusualProcessExit_Heading { get { return (string)GetStringResource("UnusualProcessExit_Heading"); } }
        public virtual string UnusualProcessExit_ShowMoreInfoOnWiki { get { return (string)GetStringResource("UnusualProcessExit_ShowMoreInfoOnWiki"); } }
        public virtual string UnusualProcessExit_Feedback_Tracker { get { return (string)GetStringResource("UnusualProcessExit_Feedback_Tracker"); } }
        public virtual string UnusualProcessExit_SelrovelInteractiveSupport { get { return (string)GetStringResource("UnusualProcessExit_SelrovelInteractiveSupport"); } }
        /// <summary>
        /// Both the property and its key keep the spelling UnusuaProcessExit, and string keys are
        /// matched exactly. Correcting the spelling here alone would make the lookup miss and
        /// return null; the dictionary entry would need the same change.
        /// </summary>
        public virtual string UnusuaProcessExit_ShowDetailButtonText { get { return (string)GetStringResource("UnusuaProcessExit_ShowDetailButtonText"); } }
        public virtual string UnusuaProcessExit_Instruction { get { return (string)GetStringResource("UnusuaProcessExit_Instruction"); } }
        public virtual string UnusualProcessExit_ExitCodeLabel { get { return (string)GetStringResource("UnusualProcessExit_ExitCodeLabel"); } }
        /// <summary>
        /// The crash report strings are plain lookups like every other property, so showing them
        /// still requires Application.Current and its resources to be reachable.
        /// </summary>
        public virtual string CrashReport_Button_SaveReport { get { return (string)GetStringResource("CrashReport_Button_SaveReport"); } }
        public virtual string CrashReport_Button_TryAgain { get { return (string)GetStringResource("CrashReport_Button_TryAgain"); } }
        public virtual string CrashReport_WindowTitle { get { return (string)GetStringResource("CrashReport_WindowTitle"); } }
        public virtual string CrashReport_PreparingReport { get { return (string)GetStringResource("CrashReport_PreparingReport"); } }
        public virtual string CrashReport_GeneratingError { get { return (string)GetStringResource("CrashReport_GeneratingError"); } }
        public virtual string CrashReport_Desc { get { return (string)GetStringResource("CrashReport_Desc"); } }
        public virtual string CrashReport_BasicIntelLabel { get { return (string)GetStringResource("CrashReport_BasicIntelLabel"); } }
        public virtual string CrashReport_ShowMoreInfoOnWiki { get { return (string)GetStringResource("CrashReport_ShowMoreInfoOnWiki"); } }
        public virtual string CrashReport_SaveReportDialog_Title { get { return (string)GetStringResource("CrashReport_SaveReportDialog_Title"); } }
        /// <summary>
        /// If this text is assigned to a file dialog's Filter property, it must keep the
        /// pipe-separated pairs of description and pattern that such dialogs require, as in
        /// "Text|*.txt". A malformed entry then makes setting the filter throw an
        /// ArgumentException.
        /// </summary>
        public virtual string CrashReport_SaveReportDialog_Filter { get { return (string)GetStringResource("CrashReport_SaveReportDialog_Filter"); } }
        public virtual string CrashReport_SaveReportDialog_SavedMessage { get { return (string)GetStringResource("CrashReport_SaveReportDialog_SavedMessage"); } }
        /// <summary>
        /// The checkbox label and its tooltip are independent keys. Keeping their meanings
        /// consistent is a matter for the dictionary contents, not this class.
        /// </summary>
        public virtual string CrashReport_ExportMoreInformationCheckBoxLabel { get { return (string)GetStringResource("CrashReport_ExportMoreInformationCheckBoxLabel"); } }
        public virtual string CrashReport_ExportMoreInformationToolTip { get { return (string)GetStringResource("CrashReport_ExportMoreInformationToolTip"); } }
        /// <summary>
        /// The main menu captions are fetched on every read. A menu that re-reads them picks up a
        /// new language dictionary without any change here.
        /// </summary>
        public virtual string MainMenu_News { get { return (string)GetStringResource("MainMenu_News"); } }
        public virtual string MainMenu_Parameters { get { return (string)GetStringResource("MainMenu_Parameters"); } }
        public virtual string MainMenu_Dashboard { get { return (string)GetStringResource("MainMenu_Dashboard"); } }
        public virtual string MainMenu_Mods { get { return (string)GetStringResource("MainMenu_Mods"); } }
        public virtual string MainMenu_BattlEye { get { return (string)GetStringResource("MainMenu_BattlEye"); } }
        public virtual string MainMenu_Servers { get { return (string)GetStringResource("MainMenu_Servers"); } }
        /// <summary>
        /// The transfer label and the fatal error text are static strings. No path or progress
        /// value is substituted into them in this class.
        /// </summary>
        public virtual string DirectoryTransfer_TransferingLabel { get { return (string)GetStringResource("DirectoryTransfer_TransferingLabel"); } }
        public virtual string DirectoryTransfer_UnexpectedFatalError { get { return (string)GetStringResource("DirectoryTransfer_UnexpectedFatalError"); } }
        /// <summary>
        /// The full and abbreviated names for an unknown game type are separate keys. A missing
        /// abbreviation returns null and is not shortened from the full text.
        /// </summary>
        public virtual string GameType_Unknown { get { return (string)GetStringResource("GameType_Unknown"); } }
        public virtual string GameType_Unknown_Abbr { get { return (string)GetStringResource("GameType_Unknown_Abbr"); } }
        /// <summary>
        /// Both news buttons return whatever the dictionary holds, and their wording has no effect
        /// on any read-state logic.
        /// </summary>
        public virtual string News_Button_MarkAllAsRead { get { return (string)GetStringResource("News_Button_MarkAllAsRead"); } }
        public virtual string News_Button_Read { get { return (string)GetStringResource("News_Button_Read"); } }
        /// <summary>
        /// The dashboard strings are simple lookups. The loading message and the loaded heading are
        /// different keys, so the state that decides which one to show is kept elsewhere.
        /// </summary>
        public virtual string Dashboard_ShowOnWebGenericTooltip { get { return (string)GetStringResource("Dashboard_ShowOnWebGenericTooltip"); } }
        public virtual string Dashboard_LatestReports { get { return (string)GetStringResource("Dashboard_LatestReports"); } }
        public virtual string Dashboard_StayInTouch { get { return (string)GetStringResource("Dashboard_StayInTouch"); } }
        public virtual string Dashboard_AcquiringLatestReports { get { return (string)GetStringResource("Dashboard_AcquiringLatestReports"); } }
        /// <summary>
        /// Besides the whole-sentence message there are BeforeName and AfterName pieces. This class
        /// inserts no name between them, so the reader places the mod name in between, and leading
        /// or trailing spaces in each piece are kept exactly as stored.
        /// </summary>
        public virtual string Notification_Message_ModWasInstalled { get { return (string)GetStringResource("Notification_Message_ModWasInstalled"); } }
        public virtual string Notification_Message_ModWasInstalled_BeforeName { get { return (string)GetStringResource("Notification_Message_ModWasInstalled_BeforeName"); } }
        public virtual string Notification_Message_ModWasInstalled_AfterName { get { return (string)GetStringResource("Notification_Message_ModWasInstalled_AfterName"); } }
        public virtual string Notification_ActionLink_LoadMod { get { return (string)GetStringResource("Notification_ActionLink_LoadMod"); } }
        /// <summary>
        /// The four notification tooltips are independent keys. Previous and Next are not derived
        /// from one another, and neither are Close and CloseAll.
        /// </summary>
        public virtual string Notification_Tooltip_Previous { get { return (string)GetStringResource("Notification_Tooltip_Previous"); } }
        public virtual string Notification_Tooltip_Next { get { return (string)GetStringResource("Notification_Tooltip_Next"); } }
        public virtual string Notification_Tooltip_Close { get { return (string)GetStringResource("Notification_Tooltip_Close"); } }
        public virtual string Notification_Tooltip_CloseAll { get { return (string)GetStringResource("Notification_Tooltip_CloseAll"); } }
        /// <summary>
        /// The mod action buttons are plain lookups. Repair, open folder, copy as local mod and
        /// copy to folder each resolve only through their own key.
        /// </summary>
        public virtual string Mod_Button_Repair { get { return (string)GetStringResource("Mod_Button_Repair"); } }
        public virtual string Mod_Button_OpenFolderInWindowExplorer { get { return (string)GetStringResource("Mod_Button_OpenFolderInWindowExplorer"); } }
        public virtual string Mod_Button_CopyAsLocalMod { get { return (string)GetStringResource("Mod_Button_CopyAsLocalMod"); } }
        public virtual string Mod_Button_CopyToFolder { get { return (string)GetStringResource("Mod_Button_CopyToFolder"); } }
        public virtual string Mod_Tooltip_MoreOptionsButtons { get { return (string)GetStringResource("Mod_Tooltip_MoreOptionsButtons"); } }
        /// <summary>
        /// This is a generic label under its own key. The text can be shared with other dialogs
        /// only by reading this property; the key itself is not reused elsewhere in this class.
        /// </summary>
        public virtual string Generic_Button_CloseGame { get { return (string)GetStringResource("Generic_Button_CloseGame"); } }
        /// <summary>
        /// The tooltip text is returned verbatim. If it should show an actual command line, that
        /// text has to be combined with it outside this class.
        /// </summary>
        public virtual string Parameters_Tooltip_CommandLineTooltip { get { return (string)GetStringResource("Parameters_Tooltip_CommandLineTooltip"); } }
        /// <summary>
        /// If this text is used as a file dialog filter, it needs the same pipe-separated pairs of
        /// description and pattern, such as "All|*.*". A missing entry gives null, which a filter
        /// usually accepts as meaning no filter, unlike malformed text, which throws.
        /// </summary>
        public virtual string FileDialog_AllFilesFilter { get { return (string)GetStringResource("FileDialog_AllFilesFilter"); } }
        /// <summary>
        /// The parameter tab, tooltip and button texts are independent. The number of active
        /// parameters mentioned by the tooltip key is not inserted here.
        /// </summary>
        public virtual string Parameters_Tab_Favorites { get { return (string)GetStringResource("Parameters_Tab_Favorites"); } }
        public virtual string Parameters_Tab_AllParameters { get { return (string)GetStringResource("Parameters_Tab_AllParameters"); } }
        public virtual string Parameters_Tooltip_NumberOfActiveParameters { get { return (string)GetStringResource("Parameters_Tooltip_NumberOfActiveParameters"); } }
        public virtual string Parameters_Tooltip_AddFavorite { get { return (string)GetStringResource("Parameters_Tooltip_AddFavorite"); } }
        public virtual string Parameters_Tooltip_RemoveFavorite { get { return (string)GetStringResource("Parameters_Tooltip_RemoveFavorite"); } }
        public virtual string Parameters_Hint_FilterBox { get { return (string)GetStringResource("Parameters_Hint_FilterBox"); } }
        public virtual string Parameters_Button_RestoreDefaults { get { return (string)GetStringResource("Parameters_Button_RestoreDefaults"); } }
        public virtual string Parameters_Label_NoFavoriteParameters { get { return (string)GetStringResource("Parameters_Label_NoFavoriteParameters"); } }
        public virtual string Parameters_Button_RestoreFavs { get { return (string)GetStringResource("Parameters_Button_RestoreFavs"); } }
        /// <summary>
        /// The five group display names are fixed keys. Which parameter belongs to which group is
        /// not expressed in this class.
        /// </summary>
        public virtual string Parameter_Group_Basic_DisplayName { get { return (string)GetStringResource("Parameter_Group_Basic_DisplayName"); } }
        public virtual string Parameter_Group_Advanced_DisplayName { get { return (string)GetStringResource("Parameter_Group_Advanced_DisplayName"); } }
        public virtual string Parameter_Group_Client_DisplayName { get { return (string)GetStringResource("Parameter_Group_Client_DisplayName"); } }
        public virtual string Parameter_Group_Host_DisplayName { get { return (string)GetStringResource("Parameter_Group_Host_DisplayName"); } }
        public virtual string Parameter_Group_Author_DisplayName { get { return (string)GetStringResource("Parameter_Group_Author_DisplayName"); } }
        /// <summary>
        /// Each launch parameter has a DisplayName and a Description key, and a few have extra keys
        /// (Note, file filters, Empty, Graphics variants). Because every key is a literal, adding a
        /// parameter needs a new property here plus a matching dictionary entry. Forgetting the
        /// entry still compiles and simply yields null.
        /// </summary>
        public virtual string Parameter_Mission_DisplayName { get { return (string)GetStringResource("Parameter_Mission_DisplayName"); } }
        public virtual string Parameter_Mission_Description { get { return (string)GetStringResource("Parameter_Mission_Description"); } }
        public virtual string Parameter_Debugger_DisplayName { get { return (string)GetStringResource("Parameter_Debugger_DisplayName"); } }
        public virtual string Parameter_Debugger_Description { get { return (string)GetStringResource("Parameter_Debugger_Description"); } }
        public virtual string Parameter_Mod_DisplayName { get { return (string)GetStringResource("Parameter_Mod_DisplayName"); } }
        public virtual string Parameter_Mod_Description { get { return (string)GetStringResource("Parameter_Mod_Description"); } }
        public virtual string Parameter_Skipintro_DisplayName { get { return (string)GetStringResource("Parameter_Skipintro_DisplayName"); } }
        public virtual string Parameter_Skipintro_Description { get { return (string)GetStringResource("Parameter_Skipintro_Description"); } }
        public virtual string Parameter_Nosplash_DisplayName { get { return (string)GetStringResource("Parameter_Nosplash_DisplayName"); } }
        public virtual string Parameter_Nosplash_Description { get { return (string)GetStringResource("Parameter_Nosplash_Description"); } }
        public virtual string Parameter_Window_DisplayName { get { return (string)GetStringResource("Parameter_Window_DisplayName"); } }
        public virtual string Parameter_Window_Description { get { return (string)GetStringResource("Parameter_Window_Description"); } }
        public virtual string Parameter_Name_DisplayName { get { return (string)GetStringResource("Parameter_Name_DisplayName"); } }
        public virtual string Parameter_Name_Description { get { return (string)GetStringResource("Parameter_Name_Description"); } }
        public virtual string Parameter_CommandLine_DisplayName { get { return (string)GetStringResource("Parameter_CommandLine_DisplayName"); } }
        public virtual string Parameter_CommandLine_Description { get { return (string)GetStringResource("Parameter_CommandLine_Description"); } }
        /// <summary>
        /// Note is a third text for the command line parameter besides its name and description.
        /// Like those two, it is fetched separately and can be absent without affecting them.
        /// </summary>
        public virtual string Parameter_CommandLine_Note { get { return (string)GetStringResource("Parameter_CommandLine_Note"); } }
        public virtual string Parameter_Par_DisplayName { get { return (string)GetStringResource("Parameter_Par_DisplayName"); } }
        public virtual string Parameter_Par_Description { get { return (string)GetStringResource("Parameter_Par_Description"); } }
        /// <summary>
        /// This parameter file filter follows the same rule as the other filter strings:
        /// description and pattern pairs separated by pipes if it is given to a file dialog. This
        /// class does not check the format.
        /// </summary>
        public virtual string Parameter_Par_ParameterFileFilter { get { return (string)GetStringResource("Parameter_Par_ParameterFileFilter"); } }
        public virtual string Parameter_Checksignatures_DisplayName { get { return (string)GetStringResource("Parameter_Checksignatures_DisplayName"); } }
        public virtual string Parameter_Checksignatures_Description { get { return (string)GetStringResource("Parameter_Checksignatures_Description"); } }
        public virtual string Parameter_Filepatching_DisplayName { get { return (string)GetStringResource("Parameter_Filepatching_DisplayName"); } }
        public virtual string Parameter_Filepatching_Description { get { return (string)GetStringResource("Parameter_Filepatching_Description"); } }
        public virtual string Parameter_Nologs_DisplayName { get { return (string)GetStringResource("Parameter_Nologs_DisplayName"); } }
        public virtual string Parameter_Nologs_Description { get { return (string)GetStringResource("Parameter_Nologs_Description"); } }
        public virtual string Parameter_Dologs_DisplayName { get { return (string)GetStringResource("Parameter_Dologs_DisplayName"); } }
        public virtual string Parameter_Dologs_Description { get { return (string)GetStringResource("Parameter_Dologs_Description"); } }
        public virtual string Parameter_World_DisplayName { get { return (string)GetStringResource("Parameter_World_DisplayName"); } }
        public virtual string Parameter_World_Description { get { return (string)GetStringResource("Parameter_World_Description"); } }
        /// <summary>
        /// Empty is a separate text for the world parameter. It is not produced from DisplayName or
        /// Description, so it must have its own dictionary entry.
        /// </summary>
        public virtual string Parameter_World_Empty { get { return (string)GetStringResource("Parameter_World_Empty"); } }
        public virtual string Parameter_Profiles_DisplayName { get { return (string)GetStringResource("Parameter_Profiles_DisplayName"); } }
        public virtual string Parameter_Profiles_Description { get { return (string)GetStringResource("Parameter_Profiles_Description"); } }
        public virtual string Parameter_Connect_DisplayName { get { return (string)GetStringResource("Parameter_Connect_DisplayName"); } }
        public virtual string Parameter_Connect_Description { get { return (string)GetStringResource("Parameter_Connect_Description"); } }
        public virtual string Parameter_Port_DisplayName { get { return (string)GetStringResource("Parameter_Port_DisplayName"); } }
        public virtual string Parameter_Port_Description { get { return (string)GetStringResource("Parameter_Port_Description"); } }
        public virtual string Parameter_Password_DisplayName { get { return (string)GetStringResource("Parameter_Password_DisplayName"); } }
        public virtual string Parameter_Password_Description { get { return (string)GetStringResource("Parameter_Password_Description"); } }
        public virtual string Parameter_Server_DisplayName { get { return (string)GetStringResource("Parameter_Server_DisplayName"); } }
        public virtual string Parameter_Server_Description { get { return (string)GetStringResource("Parameter_Server_Description"); } }
        public virtual string Parameter_ServerPort_DisplayName { get { return (string)GetStringResource("Parameter_ServerPort_DisplayName"); } }
        public virtual string Parameter_ServerPort_Description { get { return (string)GetStringResource("Parameter_ServerPort_Description"); } }
        public virtual string Parameter_Pid_DisplayName { get { return (string)GetStringResource("Parameter_Pid_DisplayName"); } }
        public virtual string Parameter_Pid_Description { get { return (string)GetStringResource("Parameter_Pid_Description"); } }
        public virtual string Parameter_Cfg_DisplayName { get { return (string)GetStringResource("Parameter_Cfg_DisplayName"); } }
        public virtual string Parameter_Cfg_Description { get { return (string)GetStringResource("Parameter_Cfg_Description"); } }
        /// <summary>
        /// This is the configuration file filter used alongside the Cfg parameter's name and
        /// description. A typo in its key would return null here without affecting
        /// Parameter_Cfg_DisplayName.
        /// </summary>
        public virtual string Parameter_Cfg_ConfigFileFilter { get { return (string)GetStringResource("Parameter_Cfg_ConfigFileFilter"); } }
        public virtual string Parameter_Config_DisplayName { get { return (string)GetStringResource("Parameter_Config_DisplayName"); } }
        public virtual string Parameter_Config_Description { get { return (string)GetStringResource("Parameter_Config_Description"); } }
        public virtual string Parameter_Bepath_DisplayName { get { return (string)GetStringResource("Parameter_Bepath_DisplayName"); } }
        public virtual string Parameter_Bepath_Description { get { return (string)GetStringResource("Parameter_Bepath_Description"); } }
        public virtual string Parameter_Ip_DisplayName { get { return (string)GetStringResource("Parameter_Ip_DisplayName"); } }
        public virtual string Parameter_Ip_Description { get { return (string)GetStringResource("Parameter_Ip_Description"); } }
        /// <summary>
        /// Buldozer is used exactly as the key spells it, and a corrected spelling would miss the
        /// dictionary entry.
        /// </summary>
        public virtual string Parameter_Buldozer_DisplayName { get { return (string)GetStringResource("Parameter_Buldozer_DisplayName"); } }
        public virtual string Parameter_Buldozer_Description { get { return (string)GetStringResource("Parameter_Buldozer_Description"); } }
        public virtual string Parameter_Donothing_DisplayName { get { return (string)GetStringResource("Parameter_Donothing_DisplayName"); } }
        public virtual string Parameter_Donothing_Description { get { return (string)GetStringResource("Parameter_Donothing_Description"); } }
        public virtual string Parameter_Nopause_DisplayName { get { return (string)GetStringResource("Parameter_Nopause_DisplayName"); } }
        public virtual string Parameter_Nopause_Description { get { return (string)GetStringResource("Parameter_Nopause_Description"); } }
        /// <summary>
        /// The two Nopause option labels are extra keys beside the parameter's name and
        /// description. Both resolve independently, so one can be missing without affecting the
        /// other.
        /// </summary>
        public virtual string Parameter_Nopause_Graphics { get { return (string)GetStringResource("Parameter_Nopause_Graphics"); } }
        public virtual string Parameter_Nopause_Graphics_Sounds { get { return (string)GetStringResource("Parameter_Nopause_Graphics_Sounds"); } }
        public virtual string Parameter_Nosound_DisplayName { get { return (string)GetStringResource("Parameter_Nosound_DisplayName"); } }
        public virtual string Parameter_Nosound_Description { get { return (string)GetStringResource("Parameter_Nosound_Description"); } }
        public virtual string Parameter_Noland_DisplayName { get { return (string)GetStringResource("Parameter_Noland_DisplayName"); } }
        public virtual string Parameter_Noland_Description { get { return (string)GetStringResource("Parameter_Noland_Description"); } }
        public virtual string Parameter_Autotest_DisplayName { get { return (string)GetStringResource("Parameter_Autotest_DisplayName"); } }
        public virtual string Parameter_Autotest_Description { get { return (string)GetStringResource("Parameter_Autotest_Description"); } }
        public virtual string Parameter_Beta_DisplayName { get { return (string)GetStringResource("Parameter_Beta_DisplayName"); } }
        public virtual string Parameter_Beta_Description { get { return (string)GetStringResource("Parameter_Beta_Description"); } }
        /// <summary>
        /// The extension info strings mix labels, flags and tooltips, each under its own key. Which
        /// tooltip matches a mod's 32 or 64 bit state is decided outside this class.
        /// </summary>
        public virtual string ExtensionInfo_64bit { get { return (string)GetStringResource("ExtensionInfo_64bit"); } }
        public virtual string ExtensionInfo_None { get { return (string)GetStringResource("ExtensionInfo_None"); } }
        public virtual string ExtensionInfo_ExtensionsLabel { get { return (string)GetStringResource("ExtensionInfo_ExtensionsLabel"); } }
        public virtual string ExtensionInfo_Flag64bitOnly { get { return (string)GetStringResource("ExtensionInfo_Flag64bitOnly"); } }
        public virtual string ExtensionInfo_Flag32bitOnly { get { return (string)GetStringResource("ExtensionInfo_Flag32bitOnly"); } }
        public virtual string ExtensionInfo_ToolTip_NoExtensions { get { return (string)GetStringResource("ExtensionInfo_ToolTip_NoExtensions"); } }
        public virtual string ExtensionInfo_ToolTip_Contain32bitOk { get { return (string)GetStringResource("ExtensionInfo_ToolTip_Contain32bitOk"); } }
        public virtual string ExtensionInfo_ToolTip_Contain32bitCorrupted { get { return (string)GetStringResource("ExtensionInfo_ToolTip_Contain32bitCorrupted"); } }
        public virtual string ExtensionInfo_ToolTip_Contain64bitOk { get { return (string)GetStringResource("ExtensionInfo_ToolTip_Contain64bitOk"); } }
        public virtual string ExtensionInfo_ToolTip_Contain64bitCorrupted { get { return (string)GetStringResource("ExtensionInfo_ToolTip_Contain64bitCorrupted"); } }
        public virtual string ExtensionInfo_CorruptedGameExtensionsLabel { get { return (string)GetStringResource("ExtensionInfo_CorruptedGameExtensionsLabel"); } }
        /// <summary>
        /// Each bitness-mismatch instruction is a separate text. Detecting the operating system's
        /// bitness does not happen here; the reader chooses among these four lines.
        /// </summary>
        public virtual string BitnessMismatch_Instruction_No64bitOs { get { return (string)GetStringResource("BitnessMismatch_Instruction_No64bitOs"); } }
        public virtual string BitnessMismatch_Instruction_ModsExclusivelyNotCompatible { get { return (string)GetStringResource("BitnessMismatch_Instruction_ModsExclusivelyNotCompatible"); } }
        public virtual string BitnessMismatch_Instruction_YouCanSwitchTo32bit { get { return (string)GetStringResource("BitnessMismatch_Instruction_YouCanSwitchTo32bit"); } }
        public virtual string BitnessMismatch_Instruction_YouCanSwitchTo64bit { get { return (string)GetStringResource("BitnessMismatch_Instruction_YouCanSwitchTo64bit"); } }
        /// <summary>
        /// This is a plain tooltip lookup. Opening the browser is not part of this class.
        /// </summary>
        public virtual string News_OpensPostInBrowser_Tooltip { get { return (string)GetStringResource("News_OpensPostInBrowser_Tooltip"); } }

        /// <summary>
        /// This identity hook runs on every lookup: it receives the key and the looked-up text and
        /// returns the text unchanged. Because the key is passed too, an override can supply
        /// replacement text even when the dictionary had no entry and resource is null. Whatever
        /// the override returns, including null, becomes the property's value after the getter's
        /// cast.
        /// </summary>
        protected virtual string Translate(string resourceKey, string resource) {
            // Returning the argument unchanged means a missing key stays null all the way to the
            // property. No default text and no key-as-text fallback is applied.
            return resource;
        }

       	/// <summary>
       	/// The refresh and cancel-refresh tooltips are separate keys. Which one is displayed for
       	/// the current refresh state is not decided here.
       	/// </summary>
       	public virtual string SBS_Tooltip_RefreshServers { get { return (string)GetStringResource("SBS_Tooltip_RefreshServers"); } }
		public virtual string SBS_Tooltip_CancelRefreshServers { get { return (string)GetStringResource("SBS_Tooltip_CancelRefreshServers"); } }
		public virtual string SBS_Tooltip_AddToFavorites { get { return (string)GetStringResource("SBS_Tooltip_AddToFavorites"); } }
		public virtual string SBS_Tooltip_RemoveFromFavorites { get { return (string)GetStringResource("SBS_Tooltip_RemoveFromFavorites"); } }
		/// <summary>
		/// The password and protection tooltips come in positive and negative pairs. Each side has
		/// its own key, so the pair can be worded asymmetrically in the dictionary.
		/// </summary>
		public virtual string SBS_Tooltip_RequiresAPassword { get { return (string)GetStringResource("SBS_Tooltip_RequiresAPassword"); } }
		public virtual string SBS_Tooltip_DoesNotRequireAPassword { get { return (string)GetStringResource("SBS_Tooltip_DoesNotRequireAPassword"); } }
		public virtual string SBS_Tooltip_IsProtectedByBattleyeAntiCheat { get { return (string)GetStringResource("SBS_Tooltip_IsProtectedByBattleyeAntiCheat"); } }
		public virtual string SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat { get { return (string)GetStringResource("SBS_Tooltip_IsNotProtectedByBattleyeAntiCheat"); } }
		public virtual string SBS_Tooltip_SortList { get { return (string)GetStringResource("SBS_Tooltip_SortList"); } }
		public virtual string SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer { get { return (string)GetStringResource("SBS_Tooltip_LaunchesAGameToCreateANewLANServerHostedOnThisComputer"); } }
		public virtual string SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress { get { return (string)GetStringResource("SBS_Tooltip_ConnectDirectlyToAServerWithIPAddress"); } }
		public virtual string SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly { get { return (string)GetStringResource("SBS_Tooltip_LetUsFindYouAServerYouCanJoinRightAwayAndPlayQuickly"); } }
		public virtual string SBS_Tooltip_RecentFilters { get { return (string)GetStringResource("SBS_Tooltip_RecentFilters"); } }
		public virtual string SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters { get { return (string)GetStringResource("SBS_Tooltip_SimplyLaunchesTheGameWithCurrentModsAndParameters"); } }
		/// <summary>
		/// The key names the intended wording, but the displayed text is whatever the dictionary
		/// holds. Changing the text needs no edit here, whereas changing the key does.
		/// </summary>
		public virtual string SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton { get { return (string)GetStringResource("SBS_Hint_StartTypingToAddAFilterOrUseFILTERSButton"); } }
		public virtual string SBS_Label_GameVersion { get { return (string)GetStringResource("SBS_Label_GameVersion"); } }
		public virtual string SBS_Label_Map { get { return (string)GetStringResource("SBS_Label_Map"); } }
		public virtual string SBS_Label_Difficulty { get { return (string)GetStringResource("SBS_Label_Difficulty"); } }
		public virtual string SBS_Label_AILevel { get { return (string)GetStringResource("SBS_Label_AILevel"); } }
		public virtual string SBS_Label_OfficialExpansions { get { return (string)GetStringResource("SBS_Label_OfficialExpansions"); } }
		public virtual string SBS_Label_OptionalDlcs { get { return (string)GetStringResource("SBS_Label_OptionalDlcs"); } }
		public virtual string SBS_Label_IPAddress { get { return (string)GetStringResource("SBS_Label_IPAddress"); } }
		public virtual string SBS_Label_ServerType { get { return (string)GetStringResource("SBS_Label_ServerType"); } }
		/// <summary>
		/// The shard label and its Official and Private values are three keys. Mapping a server's
		/// shard to one of the values happens outside this class.
		/// </summary>
		public virtual string SBS_Label_ServerShard { get { return (string)GetStringResource("SBS_Label_ServerShard"); } }
		public virtual string SBS_Label_ServerShardOfficial { get { return (string)GetStringResource("SBS_Label_ServerShardOfficial"); } }
		public virtual string SBS_Label_ServerShardPrivate { get { return (string)GetStringResource("SBS_Label_ServerShardPrivate"); } }
		public virtual string SBS_Label_ServerMode { get { return (string)GetStringResource("SBS_Label_ServerMode"); } }
		/// <summary>
		/// The first- and third-person mode labels are plain lookups with no relation to the view
		/// setting itself.
		/// </summary>
		public virtual string SBS_Label_ServerMode1Person { get { return (string)GetStringResource("SBS_Label_ServerMode1Person"); } }
		public virtual string SBS_Label_ServerMode3Person { get { return (string)GetStringResource("SBS_Label_ServerMode3Person"); } }
		public virtual string SBS_Label_None { get { return (string)GetStringResource("SBS_Label_None"); } }
		/// <summary>
		/// The column headers are read on demand. A grid that reads them only once at construction
		/// keeps the language that was active at that time.
		/// </summary>
		public virtual string SBS_ColumnHeader_Name { get { return (string)GetStringResource("SBS_ColumnHeader_Name"); } }
		public virtual string SBS_ColumnHeader_Type { get { return (string)GetStringResource("SBS_ColumnHeader_Type"); } }
		public virtual string SBS_ColumnHeader_Time { get { return (string)GetStringResource("SBS_ColumnHeader_Time"); } }
		public virtual string SBS_ColumnHeader_Mission { get { return (string)GetStringResource("SBS_ColumnHeader_Mission"); } }
		public virtual string SBS_ColumnHeader_Players { get { return (string)GetStringResource("SBS_ColumnHeader_Players"); } }
		public virtual string SBS_ColumnHeader_Ping { get { return (string)GetStringResource("SBS_ColumnHeader_Ping"); } }
		public virtual string SBS_Label_MissingMods { get { return (string)GetStringResource("SBS_Label_MissingMods"); } }
		public virtual string SBS_Label_AvailableMods { get { return (string)GetStringResource("SBS_Label_AvailableMods"); } }
		public virtual string SBS_Label_UnrecognizedMods { get { return (string)GetStringResource("SBS_Label_UnrecognizedMods"); } }
		public virtual string SBS_Button_MoreDetails { get { return (string)GetStringResource("SBS_Button_MoreDetails"); } }
		public virtual string SBS_Button_Join { get { return (string)GetStringResource("SBS_Button_Join"); } }
		public virtual string SBS_Button_GetApex { get { return (string)GetStringResource("SBS_Button_GetApex"); } }
		public virtual string SBS_Button_GetDlcs { get { return (string)GetStringResource("SBS_Button_GetDlcs"); } }
		public virtual string SBS_Button_GetOptionalDlcs { get { return (string)GetStringResource("SBS_Button_GetOptionalDlcs"); } }
		public virtual string SBS_Button_Locked { get { return (string)GetStringResource("SBS_Button_Locked"); } }
		public virtual string SBS_Button_Apply { get { return (string)GetStringResource("SBS_Button_Apply"); } }
		public virtual string SBS_Button_Filters { get { return (string)GetStringResource("SBS_Button_Filters"); } }
		/// <summary>
		/// The tab headers are independent keys. Adding a tab requires a new property and a
		/// dictionary entry; no generic lookup by tab name exists in this class.
		/// </summary>
		public virtual string SBS_TabHeader_Internet { get { return (string)GetStringResource("SBS_TabHeader_Internet"); } }
		public virtual string SBS_TabHeader_Official { get { return (string)GetStringResource("SBS_TabHeader_Official"); } }
		public virtual string SBS_TabHeader_Community { get { return (string)GetStringResource("SBS_TabHeader_Community"); } }
		public virtual string SBS_TabHeader_Favorites { get { return (string)GetStringResource("SBS_TabHeader_Favorites"); } }
		public virtual string SBS_TabHeader_Recent { get { return (string)GetStringResource("SBS_TabHeader_Recent"); } }
		public virtual string SBS_TabHeader_Friends { get { return (string)GetStringResource("SBS_TabHeader_Friends"); } }
		public virtual string SBS_TabHeader_Units { get { return (string)GetStringResource("SBS_TabHeader_Units"); } }
		public virtual string SBS_TabHeader_Lan { get { return (string)GetStringResource("SBS_TabHeader_Lan"); } }
		/// <summary>
		/// The empty-list and error messages are separate keys for each situation. A missing entry
		/// returns null instead of falling back to a general no-servers message.
		/// </summary>
		public virtual string SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere { get { return (string)GetStringResource("SBS_Label_MarkYourFavoriteServerWithAStarToSaveItHere"); } }
		public virtual string SBS_Label_ThereAreNoServersYet { get { return (string)GetStringResource("SBS_Label_ThereAreNoServersYet"); } }
		public virtual string SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant { get { return (string)GetStringResource("SBS_Label_BrowseTheInternetToFindTheServerYouExactlyWant"); } }
		public virtual string SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment { get { return (string)GetStringResource("SBS_Label_HereAreTheServersYourSteamFriendsArePlayingOnAtTheMoment"); } }
		public virtual string SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection { get { return (string)GetStringResource("SBS_Label_CannotRetrieveTheServerListCheckYourInternetConnection"); } }
		public virtual string SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection { get { return (string)GetStringResource("SBS_Label_CannotRetrieveTheLanServerListCheckYourInternetConnection"); } }
		public virtual string SBS_Label_NoUnitServers { get { return (string)GetStringResource("SBS_Label_NoUnitServers"); } }
		public virtual string SBS_Label_LookingForServers { get { return (string)GetStringResource("SBS_Label_LookingForServers"); } }
		public virtual string SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable { get { return (string)GetStringResource("SBS_Label_SteamIsOfflineOrNotRunningListOfServersIsNotAvailable"); } }
		public virtual string SBS_Label_GameType { get { return (string)GetStringResource("SBS_Label_GameType"); } }
		public virtual string SBS_Label_ServerName { get { return (string)GetStringResource("SBS_Label_ServerName"); } }
		public virtual string SBS_Label_ServerNameOrAddress { get { return (string)GetStringResource("SBS_Label_ServerNameOrAddress"); } }
		public virtual string SBS_Label_MapName { get { return (string)GetStringResource("SBS_Label_MapName"); } }
		public virtual string SBS_Label_MissionName { get { return (string)GetStringResource("SBS_Label_MissionName"); } }
		public virtual string SBS_Label_Battleye { get { return (string)GetStringResource("SBS_Label_Battleye"); } }
		public virtual string SBS_Label_MaxPing { get { return (string)GetStringResource("SBS_Label_MaxPing"); } }
		public virtual string SBS_Label_Players { get { return (string)GetStringResource("SBS_Label_Players"); } }
		/// <summary>
		/// The filter checkbox labels are plain text. The filtering they describe is not
		/// implemented here.
		/// </summary>
		public virtual string SBS_Checkbox_ShowOnlyServersICanJoinRightAway { get { return (string)GetStringResource("SBS_Checkbox_ShowOnlyServersICanJoinRightAway"); } }
		public virtual string SBS_Checkbox_OfficialServersOnly { get { return (string)GetStringResource("SBS_Checkbox_OfficialServersOnly"); } }
		public virtual string SBS_Checkbox_NoPasswordRequired { get { return (string)GetStringResource("SBS_Checkbox_NoPasswordRequired"); } }
		public virtual string SBS_Checkbox_HideFullServers { get { return (string)GetStringResource("SBS_Checkbox_HideFullServers"); } }
		public virtual string SBS_Checkbox_HideEmptyServers { get { return (string)GetStringResource("SBS_Checkbox_HideEmptyServers"); } }
		public virtual string SBS_Checkbox_HideMonetizedServers { get { return (string)GetStringResource("SBS_Checkbox_HideMonetizedServers"); } }
		public virtual string SBS_Checkbox_HideLockedServers { get { return (string)GetStringResource("SBS_Checkbox_HideLockedServers"); } }
		public virtual string SBS_Checkbox_HideModdedServers { get { return (string)GetStringResource("SBS_Checkbox_HideModdedServers"); } }
		public virtual string SBS_Checkbox_HideVanillaServers { get { return (string)GetStringResource("SBS_Checkbox_HideVanillaServers"); } }
		public virtual string SBS_Label_FlightModel { get { return (string)GetStringResource("SBS_Label_FlightModel"); } }
		public virtual string SBS_Label_3RdPersonView { get { return (string)GetStringResource("SBS_Label_3RdPersonView"); } }
		public virtual string SBS_Label_WeaponCrosshair { get { return (string)GetStringResource("SBS_Label_WeaponCrosshair"); } }
		public virtual string SBS_Label_ServerState { get { return (string)GetStringResource("SBS_Label_ServerState"); } }
		public virtual string SBS_CheckBox_ServerIsDedicated { get { return (string)GetStringResource("SBS_CheckBox_ServerIsDedicated"); } }
		public virtual string SBS_CheckBox_HideServersUsingUnownedPremiumContent { get { return (string)GetStringResource("SBS_CheckBox_HideServersUsingUnownedPremiumContent"); } }
		/// <summary>
		/// The combo box items are separate keys. Any and Any_NoParent are distinct entries, and
		/// neither is derived from the other.
		/// </summary>
		public virtual string SBS_ComboBoxItem_Enabled { get { return (string)GetStringResource("SBS_ComboBoxItem_Enabled"); } }
		public virtual string SBS_ComboBoxItem_Disabled { get { return (string)GetStringResource("SBS_ComboBoxItem_Disabled"); } }
		public virtual string SBS_ComboBoxItem_FlightModelStandard { get { return (string)GetStringResource("SBS_ComboBoxItem_FlightModelStandard"); } }
		public virtual string SBS_ComboBoxItem_FlightModelAdvanced { get { return (string)GetStringResource("SBS_ComboBoxItem_FlightModelAdvanced"); } }
		public virtual string SBS_ComboBoxItem_Any { get { return (string)GetStringResource("SBS_ComboBoxItem_Any"); } }
		public virtual string SBS_ComboBoxItem_Any_NoParent { get { return (string)GetStringResource("SBS_ComboBoxItem_Any_NoParent"); } }
		public virtual string SBS_Label_Servers { get { return (string)GetStringResource("SBS_Label_Servers"); } }
		public virtual string SBS_Label_CustomDifficulty { get { return (string)GetStringResource("SBS_Label_CustomDifficulty"); } }
		public virtual string SBS_Label_Elite { get { return (string)GetStringResource("SBS_Label_Elite"); } }
		public virtual string SBS_Label_NoMods { get { return (string)GetStringResource("SBS_Label_NoMods"); } }
		/// <summary>
		/// The sort menu headers and items each resolve through their own key. The ascending and
		/// descending labels carry no sort logic.
		/// </summary>
		public virtual string SBS_MenuItemGroupHeader_SortBy { get { return (string)GetStringResource("SBS_MenuItemGroupHeader_SortBy"); } }
		public virtual string SBS_MenuItem_DefaultSort { get { return (string)GetStringResource("SBS_MenuItem_DefaultSort"); } }
		public virtual string SBS_MenuItem_Ping { get { return (string)GetStringResource("SBS_MenuItem_Ping"); } }
		public virtual string SBS_MenuItem_ServerName { get { return (string)GetStringResource("SBS_MenuItem_ServerName"); } }
		public virtual string SBS_MenuItem_ServerState { get { return (string)GetStringResource("SBS_MenuItem_ServerState"); } }
		public virtual string SBS_MenuItem_GameType { get { return (string)GetStringResource("SBS_MenuItem_GameType"); } }
		public virtual string SBS_MenuItem_MissionName { get { return (string)GetStringResource("SBS_MenuItem_MissionName"); } }
		public virtual string SBS_MenuItem_RelativeFullness { get { return (string)GetStringResource("SBS_MenuItem_RelativeFullness"); } }
		public virtual string SBS_MenuItem_MaxPlayers { get { return (string)GetStringResource("SBS_MenuItem_MaxPlayers"); } }
		public virtual string SBS_MenuItem_CurrentPlayers { get { return (string)GetStringResource("SBS_MenuItem_CurrentPlayers"); } }
		public virtual string SBS_MenuItem_FreeSlots { get { return (string)GetStringResource("SBS_MenuItem_FreeSlots"); } }
		public virtual string SBS_MenuItemGroupHeader_SortOrder { get { return (string)GetStringResource("SBS_MenuItemGroupHeader_SortOrder"); } }
		public virtual string SBS_MenuItem_Ascending { get { return (string)GetStringResource("SBS_MenuItem_Ascending"); } }
		public virtual string SBS_MenuItem_Descending { get { return (string)GetStringResource("SBS_MenuItem_Descending"); } }
		public virtual string SBS_Label_Unknown { get { return (string)GetStringResource("SBS_Label_Unknown"); } }
		public virtual string SBS_Label_Undefined { get { return (string)GetStringResource("SBS_Label_Undefined"); } }
		/// <summary>
		/// These labels describe server states. Translating a numeric state into one of them is not
		/// done in this class.
		/// </summary>
		public virtual string SBS_Label_SelectingMission { get { return (string)GetStringResource("SBS_Label_SelectingMission"); } }
		public virtual string SBS_Label_EditingMission { get { return (string)GetStringResource("SBS_Label_EditingMission"); } }
		public virtual string SBS_Label_AssigningRoles { get { return (string)GetStringResource("SBS_Label_AssigningRoles"); } }
		public virtual string SBS_Label_SendingMission { get { return (string)GetStringResource("SBS_Label_SendingMission"); } }
		public virtual string SBS_Label_LoadingGame { get { return (string)GetStringResource("SBS_Label_LoadingGame"); } }
		public virtual string SBS_Label_Briefing { get { return (string)GetStringResource("SBS_Label_Briefing"); } }
		public virtual string SBS_Label_Playing { get { return (string)GetStringResource("SBS_Label_Playing"); } }
		public virtual string SBS_Label_Debriefing { get { return (string)GetStringResource("SBS_Label_Debriefing"); } }
		public virtual string SBS_Label_MissionAborted { get { return (string)GetStringResource("SBS_Label_MissionAborted"); } }
		/// <summary>
		/// The connect dialog texts are plain lookups. The port and password labels do not validate
		/// anything.
		/// </summary>
		public virtual string SBS_WindowTitle_ConnectToTheServer { get { return (string)GetStringResource("SBS_WindowTitle_ConnectToTheServer"); } }
		public virtual string SBS_Label_Port { get { return (string)GetStringResource("SBS_Label_Port"); } }
		public virtual string SBS_Label_PasswordIfRequired { get { return (string)GetStringResource("SBS_Label_PasswordIfRequired"); } }
		public virtual string SBS_WindowTitle_PasswordRequired { get { return (string)GetStringResource("SBS_WindowTitle_PasswordRequired"); } }
		public virtual string SBS_Label_ThisServerRequiresAPasswordToJoin { get { return (string)GetStringResource("SBS_Label_ThisServerRequiresAPasswordToJoin"); } }
		public virtual string SBS_Label_Password { get { return (string)GetStringResource("SBS_Label_Password"); } }
		public virtual string SBS_Button_Connect { get { return (string)GetStringResource("SBS_Button_Connect"); } }
		/// <summary>
		/// Each required-feature dialog has a title, an explanation and button texts as separate
		/// keys. All of them must exist in the dictionary for the dialog to show complete text.
		/// </summary>
		public virtual string SBS_WindowTitle_BattleyeAntiCheatRequired { get { return (string)GetStringResource("SBS_WindowTitle_BattleyeAntiCheatRequired"); } }
		public virtual string SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled { get { return (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresBattleyeToBeEnabled"); } }
		public virtual string SBS_Label_DoYouWantToEnableItAutomatically { get { return (string)GetStringResource("SBS_Label_DoYouWantToEnableItAutomatically"); } }
		public virtual string SBS_Button_EnableBattleyeAndJoin { get { return (string)GetStringResource("SBS_Button_EnableBattleyeAndJoin"); } }
		public virtual string SBS_Button_CancelJoining { get { return (string)GetStringResource("SBS_Button_CancelJoining"); } }
		public virtual string SBS_WindowTitle_FilePatchingRequired { get { return (string)GetStringResource("SBS_WindowTitle_FilePatchingRequired"); } }
		public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled { get { return (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeDisabled"); } }
		public virtual string SBS_Label_AllowFilePatchingAndJoin { get { return (string)GetStringResource("SBS_Label_AllowFilePatchingAndJoin"); } }
		public virtual string SBS_WindowTitle_Mods { get { return (string)GetStringResource("SBS_WindowTitle_Mods"); } }
		public virtual string SBS_Label_ThisServerUsesTheFollowingMods { get { return (string)GetStringResource("SBS_Label_ThisServerUsesTheFollowingMods"); } }
		public virtual string SBS_CommandButton_SetupSteamWorkshopMods { get { return (string)GetStringResource("SBS_CommandButton_SetupSteamWorkshopMods"); } }
		public virtual string SBS_CommandButton_SetupModsAndJoin { get { return (string)GetStringResource("SBS_CommandButton_SetupModsAndJoin"); } }
		public virtual string SBS_CommandButton_JoinOnly { get { return (string)GetStringResource("SBS_CommandButton_JoinOnly"); } }
		public virtual string SBS_CommandButton_Locked { get { return (string)GetStringResource("SBS_CommandButton_Locked"); } }
		/// <summary>
		/// The long key names describe the intended sentences, but each getter still returns only
		/// the dictionary text for its key. Wording changes belong in the dictionary.
		/// </summary>
		public virtual string SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst { get { return (string)GetStringResource("SBS_CommandButton_ModsAlreadyInYourListWillBeLoadedMissingModsWillBeSubscribedFirst"); } }
		public virtual string SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods { get { return (string)GetStringResource("SBS_CommandButton_OnlySubscribeMissingSteamWorkshopMods"); } }
		public virtual string SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription { get { return (string)GetStringResource("SBS_CommandButton_ModsWillNotBeLoadedAfterSubscription"); } }
		public virtual string SBS_CommandButton_ChangeModsInYourLibrary { get { return (string)GetStringResource("SBS_CommandButton_ChangeModsInYourLibrary"); } }
		public virtual string SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere { get { return (string)GetStringResource("SBS_CommandButton_SwitchToTheLibraryToManuallyLoadOrUnloadModsWeCantProperlyIdentifyHere"); } }
		public virtual string SBS_Label_ThisServerDoesntRequireAnyMods { get { return (string)GetStringResource("SBS_Label_ThisServerDoesntRequireAnyMods"); } }
		public virtual string SBS_Label_ServerRequiresTheExactVersionOfMods { get { return (string)GetStringResource("SBS_Label_ServerRequiresTheExactVersionOfMods"); } }
		public virtual string SBS_Label_ServerMayAllowAdditionalMods { get { return (string)GetStringResource("SBS_Label_ServerMayAllowAdditionalMods"); } }
		public virtual string SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired { get { return (string)GetStringResource("SBS_Label_WeWereUnableToSetupSomeModsManualChangeMightBeRequired"); } }
		public virtual string SBS_WindowTitle_RestartGame { get { return (string)GetStringResource("SBS_WindowTitle_RestartGame"); } }
		public virtual string SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest { get { return (string)GetStringResource("SBS_Label_TheAlreadyRunningGameNeedsToBeRestartedInOrderToLoadRequiredModsOnlyAndUnloadTheRest"); } }
		public virtual string SBS_Button_RestartGameAndJoin { get { return (string)GetStringResource("SBS_Button_RestartGameAndJoin"); } }
		public virtual string SBS_Button_Cancel { get { return (string)GetStringResource("SBS_Button_Cancel"); } }
		public virtual string SBS_Label_Dedicated { get { return (string)GetStringResource("SBS_Label_Dedicated"); } }
		public virtual string SBS_Label_Monetized { get { return (string)GetStringResource("SBS_Label_Monetized"); } }
		public virtual string SBS_Label_Official { get { return (string)GetStringResource("SBS_Label_Official"); } }
		/// <summary>
		/// The Enabled wording sits here, while its Disabled counterpart is further up. The two
		/// keys are independent, and their order in the class has no effect on lookup.
		/// </summary>
		public virtual string SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled { get { return (string)GetStringResource("SBS_Label_TheServerYouWantToJoinRequiresFilePatchingToBeEnabled"); } }
		public virtual string SBS_Label_Subscribed { get { return (string)GetStringResource("SBS_Label_Subscribed"); } }
		public virtual string SBS_Label_DataDoesNotMatch { get { return (string)GetStringResource("SBS_Label_DataDoesNotMatch"); } }
		public virtual string SBS_Label_Unsubscribed { get { return (string)GetStringResource("SBS_Label_Unsubscribed"); } }
		public virtual string SBS_Label_Unidentified { get { return (string)GetStringResource("SBS_Label_Unidentified"); } }
		public virtual string SBS_Label_Calculating { get { return (string)GetStringResource("SBS_Label_Calculating"); } }
		/// <summary>
		/// The required and additional tab headers are plain lookups, separate from the group
		/// headers further down.
		/// </summary>
		public virtual string SBS_TabHeader_Required { get { return (string)GetStringResource("SBS_TabHeader_Required"); } }
		public virtual string SBS_TabHeader_Additional { get { return (string)GetStringResource("SBS_TabHeader_Additional"); } }
		public virtual string SBS_Label_TheServerDoesntRequireAnyMods { get { return (string)GetStringResource("SBS_Label_TheServerDoesntRequireAnyMods"); } }
		public virtual string SBS_Label_TheModsRequiredByTheServer { get { return (string)GetStringResource("SBS_Label_TheModsRequiredByTheServer"); } }
		public virtual string SBS_Label_TheModsYouHaveCurrentlyLoaded { get { return (string)GetStringResource("SBS_Label_TheModsYouHaveCurrentlyLoaded"); } }
		public virtual string SBS_Label_ThisServerDoesntAllowAdditionalMods { get { return (string)GetStringResource("SBS_Label_ThisServerDoesntAllowAdditionalMods"); } }
		public virtual string SBS_Label_ThisServerAllowsAdditionalMods { get { return (string)GetStringResource("SBS_Label_ThisServerAllowsAdditionalMods"); } }
		/// <summary>
		/// The checkbox label is only text, and reading it has no effect on any analytics setting.
		/// </summary>
		public virtual string SBS_CheckBox_EnableAnalytics { get { return (string)GetStringResource("SBS_CheckBox_EnableAnalytics"); } }
		public virtual string SBS_Label_MightBeChangedForTheNextGame { get { return (string)GetStringResource("SBS_Label_MightBeChangedForTheNextGame"); } }
		public virtual string SBS_Label_YoursGameVersion { get { return (string)GetStringResource("SBS_Label_YoursGameVersion"); } }
		public virtual string SBS_Label_Mods { get { return (string)GetStringResource("SBS_Label_Mods"); } }
		public virtual string SBS_Button_DirectConnect { get { return (string)GetStringResource("SBS_Button_DirectConnect"); } }
		public virtual string SBS_Button_NewServer { get { return (string)GetStringResource("SBS_Button_NewServer"); } }
		public virtual string SBS_TabHeader_Basic { get { return (string)GetStringResource("SBS_TabHeader_Basic"); } }
		public virtual string SBS_TabHeader_Advanced { get { return (string)GetStringResource("SBS_TabHeader_Advanced"); } }
		public virtual string SBS_Label_Sort { get { return (string)GetStringResource("SBS_Label_Sort"); } }
		public virtual string SBS_Label_SignatureDoesNotMatch { get { return (string)GetStringResource("SBS_Label_SignatureDoesNotMatch"); } }
		public virtual string SBS_Label_RecognizedSignature { get { return (string)GetStringResource("SBS_Label_RecognizedSignature"); } }
		public virtual string SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods { get { return (string)GetStringResource("SBS_BlockInfo_ServerRequiresYouToUseExactlyTheSameMods"); } }
		public virtual string SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified { get { return (string)GetStringResource("SBS_BlockInfo_ServerRequiresModSignaturesToBeVerified"); } }
		public virtual string SBS_BlockInfo_SetupFinished { get { return (string)GetStringResource("SBS_BlockInfo_SetupFinished"); } }
		public virtual string SBS_Label_SteamClientIsNotOnline { get { return (string)GetStringResource("SBS_Label_SteamClientIsNotOnline"); } }
		/// <summary>
		/// The truncation notices for mods and signatures are separate keys. This class does not
		/// count or detect truncation.
		/// </summary>
		public virtual string SBS_Label_ProtocolModsTruncated { get { return (string)GetStringResource("SBS_Label_ProtocolModsTruncated"); } }
		public virtual string SBS_Label_ProtocolSignaturesTruncated { get { return (string)GetStringResource("SBS_Label_ProtocolSignaturesTruncated"); } }
		public virtual string SBS_Label_Loaded { get { return (string)GetStringResource("SBS_Label_Loaded"); } }
		public virtual string SBS_Label_NotLoaded { get { return (string)GetStringResource("SBS_Label_NotLoaded"); } }
		/// <summary>
		/// Each status tooltip is its own key. Mapping a match or mismatch result to a tooltip is
		/// done elsewhere.
		/// </summary>
		public virtual string SBS_Tooltip_Status_VersionMismatch { get { return (string)GetStringResource("SBS_Tooltip_Status_VersionMismatch"); } }
		public virtual string SBS_Tooltip_Status_FilePatchingMismatch { get { return (string)GetStringResource("SBS_Tooltip_Status_FilePatchingMismatch"); } }
		public virtual string SBS_Tooltip_Status_PartialDataMatch { get { return (string)GetStringResource("SBS_Tooltip_Status_PartialDataMatch"); } }
		public virtual string SBS_Tooltip_Status_PartialDataMismatch { get { return (string)GetStringResource("SBS_Tooltip_Status_PartialDataMismatch"); } }
		public virtual string SBS_Tooltip_Status_AdditionalDataForPartialData { get { return (string)GetStringResource("SBS_Tooltip_Status_AdditionalDataForPartialData"); } }
		public virtual string SBS_Tooltip_Status_DataMatchForSameData { get { return (string)GetStringResource("SBS_Tooltip_Status_DataMatchForSameData"); } }
		public virtual string SBS_Tooltip_Status_DataMismatchForSameData { get { return (string)GetStringResource("SBS_Tooltip_Status_DataMismatchForSameData"); } }
		public virtual string SBS_Tooltip_Status_UnknownState { get { return (string)GetStringResource("SBS_Tooltip_Status_UnknownState"); } }
		public virtual string SBS_Tooltip_Status_NoModsRequired { get { return (string)GetStringResource("SBS_Tooltip_Status_NoModsRequired"); } }
		public virtual string SBS_Label_HashMatch { get { return (string)GetStringResource("SBS_Label_HashMatch"); } }
		public virtual string SBS_Label_StatusNotAllowed { get { return (string)GetStringResource("SBS_Label_StatusNotAllowed"); } }
		public virtual string SBS_Button_ServerIsLocked { get { return (string)GetStringResource("SBS_Button_ServerIsLocked"); } }
		/// <summary>
		/// The three description texts pair with command button labels defined earlier. Each is
		/// fetched on its own, so a missing description leaves its button label intact.
		/// </summary>
		public virtual string SBS_CommandButton_SetupModsAndJoin_Description { get { return (string)GetStringResource("SBS_CommandButton_SetupModsAndJoin_Description"); } }
		public virtual string SBS_CommandButton_JoinOnly_Description { get { return (string)GetStringResource("SBS_CommandButton_JoinOnly_Description"); } }
		public virtual string SBS_CommandButton_Locked_Description { get { return (string)GetStringResource("SBS_CommandButton_Locked_Description"); } }
		public virtual string SBS_Tooltip_ServerInUnit { get { return (string)GetStringResource("SBS_Tooltip_ServerInUnit"); } }
		public virtual string SBS_Tooltip_ServerLocked { get { return (string)GetStringResource("SBS_Tooltip_ServerLocked"); } }
		public virtual string SBS_Label_SomeDlcsAreMissingWarning { get { return (string)GetStringResource("SBS_Label_SomeDlcsAreMissingWarning"); } }
		public virtual string SBS_Label_SomeOptionalDlcsAreMissingWarning { get { return (string)GetStringResource("SBS_Label_SomeOptionalDlcsAreMissingWarning"); } }
		/// <summary>
		/// The four mod window labels form two positive and negative pairs, each side under its own
		/// key.
		/// </summary>
		public virtual string SBS_ModWin_LabelProtected { get { return (string)GetStringResource("SBS_ModWin_LabelProtected"); } }
		public virtual string SBS_ModWin_LabelNotProtected { get { return (string)GetStringResource("SBS_ModWin_LabelNotProtected"); } }
		public virtual string SBS_ModWin_LabelPassworded { get { return (string)GetStringResource("SBS_ModWin_LabelPassworded"); } }
		public virtual string SBS_ModWin_LabelNotPassworded { get { return (string)GetStringResource("SBS_ModWin_LabelNotPassworded"); } }
		public virtual string SBS_ModWin_Label_TheseModsHaveToBeDownloaded { get { return (string)GetStringResource("SBS_ModWin_Label_TheseModsHaveToBeDownloaded"); } }
		/// <summary>
		/// There are five queue-state labels, one per key. This class holds no state machine, so
		/// the order Subscribed, Waiting, Downloading, Downloaded, Installed reflects only
		/// declaration order, not a sequence enforced here.
		/// </summary>
		public virtual string SBS_ActionQueue_State_Subscribed { get { return (string)GetStringResource("SBS_ActionQueue_State_Subscribed"); } }
		public virtual string SBS_ActionQueue_State_Waiting { get { return (string)GetStringResource("SBS_ActionQueue_State_Waiting"); } }
		public virtual string SBS_ActionQueue_State_Downloading { get { return (string)GetStringResource("SBS_ActionQueue_State_Downloading"); } }
		public virtual string SBS_ActionQueue_State_Downloaded { get { return (string)GetStringResource("SBS_ActionQueue_State_Downloaded"); } }
		public virtual string SBS_ActionQueue_State_Installed { get { return (string)GetStringResource("SBS_ActionQueue_State_Installed"); } }
		public virtual string SBS_Label_BattlEyeProtected { get { return (string)GetStringResource("SBS_Label_BattlEyeProtected"); } }
		public virtual string SBS_Label_PasswordRequired { get { return (string)GetStringResource("SBS_Label_PasswordRequired"); } }
		/// <summary>
		/// ShowMore and ShowLess are separate keys with Refresh between them. Toggling between them
		/// is not handled here.
		/// </summary>
		public virtual string SBS_Button_ShowMore { get { return (string)GetStringResource("SBS_Button_ShowMore"); } }
		public virtual string SBS_Button_Refresh { get { return (string)GetStringResource("SBS_Button_Refresh"); } }
		public virtual string SBS_Button_ShowLess { get { return (string)GetStringResource("SBS_Button_ShowLess"); } }
		public virtual string SBS_Tooltip_SteamWorkshopEnabled { get { return (string)GetStringResource("SBS_Tooltip_SteamWorkshopEnabled"); } }
		/// <summary>
		/// The group headers for DLCs and required, additional and not-allowed mods are plain
		/// lookups. Each one's empty-state text, such as NoModsRequired and NoModsHere, is a
		/// different key.
		/// </summary>
		public virtual string SBS_GroupHeader_DlcsUsedByServer { get { return (string)GetStringResource("SBS_GroupHeader_DlcsUsedByServer"); } }
		public virtual string SBS_GroupHeader_RequiredMods { get { return (string)GetStringResource("SBS_GroupHeader_RequiredMods"); } }
		public virtual string SBS_Label_NoModsRequired { get { return (string)GetStringResource("SBS_Label_NoModsRequired"); } }
		public virtual string SBS_GroupHeader_AdditionalMods { get { return (string)GetStringResource("SBS_GroupHeader_AdditionalMods"); } }
		public virtual string SBS_Label_NoModsHere { get { return (string)GetStringResource("SBS_Label_NoModsHere"); } }
		public virtual string SBS_GroupHeader_NotAllowedMods { get { return (string)GetStringResource("SBS_GroupHeader_NotAllowedMods"); } }
		public virtual string SBS_Button_LoadAll { get { return (string)GetStringResource("SBS_Button_LoadAll"); } }
		public virtual string SBS_Button_IgnoreAll { get { return (string)GetStringResource("SBS_Button_IgnoreAll"); } }
		/// <summary>
		/// The menu item, the copied message and its header are three keys. The server info that
		/// gets copied is not produced in this class.
		/// </summary>
		public virtual string SBS_MenuItem_CopyServerInfoToClipboard { get { return (string)GetStringResource("SBS_MenuItem_CopyServerInfoToClipboard"); } }
		public virtual string SBS_Message_ServerInfoCopied { get { return (string)GetStringResource("SBS_Message_ServerInfoCopied"); } }
		public virtual string SBS_Message_ServerInfoCopiedHeader { get { return (string)GetStringResource("SBS_Message_ServerInfoCopiedHeader"); } }
		public virtual string SBS_Hint_FilterBox { get { return (string)GetStringResource("SBS_Hint_FilterBox"); } }
		/// <summary>
		/// The DLC notification pieces mirror the mod ones: before-name and after-name text under
		/// separate keys, with the DLC name inserted outside this class.
		/// </summary>
		public virtual string Notification_Message_DlcWasInstalled_BeforeName { get { return (string)GetStringResource("Notification_Message_DlcWasInstalled_BeforeName"); } }
		public virtual string Notification_Message_DlcWasInstalled_AfterName { get { return (string)GetStringResource("Notification_Message_DlcWasInstalled_AfterName"); } }
		public virtual string Notification_ActionLink_LoadDlc { get { return (string)GetStringResource("Notification_ActionLink_LoadDlc"); } }

                /// <summary>
                /// This is the shared lookup behind every getter. It indexes the application-wide
                /// ResourceDictionary with the key, casts the entry to string, and hands the key
                /// and text to Translate. The indexer returns null for an absent key instead of
                /// throwing, so a missing entry becomes null. An entry that exists but is not a
                /// string, such as a brush, makes the cast throw InvalidCastException. The result
                /// is typed object, but every getter casts it back to string, so an override
                /// returning anything other than a string or null throws on read.
                /// </summary>
                protected virtual object GetStringResource(string resourceKey) {
            // Application.Current is null when no WPF Application object exists, as in a plain
            // test runner, so this line would throw NullReferenceException there. A derived class
            // can override GetStringResource or individual properties to avoid it. The dictionary
            // indexer also searches merged dictionaries, so text in a dictionary merged into the
            // application resources is found here as well.
            return Translate(resourceKey, (string)System.Windows.Application.Current.Resources[resourceKey]);
        }
    }
}
