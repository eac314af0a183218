/*
 * Implements IContext on one WPF Dispatcher: each Invoke runs the callback directly when already
 * on that dispatcher's thread and otherwise waits for it there, while InvokeAsync always queues.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Utils.Threading
{
    /// <summary>An <see cref="IContext"/> on a WPF dispatcher.</summary>
    public class DispatcherContext : IContext
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherContext(Dispatcher dispatcher)
        {
            if (dispatcher == null) throw new ArgumentNullException("dispatcher");
            _dispatcher = dispatcher;
        }

        public static DispatcherContext FromCurrentDispatcher()
        {
            return new DispatcherContext(Dispatcher.CurrentDispatcher);
        }

        public void Invoke(Action action)
        {
            if (_dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(action);
            }
        }

        public Task Invoke(Func<Task> func)
        {
            // Returns the task the function produced without awaiting it, so completion of
            // asynchronous work is not waited for.
            return _dispatcher.CheckAccess() ? func() : _dispatcher.Invoke(func);
        }

        /// <summary>Runs the function on the dispatcher's thread, waits for it and returns its result.</summary>
        public T Invoke<T>(Func<T> func)
        {
            return _dispatcher.CheckAccess() ? func() : _dispatcher.Invoke(func);
        }

        public Task InvokeAsync(Action action)
        {
            // Queues even when called on the dispatcher thread; the task ends once the action has
            // run.
            return _dispatcher.InvokeAsync(action).Task;
        }
    }
}
