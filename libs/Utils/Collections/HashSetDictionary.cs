using System.Collections.Generic;
using System.Linq;

namespace Utils.Collections
{
    /// <summary>A dictionary that maps each key to a set of values.</summary>
    public class HashSetDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
    {
        /// <summary>Adds the value to the key's set, creating the set if needed.</summary>
        public void Add(TKey key, TValue value)
        {
            HashSet<TValue> set;
            if (!TryGetValue(key, out set))
            {
                set = new HashSet<TValue>();
                base.Add(key, set);
            }
            set.Add(value);
        }

        /// <summary>A copy of the key's set, or an empty set.</summary>
        public ISet<TValue> GetSetOrEmpty(TKey key)
        {
            HashSet<TValue> set;
            return TryGetValue(key, out set) ? new HashSet<TValue>(set) : new HashSet<TValue>();
        }
    }
}
