/*
 * Boxes one value of any type and reads it back through typed accessors, each with a fixed
 * fallback when the value is null: an empty string, 0, false, a set DateTime, or decimal zero. The
 * formatting and string methods replace the stored value with their result and return the same
 * instance, so calls can be chained, as in DelZeroLeft().ZeroLeftPad(6). Fenvivik_DbDataTable uses
 * one instance per column as the value buffer between a caller and a row.
 */
using System;
using System.Windows.Forms;

namespace System.Landix
{
	public class Fenvivik_Object : IDisposable
	{
		private object _object;
		private bool disposed = false;
		
		public string AsString
		{
			get
			{
				if (this._object != null)
					return this._object.ToString();
				else
					return "";
			}
			set
			{
				this._object = value;
			}
		}
		/// <summary>
		/// Convert.ToInt32 throws for a non-null value that cannot be converted, such as
		/// non-numeric text.
		/// </summary>
		public int AsInteger
		{
			get
			{
				if (this._object != null)
					return Convert.ToInt32(this._object);
				else
					return 0;
			}
			set
			{
				this._object = value;
			}
		}
		/// <summary>
		/// Stored as Int32 1 or 0; the value reads true only when it is above zero, so a stored -1
		/// reads false.
		/// </summary>
		public bool AsBoolean
		{
			get
			{
				return (this.AsInteger > 0);
			}
			set
			{
				this._object = Convert.ToInt32(value);
			}
		}
		public DateTime AsDateTime
		{
			get
			{
				if (this._object != null)
					return Convert.ToDateTime(this._object);
				else
					return new DateTime(1900, 1, 1, 0, 0, 0);
			}
			set
			{
				this._object = value;
			}
		}
		public decimal AsDecimal
		{
			get
			{
				if (this._object != null)
					return Convert.ToDecimal(this._object);
				else
					return new decimal(0);
			}
			set
			{
				this._object = value;
			}
		}
		public object AsObject
		{
			get
			{
				return this._object;
			}
			set
			{
				this._object = value;
			}
		}
		public Fenvivik_Object(object _obj)
		{
			this._object = _obj;
		}
		~Fenvivik_Object()
		{
			Dispose(false);
		}
		
		/// <summary>
		/// Left-pads the text form with zeros: "42" with size 5 becomes "00042", and a longer
		/// string is left unchanged.
		/// </summary>
		public Fenvivik_Object ZeroLeftPad(int size)
		{
			this._object = this.AsString.PadLeft(size,'0');
			return this;
		}
		/// <summary>
		/// Strips leading zeros only: "000120" becomes "120", and "000" becomes an empty string.
		/// </summary>
		public Fenvivik_Object DelZeroLeft()
		{
			string _s = this.AsString;
			int _n = 0;
			foreach(char _c in _s)
			{
				if (_c != '0')
					break;
				_n++;
			}
			
			this._object = _s.Substring(_n);
			return this;
		}
		public Fenvivik_Object PadRight(int size)
		{
			this._object = this.AsString.PadRight(size);
			return this;
		}
		public Fenvivik_Object PadLeft(int size)
		{
			this._object = this.AsString.PadLeft(size);
			return this;
		}
		public Fenvivik_Object Round(int ndecimal)
		{
			this._object = Fenvivik_Object.Round(this.AsDecimal, ndecimal);
			return this;
		}
		/// <summary>
		/// Midpoints round away from zero: 2.345 rounded to 2 places gives 2.35, and -2.345 gives
		/// -2.35.
		/// </summary>
		static public decimal Round(decimal value, int ndecimal)
		{
			return decimal.Round(value, ndecimal, MidpointRounding.AwayFromZero);
		}
		public Fenvivik_Object DecimalFormat()
		{
			this._object = this.AsDecimal.ToString("G");
			return this;
		}
		/// <summary>
		/// Fixed-point text in the current culture: 3.14159 with 2 digits becomes "3.14".
		/// </summary>
		public Fenvivik_Object DecimalFormat(int ndigDepvirgula)
		{
			this._object =  this.AsDecimal.ToString("F"+ndigDepvirgula.ToString());
			return this;
		}
		
		/// <summary>
		/// Currency text, with its symbol and separators taken from the current culture.
		/// </summary>
		public Fenvivik_Object DecimalFormatCurrency()
		{
			this._object = this.AsDecimal.ToString("c");
			return this;
		}

		public Fenvivik_Object DecimalFormatCurrency(int ndigDepvirgula)
		{
			this._object =  this.AsDecimal.ToString("c"+ndigDepvirgula.ToString());
			return this;
		}
		public Fenvivik_Object Coma2Point()
		{
			this._object = this.AsString.Replace(',', '.');
			return this;
		}
		public Fenvivik_Object Point2Coma()
		{
			this._object = this.AsString.Replace('.', ',');
			return this;
		}

		/// <summary>
		/// Removes every occurrence of any listed character, one at a time: "a'b'c" with a quote
		/// becomes "abc".
		/// </summary>
		public Fenvivik_Object RemoveChars(Char[] _chars)
		{
			string _s = this.AsString;	
			int _i = _s.IndexOfAny(_chars); 	
			if (_i >= 0)
			{
				do {
					_s = _s.Remove(_i,1); 
					_i = _s.IndexOfAny(_chars); 
				} while (_i >=0);
			}
			this._object = _s;
			return this;
		}
		
		/// <summary>
		/// Strips single quotes from the text form.
		/// </summary>
		public Fenvivik_Object DelSql()
		{
			char[] _delchars = new char[1]; 
			_delchars[0] = '\'';
			return this.RemoveChars(_delchars);		
		}
		/// <summary>
		/// These three methods format with the date, time and date-time patterns held by
		/// Fenvivik_System.
		/// </summary>
		public Fenvivik_Object DateTimeToDataHoraPadrao()
		{
			this._object = this.AsDateTime.ToString(Fenvivik_System.DateTimeFormat);
			return this;
		}
		public Fenvivik_Object DateTimeToDataPadrao()
		{
			this._object = this.AsDateTime.ToString(Fenvivik_System.DateFormat);
			return this;
		}
		public Fenvivik_Object DateTimeToHoraPadrao()
		{
			this._object = this.AsDateTime.ToString(Fenvivik_System.TimeFormat);
			return this;
		}
		/// <summary>
		/// Produces a 14-digit year-to-second stamp with no separators.
		/// </summary>
		public Fenvivik_Object CodMW()
		{
			this._object =  this.AsDateTime.ToString("yyyyMMddHHmmss");
			return this;
		}
		
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
				}
			}
			this.disposed = true;
		}
		
		public void Dispose()
		{

			// Dispose of the object and request that the
			// garbage collector not call the objects finalizer.

			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
