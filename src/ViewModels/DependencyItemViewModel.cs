/*
 * Describes one addon dependency row: checkable, checked, loaded, subscribed and missing flags,
 * identity details, and optional extension info. IsSubscribed and IsLoaded each combine a directly
 * set flag with a "super" flag. The getter reports true if either flag is set. Each super setter
 * raises change notification under the combined property's name. Clearing the direct flag can also
 * clear the super flag. FromExtension builds a row that starts subscribed and not missing, using
 * the extension's fields.
 */
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    public class DependencyItemViewModel : ViewModel
    {
        readonly NotifyingProperty<bool> IsCheckableProperty = N.Create("IsCheckable", false);
        public bool IsCheckable
        {
            get { return GetValue(IsCheckableProperty); }
            set { SetValue(IsCheckableProperty, value); }
        }

        readonly NotifyingProperty<bool> IsCheckedProperty = N.Create("IsChecked", false);
        public bool IsChecked
        {
            get { return GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        readonly NotifyingProperty<bool> IsLoadedProperty = N.Create("IsLoaded", false);

        /// <summary>
        /// Reads true when either the direct or the super flag is set; for example, direct false
        /// with super true gives true. Setting false also clears IsSuperSubscribed, but only when
        /// SetValue returns true for the direct flag.
        /// </summary>
        public bool IsSubscribed
        {
            get { return GetValue(IsSubscribedProperty) || IsSuperSubscribed; }
            set
            {
                if (SetValue(IsSubscribedProperty, value) && !value)
                {
                    IsSuperSubscribed = false;
                }
            }
        }

        public bool IsSuperSubscribed
        {
            get { return GetValue(IsSuperSubscribedProperty); }
            set
            {
                SetValue(IsSuperSubscribedProperty, value);
                // IsSubscribed's getter depends on this flag, so notification is raised under
                // IsSubscribed's name to make bindings re-read the combined value.
                NotifyPropertyChanged(IsSubscribedProperty.Name);
            }
        }

        public bool IsSuperLoaded
        {
            get { return GetValue(IsSuperLoadedProperty); }
            set
            {
                SetValue(IsSuperLoadedProperty, value);
                // Raises notification under IsLoaded's name, because IsLoaded's getter also reads
                // this flag.
                NotifyPropertyChanged(IsLoadedProperty.Name);
            }
        }

        public bool IsLoaded
        {
            // Mirrors IsSubscribed: the value is true if either flag is set, and assigning false
            // clears IsSuperLoaded only when SetValue returns true.
            get { return GetValue(IsLoadedProperty) || IsSuperLoaded; }
            set
            {
                if (SetValue(IsLoadedProperty, value) && !value)
                {
                    IsSuperLoaded = false;
                }
            }
        }

        /// <summary>
        /// A new row's state defaults to Ok.
        /// </summary>
        readonly NotifyingProperty<DependencyItemViewModelState> StateProperty = N.Create("State",
                                                                                                      DependencyItemViewModelState
                                                                                                          .Ok);
        public DependencyItemViewModelState State
        {
            get { return GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// These descriptors are declared after the properties that use them. Field initialisers
        /// run before the constructor body, so they already exist when the properties are first
        /// used.
        /// </summary>
        readonly NotifyingProperty<bool> IsSubscribedProperty = N.Create("IsSubscribed", false);

        readonly NotifyingProperty<bool> IsSuperLoadedProperty = N.Create("IsSuperLoaded", false);
        readonly NotifyingProperty<bool> IsSuperSubscribedProperty = N.Create("IsSuperSubscribed", false);

        readonly NotifyingProperty<bool> WasMissingProperty = N.Create("WasMissing", false);

        public bool WasMissing
        {
            get { return GetValue(WasMissingProperty); }
            set { SetValue(WasMissingProperty, value); }
        }

        public Launcher.Extensions.Models.IAddonIdentifier Identifier { get; set; }
        public string DisplayName { get; set; }
        public string AuthorName { get; set; }
        public string Url { get; set; }
        public ulong Size { get; set; }

        public Launcher.Extensions.Models.ExtensionInfo Extension { get; set; }

        public DependencyItemViewModel(Launcher.Extensions.Models.IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size)
        {
            Identifier = identifier;
            DisplayName = displayName;
            AuthorName = authorName;
            Url = url;
            Size = size;
        }

        internal static DependencyItemViewModel FromExtension(Launcher.Extensions.Models.ExtensionInfo ex)
        {
            // The size comes from the extension's FileSystemSpaceRequired. Setting IsSubscribed to
            // true never reaches the branch that clears the super flag, so the row is directly
            // subscribed and not super-subscribed.
            var result = new DependencyItemViewModel(ex.Identifier, ex.DisplayName, ex.Author, ex.Url, ex.FileSystemSpaceRequired);
            result.IsSubscribed = true;
            result.WasMissing = false;
            return result;
        }
    }
}
