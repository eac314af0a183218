/*
 * Keeps a selected index in the range 0 to 1 for a status area holding the main and BattlEye
 * progress models, with Previous and Next commands to step between them. Index 1 can be reached
 * only while the BattlEye model reports IsActive; each change to its Status or IsActive makes the
 * selection follow that flag, selecting 1 when active and 0 otherwise. Every index change
 * refreshes both commands so their can-execute state follows the new value.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    internal class UniversalProgressBarViewModel : ViewModel, IUniversalProgressBarViewModel
    {

        private readonly NotifyingProperty<IBattlEyeProgressBarViewModel> BattlEyeProgressBarViewModelProperty =
            N.Create("BattlEyeProgressBarViewModel", (IBattlEyeProgressBarViewModel)null);

        private readonly NotifyingProperty<IMainProgressBarViewModel> MainProgressBarViewModelProperty =
            N.Create("MainProgressBarViewModel", (IMainProgressBarViewModel)null);
        private readonly NotifyingProperty<int> SelectedIndexProperty = N.Create("SelectedIndex", 0);
        private readonly NotifyingProperty<bool> BattleEyeIsActiveProperty = N.Create("IsBattlEyeStatusActive", false);

        public IBattlEyeProgressBarViewModel BattlEyeProgressBarViewModel
        {
            get { return GetValue(BattlEyeProgressBarViewModelProperty); }
            set { SetValue(BattlEyeProgressBarViewModelProperty, value, false); }
        }
        public IMainProgressBarViewModel MainProgressBarViewModel
        {
            get { return GetValue(MainProgressBarViewModelProperty); }
            set { SetValue(MainProgressBarViewModelProperty, value, false); }
        }

        public bool IsBattlEyeStatusActive
        {
            get { return GetValue(BattleEyeIsActiveProperty); }
            private set { SetValue(BattleEyeIsActiveProperty, value, false); }
        }


        public int SelectedIndex
        {
            get { return GetValue(SelectedIndexProperty); }
            set
            {
                SetValue(SelectedIndexProperty, value, false);
                // Both commands' can-execute predicates read SelectedIndex, so they are updated
                // here and WPF is asked to requery all commands, keeping the buttons' enabled
                // state in step with the ends of the range.
                PreviousStatusBar.Update();
                NextStatusBar.Update();
                CommandManager.InvalidateRequerySuggested();
            }
        }


        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public UniversalProgressBarViewModel(IMainProgressBarViewModel mainProgressBarViewModel, IBattlEyeProgressBarViewModel battlEyeProgressBarViewModel)
        {
            BattlEyeProgressBarViewModel = battlEyeProgressBarViewModel;
            MainProgressBarViewModel = mainProgressBarViewModel;

            // This handler is the only place that sets IsBattlEyeStatusActive, which stays false
            // until the first Status or IsActive change.
            BattlEyeProgressBarViewModel.PropertyChanged += BattlEyeProgressBarViewModelOnPropertyChanged;

            PreviousStatusBar = new RelayCommand(() =>
            {
                if (SelectedIndex > 0)
                {
                    SelectedIndex = Math.Max(0, SelectedIndex - 1);
                }
            }, () => SelectedIndex > 0);

            NextStatusBar = new RelayCommand(() =>
            {
                // Moving forward needs BattlEye to be active, e.g. at index 0 with IsActive false
                // the command is disabled and does nothing.
                if (SelectedIndex < 1 && IsBattlEyeStatusActive)
                {
                    SelectedIndex = Math.Min(1, SelectedIndex + 1);
                }
            }, () => SelectedIndex < 1 && IsBattlEyeStatusActive);
        }

        private void BattlEyeProgressBarViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Status" || e.PropertyName == "IsActive")
            {
                IsBattlEyeStatusActive = BattlEyeProgressBarViewModel.IsActive;
                // Any Status change resets the selection, so a user who stepped back to 0 while
                // BattlEye is active is moved to 1 again.
                SelectedIndex = BattlEyeProgressBarViewModel.IsActive ? 1 : 0;
                Logger.DebugFormat("Status changed: IsActive:{0}, SelectedIndex:{1}", IsBattlEyeStatusActive, SelectedIndex);
                PreviousStatusBar.Update();
                NextStatusBar.Update();
            }
        }

        public RelayCommand PreviousStatusBar { get; private set; }

        public RelayCommand NextStatusBar { get; private set; }
    }
}
