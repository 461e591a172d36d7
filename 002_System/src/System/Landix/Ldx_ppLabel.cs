/*
 * Report labels that take values from a data band and draw them. ppLabelBaseRunTime copies a
 * label's bounds, colors, alignment, text and font when constructed, and later paints that
 * snapshot onto a Graphics. ppLabelBase adds report settings and a MaxButton mark that
 * SetValueField raises to the label's Bottom. ppDBLabel overrides SetValueField: it reads its
 * Field from the parent band's DataSource, formats the value, optionally fits the height to the
 * text, sets Text and then updates the mark.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace System.Landix {
  public class ppLabelBaseRunTime {

    internal string Text {
      get { return _text; }
      set { _text = value; }
    }

    internal bool Select {
      get { return _select; }
      set { _select = value; }
    }

    internal string Seltext {
      get { return _seltext; }
      set { _seltext = value; }
    }

    Rectangle _bounds;
    internal Color _backcolor;
    Color _forecolor;
    ContentAlignment _textalign;
    string _text;
    Font _font;
    bool _select;

    string _seltext = "";

    /// <summary>
    /// Bounds, colors and alignment are copied by value and the text and font references are
    /// captured now, so later changes to the label are not seen by draw; only Text, Select and
    /// Seltext can be changed afterwards through the properties above.
    /// </summary>
    public ppLabelBaseRunTime(ppLabelBase _pplabelbase) {
      _bounds = _pplabelbase.Bounds;
      _backcolor = _pplabelbase.BackColor;
      _forecolor = _pplabelbase.ForeColor;
      _textalign = _pplabelbase.TextAlign;
      _text = _pplabelbase.Text;
      _font = _pplabelbase.Font;
    }

    internal virtual void draw(Graphics _graphics) {

      // When selected, the system highlight colors replace the captured back and fore colors.
      if (Select) {

        SolidBrush SelectBackBrush = new SolidBrush(SystemColors.Highlight);
        SolidBrush SelectForeBrush = new SolidBrush(SystemColors.HighlightText);

        _graphics.FillRectangle(SelectBackBrush,
                                _bounds.Left, _bounds.Top, _bounds.Width, _bounds.Height);

        Rectangle rectangle = new Rectangle(_bounds.Left, _bounds.Top, _bounds.Width, _bounds.Height);

        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Near;

        // Only TopCenter and TopRight change the horizontal alignment; every other value, middle
        // and bottom ones included, draws left-aligned from the top of the rectangle.
        if (_textalign == ContentAlignment.TopCenter) {
          sf.Alignment = StringAlignment.Center;
        }
        else if (_textalign == ContentAlignment.TopRight) {
          sf.Alignment = StringAlignment.Far;
        }


        _graphics.DrawString(_text, _font, SelectForeBrush, rectangle, sf);

        SelectBackBrush.Dispose();
        SelectForeBrush.Dispose();
        sf.Dispose();
      }
      else {
        //graficos
        SolidBrush RelatBackBrush = new SolidBrush(_backcolor);
        _graphics.FillRectangle(RelatBackBrush, _bounds.Left, _bounds.Top, _bounds.Width, _bounds.Height);

        SolidBrush RelatForeBrush = new SolidBrush(_forecolor);

        Rectangle rectangle = new Rectangle(_bounds.Left, _bounds.Top, _bounds.Width, _bounds.Height);

        StringFormat sf = new StringFormat();

        sf.Alignment = StringAlignment.Near;

        if (_textalign == ContentAlignment.TopCenter) {
          sf.Alignment = StringAlignment.Center;
        }
        else if (_textalign == ContentAlignment.TopRight) {
          sf.Alignment = StringAlignment.Far;
        }
        
        _graphics.DrawString(_text, _font, RelatForeBrush, rectangle, sf);

        RelatBackBrush.Dispose();
        RelatForeBrush.Dispose();
        sf.Dispose();
      }
    }
  }

  [DesignTimeVisible(false)]
  public class ppLabelBase : Label {

    [Category("Report"),
     Browsable(true)]
    public virtual bool Ajustar {
      get { return _ajustar; }
      set { _ajustar = value; }
    }

    private bool _calculagrupo;
    private bool _ajustar;

    [Browsable(true),
     Category("Report")]
    public virtual string DisplayFormat {
      get { return _displayformat; }
      set { _displayformat = value; }
    }

    [Category("Report"),
    Browsable(true)]
    public virtual bool CalculaGrupo {
      get { return _calculagrupo; }
      set { _calculagrupo = value; }
    }


    string _displayformat = "";

    /// <summary>
    /// Holds the largest Bottom seen across SetValueField calls. It only ever grows, and it ignores
    /// labels whose height is zero.
    /// Tracks the largest Bottom seen so far among sized labels; it only grows, never shrinks
    /// </summary>
    internal int MaxButton;

    public ppLabelBase() {

    }

    protected override void OnResize(EventArgs e) {
      base.OnResize(e);
    }

    internal virtual void CalcField() {
    }

    internal virtual void EsvaziaValorField() {
    }

    internal virtual void SetValueField() {
      if (this.Height > 0) {
        if (this.Bottom > MaxButton)
          MaxButton = this.Bottom;
      }
    }
  }

  [DesignTimeVisible(true)]
  public class ppDBLabel : ppLabelBase {

    public string Field {
      get { return _field; }
      set { _field = value; }
    }

    private string _field = "";

    internal override void SetValueField() {

      string _value = "";
      // The cast requires the label's direct parent to be a ppBandBase; any other parent makes it
      // throw.
      ppBandBase _band = (ppBandBase)this.Parent;
      object _obj = _band.DataSource.FieldByName(this.Field).AsObject;


      _value = "";
      // A null field value shows as an empty string.
      if (_obj != null) {
        _value = _obj.ToString();
      }

      // A non-empty DisplayFormat reformats IFormattable values with a null provider, so the
      // current culture applies; other values keep their ToString text.
      if ((_obj is IFormattable) && (DisplayFormat != null) & (DisplayFormat != String.Empty))
        _value = ((IFormattable)_obj).ToString(DisplayFormat, null);


      if (base.Ajustar) {
        Win32Helper.DT _align;

        // TopLeft measures with DT.TOP, TopCenter with DT.CENTER, and every other alignment with
        // DT.RIGHT.
        if (base.TextAlign == System.Drawing.ContentAlignment.TopLeft)
          _align = Win32Helper.DT.TOP;
        else
          if (base.TextAlign == System.Drawing.ContentAlignment.TopCenter)
          _align = Win32Helper.DT.CENTER;
        else
          _align = Win32Helper.DT.RIGHT;


        // The height is fitted to the text measured at the current client width before Text is
        // set, so the Bottom used for MaxButton below reflects the new height.
        Size size = Win32Helper.GetDrawTextSize(this, _value, base.ClientSize.Width, _align);
        base.Height = size.Height;
      }
      base.Text = _value;

      if (this.Height > 0) {
        if (this.Bottom > MaxButton)
          MaxButton = this.Bottom;
      }
    }
  }
}
