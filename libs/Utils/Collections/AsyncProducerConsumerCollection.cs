using System.Collections.Generic;
using System.Threading.Tasks;

namespace Utils.Collections
{
    /// <summary>A queue whose consumer awaits items: producers <see cref="Add"/>, the consumer takes what has come.</summary>
    public class AsyncProducerConsumerCollection<T>
    {
        private readonly Queue<T> _items = new Queue<T>();
        private TaskCompletionSource<bool> _available = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public void Add(T item)
        {
            lock (_items)
            {
                _items.Enqueue(item);
                _available.TrySetResult(true);
            }
        }

        /// <summary>Waits until at least one item is there, then takes all items that are there.</summary>
        public async Task<IEnumerable<T>> TakeAllAvailableWaitable()
        {
            while (true)
            {
                Task wait;
                lock (_items)
                {
                    if (_items.Count > 0)
                    {
                        var result = _items.ToArray();
                        _items.Clear();
                        _available = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                        return result;
                    }
                    wait = _available.Task;
                }
                await wait.ConfigureAwait(false);
            }
        }
    }
}
