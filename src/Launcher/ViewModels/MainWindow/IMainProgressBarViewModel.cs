/*
 * Declares the main progress bar's status, its numeric progress and an update trigger.
 */
namespace Launcher.ViewModels
{
    internal interface IMainProgressBarViewModel
    {
        IProgressBarStatus Status { get; }
        double CurrentProgress { get; }

        void InvokeUpdate();
    }
}
