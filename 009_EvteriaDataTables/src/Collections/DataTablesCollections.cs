using System;
using System.Collections.Generic;
using System.Collections;

namespace Evteria.DataTables.Collections
{
    /// <summary>
    /// A wrapper class for a nested list/dictionary structures
    /// </summary>
    /// <typeparam name="TKey">The type of the key</typeparam>
    /// <typeparam name="TValue">The type of the value</typeparam>
    public class DataTablesCollections<TKey, TValue> : IEnumerable<TValue>
    {
        #region Class Members

        /// <summary>
        /// A dictionary object
        /// </summary>
        private Dictionary<TKey, TValue> m_Dictionary;

        /// <summary>
        /// A list object
        /// </summary>
        private List<KeyValuePair<TKey, TValue>> m_List;

        /// <summary>
        /// The key comparer
        /// </summary>
        private IEqualityComparer<TKey> _comparer;

        #endregion

        #region CTOR

        /// <summary>
        /// Initialize a new instance of DataTablesCollections
        /// </summary>
        internal DataTablesCollections()
        {
            // The dictionary serves lookups by key and the list keeps order and positions, so
            // every change must update both to keep them in step.
            m_Dictionary = new Dictionary<TKey, TValue>();
            m_List = new List<KeyValuePair<TKey, TValue>>();
        }
        #endregion

        #region Properties And Methods

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns>The index of the new added item</returns>
        internal int Add(TKey key, TValue value)
        {
            // The dictionary is updated first so a duplicate or null key throws before the list is
            // touched, leaving both unchanged.
            m_Dictionary.Add(key, value);
            m_List.Add(new KeyValuePair<TKey, TValue>(key, value));

            return Count() - 1;
        }

        /// <summary>
        /// Inserts the specified index at the list
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        internal void Insert(int index, TKey key, TValue value)
        {
            // An index equal to Count is allowed and appends at the end.
            if (index > this.Count() || index < 0)
                throw new ArgumentOutOfRangeException("index");

            // This runs after the range check and before the list insert, so a bad index or key
            // changes neither structure.
            m_Dictionary.Add(key, value);
            m_List.Insert(index, new KeyValuePair<TKey, TValue>(key, value));
        }

        /// <summary>
        /// Gets the count of the collection
        /// </summary>
        /// <returns></returns>
        public Int32 Count()
        {
            return m_List.Count;
        }

        /// <summary>
        /// Gets or set the specified index value
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public TValue this[int index]
        {
            get
            {
                return m_List[index].Value;
            }
            internal set
            {
                if (index >= Count() || index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", "'index' must be non-negative and less than the size of the collection");
                }

                // Setting by position keeps the existing key and replaces only its value in both
                // structures.
                TKey tempKey = m_List[index].Key;  //Don't change the key
                m_List[index] = new KeyValuePair<TKey, TValue>(tempKey, value);
                m_Dictionary[tempKey] = value;

            }
        }

        /// <summary>
        /// Gets or sets the specified key value
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public TValue this[TKey key]
        {
            get
            {
                return m_Dictionary[key];
            }
            internal set
            {
                //If exists, change the value (and also at the list)
                if (m_Dictionary.ContainsKey(key))
                {
                    m_Dictionary[key] = value;
                    // IndexOfKey scans the list, so updating an existing key is linear in the item
                    // count.
                    m_List[IndexOfKey(key)] = new KeyValuePair<TKey, TValue>(key, value);
                }
                //Else, add new key
                else
                {
                    // An unknown key is appended at the end rather than rejected.
                    this.Add(key, value);
                }
            }
        }

        /// <summary>
        /// check if the specified key exists
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool ContainsKey(TKey key)
        {
            return m_Dictionary.ContainsKey(key);

        }

        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        internal bool Remove(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // The position is found before the dictionary removal so the same entry can then be
            // dropped from the list.
            int i = IndexOfKey(key);
            if (i >= 0 && m_Dictionary.Remove(key))
            {
                // Remove the key from the list as well
                m_List.RemoveAt(i);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the index of the specified key
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        internal int IndexOfKey(TKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // This is a linear search in list order that returns the first matching position, or
            // -1 when no key matches.
            for (int i = 0; i < m_List.Count; ++i)
            {
                KeyValuePair<TKey, TValue> kvp = m_List[i];   //Access by index
                TKey tempKey = kvp.Key;

                // Use the default comparer if the equalityComparer wasn't provided
                if (_comparer != null)
                {
                    if (_comparer.Equals(tempKey, key))
                    {
                        return i;
                    }
                }
                else
                {
                    if (tempKey.Equals(key))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TValue> GetEnumerator()
        {
            // Values are yielded in list order, which is the order of adding adjusted by Insert,
            // not the dictionary order.
            foreach (KeyValuePair<TKey, TValue> item in m_List)
                yield return item.Value;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
