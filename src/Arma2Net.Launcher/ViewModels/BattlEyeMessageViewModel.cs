/*
 * Holds one BattlEye status message for display: its text, status code, timestamp and severity,
 * each stored as a notifying property so bound views refresh when it changes. It also exposes a
 * command that copies the timestamp and text to the clipboard as a single line.
 */
using System;
using System.Windows.Input;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    class BattlEyeMessageViewModel : ViewModel
    {
        readonly NotifyingProperty<string> MessageProperty = N.Create<string>("Message", null);
        public string Message
        {
            get { return GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Until a caller assigns a code, the status reads as InstallingService.
        /// </summary>
        readonly NotifyingProperty<BattlEyeStatusCode> StatusCodeProperty = N.Create("StatusCode",
                                                                                                BattlEyeStatusCode
                                                                                                    .InstallingService);
        public BattlEyeStatusCode StatusCode
        {
            get { return GetValue(StatusCodeProperty); }
            set { SetValue(StatusCodeProperty, value); }
        }


        /// <summary>
        /// An unset timestamp stays default(DateTime), which is DateTime.MinValue, and it appears
        /// that way in copied text.
        /// </summary>
        readonly NotifyingProperty<DateTime> DateTimeProperty = N.Create("DateTime", default(DateTime));
        public DateTime DateTime
        {
            get { return GetValue(DateTimeProperty); }
            set { SetValue(DateTimeProperty, value); }
        }

        /// <summary>
        /// The severity defaults to Info.
        /// </summary>
        readonly NotifyingProperty<BattlEyeSeverity> SeverityProperty = N.Create("Severity", BattlEyeSeverity.Info);
        public BattlEyeSeverity Severity
        {
            get { return GetValue(SeverityProperty); }
            set { SetValue(SeverityProperty, value); }
        }

        public ICommand CopyToClipboard
        {
            get;
            set;
        }

        public BattlEyeMessageViewModel()
        {
            // The lambda reads DateTime and Message only when the command runs, so the copied line
            // always reflects their latest values, in the form "{DateTime} - {Message}" using
            // DateTime's default string form.
            CopyToClipboard = new RelayCommand(() =>
            {
                ClipboardUtils.SetTextToClipboardSafe(String.Format("{0} - {1}", DateTime, Message));
            });
        }
    }
}
