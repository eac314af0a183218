/*
 * Declares a multi-page status bar with a selected index, previous and next commands, and a
 * BattlEye-active flag.
 */
using SharedResources;

namespace Launcher.ViewModels
{
    internal interface IUniversalProgressBarViewModel
    {
        bool IsBattlEyeStatusActive { get; }
        int SelectedIndex {get;set;}
        RelayCommand PreviousStatusBar { get; }
        RelayCommand NextStatusBar { get; }
    }
}
