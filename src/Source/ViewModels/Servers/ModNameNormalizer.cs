/*
 * Turns a raw mod name into two comparison forms. Level 1 drops leading '@' signs and surrounding
 * whitespace. Level 2 is built from level 1 by stripping a version suffix, a trailing "mod", stop
 * words and every non-alphanumeric character.
 */
using System.Text.RegularExpressions;
using System.Linq;

namespace Launcher.ViewModels.Servers {
    public class ModNameNormalizer : IModNameNormalizer {
        /// <summary>
        /// Matches whitespace, an optional v and a run of digits and dots at the very end, such as
        /// " v1.2".
        /// </summary>
        private static readonly Regex RxVersionSuffixRegex = new Regex(@"\s+v?(\d|\.)+$",
            RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Has no word boundary, so it also cuts the ending of a word, turning "Geomod" into "Geo".
        /// </summary>
        private static readonly Regex RxModSuffixRegex = new Regex(@"mod$",
            RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex StopWordsRegex = new Regex(@"\b(the|a|i|by)\b",
            RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public NormalizedModName Normalize(string name) {
            var normName = new NormalizedModName {
                OriginalModName = name,
                NormalizedNameLevel1 = NormalizeName(name)
            };
            normName.NormalizedNameLevel2 = RemoveNonanChars(RemoveModSuffixAndVersion(normName.NormalizedNameLevel1));
            return normName;
        }

        private static string RemoveModSuffixAndVersion(string name) {

            var result = name;
            // The version goes first because the mod pattern is anchored at the end: "Cool Mod
            // v1.2" becomes "Cool Mod", then "Cool ", and after trimming and filtering "Cool".
            result = RxVersionSuffixRegex.Replace(result, "");
            result = RxModSuffixRegex.Replace(result, "");
            result = StopWordsRegex.Replace(result, "");
#pragma warning disable 612,618
            return result.Trim();
#pragma warning restore 612,618
        }

        private static string RemoveNonanChars(string name) {
            return new string(name.ToCharArray().Where(char.IsLetterOrDigit).ToArray());
        }

        private static string NormalizeName(string name) {
#pragma warning disable 612,618
            return name.TrimStart('@').Trim();
#pragma warning restore 612,618
        }
    }
}
