/*
 * Tracks several ordered chains of addon groups, each held as a queue of lists, to tell which
 * addons may come next. GetReachable gathers the head group of every non-empty queue, without
 * duplicates. The queue containing the given addon comes first, and the addon itself is swapped to
 * the front. Take removes an addon from every head group and dequeues heads that become empty, so
 * the next GetReachable exposes the following groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
namespace Launcher.Extensions
{
    public class Orderning
    {
        /// <summary>
        /// The lists are stored as given, so removals made by Take also change the caller's lists.
        /// </summary>
        private readonly List<Queue<List<IAddonIdentifier>>> _queues = new List<Queue<List<IAddonIdentifier>>>();

        public Orderning()
        {
        }

        public Orderning(IEnumerable<IEnumerable<List<IAddonIdentifier>>> chains)
        {
            AddRange(chains);
        }

        public void Add(IEnumerable<List<IAddonIdentifier>> chain)
        {
            var t = new Queue<List<IAddonIdentifier>>();
            foreach (var e in chain)
            {
                t.Enqueue(e);
            }
            _queues.Add(t);
        }

        public void AddRange(IEnumerable<IEnumerable<List<IAddonIdentifier>>> chains)
        {
            foreach (var c in chains)
            {
                Add(c);
            }
        }
        public IEnumerable<IAddonIdentifier> GetReachable(IAddonIdentifier temp)
        {
            var result = new List<IAddonIdentifier>();
            // Chooses the first queue that contains temp in any group, not only in its head. If
            // temp is in a later group, it may be missing from the result, and then no swap
            // happens.
            var firstQueue = _queues.FirstOrDefault(q => q.Any(t => t.Contains(temp)));

            if (firstQueue != null && firstQueue.Count > 0)
            {
                foreach (var element in firstQueue.Peek())
                {
                    if (!result.Contains(element))
                    {
                        result.Add(element);
                    }
                }
            }

            foreach (var queue in _queues.Where(q => q != firstQueue).ToList())
            {
                if (queue.Count > 0)
                {
                    foreach (var element in queue.Peek())
                    {
                        if (!result.Contains(element))
                        {
                            result.Add(element);
                        }
                    }
                }
            }

            // This is a swap, not a shift. Example: [a,b,temp,c] becomes [temp,b,a,c].
            var tempIndex = result.IndexOf(temp);
            if (tempIndex > 0)
            {
                var temp2 = result[0];
                result[0] = result[tempIndex];
                result[tempIndex] = temp2;
            }

            return result;
        }

        /// <summary>
        /// Only the head group of each queue is touched, and List.Remove drops one occurrence. A
        /// null head is skipped without being dequeued.
        /// </summary>
        public void Take(IAddonIdentifier e)
        {
            var nonEmptyQueues = _queues.Where(q => q.Any());
            foreach (var queue in nonEmptyQueues)
            {
                var product = queue.Peek();
                if (product == null)
                {
                    continue;
                }

                if (product.Contains(e))
                {
                    product.Remove(e);
                }

                if (product.Count == 0)
                {
                    queue.Dequeue();
                }
            }
        }
    }
}
