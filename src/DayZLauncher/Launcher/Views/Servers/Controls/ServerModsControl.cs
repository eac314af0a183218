/*
 * Holds a server's mod collection, the per-status mod counts and two command slots as dependency
 * properties for the control's template. The counts and commands only store what the owner
 * supplies. Mods has a change callback that moves a CollectionChanged subscription from the
 * previous collection to the new one. The handler is static, so the subscription keeps no
 * reference to a control instance.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Launcher.ViewModels.Servers;

namespace Launcher.Views.Servers.Controls
{
    public class ServerModsControl : Control
    {
        /// <summary>
        /// The four count properties default to 0 and are stored as given; nothing in this class
        /// computes them from Mods.
        /// </summary>
        public static readonly DependencyProperty OkModsCountProperty =
            DependencyProperty.Register("OkModsCount", typeof(int), typeof(ServerModsControl), new PropertyMetadata(0));

        public static readonly DependencyProperty WarningModsCountProperty =
            DependencyProperty.Register("WarningModsCount", typeof(int), typeof(ServerModsControl), new PropertyMetadata(0));

        public static readonly DependencyProperty ErrorModCountProperty =
            DependencyProperty.Register("ErrorModCount", typeof(int), typeof(ServerModsControl), new PropertyMetadata(0));

        /// <summary>
        /// ShowModDetails and ShowModDetailsCommand are two separate ICommand slots, both
        /// defaulting to null; this class executes neither.
        /// </summary>
        public static readonly DependencyProperty ShowModDetailsProperty =
            DependencyProperty.Register("ShowModDetails", typeof(ICommand), typeof(ServerModsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty UnknownModCountProperty =
            DependencyProperty.Register("UnknownModCount", typeof(int), typeof(ServerModsControl), new PropertyMetadata(0));

        /// <summary>
        /// Mods is the only property with a callback; every replacement of the collection,
        /// including to or from null, runs PropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty ModsProperty =
            DependencyProperty.Register("Mods", typeof(ObservableCollection<ModViewModel>), typeof(ServerModsControl), new PropertyMetadata(null, PropertyChangedCallback));

        public static readonly DependencyProperty ShowModDetailsCommandProperty =
            DependencyProperty.Register("ShowModDetailsCommand", typeof(ICommand), typeof(ServerModsControl), new PropertyMetadata(null));

        public ICommand ShowModDetailsCommand
        {
            get { return (ICommand) GetValue(ShowModDetailsCommandProperty); }
            set { SetValue(ShowModDetailsCommandProperty, value); }
        }

        public int OkModsCount
        {
            get { return (int)GetValue(OkModsCountProperty); }
            set { SetValue(OkModsCountProperty, value); }
        }

        public int WarningModsCount
        {
            get { return (int)GetValue(WarningModsCountProperty); }
            set { SetValue(WarningModsCountProperty, value); }
        }

        public int ErrorModCount
        {
            get { return (int)GetValue(ErrorModCountProperty); }
            set { SetValue(ErrorModCountProperty, value); }
            
        }

        public ICommand ShowModDetails
        {
            get { return (ICommand) GetValue(ShowModDetailsProperty); }
            set { SetValue(ShowModDetailsProperty, value); }
        }

        public int UnknownModCount
        {
            get { return (int) GetValue(UnknownModCountProperty); }
            set { SetValue(UnknownModCountProperty, value); }
        }

        /// <summary>
        /// The CLR setter is private, so outside code cannot assign Mods through this wrapper.
        /// </summary>
        public ObservableCollection<ModViewModel> Mods
        {
            get { return (ObservableCollection<ModViewModel>)GetValue(ModsProperty); }
            private set { SetValue(ModsProperty, value); }
        }

        /// <summary>
        /// Detaches from the old collection before attaching to the new one. Without the detach, a
        /// collection that was replaced would still raise events into OnCollectionChanged. The null
        /// checks cover the first assignment, whose old value is the null default, and clearing the
        /// property.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
                ((ObservableCollection<ModViewModel>)e.OldValue).CollectionChanged -= OnCollectionChanged;

            if (e.NewValue != null)
                ((ObservableCollection<ModViewModel>)e.NewValue).CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Static handler: sender is the collection that changed, not the control, so it cannot
        /// reach a particular control's properties through sender.
        /// </summary>
        private static void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
        }
    }
}
