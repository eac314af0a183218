using System;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using System.Windows.Input;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Represents BattlEye EULA view model;
    /// </summary>
    internal class BattlEyeEULAViewModel : ViewModel, IRequestCloseDialogViewModel
    {
        /// <summary>
        /// Occurs when the dialog is requested to close.
        /// </summary>       
        public event EventHandler<RequestCloseDialogEventArgs> RequestClose;

        /// <summary>
        /// Decline EULA command.
        /// </summary>
        public ICommand Decline { get; private set; }
        /// <summary>
        /// Accept EULA command.
        /// </summary>
        public ICommand Accept { get; private set; }

        public ICommand OpenBattlEyePage { get; private set; }

        /// <summary>
        /// Creates an instance of <see cref="BattlEyeEULAViewModel" />.
        /// </summary>
        public BattlEyeEULAViewModel()
        {
            // The dialog result is the flag: false for Decline, true for Accept.
            Decline = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(false)));
            Accept = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(true)));
            // The URL comes from the command parameter supplied by the view, not from this class.
            OpenBattlEyePage = new RelayCommand<string>(param => BrowserUtils.TryOpenUrl(param.ToString()));
        }

    }
}
