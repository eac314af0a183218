/*
 * Looks up a branch name in a list of KnownBranchData entries declared in XAML and returns that
 * entry's display name. If no entry matches, it returns the configured fallback name instead.
 * Conversion runs one way only.
 */
using Launcher.Controls;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Launcher.Components
{
	/// <summary>
	/// ContentProperty lets the branch entries be written directly inside the converter's XAML
	/// element, without a KnownBranches property tag.
	/// </summary>
	[ContentProperty("KnownBranches")]
	public class BranchNameToDisplayNameConverter : IValueConverter
	{
		public ObservableCollection<KnownBranchData> KnownBranches { get; set; }
		public string UnknownBranchDisplayName { get; set; }

		public BranchNameToDisplayNameConverter()
		{
			KnownBranches = new ObservableCollection<KnownBranchData>();
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A non-null value that is unset, is not a string, or arrives while the list is null
			// gives an empty string. A null value is not caught here and goes on to the lookup.
			if (value != null && (value == System.Windows.DependencyProperty.UnsetValue || !(value is string) || KnownBranches == null))
			{
				return "";
			}

			string branchName = value as string;
			// The comparison ignores case, so "Stable" matches an entry named "stable". When
			// entries repeat a name, the first one wins.
			KnownBranchData knownBranch = KnownBranches.FirstOrDefault(t => string.Equals(t.SteamBranchName, branchName, StringComparison.InvariantCultureIgnoreCase));
			if (knownBranch == null)
			{
				// An unmatched name gets UnknownBranchDisplayName, which is null unless it is set
				// in XAML.
				return UnknownBranchDisplayName;
			}

			return knownBranch.DisplayName;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
