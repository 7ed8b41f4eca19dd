/*
 * Argument-keyed cache of stacked results, where Value holds the stack top and ZeroValue the base.
 */
using System.Collections;

namespace DevExpress.XtraCharts.Native {
    public struct ValueCacheItem {
        public double Value;
        public double ZeroValue;
        public ValueCacheItem(double value, double zeroValue) {
            Value = value;
            ZeroValue = zeroValue;
        }
    }
	public class ValueHashtable : IEnumerable {
        Hashtable hash = new Hashtable();
        public ValueCacheItem this[double argument] {
            // Unboxes a copy of the stored struct. Reading an argument that is absent fails to
            // unbox, so check Contains first.
            get { return (ValueCacheItem)hash[argument]; }
            set { hash[argument] = value; }
        }
        public void AddNewItem(double argument, ValueCacheItem item) {
            // Throws if the argument is already present; the indexer setter replaces instead.
            hash.Add(argument, item);
        }
        public bool Contains(double argument) {
            return hash.ContainsKey(argument);
        }
        public void Clear() {
            hash.Clear();
        }
        /// <summary>
        /// Yields DictionaryEntry pairs whose values are boxed ValueCacheItem, in hashtable order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return hash.GetEnumerator();
        }
	}
}
