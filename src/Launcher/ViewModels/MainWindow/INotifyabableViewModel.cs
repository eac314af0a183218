/*
 * Declares a notification carrying a message, a command, a parameter object and an ActionExecuted
 * event. Also declares a view model that keeps notifications in an observable list with add,
 * remove and clear.
 */
using System.Windows.Input;

namespace Launcher.ViewModels
{
    public interface INotificationObject
    {
        event System.EventHandler ActionExecuted;

        ICommand Action { get; }
        string Message { get; }
        object Parameter { get; }
    }

    public interface INotificationsViewModel
    {
        System.Collections.ObjectModel.ObservableCollection<INotificationObject> Notifications { get; }
        bool HasAnyNotification { get; }

        void Add(INotificationObject notification);

        void Remove(INotificationObject notification);

        void Clear();
    }
}
