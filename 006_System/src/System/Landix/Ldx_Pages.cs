using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;

namespace System.Landix
{
    /// <summary>
    /// One rendered page, made of bands drawn in collection order.
    /// </summary>
    public class TPage
    {
        private BandCollection items;

        public BandCollection Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Sum of band heights: bands of 40, 300 and 20 give 360. With no bands it is 0.
        /// </summary>
        internal int PageHeight()
        {
            int Tret = 0;

            foreach (Band bn in items)
            {
                Tret += bn.BandBase.Height;
            }

            return Tret;
        }

        internal void draw(Graphics _graf, Rectangle _rec)
        {
            // A zero page height makes the Bitmap constructor throw ArgumentException. All bands
            // are drawn off screen and the result is copied at 0,0 in one call.
            Bitmap bmp = new Bitmap(_rec.Width, PageHeight());
            Graphics _gh = Graphics.FromImage(bmp);

            foreach (Band bn in items)
            {
                // _rec is passed by ref, so any change a band makes to it carries over to the
                // following bands.
                bn.BandBase.draw(_gh, ref _rec);
            }

            _graf.DrawImage(bmp, 0, 0);

            bmp.Dispose();
            bmp = null;
        }

        public TPage()
        {
            items = new BandCollection();
        }
    }

    /// <summary>
    /// Typed wrapper over CollectionBase. The indexer casts, so a non-TPage stored through the
    /// untyped list fails on read.
    /// </summary>
    public class TPagesCollection : CollectionBase
    {

        public TPage this[int index]
        {
            get { return (TPage)List[index]; }
            set { List[index] = value; }
        }

        public TPagesCollection()
        {
        }

        public TPagesCollection(TPage[] value)
        {
            this.AddRange(value);
        }

        public Int32 Add(TPage value)
        {
            return List.Add(value);
        }

        public void AddRange(TPage[] value)
        {
            // A null array throws before anything is added.
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                this.Add(value[i]);
            }
        }

        /// <summary>
        /// The typed enumerator lets foreach yield TPage without a cast at each use.
        /// </summary>
        public TPageEnumerator GetEnumerator()
        {
            return new TPageEnumerator(this);
        }

        public class TPageEnumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            private System.Collections.IEnumerable temp;

            public TPageEnumerator(TPagesCollection mappings)
            {
                this.temp = ((System.Collections.IEnumerable)(mappings));
                this.baseEnumerator = temp.GetEnumerator();
            }

            public TPage Current
            {
                get
                {
                    return ((TPage)(baseEnumerator.Current));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return baseEnumerator.Current;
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
