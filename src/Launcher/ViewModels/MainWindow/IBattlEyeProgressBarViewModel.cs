/*
 * Declares a bindable BattlEye status view model and a severity scale ordered Info, Warning, Error
 * (0 to 2).
 */
using System.ComponentModel;

namespace Launcher.ViewModels
{
    internal interface IBattlEyeProgressBarViewModel : INotifyPropertyChanged
    {
        BattlEyeStatusCode Status { get; }
        bool IsActive { get; }
    }

    public enum BattlEyeSeverity
    {
        Info,
        Warning,
        Error
    }
}
