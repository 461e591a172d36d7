using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Landix
{
	/// <summary>
	/// Keeps a DataGridView and a Fenvivik_DbDataTable on the same record. The table's Position
	/// follows the grid's current row, and the grid follows the table after each navigation or
	/// search call.
	/// </summary>
	public class Fenvivik_DataGrid:IDisposable 
	{
		/// <summary>
		/// Called for every data cell being painted. The handler may replace the brushes and the
		/// font through the ref parameters. Brushes handed back must be SolidBrush, because only
		/// their Color is copied into the cell style.
		/// </summary>
		public delegate void Fenvivik_DataGridDrawRows(string _colname, int _row,ref  Brush BackColorCell,ref  Brush ForeColorCell, ref Font  _font);
		public delegate void Fenvivik_DataGridDrawRowsImage(string _colname, int _row,ref  Brush BackColorCell,ref  Brush ForeColorCell, ref Font  _font, ref Image _image);

		public delegate void Fenvivik_CollumnmHeaderClick(DataGridTextBoxColumn _collumn);

		private DataGridView _dtg;
		private Fenvivik_DbDataTable _ldxdatatable;
		private bool _fullrowselect = false;
		
		private bool disposed = false;
		private int _LastRowIndex = -1;
		private int _LastColIndex = -1;
		private bool _lockchange = false;
		private bool _paintgrid = false;
		private bool _invecolor = false;
		// The copy of the painters' font that the cells paint with, kept while it stays the same.
		private Font _fontcelula;
		Fenvivik_DataGridDrawRows DataGridDrawRows;
		Fenvivik_DataGridDrawRowsImage DataGridDrawRowsImage;
		Fenvivik_CollumnmHeaderClick _collumnmheaderclick;
		private VScrollBar _vsc;
		private HScrollBar _hsc;
		private System.Windows.Forms.DataGrid.HitTestInfo hi;
		public event OnGridCellChangeValue GridCellChangeValue; 
		/// <summary>
		/// The wrapped grid itself. Columns and properties set on it directly bypass this helper's
		/// bookkeeping.
		/// </summary>
		public System.Windows.Forms.DataGridView DataGrid
		{
			get {return _dtg;}
		}
		public Fenvivik_DataGridDrawRows FenvivikDrawProcedure
		{
			get{ return DataGridDrawRows; } 
			set{ DataGridDrawRows = value; }
		}
		public Fenvivik_DataGridDrawRowsImage FenvivikDrawProcedureImagem
		{
			get{ return DataGridDrawRowsImage; } 
			set{ DataGridDrawRowsImage = value; }
		}
		public Fenvivik_CollumnmHeaderClick FenvivikCollumnmHeaderClick
		{
			get{return _collumnmheaderclick;}
			set{ _collumnmheaderclick = value;}
		}
		public bool PaintGrid
		{
			get{return _paintgrid;}
			set{_paintgrid = value;}
		}
		private bool LockChange
		{
			get{return _lockchange;}
			set{_lockchange = value;}
		}
		/// <summary>
		/// Also switches the grid's SelectionMode, so setting this after construction takes effect
		/// at once.
		/// </summary>
		public bool FullRowSelect 
		{
			get{return _fullrowselect;}
			set 
			{
				_fullrowselect = value; 
				if(value) 
					_dtg.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				else 
					_dtg.SelectionMode = DataGridViewSelectionMode.CellSelect;
			} 
		}

		/// <summary>
		/// Reading this is not passive: it calls Sync, which repositions the table on the grid's
		/// current row.
		/// </summary>
		public bool Selected
		{
			get{return Sync();}
		}
		/// <summary>
		/// Returns -1 when the grid has no current cell. The setter keeps the current column, or
		/// uses column 0 when there is no current cell.
		/// </summary>
		public int CurrentRowIndex 
		{
			get{ if (_dtg.CurrentCell == null) return -1; return _dtg.CurrentCell.RowIndex;}
			set{ _dtg.CurrentCell = _dtg[(_dtg.CurrentCell==null)?0:_dtg.CurrentCell.ColumnIndex, value];}
		}
		/// <summary>
		/// The getter requires a current cell, because it reads CurrentCell.ColumnIndex directly.
		/// The setter keeps the current row, or uses row 0.
		/// </summary>
		int CurrentColIndex
		{
			get{ return _dtg.CurrentCell.ColumnIndex;}
			set{ _dtg.CurrentCell = _dtg[value, (_dtg.CurrentCell==null)?0:_dtg.CurrentCell.RowIndex];}
		}
		/// <summary>
		/// Default painter: when PaintGrid is on, even rows (0, 2, 4, ...) get a pale yellow
		/// background and black text. Odd rows keep the grid's own colours.
		/// </summary>
		void FenvivikDrawDefault(string _colname, int _row, ref Brush BackColorCell, ref Brush ForeColorCell, ref Font  _font)
		{
			if(!PaintGrid) return;
			if(_row%2==0)
			{
				// The brushes handed in are replaced, so they are disposed here.
				BackColorCell.Dispose();
				ForeColorCell.Dispose();
				BackColorCell = new SolidBrush(System.Drawing.Color.FromArgb(255,255,153));
				ForeColorCell = new SolidBrush(System.Drawing.Color.Black);
			}
		}
		void FenvivikDrawDefaultImage(string _colname, int _row, ref Brush BackColorCell, ref Brush ForeColorCell, ref Font  _font, ref Image _image)
		{
		}
		/// <summary>
		/// The order matters. The grid is unbound and emptied before events are attached, so
		/// clearing raises no handlers here. AutoGenerateColumns is turned off so that only columns
		/// added through this class appear once LinkDataSet binds the data.
		/// </summary>
		public Fenvivik_DataGrid(DataGridView _DataGrid, Fenvivik_DbDataTable _FenvivikDataTable)
		{
			_dtg = _DataGrid;
			_ldxdatatable = _FenvivikDataTable;
			ClearAllGrid();
			AddTableStyle();
			LinkEvents();
			// CurrentRowIndex is -1 here because the data source was just cleared.
			_LastRowIndex = CurrentRowIndex;
			_LastColIndex = 0;

			FenvivikDrawProcedure = new Fenvivik_DataGridDrawRows(FenvivikDrawDefault);
			FenvivikDrawProcedureImagem = new Fenvivik_DataGridDrawRowsImage(FenvivikDrawDefaultImage);
			FenvivikCollumnmHeaderClick = new Fenvivik_CollumnmHeaderClick(CollumnmHeaderClick);
			_dtg.AutoGenerateColumns = false;
		}
		
		private void dtg_MouseDown(object sender, MouseEventArgs e)
		{
		}
		void CollumnmHeaderClick(DataGridTextBoxColumn _collumn)
		{

		}

		/// <summary>
		/// The finalizer passes false, so it never touches the grid or its events from the
		/// finalizer thread.
		/// </summary>
		~Fenvivik_DataGrid() 
		{
			Dispose(false);			
		}
		private void UnLinkDataSet() 
		{
			_dtg.DataSource = null;
		}
		/// <summary>
		/// Binds the grid to the table's DataSource. The first cell is selected only when there are
		/// records. Sync then aligns the table with whatever row the grid reports as current.
		/// </summary>
		public void LinkDataSet() 
		{
			_dtg.DataSource = _ldxdatatable.DataSource;
			if(_ldxdatatable.RecordCount > 0) SelectCell(0,0);
			Sync();	
		}
		/// <summary>
		/// Método para adicionar uma coluna booleana.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem da coluna em relação a tela, Ex: 20</param>
		/// <param name="_readonly">Seta a coluna como somente leitura</param>
		/// <param name="_type">Tipo do campo</param>
		/// <param name="_valuefalse">Valor do campo falso. Ex: 0, 'N'</param>
		/// <param name="_valuetrue">Valor do campo verdadeiro. Ex: 1 , 'S'</param>
		public void AddCollumnBool(string _caption, string _field, int _percsize, bool _readonly, Fenvivik_Enum.DataTypes _type, Object _valuefalse , Object _valuetrue)
		{
			DataGridViewCheckBoxColumn a = new DataGridViewCheckBoxColumn();
			a.DataPropertyName = _field;
			a.HeaderText = _caption;
			a.ReadOnly = _readonly;
			// Widths are a percentage of the grid's width at the moment the column is added, in
			// integer arithmetic: 500 px at 20 gives 100, and 333 px at 10 gives 33. Resizing the
			// grid later does not rescale them.
			a.Width = _dtg.Width * _percsize  /  100;
			a.TrueValue = _valuetrue;
			a.FalseValue = _valuefalse;
			// RType maps the enum to a CLR type. Any value not listed becomes string.
			a.ValueType = RType(_type);
			_dtg.Columns.Add(a);
		}
		/// <summary>
		/// Método para adicionar um campo combobox editavel.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_readonly">Seta a coluna como somente leitura</param>
		/// <param name="_datasource">Dados que ficarão disponíveis na combobox</param>
		/// <param name="_displaymember">Membro do datasource que é mostrado</param>
		/// <param name="_valuemember">Membro do datasource do conteúdo é fixado</param>
		/// <param name="_type">Tipo da coluna</param>
		public void AddCollumnComboBox(string _caption, string _field, int _percsize, bool _readonly, Object _datasource, string _displaymember, string _valuemember, Fenvivik_Enum.DataTypes _type)
		{
			DataGridViewComboBoxColumn a = new DataGridViewComboBoxColumn();
			a.HeaderText = _caption;
			// Name is the field name here, so the column can be looked up by field. AddCollumn
			// uses the caption as Name instead.
			a.Name = _field;
			a.DataPropertyName = _field;
			a.ReadOnly = _readonly;
			a.Width = _dtg.Width * _percsize  /  100;
			a.DataSource = _datasource;
			a.DisplayMember = _displaymember;
			a.ValueMember = _valuemember;
			a.ValueType = RType(_type);
			_dtg.Columns.Add(a);
		}
		/// <summary>
		/// Método para adicionar uma coluna editável.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_readonly">Seta a coluna como somente leitura</param>
		/// <param name="_type">Tipo do campo</param>
		/// <param name="_format">Formato do campo</param>
		/// <param name="_maxlen">Tamanho máximo do campo</param>
		/// <param name="_casasdecimais">Tamanho da grade onde é mostrada as decimais do campo</param>
		public void AddCollumnEditBox(string _caption, string _field, int _percsize, bool _readonly, Fenvivik_Enum.DataTypes _type, string _format, int _maxlen, int _casasdecimais, HorizontalAlignment _alignment)
		{
			DataGridViewTextBoxColumn a = new DataGridViewTextBoxColumn();
			a.Name = _field;
			a.HeaderText = _caption;
			a.DataPropertyName =_field;
			a.Width = _dtg.Width * _percsize  /  100;
			a.ReadOnly = _readonly;
			a.ValueType = RType(_type);
			a.DefaultCellStyle.Format = _format;
			a.MaxInputLength = _maxlen;
			// Any alignment other than Left or Right, including Center, maps to MiddleCenter.
			a.DefaultCellStyle.Alignment = (_alignment==HorizontalAlignment.Right?DataGridViewContentAlignment.MiddleRight:(_alignment==HorizontalAlignment.Left?DataGridViewContentAlignment.MiddleLeft:DataGridViewContentAlignment.MiddleCenter));
			_dtg.Columns.Add(a);
		}
		/// <summary>
		/// Método para adicionar uma coluna de imagens
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_alignment">Alinhamento da coluna, Esquerda, Direita, Centro</param>
		public void AddCollumnImage(string _caption, string _field, int _percsize, HorizontalAlignment _alignment, Image _imagem)
		{
			DataGridViewImageColumn a = new DataGridViewImageColumn();
			a.HeaderText = _caption;
			a.Name = _field;
			a.ImageLayout = DataGridViewImageCellLayout.Normal;
			a.ValuesAreIcons = false;
			a.Width = _dtg.Width * _percsize  /  100;
			a.ReadOnly =true;
			a.Image = _imagem;
			a.ValueType = typeof(System.Drawing.Image);
			a.DefaultCellStyle.Alignment = (_alignment==HorizontalAlignment.Right?DataGridViewContentAlignment.MiddleRight:(_alignment==HorizontalAlignment.Left?DataGridViewContentAlignment.MiddleLeft:DataGridViewContentAlignment.MiddleCenter));
			_dtg.Columns.Add(a);
		}
		/// <summary>
		/// Types are resolved by name through Type.GetType. Unknown enum values fall back to
		/// System.String.
		/// </summary>
		private System.Type RType(Fenvivik_Enum.DataTypes _type)
		{
			switch (_type) 
			{
				case Fenvivik_Enum.DataTypes.Boolean : return Type.GetType("System.Boolean"); 
				case Fenvivik_Enum.DataTypes.DateTime : return Type.GetType("System.DateTime"); 
				case Fenvivik_Enum.DataTypes.Decimal : return Type.GetType("System.Decimal"); 
				case Fenvivik_Enum.DataTypes.Integer : return Type.GetType("System.Int32"); 
				default: return Type.GetType("System.String"); 
			}

		}
		
		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_nulltext">Valor default quando o campo for nulo.</param>
		/// <param name="_format">Formato do campo. Ex: Para formatar valores como 'R$ 999,99' use 'C'</param>
		/// <param name="_alignment">Alinhamento da coluna, Esquerda, Direita, Centro</param>
		public void AddCollumn(string _caption, string _field, int _percsize, string _nulltext, string _format, HorizontalAlignment _alignment)
		{
			AddCollumn(_caption, _field, _percsize, _nulltext, _format, _alignment, true);
		}
		
		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_nulltext">Valor default quando o campo for nulo.</param>
		/// <param name="_format">Formato do campo. Ex: Para formatar valores como 'R$ 999,99' use 'C'</param>
		/// <param name="_alignment">Alinhamento da coluna, Esquerda, Direita, Centro</param>
		/// <param name="_sort">Se permite sort</param>
		public void AddCollumn(string _caption, string _field, int _percsize, string _nulltext, string _format, HorizontalAlignment _alignment, bool _sort)
		{
			DataGridViewTextBoxColumn _tableStyleColumn = new DataGridViewTextBoxColumn();
			_tableStyleColumn.HeaderText = (_tableStyleColumn.Name = _caption);
			_tableStyleColumn.DataPropertyName = _field;
			_tableStyleColumn.Width = _dtg.Width  *  _percsize  /  100;
			
			_tableStyleColumn.DefaultCellStyle.Format = _format;
			_tableStyleColumn.DefaultCellStyle.Alignment = (_alignment==HorizontalAlignment.Right?DataGridViewContentAlignment.MiddleRight:(_alignment==HorizontalAlignment.Left?DataGridViewContentAlignment.MiddleLeft:DataGridViewContentAlignment.MiddleCenter));
			_tableStyleColumn.DefaultCellStyle.NullValue = _nulltext;
			// DataSourceNullValue is set too, so a cell showing the null text maps back to that
			// same text, not to DBNull.
			_tableStyleColumn.DefaultCellStyle.DataSourceNullValue = _nulltext;
			_tableStyleColumn.ReadOnly = true;
			_tableStyleColumn.SortMode = (_sort?DataGridViewColumnSortMode.Automatic:DataGridViewColumnSortMode.NotSortable);
			_dtg.Columns.Add(_tableStyleColumn);
			
		}
		/// <summary>
		/// Método para adicionar uma coluna. Alinhamento default HorizontalAlignment.Left;
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		public void AddCollumn(string _caption, string _field, int _percsize)
		{
			AddCollumn(_caption, _field, _percsize, "", "", HorizontalAlignment.Left, true);
		}

		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		public void AddCollumn(string _caption, string _field, int _percsize, bool _sort, bool _visible)
		{
			AddCollumn(_caption, _field, _percsize, "", "", HorizontalAlignment.Left, _sort);
			_dtg.Columns[_dtg.Columns.Count - 1].Visible = _visible;
		}
		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		public void AddCollumn(string _caption, string _field, int _percsize, bool _sort)
		{
			AddCollumn(_caption, _field, _percsize, "", "", HorizontalAlignment.Left, _sort);
		}
		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		public void AddCollumn(string _caption, string _field, int _percsize, HorizontalAlignment _alignment)
		{
			AddCollumn(_caption, _field, _percsize, "", "", _alignment, true);
		}
		/// <summary>
		/// Método para adicionar uma coluna.
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_sort">Se o campo pode ou não dar sort</param>
		public void AddCollumn(string _caption, string _field, int _percsize, HorizontalAlignment _alignment, bool _sort)
		{
			AddCollumn(_caption, _field, _percsize, "", "", _alignment, _sort);
		}
		/// <summary>
		/// Método para adicionar uma coluna. Alinhamento default = HorizontalAlignment.Left;
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_nulltext">Valor default quando o campo for nulo.</param>
		/// <param name="_format">Formato do campo. Ex: Para formatar valores como 'R$ 999,99' use 'C'</param>
		public void AddCollumn(string _caption, string _field, int _percsize, string _nulltext, string _format)
		{
			AddCollumn(_caption, _field, _percsize, _nulltext, _format, HorizontalAlignment.Left, true);
		}
		/// <summary>
		/// Método para adicionar uma coluna. Alinhamento default = HorizontalAlignment.Left;
		/// </summary>
		/// <param name="_caption">Cabeçalho da coluna</param>
		/// <param name="_field">Campo do dataset</param>
		/// <param name="_percsize">Porcentagem do campo em relação a tela. Ex: 20</param>
		/// <param name="_nulltext">Valor default quando o campo for nulo.</param>
		/// <param name="_format">Formato do campo. Ex: Para formatar valores como 'R$ 999,99' use 'C'</param>
		public void AddCollumn(string _caption, string _field, int _percsize, string _nulltext, string _format, bool _sort)
		{
			AddCollumn(_caption, _field, _percsize, _nulltext, _format, HorizontalAlignment.Left, _sort);
		}

		/// <summary>
		/// Método para apagar todas as colunas da grid.
		/// </summary>
		private void ClearAllGrid()
		{
			this.UnLinkDataSet();
			_dtg.Columns.Clear();
		}
		
		private void AddTableStyle() 
		{
		}
		/// <summary>
		/// Método para sincronizar os objetos que estão ligados a classe Fenvivik_DataTable e a classe Fenvivik_DataGrid.
		/// </summary>
		/// <returns>Verdadeiros caso a sincronia ocorra corretamente e falso caso contrario</returns>
		public bool Sync() 
		{
			if(CurrentRowIndex<0)return false;
			_ldxdatatable.Position = CurrentRowIndex-1;
			return _ldxdatatable.Next();
		}
		/// <summary>
		/// Método para setar ou resetar a cor de fundo do grid quando a linha é selecionada.
		/// </summary>
		public bool InvertSelectColor
		{
			get{return _invecolor;}
			set{ _invecolor = value;}
		}
		/// <summary>
		/// Método para redesenhar o Grid.
		/// </summary>
		public void Redraw()
		{
			_dtg.Update();
		}
		/// <summary>
		/// Método para retornar um objeto (Landix) contendo um campo de um determinado registro a ser determinado com o Método Select, First, Next, Prior, Last.
		/// </summary>
		/// <param name="Field">Campo Desejado. Ex: NUMPED</param>
		/// <returns>Retorna um objeto Landix contendo um valor do campo de um determinado registro.</returns>
		public Fenvivik_Object FieldByName(string Field) 
		{
			return _ldxdatatable.FieldByName(Field);
		}
		/// <summary>
		/// Método para mover o cursor para o primeiro registro da grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool First() 
		{
			bool moveu = _ldxdatatable.First();
			if (moveu) 
			{
				CurrentRowIndex = _ldxdatatable.Position;
				// CurrentColIndex needs a current cell here. The setter on the line above has just
				// made one.
				SelectCell(_ldxdatatable.Position, CurrentColIndex);
			}
			return moveu;
		}
		/// <summary>
		/// Método para mover o cursor para o último registro da grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Last() 
		{
			bool moveu = _ldxdatatable.Last();
			if (moveu) 
			{
				CurrentRowIndex = _ldxdatatable.Position;
				SelectCell(_ldxdatatable.Position, CurrentColIndex);
			}
			return moveu;
		}
		/// <summary>
		/// Método para mover o cursor para o próximo registro da grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Next() 
		{
			bool moveu = _ldxdatatable.Next();
			if (moveu) 
			{
				CurrentRowIndex = _ldxdatatable.Position;
				SelectCell(_ldxdatatable.Position, CurrentColIndex);
			}
			return moveu;
		}
		/// <summary>
		/// Método para mover o cursor para o registro anterior da grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Prior()
		{
			bool moveu = _ldxdatatable.Prior();
			if (moveu) 
			{
				CurrentRowIndex = _ldxdatatable.Position;
				SelectCell(_ldxdatatable.Position, CurrentColIndex);
			}
			return moveu;
		}
		/// <summary>
		/// Método para colocar a tabela em modo de edição..
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Edit() 
		{
			// Selected runs Sync first, so the edit applies to the row the grid shows as current.
			if(!Selected) return false;
			return _ldxdatatable.Edit();
		}
		/// <summary>
		/// Método para cancelar as últimas alterações que foram realizadas na grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Cancel()
		{
			return _ldxdatatable.Cancel();
		}
		/// <summary>
		/// Método para adicionar um registro vazio, no fim da grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Append() 
		{
			return _ldxdatatable.Append();
		}
		/// <summary>
		/// Método para apagar o registro selecionado. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Delete() 
		{
			if (!Selected) return false;
			if (_ldxdatatable.Delete()) 
			{
				// After a delete, the table is re-aligned with whatever row the grid now reports
				// as current.
				Sync();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Método para gravar no banco de dados o que foi alterado na grid. 
		/// </summary>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Post() 
		{
			if(_ldxdatatable.Post()) 
			{
				// Repaints before re-syncing, so the saved values are on screen when the table is
				// repositioned.
				Redraw();
				Sync();
				return true;
			} 
			return false;			
		}
		/// <summary>
		/// Método para posicionar no registro da grid que é determinado por parâmetros SQL.
		/// </summary>
		/// <param name="sentenca">Parâmetro SQL para fazer a localização. Ex: 'NUMPED=1'</param>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado ao localizar.</returns>
		public bool Locate(string sentenca) 
		{
			bool encontrou = _ldxdatatable.Locate(sentenca);
			// After a successful locate or search, the grid jumps to the found row in column 0.
			// The table is then re-synced to it.
			if (encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}
		
		/// <summary>
		/// Método para posicionar no registro da grid que é determinado por parâmetros SQL.
		/// </summary>
		/// <param name="sentenca">Parâmetro SQL para fazer a localização. Ex: 'NUMPED=1'</param>
		/// <param name="sort">Indica o campo o qual o Dataset será ordenado. Ex: NOMECLI</param>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado ao localizar.</returns>
		public bool Locate(string sentenca, string sort)
		{
			bool encontrou = _ldxdatatable.Locate(sentenca, sort);
			if (encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}
		/// <summary>
		/// Método para procurar e mover para o registro que é determinade por parâmetros SQL.
		/// </summary>
		/// <param name="sentenca">Parâmetro SQL para fazer a localização. Ex: 'NOMECLI like('%ES%')'</param>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado ao localizar.</returns>
		public bool Search(string sentenca) 
		{
			bool encontrou = _ldxdatatable.Search(sentenca);
			if (encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}
		public bool Search(string sentenca, string sort)
		{
			bool encontrou = _ldxdatatable.Search(sentenca,sort);
			if (encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}
		public bool SearchNext()
		{
			bool encontrou = _ldxdatatable.SearchNext();
			if(encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}
		public bool SearchPrior()
		{
			bool encontrou = _ldxdatatable.SearchPrior();
			if(encontrou) Select(_ldxdatatable.Position);
			return encontrou;
		}

		/// <summary>
		/// Método para posicionar no registro da grid determinado pelo numero da linha.
		/// </summary>
		/// <param name="_row">Número da linha. Ex: 0</param>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Select(int _row) 
		{
			return SelectCell(_row, 0);
		}
		/// <summary>
		/// Método para posicionar em uma determinada célula do grid.
		/// </summary>
		/// <param name="_row">Número da linha. Ex: 0</param>
		/// <param name="_col">Número da coluna. Ex: 1</param>
		/// <returns>True caso tenha sucesso ou false caso tenha falhado.</returns>
		public bool Select(int _row, int _col) 
		{
			return SelectCell(_row, _col);
		}

		/// <summary>
		/// LockChange stops Grid_CurrentCellChanged from reacting to this programmatic move, which
		/// would otherwise re-enter SelectCell. Rows outside 0..RecordCount-1 are ignored, yet Sync
		/// still runs and the result is always true.
		/// </summary>
		bool SelectCell(int _row, int _col) 
		{
			LockChange = true;
			if(_row>=0 && _row<_ldxdatatable.RecordCount) CurrentRowIndex = _row;
			LockChange = false;
			Sync();
			return true;
		}
		private void LinkEvents()
		{
			_dtg.CurrentCellChanged += new EventHandler(Grid_CurrentCellChanged);
			_dtg.MouseDown += new MouseEventHandler(dtg_MouseDown);
			_dtg.DoubleClick += new System.EventHandler(this._dtg_DoubleClick);
			_dtg.Click+=new System.EventHandler(_dtg_Click);
			_dtg.CellPainting+=new DataGridViewCellPaintingEventHandler(dtg_CellPainting);
			// Each handler attached here has a matching removal in UnLinkEvents. Keep the two
			// lists in step.
			_dtg.CellValueChanged+=new DataGridViewCellEventHandler(_dtg_CellValueChanged);
		}

		/// <summary>
		/// Forwards every cell value change, including those made while data is loading, as a
		/// GridCellEventArgs with the grid's column and row indexes.
		/// </summary>
		void _dtg_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if(GridCellChangeValue != null)
				GridCellChangeValue(sender, new GridCellEventArgs(e.ColumnIndex, e.RowIndex));
		}

		private void UnLinkEvents()
		{
			// Removing through a new delegate works because delegates compare equal on target and
			// method.
			_dtg.CurrentCellChanged -= new EventHandler(Grid_CurrentCellChanged);
			_dtg.MouseDown -= new MouseEventHandler(dtg_MouseDown);
			_dtg.DoubleClick -= new System.EventHandler(this._dtg_DoubleClick);
			_dtg.Click-=new System.EventHandler(_dtg_Click);
			_dtg.CellPainting-=new DataGridViewCellPaintingEventHandler(dtg_CellPainting);
			_dtg.CellValueChanged-=new DataGridViewCellEventHandler(_dtg_CellValueChanged);
		}

		/// <summary>
		/// Runs only for changes made by the user. SelectCell's own changes are filtered out by
		/// LockChange, and the handler stops when the grid has no current row to sync.
		/// </summary>
		void Grid_CurrentCellChanged(object sender, EventArgs e) 
		{
			if (LockChange)return;
			if(!Selected)return;
			
			SelectCell(CurrentRowIndex, CurrentColIndex);
			StartEdit(false);
		}

		private void vsb_ValueChanged(object sender, EventArgs e)
		{
			MoveControl();
		}

		private void hsb_ValueChanged(object sender, EventArgs e)
		{
			MoveControl();
		}

		private void _dtg_DoubleClick(object sender, EventArgs e)
		{
			 StartEdit(true);
		}

		private void _dtg_Click(object sender, EventArgs e)
		{
				StartEdit(true); 
		}

		private void MoveControl()
		{
		}

		private DataGridColumnStyle TableStylesFind(string _tabname, int indexcollumn) 
		{
			return null;
		}
		
		void StartEdit(bool _click)
		{
			 
		}
		/// <summary>
		/// Header cells (row -1) and row-header cells (column -1) are skipped. Brushes and the font
		/// are copied from the cell style so the painter can replace them. The style receives a
		/// copy of the font that the grid keeps until the painter's font changes, so disposing the
		/// painter's font afterwards does not affect the cell.
		/// </summary>
		void dtg_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if(e.RowIndex>=0)
			{
				if(DataGridDrawRows!=null && e.ColumnIndex>=0)
				{
					Brush BackColorCell = new SolidBrush(e.CellStyle.BackColor);
					Brush ForeColorCell = new SolidBrush(e.CellStyle.ForeColor);
					Font _font = new Font(e.CellStyle.Font.Name,e.CellStyle.Font.Size,e.CellStyle.Font.Style);
					DataGridDrawRows(_dtg.Columns[e.ColumnIndex].DataPropertyName, e.RowIndex,ref BackColorCell,ref ForeColorCell, ref _font);
					// This cast throws if the painter returned a brush that is not a SolidBrush.
					e.CellStyle.BackColor = ((SolidBrush)BackColorCell).Color;
					e.CellStyle.ForeColor = ((SolidBrush)ForeColorCell).Color; 
					if (!_font.Equals(_fontcelula))
					{
						if (_fontcelula != null)
							_fontcelula.Dispose();
						_fontcelula = new Font(_font.Name, _font.Size, _font.Style);
					}
					e.CellStyle.Font = _fontcelula;
					BackColorCell.Dispose();
					ForeColorCell.Dispose();
					_font.Dispose();
				}
				// Selection colours are swapped only for cells whose colours differ from the grid
				// defaults. Plain cells keep the normal highlight.
				if(!e.CellStyle.BackColor.Equals(_dtg.DefaultCellStyle.BackColor) || !e.CellStyle.ForeColor.Equals(_dtg.DefaultCellStyle.ForeColor)) 
				{
					if(_invecolor)
					{
						e.CellStyle.SelectionBackColor = e.CellStyle.ForeColor;
						e.CellStyle.SelectionForeColor = e.CellStyle.BackColor;
					}
				}
			}
		}
	
		
		/// <summary>
		/// The grid is cleared and unhooked only on an explicit Dispose. The disposed field is set in both
		/// paths, so later calls do nothing.
		/// </summary>
		private void Dispose(bool disposing) 
		{
			if (!this.disposed) 
			{
				if(disposing) 
				{
					ClearAllGrid();
					UnLinkEvents();
					if (_fontcelula != null)
						_fontcelula.Dispose();
				}
			}
			disposed = true;
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
