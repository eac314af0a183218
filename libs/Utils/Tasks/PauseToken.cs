/*
 * A source holds one completion task while paused; tokens it hands out share the source and await
 * that task, so every waiter resumes when the source is unpaused. A default token has no source
 * and never waits.
 */
using System.Threading.Tasks;

namespace Utils.Tasks
{
    /// <summary>
    /// Lets asynchronous work wait while its owner has paused it (<see cref="PauseTokenSource"/>). The default token is
    /// never paused.
    /// </summary>
    public struct PauseToken
    {
        private readonly PauseTokenSource _source;

        internal PauseToken(PauseTokenSource source)
        {
            _source = source;
        }

        public bool IsPaused
        {
            get { return _source != null && _source.IsPaused; }
        }

        public Task WaitWhilePausedAsync()
        {
            return _source != null ? _source.WaitWhilePausedAsync() : Task.FromResult(true);
        }
    }

    public class PauseTokenSource
    {
        private readonly object _lock = new object();
        private TaskCompletionSource<bool> _paused;

        public PauseToken Token
        {
            get { return new PauseToken(this); }
        }

        public bool IsPaused
        {
            get { lock (_lock) return _paused != null; }
            set
            {
                lock (_lock)
                {
                    if (value)
                    {
                        // Pausing again keeps the same task, so earlier waiters are not lost.
                        // Continuations run asynchronously, so completing it under the lock does
                        // not run waiters' code inside the lock.
                        if (_paused == null) _paused = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    }
                    else if (_paused != null)
                    {
                        _paused.TrySetResult(true);
                        _paused = null;
                    }
                }
            }
        }

        internal Task WaitWhilePausedAsync()
        {
            lock (_lock)
            {
                // When not paused the wait returns an already completed task.
                return _paused != null ? _paused.Task : Task.FromResult(true);
            }
        }
    }
}
