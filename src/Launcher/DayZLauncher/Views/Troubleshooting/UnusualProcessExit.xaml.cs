/*
 * A window bound to UnusualProcessExitViewModel that closes when the view model raises
 * RequestClose and draws itself with software rendering only.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Launcher.ViewModels;
using Utils;

namespace Launcher.Views
{
    /// <summary>
    /// Interaction logic for UnusualProcessExit.xaml
    /// </summary>
    public partial class UnusualProcessExit : Window
    {
        public UnusualProcessExit([NotNull] UnusualProcessExitViewModel vm)
        {
            if (vm == null)
                throw new ArgumentNullException(nameof(vm));

            InitializeComponent();

            DataContext = vm;

            vm.RequestClose += (sender, args) => { Close(); };
        }

        /// <summary>
        /// The HwndSource exists only once the native window has been created, so this override is
        /// the earliest point at which the composition target can be switched to SoftwareOnly. Any
        /// failure is swallowed, and the window then keeps its default rendering mode.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            try
            {
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                if (source != null)
                {
                    var target = source.CompositionTarget;
                    if (target != null)
                    {
                        target.RenderMode = RenderMode.SoftwareOnly;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
