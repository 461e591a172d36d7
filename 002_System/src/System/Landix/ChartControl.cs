/*
 * Hosts a Chart in a Windows Forms user control and repaints it whenever the chart reports a
 * change. The constructor creates the chart with this control as its owner and attaches Update to
 * the chart's OnUpdate event, so every reported change only invalidates the control. OnPaint then
 * asks the chart to draw itself at the control's current size. Resizing and Refresh also just
 * invalidate, leaving all drawing to the next paint message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace System.Landix
{
    [ToolboxBitmap(typeof(ChartControl)),
       DesignTimeVisible(true)]
    public class ChartControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

        public ChartControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            _chart = new Chart( this );
            _chart.OnUpdate += new EventHandler( Update);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                if( this.Chart != null )
                {
                    this.Chart.Dispose();
                }

                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion
        private Chart _chart = null;

        public event EventOnUpdateDelegate OnUpdate;
    

        #region Chart

        [Browsable(true), 
        Description("Controle de apresentação de Chart" ),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
        Category("Chart" ),
        TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter))]
        public Chart Chart
        {
            get
            {
                return _chart;
            }

            set
            {
                // The update handler moves to the new chart, so its changes repaint this control.
                if (_chart != null)
                    _chart.OnUpdate -= new EventHandler(Update);
                _chart = value;
                if (_chart != null)
                    _chart.OnUpdate += new EventHandler(Update);
            }
        }

        #endregion       
     

        protected override void OnPaint ( System.Windows.Forms.PaintEventArgs e)
   	    {
            if( this.Chart != null )
            { 
                // The chart draws over the whole control before base.OnPaint raises Paint, so
                // Paint subscribers draw on top of the chart.
                this.Chart.draw( this.Size, e.Graphics);
            }

            base.OnPaint(e);
        }
        /// <summary>
        /// Resizing repaints the whole chart so its layout fits the new size; base.OnResize is not
        /// skipped, so Resize still reaches its subscribers.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// This method's signature matches EventHandler, so it can be attached to the chart's
        /// OnUpdate event. Both arguments are ignored.
        /// </summary>
        public void Update( Object sender, EventArgs e)
        {
             Invalidate();
        }

        public override void Refresh()
        {
            // Refresh only invalidates, so the repaint waits for the next paint message instead of
            // happening at once.
            base.Invalidate();
        }
    }
}
