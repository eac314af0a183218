using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;

namespace Utils
{
    public static class TaskExtensions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TaskExtensions));

        /// <summary>Lets the task run on without waiting for it; its failure is logged.</summary>
        public static void Forget(this Task task)
        {
            if (task == null) return;
            task.ContinueWith(t => Logger.Warn("Forgotten task failed", t.Exception),
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>Forgets an outer task and the inner task it produces (Task.Factory.StartNew(async ...)).</summary>
        public static void Forget(this Task<Task> task)
        {
            if (task == null) return;
            ((Task)task).Forget();
            task.ContinueWith(t => t.Result.Forget(), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>A task that becomes true when the handle is signaled, false when the timeout passes first.</summary>
        public static Task<bool> ToTask(this WaitHandle handle, TimeSpan timeout)
        {
            var tcs = new TaskCompletionSource<bool>();
            RegisteredWaitHandle registration = null;
            registration = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) =>
            {
                tcs.TrySetResult(!timedOut);
            }, null, timeout, true);
            tcs.Task.ContinueWith(t => registration.Unregister(null), TaskContinuationOptions.ExecuteSynchronously);
            return tcs.Task;
        }

        /// <summary>A task that completes when the token is cancelled.</summary>
        public static Task AsTask(this CancellationToken token)
        {
            var tcs = new TaskCompletionSource<bool>();
            if (token.IsCancellationRequested)
            {
                tcs.TrySetResult(true);
            }
            else
            {
                token.Register(() => tcs.TrySetResult(true));
            }
            return tcs.Task;
        }
    }
}
