/*
 * Dialog model for typing a server address. It closes the dialog through RequestClose, with true
 * for Connect and false for Cancel. Connect is enabled only while TryParse accepts the text, and
 * callers can use the static TryParse to split the address into host and port.
 */
using System;
using System.Windows.Input;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Asks for a server's address ("host" or "host:port") to join it directly.
    /// </summary>
    public class DirectConnectViewModel : ViewModel, IRequestCloseDialogViewModel
    {
        public const ushort DefaultPort = 2302;

        private string _address;

        public DirectConnectViewModel()
        {
            ConnectCommand = new RelayCommand(
                () => RequestClose.Raise(this, new RequestCloseDialogEventArgs(true)),
                () => IsAddressValid);
            CancelCommand = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(false)));
        }

        public event EventHandler<RequestCloseDialogEventArgs> RequestClose;

        public string Address
        {
            get { return _address; }
            set { SetValue(ref _address, value); }
        }

        public bool IsAddressValid
        {
            get
            {
                string host;
                ushort port;
                return TryParse(Address, out host, out port);
            }
        }

        public ICommand ConnectCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public static bool TryParse(string address, out string host, out ushort port)
        {
            host = null;
            // The port stays 2302 when the address has no colon part, and the host stays null on
            // any failure.
            port = DefaultPort;
            var parts = (address ?? "").Trim().Split(':');
            if (parts.Length > 2 || string.IsNullOrWhiteSpace(parts[0]) || parts[0].IndexOf(' ') > -1)
            {
                return false;
            }
            // Non-numeric ports, values over 65535 and 0 are refused; after a false result the
            // port value has no meaning.
            if (parts.Length == 2 && (!ushort.TryParse(parts[1], out port) || port == 0))
            {
                return false;
            }
            host = parts[0];
            return true;
        }
    }
}
