/*
 * Keeps key/value pairs both in a Dictionary, for lookup by key, and in a List, for lookup by
 * position and for enumeration order; every mutating member updates both so they hold the same
 * pairs. The mutators are internal, so outside the assembly the collection can only be indexed by
 * position or key, searched with ContainsKey, counted and enumerated in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelneNex
{
    /// <summary>
    /// This clas is used to hold dataTables (UDTs) and columns.
    /// It act just like a dictionary, but it has some more methods, and we don't
    /// use the 'out value' parameter that was used by the dictionary to return a value.
    /// </summary>
    public class DataTablesCollections<TKey, TValue> : IEnumerable<TValue>
    {
        private Dictionary<TKey, TValue> m_Dictionary;
        private List<KeyValuePair<TKey, TValue>> m_List;
        /// <summary>
        /// When this is null, IndexOfKey matches keys with their own Equals.
        /// </summary>
        private IEqualityComparer<TKey> _comparer;
        internal DataTablesCollections()
        {
            m_Dictionary = new Dictionary<TKey, TValue>();
            m_List = new List<KeyValuePair<TKey, TValue>>();
        }
        /// <summary>
        /// The Dictionary add runs first, so a duplicate key throws before the list changes.
        /// Returns the new pair's position, which is Count - 1.
        /// </summary>
        internal int Add(TKey key, TValue value)
        {
            m_Dictionary.Add(key, value);
            m_List.Add(new KeyValuePair<TKey, TValue>(key, value));
            return this.Count() - 1;
        }
        /// <summary>
        /// index may equal Count, which appends; pairs at and after index move up one position.
        /// </summary>
        internal void Insert(int index, TKey key, TValue value)
        {
            if (index > this.Count() || index < 0)
                throw new ArgumentOutOfRangeException("index");
            m_Dictionary.Add(key, value);
            m_List.Insert(index, new KeyValuePair<TKey, TValue>(key, value));
        }
        /// <summary>
        /// The number of key/values that are in this object
        /// </summary>
        public int Count()
        {
            return m_List.Count;
        }
        public TValue this[int index]
        {
            get
            {
                return m_List[index].Value;
            }
            // Replaces the value at a position while keeping its key, in both stores.
            internal set
            {
                if (index >= this.Count() || index < 0)
                    throw new ArgumentOutOfRangeException
                       ("index", "'index' must be non-negative and less " +
                                 "than the size of the collection");
                TKey key = m_List[index].Key;
                m_List[index] = new KeyValuePair<TKey, TValue>(key, value);
                m_Dictionary[key] = value;
            }
        }
        public TValue this[TKey key]
        {
            get
            {
                return (m_Dictionary[key]);
            }
            // An existing key is updated in place at its list position; a new key is appended as
            // by Add.
            internal set
            {
                if (m_Dictionary.ContainsKey(key))
                {
                    m_Dictionary[key] = value;
                    m_List[this.IndexOfKey(key)] = new KeyValuePair<TKey, TValue>(key, value);
                }
                else
                {
                    this.Add(key, value);
                }
            }
        }
        public bool ContainsKey(TKey key)
        {
            return m_Dictionary.ContainsKey(key);
        }
        /// <summary>
        /// Finds the position by linear search first; returns false when the key is absent.
        /// </summary>
        internal bool Remove(TKey key)
        {
            if (key == null) { throw new ArgumentNullException("key"); }
            int num = this.IndexOfKey(key);
            if (num >= 0 && m_Dictionary.Remove(key))
            {
                m_List.RemoveAt(num);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Linear scan over the list, so this lookup costs O(n) where the key indexer uses the
        /// dictionary. Returns -1 when the key is absent; with keys a, b, c it gives 1 for b.
        /// </summary>
        internal int IndexOfKey(TKey key)
        {
            if (key == null) { throw new ArgumentNullException("key"); }
            for (int index = 0; index < m_List.Count; ++index)
            {
                KeyValuePair<TKey, TValue> keyValuePair = m_List[index];
                TKey lhs = keyValuePair.Key;
                if (_comparer != null)
                {
                    if (_comparer.Equals(lhs, key))
                        return index;
                }
                else
                {
                    if (lhs.Equals(key))
                        return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// Yields values in list order, the order set by Add and Insert.
        /// </summary>
        public IEnumerator<TValue> GetEnumerator()
        {
            foreach (var item in m_List)
            {
                yield return item.Value;
            }
        } IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
}
