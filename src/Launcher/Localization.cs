/*
 * Converts between lower-case English language names and cultures by matching against the English
 * names of the neutral cultures.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Launcher
{
	/// <summary>
	/// Maps the launcher's language names (Steam's: "english", "german", ...) to cultures.
	/// </summary>
	internal static class Localization
	{
		public static CultureInfo GetSpecificCulture(string legacyName)
		{
			// The invariant culture has an empty name and is skipped; an unknown name yields null.
			var neutral = CultureInfo.GetCultures(CultureTypes.NeutralCultures)
				.FirstOrDefault(c => !string.IsNullOrEmpty(c.Name) && string.Equals(c.EnglishName, legacyName, StringComparison.InvariantCultureIgnoreCase));
			return neutral == null ? null : CultureInfo.CreateSpecificCulture(neutral.Name);
		}

		public static string GetLegacyName(CultureInfo culture)
		{
			// A specific culture such as de-DE maps to its parent, de, which gives "german".
			var neutral = culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture : culture.Parent;
			return neutral.EnglishName.ToLowerInvariant();
		}
	}
}
