using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using SteamLayerWrap;
using Utils;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Denotes which button was pressed in order to start the game with specific parameters.
    /// </summary>
    public enum GameLauncherInvocationSource
    {
        None,
        PlayButton,
        PlayButtonSg,
        PlayButtonVanilla,
        PlayButtonPreset,
        DirectConnect,
        JoinServer,
        HostServer
    }

    public interface IGameLauncher
    {
        /// <summary>
        /// context must not be null; source tells which button started the launch.
        /// </summary>
        Task PlayAsync([NotNull]IGameParameterProcessorContext context, GameLauncherInvocationSource source);
    }
}
