/*
 * Declares a settable progress value for a progress bar status.
 */
namespace Launcher.ViewModels
{
    internal interface IProgressBarStatus
    {
        double Progress { get; set; }
    }
}
