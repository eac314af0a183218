/*
 * Row model for the not-ready dialogs. It pairs an ExtensionInfo with the NotReadyReason it is
 * listed under, and both are change-notifying properties, so a bound row updates if either is
 * reassigned.
 */
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.Views
{
    public class NotReadyItemViewModel : ViewModel
    {
        private readonly NotifyingProperty<ExtensionInfo> ExtensionProperty = N.Create("Extension", (ExtensionInfo) null);
        private readonly NotifyingProperty<NotReadyReason> NotReadyReasonProperty = N.Create("NotReadyReason", NotReadyReason.None);

        public NotReadyItemViewModel(ExtensionInfo extension, NotReadyReason notReadyReason)
        {
            // None marks a mod that is shown only because it was listed earlier and has since
            // recovered.
            NotReadyReason = notReadyReason;
            Extension = extension;
        }

        public ExtensionInfo Extension
        {
            get { return GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        public NotReadyReason NotReadyReason
        {
            get { return GetValue(NotReadyReasonProperty); }
            set { SetValue(NotReadyReasonProperty, value); }
        }
    }
}
