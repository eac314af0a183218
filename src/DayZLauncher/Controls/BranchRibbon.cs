/*
 * Shows a colored ribbon for a named branch. The control holds a list of KnownBranchData entries.
 * Whenever BranchName changes, it looks up the entry whose SteamBranchName matches, ignoring case.
 * A match makes the control visible, with the entry's display name in Tag and its brush as
 * Background. No match collapses the control.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Launcher.Controls
{
    /// <summary>
    /// Plain data record that pairs a branch identifier with the label and brush the ribbon uses
    /// for it; the parameterless constructor allows creation from XAML.
    /// </summary>
    public class KnownBranchData
    {
        [System.Windows.Localizability(System.Windows.LocalizationCategory.Ignore, Readability = System.Windows.Readability.Unreadable, Modifiability = System.Windows.Modifiability.Unmodifiable)] public string SteamBranchName { get; set; }
        [System.Windows.Localizability(System.Windows.LocalizationCategory.Label)] public string DisplayName { get; set; }
        [System.Windows.Localizability(System.Windows.LocalizationCategory.Ignore, Readability = System.Windows.Readability.Unreadable, Modifiability = System.Windows.Modifiability.Unmodifiable)] public Brush RibbonBrush { get; set; }

        public KnownBranchData() { }
        public KnownBranchData(string steamBranchName, string displayName, Brush ribbonBrush)
        {
            SteamBranchName = steamBranchName;
            DisplayName = displayName;
            RibbonBrush = ribbonBrush;
        }
    }

    /// <summary>
    /// Child elements written inside the control in XAML are added to KnownBranches.
    /// </summary>
    [System.Windows.Markup.ContentProperty("KnownBranches")]
    public class BranchRibbon : Control
    {
        [Localizability(LocalizationCategory.Ignore, Readability = Readability.Unreadable, Modifiability = Modifiability.Unmodifiable)]
        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        [Localizability(LocalizationCategory.Ignore, Readability = Readability.Unreadable, Modifiability = Modifiability.Unmodifiable)]
        public ObservableCollection<KnownBranchData> KnownBranches { get; protected set; }


        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName", typeof(string),
                                                typeof(BranchRibbon), new PropertyMetadata(null, PropertyChangedCallback));
        /// <summary>
        /// Runs only when BranchName changes, so entries added to KnownBranches afterwards are not
        /// applied until the name changes again. Example: a new value "Experimental" matches an
        /// entry named "experimental" because the comparison ignores case.
        /// </summary>
        static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BranchRibbon branchRibbon = (BranchRibbon)d;
            // Skips the lookup when KnownBranches is null, which the protected setter allows a
            // subclass to cause.
            if (branchRibbon.KnownBranches == null) return;

            KnownBranchData branch = branchRibbon.KnownBranches.FirstOrDefault(t => string.Equals(t.SteamBranchName, (string)e.NewValue,
                                                                                                        StringComparison.InvariantCultureIgnoreCase));
            if (branch != null)
            {
                branchRibbon.Visibility = Visibility.Visible;
                branchRibbon.Tag        = branch.DisplayName;
                branchRibbon.Background = branch.RibbonBrush;
            }
            else
            {
                // Collapsed removes the ribbon from layout entirely; Tag and Background are reset
                // so the previous branch's label and color do not linger.
                branchRibbon.Visibility = Visibility.Collapsed;
                branchRibbon.Tag        = "";
                branchRibbon.Background = new SolidColorBrush(Colors.Transparent);
            }
        }

        public BranchRibbon()
        {
            KnownBranches = new ObservableCollection<KnownBranchData>();
        }
    }
}
