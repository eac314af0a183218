/*
 * Wraps delegates as WPF commands. CanExecute and Execute convert the raw parameter to T and call
 * the delegates. Each CanExecuteChanged subscriber is registered both with
 * CommandManager.RequerySuggested, for WPF's automatic requery, and with a private delegate that
 * Update raises on demand. The parameterless variant adapts plain delegates by ignoring the
 * parameter.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace SharedResources
{
    /// <summary>Command with a typed parameter.</summary>
    public class RelayCommand<T> : IUpdateableCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private EventHandler _canExecuteChanged;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <summary>
        /// Each handler goes into both places, so it fires on WPF's requery and on Update; remove
        /// must mirror add.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
                _canExecuteChanged += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
                _canExecuteChanged -= value;
            }
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command can always execute.
            return _canExecute == null || _canExecute(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Convert(parameter));
        }

        public void Update()
        {
            _canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        // XAML hands command parameters over as strings; convert them to T (e.g. an enum value).
        private static T Convert(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T typed)
                return typed;
            // Anything else goes through T's TypeConverter, e.g. the string "Left" for an enum
            // type becomes that member; a value it cannot convert makes the call throw.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(parameter);
        }
    }

    /// <summary>Command without a parameter; CanExecute is re-queried with WPF's CommandManager or <see cref="RelayCommand{T}.Update"/>.</summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : base(execute == null ? (Action<object>)null : _ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }
}
