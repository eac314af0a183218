/*
 * Window for the game error report view model. It binds to the model, closes on the model's
 * RequestClose, hides the minimize button, forces software rendering, and calls Prepare once
 * loaded. Copy, cut and paste commands are intercepted and redirected to the report's save
 * command.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Launcher.ViewModels;
using SharedResources;

namespace Launcher.Views
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    public partial class DayZErrorReport : Window
    {
        private readonly GameErrorReportViewModel _viewModel;

        public DayZErrorReport(GameErrorReportViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;
            viewModel.RequestClose += (sender, args) => Close();
            Loaded += OnLoaded;
            // Both this handler and the override below run once the native window handle has been
            // created.
            SourceInitialized += (sender, args) =>
            {
                this.HideMinimizeButton();
            };
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Switching the composition target to SoftwareOnly makes this window render without
            // GPU acceleration; any exception is swallowed, so the window still opens.
            try
            {
                // Get the presentation source
                var presentationSource = PresentationSource.FromVisual(this) as HwndSource;
                if (presentationSource != null)
                {
                    HwndTarget target = presentationSource.CompositionTarget;
                    if (target != null)
                        target.RenderMode = RenderMode.SoftwareOnly;
                }
            }
            catch (Exception)
            {
            }
        }

        private async void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Reads the model through DataContext, which the constructor set to the same object as
            // _viewModel; Prepare is awaited after the window has loaded.
            await ((GameErrorReportViewModel) DataContext).Prepare();
        }

        private void CommandManager_OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Marking the event handled stops the normal clipboard action for these three
            // commands; the save command runs only if it exists and can execute at that moment.
            if (e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut ||
                e.Command == ApplicationCommands.Paste)
            {
                if (_viewModel != null &&
                    _viewModel.SaveReportCommand != null &&
                    _viewModel.SaveReportCommand.CanExecute(null))
                {
                    _viewModel.SaveReportCommand.Execute(null);
                }
                e.Handled = true; // to stop further processing of menu
            }
        }
    }
}
