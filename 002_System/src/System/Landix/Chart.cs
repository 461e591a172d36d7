/*
 * Holds the settings of one chart and paints them onto a Graphics. The settings are series,
 * titles, legend, axes, grid, back color and chart type. Both constructors create each part with
 * this chart as its owner, and the design-time attributes let a designer expand those parts and
 * serialize them in place. Changing ChartType or BackColor raises OnUpdate so that a listener can
 * react. draw passes one rectangle by reference through the titles, the legend and then a painter
 * object chosen by ChartType. Dispose releases the series.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace System.Landix
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show a Chart held in another property as an
    /// expandable node with its own properties.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart : IDisposable
    {
        #region Field
        /// <summary>
        /// Owning control. When it is null, draw sizes its area from its size argument and skips
        /// the background fill.
        /// </summary>
        private ChartControl _parent;
        private ChartSeries _series;
        private ChartTitles _titles;
        /// <summary>
        /// Starts as the system tooltip color until BackColor is set.
        /// </summary>
        private Color _backcolor = SystemColors.Info;
        /// <summary>
        /// Until it is set, this holds the enum's zero value; draw paints series only for Pie, Bar
        /// and Line.
        /// </summary>
        private ChartTypes _charttype;
        private ChartLegend _legend;
        private ChartXAxis _xaxis;
        private ChartYAxis _yaxis;
        private ChartGrid _grid;

        #endregion


        #region Constructor/Destructor


        /// <summary>
        /// Content serialization makes the designer write the grid's own properties into form code
        /// instead of assigning a new object. Axes, legend, titles and series use the same setting.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(true)]
        public ChartGrid Grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartXAxis XAxis
        {
            get { return _xaxis; }
            set { _xaxis = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartYAxis YAxis
        {
            get { return _yaxis; }
            set { _yaxis = value; }
        }


        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(true)]
        public ChartLegend Legend
        {
            get { return _legend; }
            set { _legend = value; }
        }

        /// <summary>
        /// Only ChartType and BackColor call Update in their setters, so replacing Grid, the axes,
        /// Legend, Titles or Parent raises no OnUpdate.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ChartTypes ChartType
        {
            get { return _charttype; }
            set
            {
                _charttype = value;
                Update();
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartTitles Titles
        {
            get { return _titles; }
            set { _titles = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColor
        {
            get { return _backcolor; }
            set
            {
                _backcolor = value;
                Update();
            }
        }

        /// <summary>
        /// Hidden and not browsable, so the designer neither shows nor writes out the owner link.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public ChartControl Parent
        {
            get{return _parent;}
            set { _parent = value; }
        }

        /// <summary>
        /// Read-only: the series object made by the constructor stays for the chart's whole life,
        /// and Dispose releases it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(true)]
        public ChartSeries Series
        {
            get { return _series; }
        }


        /// <summary>
        /// Leaves Parent null, so until it is set draw takes its area from the size argument and
        /// paints no background.
        /// </summary>
        public Chart()
        {
            _series = new ChartSeries(this);
            _titles = new ChartTitles(this);
            _legend = new ChartLegend(this);
            _xaxis = new ChartXAxis(this);
            _yaxis = new ChartYAxis(this);
            _grid = new ChartGrid(this);
        }


        /// <summary>
        /// Builds the same parts as the parameterless constructor, each owned by this chart, and
        /// also records the owning control.
        /// </summary>
        public Chart(ChartControl parent)
        {
            _parent = parent;
            _series = new ChartSeries(this);
            _titles = new ChartTitles(this);
            _legend = new ChartLegend(this);
            _xaxis = new ChartXAxis(this);
            _yaxis = new ChartYAxis(this);
            _grid = new ChartGrid(this);
        }


        /// <summary>
        /// Destructor
        /// </summary>
        ~Chart()
        {
            Dispose(false);
        }

        /// <summary>
        /// Backing delegate for OnUpdate; it is null while no handler is attached.
        /// </summary>
        private EventHandler r;  

        
        
        /// <summary>
        /// Explicit add and remove combine handlers into r, so Update can test r and invoke it
        /// directly.
        /// </summary>
        public event EventHandler OnUpdate
        {
            add
            {
                r += value;
            }
            remove
            {
                r -= value;
            }
        }

        /// <summary>
        /// Invokes each OnUpdate handler with this chart as the sender; with none attached it does
        /// nothing.
        /// </summary>
        public void Update()
        {
            if (r != null)
                r(this, new EventArgs());
        }


        /// <summary>
        /// Paints in a fixed order: background, titles, legend, then the series through a painter
        /// for ChartType. The same rectangle is passed by reference to each stage, so any stage may
        /// change the area that later stages receive.
        /// </summary>
        public void draw(Size size, System.Drawing.Graphics Graphic)
        {
            // With a parent the area is its client rectangle; without one, a size of 300x200 gives
            // (0,0,300,200).
            Rectangle _rect = Parent != null ? Parent.ClientRectangle : new Rectangle(new Point(0, 0), size);

            // The background is filled only when a parent exists; otherwise the caller's surface
            // shows through.
            if (Parent != null)
                using (SolidBrush fundo = new SolidBrush(BackColor))
                    Graphic.FillRectangle(fundo, _rect);


            if (Titles != null)
                Titles.draw(Graphic, ref _rect);


            if (Legend != null)
                Legend.draw(Graphic, ref _rect);


            if (Series != null && Series.Items != null)
            {
                try
                {
                    // A new painter is built on every call, and no painter instance is kept
                    // between draws.
                    switch (this.ChartType)
                    {
                        case ChartTypes.Pie:
                            ChartTypePie _cp = new ChartTypePie(this);
                            _cp.Draw(size, Graphic, ref _rect);
                            break;
                        case ChartTypes.Bar:
                            ChartTypeBar _cb = new ChartTypeBar(this);
                            _cb.Draw(size, Graphic, ref _rect);
                            break;
                        case ChartTypes.Line:
                            ChartTypeLine _cl = new ChartTypeLine(this);
                            _cl.Draw(size, Graphic, ref _rect);
                            break;
                        // Any other ChartType draws no series, so only the titles and legend
                        // appear.
                        default:
                            break;
                    }
                }
                catch
                {
                    // Any exception while painting series clears the whole surface to beige,
                    // including titles and legend already drawn.
                    Graphic.Clear(Color.Beige);
                }
            }
        }
        #endregion



        #region  Implementação de IDispose

        private bool disposed = false;

        /// <summary>
        /// disposing is true from Dispose() and false from the finalizer. Only the first case
        /// releases Series, and after the first call disposed stays true, so later calls release
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!(this.disposed))
            {
                if (disposing)
                {
                    if (this.Series != null)
                    {
                        this.Series.Dispose();
                    }
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Releases the series and stops the finalizer, which would otherwise call Dispose(false)
        /// later.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }


}
