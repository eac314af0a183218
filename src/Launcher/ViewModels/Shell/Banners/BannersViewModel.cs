using Launcher.Steam;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Shell.Banners
{
	/// <summary>
	/// The banner area of the main window. With no banner source, the area only follows
	/// the Steam client's state: it is shown once Steam is initialized and online.
	/// </summary>
	internal class BannersViewModel : ViewModel
	{
		private readonly ILauncherSteamFacade _steamFacade;
		private readonly IKnownPathsService _knownPathsService;
		private bool _isVisible;

		public BannersViewModel(ILauncherSteamFacade steamFacade, IKnownPathsService knownPathsService)
		{
			_steamFacade = steamFacade;
			_knownPathsService = knownPathsService;
		}

		public bool IsVisible {
			get { return _isVisible; }
			// The property name is passed explicitly to SetValue.
			private set { SetValue(ref _isVisible, value, "IsVisible"); }
		}

		public void PreInitialize()
		{
			IsVisible = false;
		}

		public void Initialize()
		{
			// The state is read once here. A later change in Steam is shown only if Initialize
			// runs again.
			IsVisible = _steamFacade.IsSteamInitialized && _steamFacade.IsOnline;
		}
	}
}
