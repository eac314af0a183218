/*
 * Validates and cleans preset names. Core checks that a name is non-blank, matches the allowed
 * characters and is within the length limit. The public methods add a duplicate-name check on top
 * of Core and return a localized message, or "" when the name is acceptable. The bool helpers
 * report validity as an empty message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Launcher.ViewModels
{
    internal static class PresetNameErrorHandling
    {
        #region Static

        internal static readonly Regex PatternRegex = new Regex(PresetNameAllowedPattern,
                                                                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        internal static readonly Regex ReplacementRegex = new Regex(ReplacementPattern,
                                                                    RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private const int PresetNameMaximumLength = 30;
        /// <summary>
        /// Allows only word characters (letters, digits, underscore) and spaces. IgnoreCase has no
        /// effect on these classes.
        /// </summary>
        private const string PresetNameAllowedPattern = @"^([\w\d ])+$";

        /// <summary>
        /// Matches every character outside the allowed set so that Clear can strip it.
        /// </summary>
        private const string ReplacementPattern = @"[^\w\d ]";

        public static string GetErrorMessageForPresetName(string name, IEnumerable<PresetViewModel> presets)
        {
            // Materializes the sequence once, because Core and the duplicate check each enumerate
            // it.
            var presetsList = presets as IList<PresetViewModel> ?? presets.ToList();
            var coreResult = Core(name, presetsList);
            if (!string.IsNullOrWhiteSpace(coreResult))
                return coreResult;

            // The duplicate check is case-sensitive, so "Alpha" is accepted when only "alpha"
            // exists.
            if (presetsList.Any(t => t.Name == name))
                return Strings.PresetNameErrorHandling_ErrorMessage_PresetWithSameNameExists;
            return "";
        }

        public static string GetErrorMessageForPresetNameForRename(string currentName, string name,
                                                                   IEnumerable<PresetViewModel> presets)
        {
            if (presets == null) throw new ArgumentNullException("presets");

            var presetsList = presets as IList<PresetViewModel> ?? presets.ToList();
            var coreResult = Core(name, presetsList);
            if (!string.IsNullOrWhiteSpace(coreResult))
                return coreResult;

            // Keeping the same name, or changing only its case, skips the duplicate check. Any
            // other name must not equal an existing preset name exactly.
            if (!string.Equals(name, currentName, StringComparison.InvariantCultureIgnoreCase) &&
                presetsList.Any(t => t.Name == name))
                return Strings.PresetNameErrorHandling_ErrorMessage_AnotherPresetAlreadyExistsWhenRename;
            return "";
        }

        /// <summary>
        /// Runs only Core and never checks for duplicates, unlike CheckNameIsValidForRename.
        /// </summary>
        internal static bool CheckNameIsValid(string currentName, IEnumerable<PresetViewModel> presets)
        {
            return string.IsNullOrWhiteSpace(Core(currentName, presets));
        }

        internal static bool CheckNameIsValidForRename(string currentName, string rename,
                                                       IEnumerable<PresetViewModel> presets)
        {
            return string.IsNullOrWhiteSpace(GetErrorMessageForPresetNameForRename(currentName, rename, presets));
        }

        /// <summary>
        /// Checks run in order and the first failure wins, so a 40-character name containing "!"
        /// reports the character error rather than the length error.
        /// </summary>
        private static string Core(string name, IEnumerable<PresetViewModel> presets)
        {
            if (string.IsNullOrWhiteSpace(name))
                return Strings.PresetNameErrorHandling_ErrorMessage_EmptyPresetNameIsNotAllowed;

            if (!PatternRegex.IsMatch(name))
                return
                    Strings.PresetNameErrorHandling_ErrorMessage_PresetNameMayConsistsOnlyOfLettersAndDigits;

            if (name.Length > PresetNameMaximumLength)
                return Strings.PresetNameErrorHandling_ErrorMessage_PresetNameIsLongerThanLimit;

            return "";
        }

        /// <summary>
        /// Strips disallowed characters and then trims, for example "My-Preset! 1 " becomes
        /// "MyPreset 1". The result may still be empty or longer than 30 characters.
        /// </summary>
        public static string Clear(string baseName)
        {
            return ReplacementRegex.Replace(baseName, "").Trim();
        }

        #endregion Static
    }
}
