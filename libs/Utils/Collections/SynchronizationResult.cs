using System.Collections.Generic;

namespace Utils.Collections
{
    /// <summary>What a synchronization of a list with a newer list found: items added, removed and updated.</summary>
    public class SynchronizationResult<T>
    {
        public SynchronizationResult()
        {
            Added = new List<T>();
            Removed = new List<T>();
            Updated = new List<T>();
        }

        public IList<T> Added { get; private set; }

        public IList<T> Removed { get; private set; }

        public IList<T> Updated { get; private set; }

        public bool HasChanges
        {
            get { return Added.Count > 0 || Removed.Count > 0 || Updated.Count > 0; }
        }
    }
}
