/*
 * Wraps a DataTable as a record cursor with navigation, searching, editing and field access.
 * Position is an index into the table's DefaultView; setting it to zero or more loads the matching
 * DataRowView into _row, which FieldByName, Edit, Post, Cancel and Delete then act on. A list of
 * Fenvivik_Object buffers, one per column in ordinal order, carries the values. Edit and Append
 * fill the buffers from the row or from defaults, the caller changes them, and Post writes them
 * back and ends the edit. Locate and Search select the matching rows once and keep them, so
 * SearchNext and SearchPrior can step through the matches.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace System.Landix
{
	/// <summary>
	/// Cursor over a DataTable: Position indexes the DefaultView, and one Fenvivik_Object per
	/// column, by ordinal, carries field values between the caller and the current row.
	/// </summary>
	public class Fenvivik_DbDataTable : IDisposable
	{
		/// <summary>
		/// Current index into DefaultView; -1 means no row is selected.
		/// </summary>
		private int _currecyposition = -1;
		/// <summary>
		/// Index into _rows of the current match, moved by SearchNext and SearchPrior.
		/// </summary>
		private int _currecypositionsearch = -1;
		private DataTable _reader;
		private bool disposed = false;
		/// <summary>
		/// Value buffers, one per column; entry i belongs to the column with ordinal i, so it must
		/// be grown together with the column list.
		/// </summary>
		private ArrayList _fenvivik_object;
		private DataRowView _row;
		/// <summary>
		/// Rows matched by the last Locate or Search, in the order given by its sort.
		/// </summary>
		private DataRow[] _rows ;
		/// <summary>
		/// Table the last matches were selected from: either the wrapped table itself or a copy of
		/// its filtered or sorted view.
		/// </summary>
		private DataTable _dtableview;

		public bool IsEmpty
		{
			get { return this.RecordCount <= 0; }
		}
		
		public String TableName
		{
			get { return _reader.TableName; }
			set { _reader.TableName = value; }
		}

		public DataTable DataSource
		{
			get { return _reader; }
			set { _reader = value; }
		}

		/// <summary>
		/// Counts rows in DefaultView, so an active RowFilter lowers the count and only the visible
		/// rows are reachable.
		/// </summary>
		public Int32 RecordCount
		{
			get
			{
				if (_reader != null)
					return _reader.DefaultView.Count;
				else
					return 0;
			}
		}

		public Int32 Position
		{
			get { return _currecyposition; }
			set { 
				// A negative value only clears the index; _row keeps the last loaded row.
				_currecyposition = value; 
				if (value >= 0)
					LoadDataRow(); 
			}
		}
		
		/// <summary>
		/// Takes ownership of Reader, which Dispose later clears and disposes. A buffer is created
		/// for each existing column, and the cursor moves to the first row, if there is one.
		/// </summary>
		public Fenvivik_DbDataTable(DataTable Reader)
		{
			this._fenvivik_object = new ArrayList();
			this._reader = Reader;
			for (int i = 0; i < this._reader.Columns.Count; i++ )
			{
				this._fenvivik_object.Add(new Fenvivik_Object(null));
			}
			this.First();
		}
		
		~Fenvivik_DbDataTable()
		{
			Dispose(false);
		}
		
		/// <summary>
		/// Disposes each buffer but leaves them in the list; ResetFieldsObject and Dispose clear
		/// the list afterwards.
		/// </summary>
		private void ClearFieldsObject()
		{
			foreach(Object ob in this._fenvivik_object)
			{
				Fenvivik_Object _obj = (Fenvivik_Object)ob;
				_obj.Dispose();
			}
		}
		
		/// <summary>
		/// Rebuilds the buffers to match the current column count, dropping any values they held.
		/// </summary>
		public void ResetFieldsObject()
		{
			this.ClearFieldsObject();
			this._fenvivik_object.Clear();
			for (int i = 0; i < this._reader.Columns.Count; i++ )
			{
				this._fenvivik_object.Add(new Fenvivik_Object(null));
			}
		}

		public bool Next()
		{
			// Stops on the last row: with 3 rows and Position 2, it returns false and the position
			// stays at 2.
			if (Position >= this.RecordCount -1)
				return false;
			else
				Position = Position + 1;
			return true;
		}

		public bool Prior()
		{
			if (Position <= 0)
				return false;
			else
				Position = Position - 1;
			return true;
		}

		public bool Last()
		{
			this.Position = -1;
			if (this.RecordCount <= 0)
				return false;
			else
				this.Position = this.RecordCount -1;
			return true;
		}

		public bool First()
		{
			// Resets to -1 first, so on an empty view the cursor ends with no position.
			this.Position = -1;
            if (this.RecordCount <= 0)
				return false;
			else
				this.Position = 0;
			return true;
		}

		/// <summary>
		/// The same buffer instance is returned on every call for a column, so a later call
		/// overwrites the value seen through an earlier reference. The buffer is nulled first so
		/// that a DBNull field reads as null instead of the previous value.
		/// </summary>
		public Fenvivik_Object FieldByName(String _Field)
		{
			Fenvivik_Object _obj = (Fenvivik_Object)this._fenvivik_object[this._reader.Columns[_Field].Ordinal];
			_obj.AsObject = null;
			if (!this._row.Row.IsNull(_Field))
			{
				_obj.AsObject = this._row[_Field];
			}
			return _obj;
		}

		private void LoadDataRow()
		{
			if (_reader.Rows.Count > Position ) 
				this._row = _reader.DefaultView[Position];
		}
		
		/// <summary>
		/// AddNew starts a new row in edit mode; defaults go into the buffers, not the row, and
		/// reach the row only when Post runs.
		/// </summary>
		public bool Append()
		{
			this._row = _reader.DefaultView.AddNew();
			if (this._row != null)
				this.SetDefaultValue();
			return !(this._row == null);
		}

		/// <summary>
		/// Reloads the row at Position, begins the edit and copies every column, by ordinal, into
		/// its buffer. It returns false with _row null when Position is outside the view.
		/// </summary>
		public bool Edit()
		{
			this._row = null;
			if (Position < 0 || this.Position >= this.RecordCount)
				return false;
			this.LoadDataRow();
			this._row.BeginEdit();
			int i = 0;
			foreach(Fenvivik_Object _ob in this._fenvivik_object)
			{
				_ob.AsObject = this._row[i];
				i++;
			}
			return true;
		}
		
		public bool Cancel()
		{
			// Cancelling a row that came from Append detaches it, so no current row remains;
			// otherwise the row at Position is reloaded.
			this._row.CancelEdit();
			if (this._row.Row.RowState == DataRowState.Detached)
				this._row = null;
			else
				this.LoadDataRow();
			return true;
		}
		
		/// <summary>
		/// Writes buffer i to column i. This relies on the list order matching column ordinals,
		/// which the constructor and AddCollumn keep, and it needs an edit begun by Edit or Append.
		/// </summary>
		public bool Post()
		{
			int i = 0;
			foreach(Fenvivik_Object _ob in this._fenvivik_object)
			{
				this._row[i] = _ob.AsObject;
				i++;
			}
			this._row.EndEdit();
			return true;
		}

		public bool Delete()
		{
			// Only rows in the table in the Added, Unchanged or Modified state are removed; a row
			// that is already Deleted or Detached returns false.
			if (this._row.Row.RowState == DataRowState.Added || this._row.Row.RowState == DataRowState.Unchanged || this._row.Row.RowState == DataRowState.Modified)
			{
				_reader.Rows.Remove(this._row.Row);
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool Locate(String sentenca)
		{
			return Locate(sentenca, "");
		}
		
		public bool Locate(String sentenca, String sort)
		{
			// Clears the position first, so a failed search leaves no current row.
			this.Position = -1;
			// Under a row filter or a sort the search runs on a copy of the view's rows in view
			// order, so the index found matches positions in the view.
			if (_reader.DefaultView.RowFilter.Trim().Length > 0 || _reader.DefaultView.Sort.Trim().Length > 0)
				this._dtableview = _reader.DefaultView.ToTable();
			else
				this._dtableview = this._reader;
			this._rows = this._dtableview.Select(sentenca, sort) ;
			if ((this._rows == null) || (this._rows.Length <= 0))
				return false;
			// The first match's index in _dtableview becomes the new Position.
			this.Position = this._dtableview.Rows.IndexOf(this._rows[0]);
			return (this.Position >= 0);
		}
		
		/// <summary>
		/// Resets the match index so that SearchNext starts from the first match found by Locate.
		/// </summary>
		public bool Search(String sentenca)
		{
			this._currecypositionsearch = 0;
			return this.Locate(sentenca);
		}
		
		public bool Search(String sentenca, String sort)
		{
			this._currecypositionsearch = 0;
			return Locate(sentenca, sort);
		}
		
		public bool SearchNext()
		{
			if (this._rows == null)
				return false;
			// Stops on the last match: with 3 matches and the index at 2, it returns false and
			// nothing moves.
			if (this._currecypositionsearch >= this._rows.Length-1) 
				return false;
			this._currecypositionsearch++;
			Position = this._dtableview.Rows.IndexOf(this._rows[this._currecypositionsearch]);
			return true;
		}

		public bool SearchPrior()
		{
			if (this._rows == null)
				return false;
			if (this._currecypositionsearch <=0) 
				return false;
			this._currecypositionsearch--;
			Position = this._dtableview.Rows.IndexOf(this._rows[this._currecypositionsearch]);
			return true;
		}
		
		/// <summary>
		/// Integer, Decimal, DateTime and Boolean map to their CLR types, and any other value gives
		/// a String column. The column rejects nulls, uses _defaultvalue as its default, and gets a
		/// new buffer so the list stays aligned with ordinals.
		/// </summary>
		public void AddCollumn(String _collumnname, Fenvivik_Enum.DataTypes _type, object _defaultvalue)
		{
			Type _newtype = Type.GetType("System.String");
			if (_type == Fenvivik_Enum.DataTypes.Integer)
				_newtype = Type.GetType("System.Int32"); 
			if (_type == Fenvivik_Enum.DataTypes.Decimal)
				_newtype = Type.GetType("System.Decimal"); 
			if (_type == Fenvivik_Enum.DataTypes.DateTime)
				_newtype = Type.GetType("System.DateTime"); 
			if (_type == Fenvivik_Enum.DataTypes.Boolean)
				_newtype = Type.GetType("System.Boolean"); 
			DataColumn _col = new DataColumn(_collumnname, _newtype,"");
			_col.AllowDBNull = false;
			_col.DefaultValue = _defaultvalue;
			this._reader.Columns.Add(_col);
			this._fenvivik_object.Add(new Fenvivik_Object(null));
		}
		
		/// <summary>
		/// Fills each column's buffer for a new row: the column's DefaultValue when it is not a
		/// null reference, otherwise 0 for integer types, 0.0 for Decimal and Double, a fixed
		/// parsed date for DateTime, and an empty string for everything else.
		/// </summary>
		private void SetDefaultValue()
		{
			Fenvivik_Object _ob;
			foreach(DataColumn _col in this._reader.Columns)
			{
				_ob = (Fenvivik_Object)this._fenvivik_object[_col.Ordinal];
				if (_col.DataType == Type.GetType("System.Int64") || 
				    _col.DataType == Type.GetType("System.Int32") || 
				    _col.DataType == Type.GetType("System.Int16") || 
				    _col.DataType == Type.GetType("System.Int8") ||
				    _col.DataType == Type.GetType("System.Byte"))
				{	
					_ob.AsObject = (_col.DefaultValue == null ? (Object)0 : _col.DefaultValue);
				}
				else if (_col.DataType == Type.GetType("System.Decimal") ||
				    	 _col.DataType == Type.GetType("System.Double"))
				{
					_ob.AsObject = (_col.DefaultValue == null ? (Object)(0.0) : (Object)_col.DefaultValue);
				}
				else if (_col.DataType == Type.GetType("System.DateTime"))
				{
					_ob.AsObject = (_col.DefaultValue == null ? (Object)DateTime.Parse("01/01/1970 00:00:00", new System.Globalization.CultureInfo(1046, true)) : _col.DefaultValue);
				}
				else
				{					
					_ob.AsObject = (_col.DefaultValue == null ? "" : _col.DefaultValue);
				}
			}
		}
		
		public object Compute(String expressao, String filtro)
		{
			// A table of its own, so the rows of the last Search stay in _dtableview for SearchNext.
			DataTable _tabela;
			// With a row filter set, the aggregate runs over a copy holding only the visible rows,
			// so the result matches RecordCount.
			if (_reader.DefaultView.RowFilter.Trim().Length > 0)
				_tabela = _reader.DefaultView.ToTable();
			else
				_tabela = this._reader;
			return _tabela.Compute(expressao, filtro);
		}
		
		/// <summary>
		/// Sort and Filter change DefaultView and so what RecordCount counts and what Position
		/// indexes; the position itself is not reset.
		/// </summary>
		public void Sort(String _sort)
		{
			_reader.DefaultView.Sort = _sort;
		}
		
		public void Filter(String _filter)
		{
			_reader.DefaultView.RowFilter = _filter;
		}
		
		/// <summary>
		/// Only an explicit Dispose releases the table, the search copy and the buffers; the
		/// finalizer path just sets the flag.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					if (this._reader != null)
					{
						this._reader.Clear();
						this._reader.Dispose();
						this._reader = null;
					}
					if (this._dtableview != null)
					{
						this._dtableview.Clear();
						this._dtableview.Dispose();
						this._dtableview = null;
					}
					this.ClearFieldsObject();
					this._fenvivik_object.Clear();
					this._fenvivik_object = null;
				}
			}
			this.disposed = true;
		}
		
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
