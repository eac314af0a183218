/*
 * Declares a settable mission name, which the game parameter context inherits.
 */
namespace Launcher.ViewModels
{
    public interface IFluffParameters
    {
        string MissionName { get; set; }
    }
}
