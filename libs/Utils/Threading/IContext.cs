using System;
using System.Threading.Tasks;

namespace Utils.Threading
{
    /// <summary>A thread context (usually the UI thread) that work can be handed to.</summary>
    public interface IContext
    {
        /// <summary>Runs the action on the context and waits for it to finish.</summary>
        void Invoke(Action action);

        /// <summary>Starts the asynchronous function on the context and returns its task.</summary>
        Task Invoke(Func<Task> func);

        /// <summary>Queues the action on the context without waiting.</summary>
        Task InvokeAsync(Action action);
    }
}
