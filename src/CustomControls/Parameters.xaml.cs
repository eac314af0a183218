/*
 * Hosts the launch parameter controls and turns them into a command line. ToString gathers every
 * Parameter kept in the control's Resources, keeps those marked as used and joins their distinct
 * string forms with spaces. The control also fills a Worlds list when it loads. Its filter box,
 * taken from the template, is focused by Ctrl+F or Ctrl+E caught at main-window level, so the
 * shortcuts work wherever focus sits in that window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using Launcher.Controls;
using Utils;

namespace CustomControls
{
    public partial class Parameters
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        /// <summary>
        /// Allocators that are included by default
        /// </summary>
        private static readonly IDictionary<string, Func<string>> DefaultAllocators = new Dictionary<string, Func<string>>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"tbb3malloc_bi", () => "Intel TBB 3 allocator (tbb3malloc_bi)"},
            {"tbb4malloc_bi", () => "Intel TBB 4 allocator (tbb4malloc_bi) (Default)"},
            {"jemalloc_bi", () => "JEMalloc allocator (jemalloc_bi)"},
            {"tcmalloc_bi", () => "TCMalloc allocator (tcmalloc_bi)"},
            {"nedmalloc_bi", () => "NedMalloc allocator (nedmalloc_bi)"},
        };

        /// <summary>
        /// Pairs of an identifier and display text, filled by ReloadWorlds.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> Worlds
        {
            get;
            private set;
        }

        private FilterBox _filterBox;

        public Parameters()
        {
            InitializeComponent();

            Worlds = new ObservableCollection<KeyValuePair<string, string>>();

            // Without a running application or main window the shortcuts are not hooked.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.KeyDown += OnKeyDown;
            }


            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            ReloadWorlds();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FilterRight is looked up in the control template; if it is missing, the shortcut and
            // click handling below stay inactive.
            _filterBox = Template.FindName("FilterRight", this) as FilterBox;

            if (_filterBox != null)
            {
                _filterBox.GotKeyboardFocus += FilterBoxOnGotFocus;
                _filterBox.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key == Key.F || e.Key == Key.E)
                {
                    // Since this handler sees keys for the whole window, it acts only while this
                    // control and the filter box are visible.
                    if (IsVisible && _filterBox != null && _filterBox.IsVisible)
                    {
                        _filterBox.Focus();
                        _filterBox.SelectAll();
                    }
                }
            }
        }

        private void FilterBoxOnGotFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as FilterBox;
            if (box != null)
            {
                box.SelectAll();
            }
        }

        private void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var box = sender as FilterBox;
            // A click into an unfocused filter box is marked handled so it does not reach the box.
            // The box is focused instead, which lets FilterBoxOnGotFocus select all of its text.
            if (box != null && !box.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                box.Focus();
            }
        }

        private void ReloadWorlds()
        {
            try
            {
                Worlds.Add(new KeyValuePair<string, string>("empty", "Empty world"));
            }
            catch (Exception ex)
            {
                // A failure while filling Worlds is logged as a warning and not rethrown.
                Logger.Warn(ex);
            }
        }

        /// <summary>
        /// Lets a Parameters instance be used wherever a string is expected, yielding the same
        /// command line as ToString.
        /// </summary>
        public static implicit operator string(Parameters par)
        {
            return par.ToString();
        }

        /// <summary>
        /// Constructs a command line options string out of the provided parameters
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            try
            {
                // Used parameters rendering "-a", "-b" and "-a" give "-a -b". Parameters not held
                // in Resources are not included, and any exception turns the whole result into an
                // empty string.
                var parameters = Resources.Values.OfType<Parameter>()
                                            .Where(Filter)
                                            .Select(t => t.ToString())
                                            .Distinct();

                return string.Join(" ", parameters);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Keeps only non-null parameters whose IsUsed is set.
        /// </summary>
        private static bool Filter(Parameter parameter)
        {
            if (parameter == null)
            {
                return false;
            }
            if (!parameter.IsUsed)
            {
                return false;
            }

            return true;
        }

        public string GetCommandLine()
        {
            // Same command line as ToString and the implicit string conversion.
            return ToString();
        }
    }
}
