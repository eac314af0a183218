/*
 * Bindable navigation entry whose four setters pass the new value and the property name to the
 * ViewModel base's SetValue. The names are literal strings, so renaming a property means updating
 * its string too.
 */
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
	/// <summary>An entry of the main window's navigation (one page of <see cref="MainViewMode"/>).</summary>
	internal class NavigationItem : ViewModel
	{
		private string _displayName;
		private MainViewMode _mainViewMode;
		private int _badgeValue;
		private bool _isActive;

		public string DisplayName {
			get { return _displayName; }
			set { SetValue(ref _displayName, value, "DisplayName"); }
		}

		public MainViewMode MainViewMode {
			get { return _mainViewMode; }
			set { SetValue(ref _mainViewMode, value, "MainViewMode"); }
		}

		public int BadgeValue {
			get { return _badgeValue; }
			set { SetValue(ref _badgeValue, value, "BadgeValue"); }
		}

		public bool IsActive {
			get { return _isActive; }
			set { SetValue(ref _isActive, value, "IsActive"); }
		}
	}
}
