/*
 * A typed list of ChartValue built on CollectionBase, belonging to a ChartSerie. Add links each
 * value back to this collection through its Parent, and Remove clears that link. The nested
 * enumerator lets foreach hand out ChartValue items without casts.
 */
using System;
using System.Collections;

namespace System.Landix
{
    [Serializable()]
    public class ChartValueCollection : CollectionBase
    {
        /// <summary>
        /// Set only by the constructor that takes a ChartSerie; the constructors that copy values
        /// leave it null.
        /// </summary>
        protected internal ChartSerie _parent;

        public ChartValue this[int index]
        {
            get
            {
                return ((ChartValue)(List[index]));
            }
            // Replacing an item neither sets the new value's Parent nor clears the old value's
            // Parent.
            set
            {
                List[index] = value;
            }
        }

        public ChartValueCollection(ChartValue[] value)
        {
            AddRange(value);
        }

        public ChartValueCollection(ChartValueCollection value)
        {
            AddRange(value);
        }

        /// <summary>
        /// Returns the new item's index in the underlying list.
        /// </summary>
        public int Add(ChartValue value)
        {
            value.Parent = this;
            return (List.Add(value));
        }

        public void AddRange(ChartValue[] value)
        {
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        public void AddRange(ChartValueCollection value)
        {
            for (int i = 0; (i < value.Count); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        public bool Contains(ChartValue value)
        {
            return List.Contains(value);
        }

        public void CopyTo(ChartValue[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(ChartValue value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Unlike Add, Insert does not set the value's Parent.
        /// </summary>
        public void Insert(int index, ChartValue value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator, so foreach over this type yields typed ChartValue
        /// items.
        /// </summary>
        public new ChartValueEnumerator GetEnumerator()
        {
            return new ChartValueEnumerator(this);
        }

        public void Remove(ChartValue value)
        {
            // Parent is cleared before the removal, even when the value is not in this list.
            value.Parent = null;
            List.Remove(value);
        }

        public ChartValueCollection(ChartSerie parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Wraps the list's own enumerator: MoveNext and Reset are forwarded, and Current casts the
        /// item to ChartValue.
        /// </summary>
        public class ChartValueEnumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            private System.Collections.IEnumerable temp;

            public ChartValueEnumerator(ChartValueCollection mappings)
            {
                temp = (System.Collections.IEnumerable)(mappings);
                baseEnumerator = temp.GetEnumerator();
            }

            public ChartValue Current
            {
                get
                {
                    return ((ChartValue)(baseEnumerator.Current));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return (baseEnumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

            void System.Collections.IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
