/*
 * Shows a vertical strip of status bars and slides it so the entry at the view model's
 * SelectedIndex is visible. The control reaches its UniversalProgressBarViewModel through a
 * LauncherViewModel DataContext and re-subscribes when the DataContext changes or that view model
 * raises ViewModelReady. A property change on the progress-bar view model starts an animated slide
 * to the selected index. Mouse wheel input does not move the panel directly; it runs the view
 * model's previous or next command, and the resulting property change drives the slide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Launcher.ViewModels;
using SharedResources;

namespace Launcher.Controls
{
    public partial class MainWindowUniversalProgressBarControl
    {
        /// <summary>
        /// Length of each slide from one entry to another.
        /// </summary>
        private static readonly TimeSpan AnimationDuration = TimeSpan.FromSeconds(0.2);

        private int _selectedIndex;
        /// <summary>
        /// Kept so that a new slide can stop the one still running before it starts.
        /// </summary>
        private Storyboard _runningAnimation;
        /// <summary>
        /// Instance currently subscribed to; AttachToViewModel removes the handler from the stored
        /// instance before storing and subscribing to the new one.
        /// </summary>
        private UniversalProgressBarViewModel _universalProgressBarViewModel;

        public MainWindowUniversalProgressBarControl()
        {
            InitializeComponent();
            MouseWheel += OnMouseWheel;
            // Runs before any DataContext is set, when the button commands may still be unbound;
            // UpdateUI checks for that.
            UpdateUI();

            DataContextChanged += OnDataContextChanged;
        }

        private void OnViewModelReady(object sender, EventArgs eventArgs)
        {
            AttachToViewModel();
        }

        private void AttachToViewModel()
        {
            if (_universalProgressBarViewModel != null)
            {
                _universalProgressBarViewModel.PropertyChanged -= UniversalProgressBarViewModelOnPropertyChanged;
            }
            // Requires the DataContext to be a LauncherViewModel; the cast throws for any other
            // type.
            _universalProgressBarViewModel = ((LauncherViewModel) DataContext).UniversalProgressBarViewModel;
            if (_universalProgressBarViewModel != null)
            {
                _universalProgressBarViewModel.PropertyChanged += UniversalProgressBarViewModelOnPropertyChanged;
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null DataContext, as when the control is detached, is ignored and the current
            // subscription stays as it is.
            if (e.NewValue == null)
            {
                return;
            }
            _universalProgressBarViewModel = ((LauncherViewModel) e.NewValue).UniversalProgressBarViewModel;

            ((LauncherViewModel) DataContext).ViewModelReady += OnViewModelReady;
            AttachToViewModel();
        }

        /// <summary>
        /// Which property changed is not checked, so every notification re-runs the slide, even
        /// when SelectedIndex stays the same.
        /// </summary>
        private void UniversalProgressBarViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            GoToIndex(_universalProgressBarViewModel.SelectedIndex);
            UpdateUI();
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive delta (wheel turned away from the user) selects the previous bar and a
            // negative delta the next; a delta of zero does nothing.
            if (Math.Sign(e.Delta) > 0)
            {
                Up();
            }
            else if (Math.Sign(e.Delta) < 0)
            {
                Down();
            }
        }

        private void Up()
        {
            // If there is no view model yet, or the command is unset, the wheel step is dropped.
            if (_universalProgressBarViewModel != null && _universalProgressBarViewModel.PreviousStatusBar != null)
            {
                _universalProgressBarViewModel.PreviousStatusBar.Execute(null);
            }
        }

        private void Down()
        {
            if (_universalProgressBarViewModel != null && _universalProgressBarViewModel.NextStatusBar != null)
            {
                _universalProgressBarViewModel.NextStatusBar.Execute(null);
            }
        }

        private void GoToIndex(int selectedIndex)
        {
            _selectedIndex = selectedIndex;
            // Every entry is taken to be as tall as OuterBorder; for example, index 2 with a
            // 40-pixel border gives an offset of 80, so the panel's top margin animates to -80 and
            // the third entry moves into view.
            var offset = _selectedIndex * OuterBorder.ActualHeight;

            if (_runningAnimation != null)
            {
                // Stopping the old storyboard keeps two margin animations from competing when the
                // selection changes during a slide.
                _runningAnimation.Stop();
            }

            var animation = new ThicknessAnimation(new Thickness(0.0, -offset, 0.0, 0.0), new Duration(AnimationDuration));
            Storyboard.SetTargetProperty(animation, new PropertyPath(MarginProperty));
            Storyboard.SetTarget(animation, AnimatedPanel);

            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            // Command state is refreshed again once the slide ends, as well as at once below.
            storyboard.Completed += (sender, args) => UpdateUI();
            storyboard.Begin();

            _runningAnimation = storyboard;
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Named parts may not exist yet when the constructor calls this, and the casts require
            // both commands to be RelayCommand instances.
            if (UpButton != null && UpButton.Command != null
                && DownButton != null)
            {
                ((RelayCommand) UpButton.Command).Update();
                ((RelayCommand)DownButton.Command).Update();
            }
            // Asks WPF to re-query CanExecute for commands that rely on CommandManager.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
