using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace System.Landix
{
    #region TPreViewCollection
    /// <summary>
    /// Typed list of report pages for preview.
    /// Typed wrapper over CollectionBase. The indexer casts, so a non-TPage stored through the
    /// untyped list fails on read.
    /// </summary>
    public class TPagesCollection : CollectionBase
    {
        public TPage this[int index]
        {
            get { return (TPage)this.List[index]; }
            set { this.List[index] = value; }
        }

        public TPagesCollection() : base() { }
        public TPagesCollection(TPage[] value) : this() { this.AddRange(value); }

        public int Add(TPage value)
        {
            return this.List.Add(value);
        }

        public void AddRange(TPage[] value)
        {
            // A null array throws before anything is added.
            foreach (TPage page in value)
            {
                this.Add(page);
            }
        }

        /// <summary>
        /// The typed enumerator lets foreach yield TPage without a cast at each use.
        /// </summary>
        public TPageEnumerator GetEnumerator()
        {
            return new TPageEnumerator(this);
        }

        // This class allows you to enumerate over a TPagesCollection
        public class TPageEnumerator : IEnumerator
        {
            private IEnumerable temp;
            private IEnumerator baseEnumerator;

            public TPage Current
            {
                get { return (TPage)this.baseEnumerator.Current; }
            }

            object IEnumerator.Current
            {
                get { return this.baseEnumerator.Current; }
            }

            public TPageEnumerator(TPagesCollection mappings)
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

    #region Preview
    /// <summary>
    /// One rendered page, made of bands drawn in collection order.
    /// </summary>
    public class TPage
    {
        private BandCollection items = null;
        public BandCollection Items { get { return items; } set { items = value; } }

        /// <summary>
        /// Page height is the sum of the heights of its bands, used to size the off-screen bitmap.
        /// Sum of band heights: bands of 40, 300 and 20 give 360. With no bands it is 0.
        /// </summary>
        internal int PageHeight()
        {
            int altura = 0;

            foreach (Band banda in items)
            {
                altura += banda.BandBase.Height;
            }

            return altura;
        }

        internal void draw(Graphics _graf, Rectangle _rec)
        {
            // A page with no bands gives height zero, and Bitmap rejects a zero size.
            Bitmap imagem = new Bitmap(_rec.Width, this.PageHeight());
            Graphics grafico = Graphics.FromImage(imagem);
            foreach (Band banda in items)
            {
                // Bands receive the rectangle by reference, so each band can move it for the next
                // one.
                banda.BandBase.draw(grafico, ref _rec);
            }
            _graf.DrawImage(imagem, 0, 0);
            grafico.Dispose();
            imagem.Dispose();
            imagem = null;
        }

        public TPage()
        {
            items = new BandCollection();
        }
    }
    #endregion
}
