/*
 * A Panel that, once given a bitmap, paints as its background the part of that bitmap lying under
 * it when the image is scaled over its parent form. Nested panels then look like windows onto one
 * shared backdrop. Configura hands the bitmap to each PanelTransparente in the form's control
 * tree; without a bitmap the panel paints normally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;

namespace System.Landix
{
  /// <summary>
  /// Implementação do controle de desenho em paineis
  /// </summary>
  /// 
  [System.Drawing.ToolboxBitmap(typeof(PanelTransparente))]
  [DesignTimeVisible(true)]
  [Description("Controle de desenho de painel transparente")]
  public class PanelTransparente : System.Windows.Forms.Panel
  {
    internal Bitmap _backgroundimage;
    internal bool _bmaxstates;
    
    public PanelTransparente()
    {
    }

    /// <summary>
    /// Adds the Left/Top of the control and of each ancestor until a parent whose direct base type
    /// is Form is reached. It returns false if the chain ends first, and then no background is
    /// drawn.
    /// </summary>
    private bool GetHasParentForm(ref Form _form, ref Point _point, Control _control)
    {
      if (_control.Parent==null)
        return false;
      _point.X+=_control.Left;
      _point.Y+=_control.Top;
      if (_control.Parent.GetType().BaseType == typeof(Form))
      {      
        _form = (Form)_control.Parent;        
        return true;
      }
      return GetHasParentForm(ref _form, ref _point, _control.Parent);

    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      if (_backgroundimage == null)
      {
        base.OnPaintBackground(e);
        return;
      }
      Form     _form  = null;
      Point    _point = new Point(0,0);
      if (GetHasParentForm(ref _form, ref _point, this))
      {
        // Maps form pixels to bitmap pixels: a 480-wide image on a 240-wide form gives kx 2, so a
        // panel at X 10 that is 100 wide draws from source x 20, width 200.
        decimal _kx = Convert.ToDecimal(_backgroundimage.Width)/Convert.ToDecimal(_form.Width);
        decimal _ky = Convert.ToDecimal(_backgroundimage.Height)/Convert.ToDecimal(_form.Height);
        int _rx=(int)decimal.Truncate(Math.Round(Convert.ToDecimal(_point.X) * _kx));
        int _ry=(int)decimal.Truncate(Math.Round(Convert.ToDecimal(_point.Y) * _ky));
        int _rw=(int)decimal.Truncate(Convert.ToDecimal(this.Width) * _kx);
        int _rh=(int)decimal.Truncate(Convert.ToDecimal(this.Height) * _ky);

        e.Graphics.DrawImage(_backgroundimage, this.ClientRectangle, new Rectangle(_rx, _ry,
               _rw, _rh), GraphicsUnit.Pixel);

      }

    }  

    public static void Configura(Form _this, Bitmap _image)
    {
      ConfiguraPaineis(_this, _image, (_this.WindowState == FormWindowState.Maximized));      
    }
    private static void ConfiguraPaineis(Control _this, Bitmap _image, bool bmaxform)
    {
      foreach (Control _control in _this.Controls )
      {
        // Only exact PanelTransparente instances get the image, not subclasses, and no repaint is
        // requested here.
        if (_control.GetType() == typeof(PanelTransparente))
        {
          ((PanelTransparente)_control)._backgroundimage = _image;
          ((PanelTransparente)_control)._bmaxstates = bmaxform;
        }
        if (_control.Controls.Count>0)
          ConfiguraPaineis(_control, _image, bmaxform);
      }
    }


  }
}
