/*
 * Keeps the notifications shown in the main window and changes the list only through the UI
 * context. Each added notification is watched, and it removes itself when its ActionExecuted event
 * fires. Remove and Clear detach that handler, so a removed notification no longer calls back into
 * this list.
 */
using System;
using System.Collections.ObjectModel;
using SharedResources.Mvvm;
using Utils.Threading;

namespace Launcher.ViewModels
{
	/// <summary>The notification bar of the main window; a notification leaves it once its action ran.</summary>
	internal class NotificationsViewModel : ViewModel, INotificationsViewModel
	{
		private readonly IContext _uiContext;

		public NotificationsViewModel(IContext uiContext)
		{
			_uiContext = uiContext;
			Notifications = new ObservableCollection<INotificationObject>();
			Notifications.CollectionChanged += delegate { NotifyPropertyChanged("HasAnyNotification"); };
		}

		public ObservableCollection<INotificationObject> Notifications { get; private set; }

		public bool HasAnyNotification
		{
			get { return Notifications.Count > 0; }
		}

		public void Add(INotificationObject notification)
		{
			_uiContext.Invoke(() =>
			{
				notification.ActionExecuted += OnActionExecuted;
				Notifications.Add(notification);
			});
		}

		public void Remove(INotificationObject notification)
		{
			_uiContext.Invoke(() =>
			{
				notification.ActionExecuted -= OnActionExecuted;
				Notifications.Remove(notification);
			});
		}

		public void Clear()
		{
			_uiContext.Invoke(() =>
			{
				// Handlers are detached item by item before Clear, which reports no individual
				// removals.
				foreach (var notification in Notifications)
					notification.ActionExecuted -= OnActionExecuted;
				Notifications.Clear();
			});
		}

		private void OnActionExecuted(object sender, EventArgs e)
		{
			// The sender is the notification itself, because the handler is attached to it in Add.
			Remove((INotificationObject)sender);
		}
	}
}
