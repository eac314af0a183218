/*
 * Names the stages of installing, starting and updating BattlEye and launching the game, with
 * their failure outcomes.
 */
namespace Launcher
{
	public enum BattlEyeStatusCode
	{
		InstallingService,
		Installed,
		InstallFailed,
		Starting,
		StartFailed,
		CommunicationFailed,
		InitializationFailed,
		Updating,
		UpdateFailed,
		LaunchingGame,
		LaunchFailed,
		FileLoadingBlocked,
		StartFailedWillRetry,
	}
}
