/*
 * Holds chart data series and the collection that owns them. A ChartSerie keeps a caption, a
 * colour and its values, and can report their sum, maximum and minimum. ChartSerieCollection
 * stores series and sets each added one's Parent to itself. After Add, Insert, Remove and CopyTo
 * it forwards Update to the owning ChartSeries, when one was given. Designer attributes decide
 * which properties a property grid shows and how they are serialized.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace System.Landix
{
    #region ChartSerie
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand a series and edit its members in
    /// place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartSerie
    {
        #region Members

        private ChartSerieCollection _parent;
        private ChartValueCollection items;
        private string _text = "";
        private Color _color = Color.Empty;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Hidden and not browsable, so the designer neither shows nor serializes this
        /// back-reference to the holding collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ChartSerieCollection Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Content serialization makes the designer write out the values inside the collection,
        /// which suits a property with no setter.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartValueCollection Items { get { return items; } }
        #endregion

        #region Create Destroy

        public ChartSerie()
        {
            // The value collection is given this series as its owner.
            items = new ChartValueCollection(this);
        }

        public ChartSerie(string label, Color color)
        {
            items = new ChartValueCollection(this);
            this.Text = label;
            this.Color = color;
        }

        #endregion

        #region Public Methods
        public float TotalValue()
        {
            // An empty series totals 0.
            float total = 0;
            foreach (ChartValue value in this.Items)
            {
                total += value.Value;
            }

            return total;
        }

        public float MaxValue()
        {
            // Starting at 0 means an empty series, or one with only negative values, returns 0;
            // values of -3 and -7 give 0.
            float max = 0;
            foreach (ChartValue value in this.Items)
            {
                if (max < value.Value)
                {
                    max = value.Value;
                }
            }

            return max;
        }

        public float MinValue()
        {
            // Starting at float.MaxValue means an empty series returns float.MaxValue; values 4
            // and 9 give 4.
            float min = float.MaxValue;
            foreach (ChartValue value in this.Items)
            {
                if (min > value.Value)
                {
                    min = value.Value;
                }
            }

            return min;
        }
        #endregion
    }
    #endregion

    #region ChartSerieCollection
    [Serializable]
    public class ChartSerieCollection : CollectionBase
    {
        private ChartSeries _parent;

        #region Construtor

        /// <summary>
        /// Only this constructor sets the owner. The other two constructors leave it null, so
        /// Update on such a collection does nothing.
        /// </summary>
        public ChartSerieCollection(ChartSeries parent)
        {
            this._parent = parent;
        }

        public ChartSerie this[int index]
        {
            get { return (ChartSerie)this.List[index]; }
            set { this.List[index] = value; }
        }

        public ChartSerieCollection(ChartSerieCollection value) { this.AddRange(value); }
        public ChartSerieCollection(ChartSerie[] value) { this.AddRange(value); }
        #endregion

        #region Public Methods
        public int Add(ChartSerie value)
        {
            // Parent is set before the add, and Update runs once per Add, so AddRange over n
            // series calls it n times.
            value.Parent = this;
            int aux = this.List.Add(value);

            Update();

            return aux;
        }

        public void AddRange(ChartSerie[] value)
        {
            foreach (ChartSerie serie in value)
            {
                this.Add(serie);
            }
        }

        public void AddRange(ChartSerieCollection value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                this.Add(value[i]);
            }
        }

        public bool Contains(ChartSerie value)
        {
            return this.List.Contains(value);
        }

        public void CopyTo(ChartSerie[] array, int index)
        {
            this.List.CopyTo(array, index);

            Update();
        }

        public int IndexOf(ChartSerie value)
        {
            return this.List.IndexOf(value);
        }

        public void Insert(int index, ChartSerie value)
        {

            // Unlike Add, Insert does not assign value.Parent.
            this.List.Insert(index, value);

            Update();
        }

        /// <summary>
        /// A typed enumerator, so foreach over the collection yields ChartSerie without a cast at
        /// the call site.
        /// </summary>
        public ChartSerieEnumerator GetEnumerator()
        {
            return new ChartSerieEnumerator(this);
        }

        public void Remove(ChartSerie value)
        {
            value.Parent = null;
            this.List.Remove(value);

            Update();
        }
        #endregion

        #region Private Methods
        public void Update()
        {
            if (_parent != null)
            {
                _parent.Update();
            }
        }
        #endregion

        // This class allows you to enumerate over a ChartSerieCollection
        public class ChartSerieEnumerator : IEnumerator
        {
            private IEnumerable temp;
            private IEnumerator baseEnumerator;

            public ChartSerie Current
            {
                // Casts the base item, so anything other than a ChartSerie placed through the
                // untyped list fails here.
                get { return (ChartSerie)this.baseEnumerator.Current; }
            }

            object IEnumerator.Current
            {
                get { return this.baseEnumerator.Current; }
            }

            public ChartSerieEnumerator(ChartSerieCollection mappings)
            {
                this.temp = (IEnumerable)(mappings);
                this.baseEnumerator = temp.GetEnumerator();
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            bool IEnumerator.MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }

            void IEnumerator.Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
    #endregion
}
