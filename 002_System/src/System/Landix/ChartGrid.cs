using System;
using System.ComponentModel;
using System.Drawing;

namespace System.Landix
{
	/// <summary>
	/// Plot area of a chart: its background, the line colour and the lines on X and Y that
	/// ChartType draws; every property change asks the parent chart to redraw.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartGrid
    { 
        #region Propriedades

        #region BackColor 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public Color BackColor {
            get { return this._backcolor; }
            set { this._backcolor = value; this.Update(); }
        }
        #endregion

        #region LineColor 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public Color LineColor {
            get { return this._linecolor; }
            set { this._linecolor = value; this.Update(); }
        }
        #endregion

        #region DrawLineX 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public bool DrawLineX {
            get { return this._drawlinex; }
            set { this._drawlinex = value; this.Update(); }
        }
        #endregion

        #region DrawLineY 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public bool DrawLineY {
            get { return this._drawliney; }
            set { this._drawliney = value; this.Update(); }
        }
        #endregion

        #endregion

        #region Atributos Privados

        private Chart _parent;
        private Color _backcolor = SystemColors.Window;
        private Color _linecolor = SystemColors.ControlDark;
        private bool _drawlinex = true;
        private bool _drawliney = true;

        #endregion

        #region Construtor
        public ChartGrid(Chart parent)
        {
            this._parent = parent;
        }
        #endregion

        #region Metodos Privados

        #region Update 
        private void Update()
        {
            if (this._parent != null)
                this._parent.Update();
        }

        #endregion

        #endregion
	}
}
