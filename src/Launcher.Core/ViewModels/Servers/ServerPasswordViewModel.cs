/*
 * Backs a password prompt for joining a server. The OK command takes the PasswordBox passed as its
 * parameter, copies its text into Password and raises RequestClose with a true result. Cancel
 * raises RequestClose with false and leaves Password as it was. The row given to the constructor
 * is kept in a private property, apart from the notifying ServerRow property.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Utils;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
	public class ServerPasswordViewModel : ViewModel, IRequestCloseDialogViewModel
	{
		private readonly NotifyingProperty<string> PasswordProperty = N.Create("Password", (string)null);

		private readonly NotifyingProperty<ServerRowViewModel> ServerRowProperty = N.Create("ServerRow", (ServerRowViewModel)null);

		private ServerRowViewModel ServerRowViewModel { get; set; }

		public ServerPasswordViewModel(ServerRowViewModel rowViewModel)
		{
			this.ServerRowViewModel = rowViewModel;
			// The text is read from the control when the command runs, because
			// PasswordBox.Password is not a bindable dependency property. Password is set before
			// RequestClose is raised, so a listener that closes the dialog can already read it.
			OkCommand = new RelayCommand<PasswordBox>(p =>
			{
				Password = p.Password;
				RequestClose.Raise(this, new RequestCloseDialogEventArgs(true));
			});

				CancelCommand = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(false)));
		}

		public event EventHandler<RequestCloseDialogEventArgs> RequestClose;

		public ServerRowViewModel ServerRow
		{
			get { return GetValue(ServerRowProperty); }
			set { SetValue(ServerRowProperty, value); }
		}

		public string Password
		{
			get { return GetValue(PasswordProperty); }
			set { SetValue(PasswordProperty, value); }
		}

		public ICommand OkCommand { get; private set; }
		public ICommand CancelCommand { get; private set; }
	}
}
