using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;

namespace Utils.Threading.Tasks
{
    /// <summary>
    /// Runs queued work items one after another on the thread pool, in the order they were queued. Items queued before
    /// <see cref="Start"/> wait for it. Each item may carry a tag by which it can be found while it waits or runs.
    /// </summary>
    public class TaskQueue
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TaskQueue));

        private readonly object _lock = new object();
        private readonly LinkedList<Item> _queue = new LinkedList<Item>();
        private Item _current;
        private bool _started;
        private bool _running;

        /// <summary>Raised after each item; its <see cref="TaskQueueFailEventArgs.Exception"/> tells whether it failed.</summary>
        public event EventHandler<TaskQueueFailEventArgs> TaskComplete;

        public void Start()
        {
            lock (_lock)
            {
                _started = true;
            }
            RunNext();
        }

        public void EnqueueTask(string description, Action action, object tag)
        {
            EnqueueTask(description, () =>
            {
                action();
                return Task.FromResult(true);
            }, tag);
        }

        public void EnqueueTask(string description, Func<Task> action, object tag)
        {
            lock (_lock)
            {
                _queue.AddLast(new Item(description, action, tag));
            }
            RunNext();
        }

        /// <summary>True if an item with this tag is waiting or running.</summary>
        public bool FindInQueue(object tag)
        {
            lock (_lock)
            {
                return (_current != null && Equals(_current.Tag, tag)) || _queue.Any(i => Equals(i.Tag, tag));
            }
        }

        /// <summary>Drops every waiting item; the running one finishes.</summary>
        public void CancelAll()
        {
            lock (_lock)
            {
                _queue.Clear();
            }
        }

        private void RunNext()
        {
            Item item;
            lock (_lock)
            {
                if (!_started || _running || _queue.Count == 0) return;
                item = _queue.First.Value;
                _queue.RemoveFirst();
                _current = item;
                _running = true;
            }
            Task.Run(async () =>
            {
                Exception error = null;
                try
                {
                    Logger.DebugFormat("Task started: {0}", item.Description);
                    await item.Action().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    error = ex;
                    Logger.Warn(string.Format("Task failed: {0}", item.Description), ex);
                }
                lock (_lock)
                {
                    _current = null;
                    _running = false;
                }
                try
                {
                    TaskComplete.Raise(this, new TaskQueueFailEventArgs(item.Description, item.Tag, error));
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
                RunNext();
            });
        }

        private sealed class Item
        {
            public Item(string description, Func<Task> action, object tag)
            {
                Description = description;
                Action = action;
                Tag = tag;
            }

            public string Description { get; private set; }
            public Func<Task> Action { get; private set; }
            public object Tag { get; private set; }
        }
    }

    /// <summary>The end of a <see cref="TaskQueue"/> item; <see cref="Exception"/> is null when it succeeded.</summary>
    public class TaskQueueFailEventArgs : EventArgs
    {
        public TaskQueueFailEventArgs(string description, object tag, Exception exception)
        {
            Description = description;
            Tag = tag;
            Exception = exception;
        }

        public string Description { get; private set; }

        public object Tag { get; private set; }

        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return Exception != null ? string.Format("{0} (failed: {1})", Description, Exception.Message) : Description;
        }
    }
}
