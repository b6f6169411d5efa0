using System.Collections.Generic;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Keys in order, each with the values added under it.
    /// </summary>
    public sealed class SortedMultiMap<K, V>
    {
        private readonly SortedDictionary<K, List<V>> map = new SortedDictionary<K, List<V>>();

        private readonly bool distinctValues;

        /// <summary>
        /// With distinctValues a value added twice under a key is kept once.
        /// </summary>
        public SortedMultiMap(bool distinctValues)
        {
            this.distinctValues = distinctValues;
        }

        public IEnumerable<K> Keys
        {
            get { return map.Keys; }
        }

        public void Add(K key, V value)
        {
            List<V> values;
            if (!map.TryGetValue(key, out values))
            {
                map.Add(key, values = new List<V>());
            }
            if (!distinctValues || !values.Contains(value))
            {
                values.Add(value);
            }
        }

        public IEnumerable<V> GetValues(K key)
        {
            List<V> values;
            return map.TryGetValue(key, out values) ? values : new List<V>();
        }

        public void Clear()
        {
            map.Clear();
        }
    }
}
