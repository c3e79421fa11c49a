/*
 * Dynamic data tree node for UI binding: DataItem values are reachable by string key or by integer
 * index, and reading a missing key or index creates an empty entry instead of failing. The table
 * and the list are each created on first use. Setters copy the incoming value into the existing
 * DataItem instead of storing the passed object, so references already handed out see the change.
 * ArrayWrapper is a lazily created view over the same list that adds bulk list operations.
 */
using System.Collections.Generic;
using System;

namespace LightUI
{
    public class CommonDataCollection
    {
        private Dictionary<string, DataItem> m_Table;
        private List<DataItem> m_List;

        private ArrayWrapper m_ArrayWrapper;

        /// <summary>
        /// Highest index that ValidateList will grow the list to.
        /// </summary>
        private const int MaxCount = 65535;

        public CommonDataCollection()
        {
            
        }

        /// <summary>
        /// Empties both stores; the cached ArrayWrapper remains and still views the same list.
        /// </summary>
        public void Clear()
        {
            if (m_Table != null)
            {
                m_Table.Clear();
            }
            if (m_List != null)
            {
                m_List.Clear();
            }
        }

        /// <summary>
        /// Affects string keys only; the indexed list is untouched.
        /// </summary>
        public void Remove(string name)
        {
            if (m_Table != null)
            {
                m_Table.Remove(name);
            }
        }

        public DataItem this[string name]
        {
            get
            {
                if (m_Table == null)
                {
                    m_Table = new Dictionary<string, DataItem>();
                }
                DataItem val;
                // Reading a missing key adds an empty DataItem under it, so lookups alone grow the
                // table.
                if (!m_Table.TryGetValue(name, out val))
                {
                    val = new DataItem();
                    m_Table.Add(name, val);
                }
                return val;
            }
            set
            {
                if (m_Table == null)
                {
                    m_Table = new Dictionary<string, DataItem>();
                }
                DataItem val;
                // An existing entry keeps its identity and receives only the new value.
                if (!m_Table.TryGetValue(name, out val))
                {
                    val = new DataItem();
                    val.val = value.val;
                    m_Table.Add(name, val);
                }
                else
                {
                    val.val = value.val;
                }
            }
        }

        public DataItem this[int idx]
        {
            get
            {
                // Grows the list so that idx is valid: reading index 3 of an empty collection adds
                // four empty items. Indices above MaxCount are not grown, so the access that
                // follows throws unless the list already reaches that far.
                ValidateList(idx);
                return m_List[idx];
            }
            set
            {
                ValidateList(idx);
                // Copies into the existing item, as the string setter does.
                m_List[idx].val = value.val;
            }
        }

        public ArrayWrapper Array
        {
            get
            {
                if (m_ArrayWrapper == null)
                {
                    m_ArrayWrapper = new ArrayWrapper(this);
                }
                return m_ArrayWrapper;
            }
        }

        public int ArraySize
        {
            get
            {
                return m_List == null ? 0 : m_List.Count;
            }
        }

        /// <summary>
        /// A negative index never enters the loop, so ValidateList(-1) only makes sure the list
        /// exists.
        /// </summary>
        private void ValidateList(int idx)
        {
            if (idx > MaxCount)
            {
                return;
            }
            if (m_List == null)
            {
                m_List = new List<DataItem>(32);
            }
            while (m_List.Count <= idx)
            {
                m_List.Add(new DataItem());
            }
        }

        public class ArrayWrapper
        {
            private CommonDataCollection m_Target;

            public ArrayWrapper(CommonDataCollection target)
            {
                m_Target = target;
            }

            public DataItem this[int idx]
            {
                get
                {
                    return m_Target[idx];
                }
                set
                {
                    m_Target[idx] = value;
                }
            }

            public void Clear()
            {
                if (m_Target.m_List != null)
                {
                    m_Target.m_List.Clear();
                }
            }

            public void Reverse()
            {
                if (m_Target.m_List != null)
                {
                    m_Target.m_List.Reverse();
                }
            }

            public void Merge(ArrayWrapper rhs, int start = -1)
            {
                m_Target.ValidateList(-1);
                if (rhs.m_Target.m_List != null)
                {
                    // A negative start appends. The inserted items are the same DataItem objects
                    // as in rhs, so both collections then share them.
                    m_Target.m_List.InsertRange(start < 0 ? m_Target.m_List.Count : start, rhs.m_Target.m_List);
                }
            }

            public void Remove(int start, int count = 1)
            {
                if (m_Target.m_List != null)
                {
                    // RemoveRange throws if start and count reach past the end of the list.
                    m_Target.m_List.RemoveRange(start, count);
                }
            }

            public int Count
            {
                get
                {
                    return m_Target.ArraySize;
                }
            }

            public CommonDataCollection Target
            {
                get
                {
                    return m_Target;
                }
            }
        }
    }
}
