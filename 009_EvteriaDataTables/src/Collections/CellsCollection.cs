using System;
using System.Linq;
using System.Collections.Generic;


namespace Evteria.DataTables.Collections
{
    /// <summary>
    /// A wrapper for a list which as a cell collection
    /// </summary>
    /// <typeparam name="T">The column type</typeparam>
    public class CellsCollection<T> : IEnumerable<T>
    {
        #region Class Members
        /// <summary>
        /// a lit of T
        /// </summary>
        private List<T> m_List;


        #endregion

        #region CTOR

        /// <summary>
        /// Initialize a new instance of CellsCollection
        /// </summary>
        internal CellsCollection()
        {
            m_List = new List<T>();
        }

        #endregion

        #region Properties And Methods

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The index of the new added item</returns>
        internal int Add(T value)
        {
            m_List.Add(value);

            // The new item is always last, so for example the third Add returns 2.
            return Count() - 1;
        }

        /// <summary>
        /// Inserts the specified index at the list
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        internal void Insert(int index, T value)
        {
            // An index equal to Count is allowed and appends at the end.
            if (index > this.Count() || index < 0)
                throw new ArgumentOutOfRangeException("index");

            m_List.Insert(index, value);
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
        public T this[int index]
        {
            get
            {
                return m_List[index];
            }
            internal set
            {
                // Unlike Insert, an index equal to Count is rejected, so the setter only replaces
                // an existing cell and never grows the list.
                if (index >= Count() || index < 0)
                {
                    throw new ArgumentOutOfRangeException("index",
                        "'index' must be non-negative and less than the size of the collection");
                }
                m_List[index] = value;
            }
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        internal bool Remove(T item)
        {
            // Only the first matching item is removed, and false is returned when there is none.
            return m_List.Remove(item);
        }

        /// <summary>
        /// Removes at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        internal void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }

        /// <summary>
        /// Gets the index of the specified item
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        internal int IndexOf(T item)
        {
            return m_List.IndexOf(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator()
        {
            // The iteration is lazy, so changing the list while enumerating makes the list
            // enumerator throw.
            foreach (T item in m_List)
                yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
