/*
 * Key-press filters for TextBox controls, called from KeyPress handlers: each one accepts,
 * rewrites or swallows a key through e.Handled, and the bool result says whether the TextBox
 * should apply the key itself. The numeric filters read the decimal separator from
 * Fenvivik_System. To reset a box they use the text from
 * Fenvivik_Object(0).DecimalFormat(nrocasas), called the zero text below. The case filters insert
 * the converted character themselves.
 */
using System;

namespace System.Landix
{
  /// <summary>
  /// Funções aplicadas ao pressionamento de teclas em caixas de texto
  /// 
  /// </summary>
  public static class Fenvivik_KeyPress
  {
    /// <summary>
    /// Verifica se é inteiro
    /// </summary>    
    public static bool IsInteger(ref System.Windows.Forms.KeyPressEventArgs e)
    {
      // Only digits and backspace (char 8) pass; any other key is swallowed and false is returned.
      bool _handled=true;
      if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == (char)8))
        _handled = false;
      e.Handled = _handled;
			return !_handled;
    }
    
    /// <summary>
    /// Verifica se respeita o padrão definido nas configurações de regiões e idiomas do windows
    /// </summary>
    public static bool IsDoubleSinal(ref System.Windows.Forms.TextBox _text, ref System.Windows.Forms.KeyPressEventArgs e, int nrocasas)
    {
      if (_text.ReadOnly || !_text.Enabled)
      {
        e.Handled = true;
        return false;
      }
      // Besides digits, only backspace, the decimal separator and '-' get past here.
      if ((e.KeyChar < '0') || (e.KeyChar > '9'))
      {
        if ((e.KeyChar != (char)8) && (e.KeyChar != Fenvivik_System.DecimalSeparator) && (e.KeyChar != '-'))
        {
          e.Handled = true;
          return false;
        }
      }      
      try
      {
        // '-' toggles the sign instead of being typed: if the text has a minus, its first
        // character is dropped, else a minus is prepended; the key itself is swallowed.
        if (e.KeyChar == '-')
        {
          if (_text.Text.IndexOf('-') >= 0)
          {
            _text.Text = _text.Text.Substring(1);
            _text.SelectionStart = _text.TextLength;
            _text.Modified = true;
            e.Handled = true;
            return false;
          }
          else
          {
            _text.Text = "-" + _text.Text;
            _text.SelectionStart = _text.TextLength;
            _text.Modified = true;
            e.Handled = true;
            return false;
          }
        
        }

        if (e.KeyChar == Fenvivik_System.DecimalSeparator)
        {
          // With all text selected (an empty box counts too, as 0 equals 0), the separator turns
          // the text into "0" plus the separator, e.g. "0,". A second separator is refused, while
          // a first one falls through and is accepted.
          if (_text.SelectionLength == _text.TextLength)
          {
            _text.Text = "0" + Fenvivik_System.DecimalSeparator;
            _text.SelectionStart = _text.TextLength;
            _text.Modified = true;
            e.Handled = true;
            return false;            
          }
          else
          if (_text.Text.IndexOf(Fenvivik_System.DecimalSeparator) >= 0)
          {
            e.Handled = true;
            return false;
          }
        }
        else
        {
          // Only a digit or backspace gets here. A digit over a full selection returns true with
          // e.Handled untouched, so the TextBox replaces the selection; backspace resets the box
          // to the zero text, all selected.
          if (_text.SelectionLength == _text.TextLength)
          {
            if (e.KeyChar == (char)8)
            {
              _text.Text = new Fenvivik_Object(0).DecimalFormat(nrocasas).AsString;
              _text.SelectionStart = _text.Text.Length;
              _text.SelectAll();
              e.Handled = true;
              return false;
            }
            else
              return true;
          }
          else
          {
            if (e.KeyChar == (char)8)
            {              
              // A backspace that would leave just "-" refills the box with the sign plus the zero
              // text and selects the part after the sign. One that would empty the box refills it
              // with the zero text. Any other backspace is left to the TextBox.
              if (_text.SelectedText.Length > 0)
              {
                string _s = _text.Text.Remove(_text.SelectionStart, _text.SelectedText.Length);
                if (_s=="-")
                {
                  _text.Text = "-"+ new Fenvivik_Object(0).DecimalFormat(nrocasas).AsString;
                  _text.SelectionStart = 1;
                  _text.SelectionLength = _text.Text.Length-1;
                  e.Handled = true;
                  return false;
                }
              }
              else if (_text.SelectionStart > 0)
              {
                string _s = _text.Text.Remove(_text.SelectionStart - 1, 1);
                if (_s=="-")
                {
                  _text.Text = "-" + new Fenvivik_Object(0).DecimalFormat(nrocasas).AsString;
                  _text.SelectionStart = 1;
                  _text.SelectionLength = _text.Text.Length-1;
                  e.Handled = true;
                  return false;
                }
                else if (_s=="")
                {
                  _text.Text = new Fenvivik_Object(0).DecimalFormat(nrocasas).AsString;
                  _text.SelectionStart = 0;
                  _text.SelectionLength = _text.Text.Length;
                  e.Handled = true;
                  return false;
                }
              }              
              e.Handled = false;
              return true;
            }
          }
          // Only digits reach this limit. When typing at the end, or after the separator with no
          // selection, a key is refused once the decimals fill nrocasas places. With nrocasas 2,
          // "12,34" gives 5-2=3>2 and blocks, while "12,3" gives 2 and allows. Digits before the
          // separator are not limited.
          int _position = _text.Text.IndexOf(Fenvivik_System.DecimalSeparator);
          if (_position>=0)
          {
            if ((_text.SelectionStart > _text.TextLength - 1) || ((_text.SelectionStart > _position) && (_text.SelectionLength<=0)))
            {             
              if ((_text.TextLength - _position) > nrocasas )
              {
                e.Handled = true;
                return false;
              }

            }
          }
        }

			}catch
			{
        // Any exception while editing swallows the key.
        e.Handled = true;
				return false;
			}
      e.Handled = false;      
      return true;
    }
    /// <summary>
    /// Verifica se respeita o padrão definido nas configurações de regiões e idiomas do windows
    /// </summary>
    public static bool IsDoubleNSinal(ref System.Windows.Forms.TextBox _text, ref System.Windows.Forms.KeyPressEventArgs e, int nrocasas)
    {

      // Same as IsDoubleSinal, but '-' is refused first, so the sign toggle is never reached.
      if ((e.KeyChar < '0') || (e.KeyChar > '9'))
      {
        if ((e.KeyChar != (char)8) && (e.KeyChar != Fenvivik_System.DecimalSeparator))
        {
          e.Handled = true;
          return false;
        }
      }

      return IsDoubleSinal(ref _text, ref e, nrocasas);
    }


    public static void UpperCase(object _Text, System.Windows.Forms.KeyPressEventArgs e)
    {
      UpperCase((System.Windows.Forms.TextBox)_Text,e);
    }
    public static void UpperCase(System.Windows.Forms.TextBox _Text, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (_Text.ReadOnly || !_Text.Enabled)
      {
        e.Handled = true;
        return;
      }
      if (e.KeyChar == (char)8)
        return;
      if (!_Text.AcceptsReturn)
        if (e.KeyChar == (char)13)
        {
          e.Handled = true;
          return;
        }
      // Other control keys (Ctrl+C, Ctrl+V, Esc...) are left to the TextBox, which copies or pastes.
      if (Char.IsControl(e.KeyChar) && e.KeyChar != (char)13)
        return;
      // The caret is saved before Text is reassigned, because the character goes where the removed
      // selection began.
      int _start = _Text.SelectionStart;
      if (_Text.SelectedText.Length>0)
        _Text.Text = _Text.Text.Remove(_Text.SelectionStart, _Text.SelectedText.Length);

      // Room is checked after the selection is removed, so typing over a selection in a full box
      // works; MaxLength 0 counts as no limit. With no room, e.Handled stays false after the
      // selection has already been deleted.
      if (_Text.MaxLength > _Text.TextLength || _Text.MaxLength == 0)
      {
        char _c = e.KeyChar;
        if (Char.IsLower(e.KeyChar))
          _c = Char.ToUpper(e.KeyChar);

        _Text.Text = _Text.Text.Insert(_start, _c.ToString());        
        _Text.SelectionStart = _start + 1;
        // Marking the key handled stops the TextBox from inserting the original key a second time.
        e.Handled = true;
      }
      return;
    }
    public static void LowerCase(object _Text, System.Windows.Forms.KeyPressEventArgs e)
    {
      LowerCase((System.Windows.Forms.TextBox)_Text, e);
    }
    public static void LowerCase(System.Windows.Forms.TextBox _Text, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (_Text.ReadOnly || !_Text.Enabled)
      {
        e.Handled = true;
        return;
      }
      if (e.KeyChar == (char)8)
        return;
      if (!_Text.AcceptsReturn)
        if (e.KeyChar == (char)13)
        {
          e.Handled = true;
          return;
        }
      if (Char.IsControl(e.KeyChar) && e.KeyChar != (char)13)
        return;

      // Same steps as UpperCase, converting to lower case.
      int _start = _Text.SelectionStart;
      if (_Text.SelectedText.Length > 0)
        _Text.Text = _Text.Text.Remove(_Text.SelectionStart, _Text.SelectedText.Length);

      if (_Text.MaxLength > _Text.TextLength || _Text.MaxLength == 0)
      {
        char _c = e.KeyChar;
        if (Char.IsUpper(e.KeyChar))
          _c = Char.ToLower(e.KeyChar);

        _Text.Text = _Text.Text.Insert(_start, _c.ToString());

        _Text.SelectionStart = _start + 1;
        e.Handled = true;
      }
      return;
    }
    public static void IsAlfaNSpace(ref System.Windows.Forms.KeyPressEventArgs e)
    {      
      // Only the space is swallowed; other keys keep e.Handled as it was.
      if (e.KeyChar == ' ')
      {
        e.Handled = true;
        return;
      }
    }



  }
}
