using System;
using System.Globalization;
using Utils;

namespace Launcher.ViewModels
{
	/// <summary>A language the launcher has a translation for (a culture folder beside the program).</summary>
	internal class LanguageViewModel : IEquatable<LanguageViewModel>
	{
		public LanguageViewModel(CultureInfo culture)
		{
			Culture = culture;
			LegacyName = Localization.GetLegacyName(culture);
		}

		public CultureInfo Culture { get; private set; }

		/// <summary>Steam's name of the language, the value of the CurrentSteamLanguage setting ("english").</summary>
		public string LegacyName { get; private set; }

		/// <summary>The language as the CurrentLanguage setting stores it ("English").</summary>
		public string Name
		{
			get { return LegacyName.UppercaseFirst(); }
		}

		public string DisplayName
		{
			get { return Culture.NativeName; }
		}

		public bool Equals(LanguageViewModel other)
		{
			return other != null && string.Equals(LegacyName, other.LegacyName, StringComparison.InvariantCultureIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as LanguageViewModel);
		}

		public override int GetHashCode()
		{
			return LegacyName.ToLowerInvariant().GetHashCode();
		}
	}
}
