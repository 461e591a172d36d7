/*
 * Wraps one ADO.NET connection behind a provider-neutral API for running statements, stored
 * procedures and queries. It keeps one optional current transaction in _trans, which every
 * overload without an explicit transaction passes along. Every statement text goes through _parser
 * before it runs, so a subclass can register token rewrites. The base class opens nothing and
 * throws for its dialect helpers, so a subclass must set _cn, make CreateDataBaseFile return true,
 * and override NewDataAdapter and the SQL-fragment builders. Stored-procedure parameters are typed
 * from the global engine setting in Persistencia.Conexao, not from _databasetype. The helpers that
 * read the SQLite catalog dump tables as SQL scripts, and ExtractZFX rebuilds the database file
 * from a ZFX file with a file backup.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
namespace System.Landix
{
	public class Fenvivik_DbConnection : IDisposable
	{
		public enum TDataBaseType
		{
			SQLITE,
			SQLSERVER,
			POSTGRESQL,
			FIREBIRD,
			ORACLE
		}

		public enum TPParametro
		{
			ENTRADA,
			SAIDA
		}

		/// <summary>
		/// SelectTable invokes this on the new, still empty table before the query runs, so a
		/// handler can prepare the table; it is not invoked again after the rows are loaded.
		/// </summary>
		public delegate void AfterFillData(Fenvivik_DbDataTable _fenvivik_datatable);

		/// <summary>
		/// Describes one stored-procedure parameter: tipo picks the provider type, valor is sent
		/// only for inputs, tamanho is used only for outputs, and nome is also the key used to read
		/// an output value back.
		/// </summary>
		public struct Parametro
		{
			public string nome;

			public Type tipo;

			public int tamanho;

			public object valor;
		}

		protected DbConnection _cn;

		/// <summary>
		/// Path of the local database file; ExtractZFX checks that it exists and copies it to and
		/// from the same path with ".bck" appended.
		/// </summary>
		protected string _localdb = "";

		protected string _stringconex = "";

		private bool disposed;

		protected TDataBaseType _databasetype;

		/// <summary>
		/// Rewrites registered tokens in each statement text before it is sent, e.g. a subclass's
		/// $CONCAT.
		/// </summary>
		protected Ldx_Parser _parser = new Ldx_Parser();

		/// <summary>
		/// The current transaction, set by StartInicaTransaction and cleared by Commit or Rollback.
		/// Overloads without a transaction argument pass it along, so while it is null their
		/// statements run outside any transaction.
		/// </summary>
		private DbTransaction _trans;

		public TDataBaseType DataBaseType
		{
			get
			{
				return _databasetype;
			}
		}

		public DbConnection Connection
		{
			get
			{
				return _cn;
			}
		}

		/// <summary>
		/// Reflects only _trans; a transaction handed out by StartTransaction is not tracked here.
		/// </summary>
		public bool InTransaction
		{
			get
			{
				if (_trans == null)
				{
					return false;
				}
				return true;
			}
		}

		public bool IsOpen
		{
			get
			{
				// Needs _cn to be set; the base constructor leaves it null, so a subclass
				// constructor must create it or this throws NullReferenceException.
				return _cn.State == ConnectionState.Open;
			}
		}

		/// <summary>
		/// Stores nothing; a subclass assigns _localdb, _stringconex, _databasetype and _cn itself.
		/// </summary>
		public Fenvivik_DbConnection(string stringconex, string dbname)
		{
		}

		/// <summary>
		/// The finalizer passes false, so Dispose(bool) leaves _cn alone: the runtime may already
		/// have finalized it.
		/// </summary>
		~Fenvivik_DbConnection()
		{
			Dispose(false);
		}

		public virtual void RegistraSQLiteFunction(Type _type)
		{
		}

		protected virtual bool CreateDataBaseFile()
		{
			return false;
		}

		/// <summary>
		/// Opens only when CreateDataBaseFile reports the database ready; the base version returns
		/// false, so on the base class this returns false without touching _cn.
		/// </summary>
		public bool Open()
		{
			if (CreateDataBaseFile())
			{
				_cn.Open();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true whether or not the connection was open; only an exception from _cn.Close
		/// stops it.
		/// </summary>
		public bool Close()
		{
			if (IsOpen)
			{
				_cn.Close();
			}
			return true;
		}

		/// <summary>
		/// The _trans parameter hides the field, so the transaction the caller passes, possibly
		/// null, is the one the command uses.
		/// </summary>
		public int Execute(string sentenca, DbTransaction _trans)
		{
			DbCommand dbCommand = _cn.CreateCommand();
			dbCommand.CommandText = _parser.Parser(sentenca);
			dbCommand.Transaction = _trans;
			int linhasAfetadas = dbCommand.ExecuteNonQuery();
			// ExecuteNonQuery can return -1 when no row count applies, such as for a SELECT; that
			// is reported as 0, so the result is never negative.
			if (linhasAfetadas < 0)
			{
				linhasAfetadas = 0;
			}
			dbCommand.Dispose();
			return linhasAfetadas;
		}

		/// <summary>
		/// Maps a CLR type to the provider type enum of the engine in Persistencia.Conexao._banco,
		/// boxed as object; the caller casts it to that same enum. Only string, int, DateTime,
		/// decimal and byte[] are mapped; any other type, e.g. bool or long, falls back to the
		/// engine's integer type. Returns null when the setting is null or names none of the five
		/// engines.
		/// </summary>
		private object GetDbTypeValorAtributo(Type _type)
		{
			if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
			{
				if (_type.Equals(typeof(string)))
				{
					return OracleType.VarChar;
				}
				if (_type.Equals(typeof(int)))
				{
					return OracleType.Int32;
				}
				if (_type.Equals(typeof(DateTime)))
				{
					return OracleType.DateTime;
				}
				if (_type.Equals(typeof(decimal)))
				{
					return OracleType.Double;
				}
				if (_type.Equals(typeof(byte[])))
				{
					return OracleType.Blob;
				}
				return OracleType.Int32;
			}
			if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
			{
				if (_type.Equals(typeof(string)))
				{
					return SqlDbType.VarChar;
				}
				if (_type.Equals(typeof(int)))
				{
					return SqlDbType.Int;
				}
				if (_type.Equals(typeof(DateTime)))
				{
					return SqlDbType.DateTime;
				}
				if (_type.Equals(typeof(decimal)))
				{
					return SqlDbType.Decimal;
				}
				if (_type.Equals(typeof(byte[])))
				{
					return SqlDbType.Binary;
				}
				return SqlDbType.Int;
			}
			if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
			{
				if (_type.Equals(typeof(string)))
				{
					return DbType.String;
				}
				if (_type.Equals(typeof(int)))
				{
					return DbType.Int32;
				}
				if (_type.Equals(typeof(DateTime)))
				{
					// For SQLite a DateTime is sent as DbType.Double; the other engines get a date
					// or timestamp type.
					return DbType.Double;
				}
				if (_type.Equals(typeof(decimal)))
				{
					return DbType.Decimal;
				}
				if (_type.Equals(typeof(byte[])))
				{
					return DbType.Binary;
				}
				return DbType.Int32;
			}
			if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
			{
				if (_type.Equals(typeof(string)))
				{
					return FbDbType.VarChar;
				}
				if (_type.Equals(typeof(int)))
				{
					return FbDbType.Integer;
				}
				if (_type.Equals(typeof(DateTime)))
				{
					return FbDbType.Date;
				}
				if (_type.Equals(typeof(decimal)))
				{
					return FbDbType.Decimal;
				}
				if (_type.Equals(typeof(byte[])))
				{
					return FbDbType.Binary;
				}
				return FbDbType.Integer;
			}
			if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
			{
				if (_type.Equals(typeof(string)))
				{
					return NpgsqlTypes.NpgsqlDbType.Varchar;
				}
				if (_type.Equals(typeof(int)))
				{
					return NpgsqlTypes.NpgsqlDbType.Integer;
				}
				if (_type.Equals(typeof(DateTime)))
				{
					return NpgsqlTypes.NpgsqlDbType.Timestamp;
				}
				if (_type.Equals(typeof(decimal)))
				{
					return NpgsqlTypes.NpgsqlDbType.Numeric;
				}
				if (_type.Equals(typeof(byte[])))
				{
					return NpgsqlTypes.NpgsqlDbType.Bytea;
				}
				return NpgsqlTypes.NpgsqlDbType.Integer;
			}
			return null;
		}

		/// <summary>
		/// Adds one parameter typed for the engine in Persistencia.Conexao._banco. When that is
		/// null, nothing is added. Input parameters carry a
		/// value; output parameters carry only a size.
		/// </summary>
		private void CriaParametro(DbCommand cmd, Parametro parametro, TPParametro tp)
		{
			object novoParametro = null;
			Fenvivik_Enum.BANCO? banco = Persistencia.Conexao._banco;
			if (!banco.HasValue)
			{
				return;
			}
			// A string value longer than 4000 characters, e.g. one of 5000, is sent as Oracle Clob
			// or SQL Server Text instead of VarChar; the PostgreSQL, Firebird and SQLite branches
			// ignore this flag.
			bool textoLongo = parametro.tipo.Equals(typeof(string)) && parametro.valor is string && ((string)parametro.valor).Length > 4000;
			// Each branch casts cmd and the new parameter to that provider's classes, so the
			// engine setting must match the real type of _cn or the cast throws
			// InvalidCastException.
			switch (banco)
			{
			case Fenvivik_Enum.BANCO.POSTGRESQL:
				novoParametro = ((NpgsqlCommand)cmd).CreateParameter();
				((NpgsqlParameter)novoParametro).NpgsqlDbType = (NpgsqlTypes.NpgsqlDbType)GetDbTypeValorAtributo(parametro.tipo);
				if (tp == TPParametro.ENTRADA)
				{
					((NpgsqlParameter)novoParametro).Direction = ParameterDirection.Input;
					((NpgsqlParameter)novoParametro).Value = parametro.valor;
				}
				else
				{
					((NpgsqlParameter)novoParametro).Direction = ParameterDirection.Output;
					((NpgsqlParameter)novoParametro).Size = parametro.tamanho;
				}
				((NpgsqlParameter)novoParametro).ParameterName = parametro.nome;
				((NpgsqlCommand)cmd).Parameters.Add((NpgsqlParameter)novoParametro);
				break;
			case Fenvivik_Enum.BANCO.FIREBIRD:
				novoParametro = ((FbCommand)cmd).CreateParameter();
				((FbParameter)novoParametro).FbDbType = (FbDbType)GetDbTypeValorAtributo(parametro.tipo);
				if (tp == TPParametro.ENTRADA)
				{
					((FbParameter)novoParametro).Direction = ParameterDirection.Input;
					((FbParameter)novoParametro).Value = parametro.valor;
				}
				else
				{
					((FbParameter)novoParametro).Direction = ParameterDirection.Output;
					((FbParameter)novoParametro).Size = parametro.tamanho;
				}
				((FbParameter)novoParametro).ParameterName = parametro.nome;
				((FbCommand)cmd).Parameters.Add((FbParameter)novoParametro);
				break;
			case Fenvivik_Enum.BANCO.ORACLE:
				novoParametro = ((OracleCommand)cmd).CreateParameter();
				((OracleParameter)novoParametro).OracleType = (OracleType)(textoLongo ? OracleType.Clob : GetDbTypeValorAtributo(parametro.tipo));
				if (tp == TPParametro.ENTRADA)
				{
					((OracleParameter)novoParametro).Direction = ParameterDirection.Input;
					((OracleParameter)novoParametro).Value = parametro.valor;
				}
				else
				{
					((OracleParameter)novoParametro).Direction = ParameterDirection.Output;
					((OracleParameter)novoParametro).Size = parametro.tamanho;
				}
				((OracleParameter)novoParametro).ParameterName = parametro.nome;
				((OracleCommand)cmd).Parameters.Add((OracleParameter)novoParametro);
				break;
			case Fenvivik_Enum.BANCO.SQL_SERVER:
				novoParametro = ((SqlCommand)cmd).CreateParameter();
				((SqlParameter)novoParametro).SqlDbType = (SqlDbType)(textoLongo ? SqlDbType.Text : GetDbTypeValorAtributo(parametro.tipo));
				if (tp == TPParametro.ENTRADA)
				{
					((SqlParameter)novoParametro).Direction = ParameterDirection.Input;
					((SqlParameter)novoParametro).Value = parametro.valor;
				}
				else
				{
					((SqlParameter)novoParametro).Direction = ParameterDirection.Output;
					((SqlParameter)novoParametro).Size = parametro.tamanho;
				}
				((SqlParameter)novoParametro).ParameterName = parametro.nome;
				((SqlCommand)cmd).Parameters.Add((SqlParameter)novoParametro);
				break;
			case Fenvivik_Enum.BANCO.SQLITE:
				novoParametro = ((System.Data.SQLite.SQLiteCommand)cmd).CreateParameter();
				((System.Data.SQLite.SQLiteParameter)novoParametro).DbType = (DbType)GetDbTypeValorAtributo(parametro.tipo);
				if (tp == TPParametro.ENTRADA)
				{
					((System.Data.SQLite.SQLiteParameter)novoParametro).Direction = ParameterDirection.Input;
					((System.Data.SQLite.SQLiteParameter)novoParametro).Value = parametro.valor;
				}
				else
				{
					((System.Data.SQLite.SQLiteParameter)novoParametro).Direction = ParameterDirection.Output;
					((System.Data.SQLite.SQLiteParameter)novoParametro).Size = parametro.tamanho;
				}
				((System.Data.SQLite.SQLiteParameter)novoParametro).ParameterName = parametro.nome;
				((System.Data.SQLite.SQLiteCommand)cmd).Parameters.Add((System.Data.SQLite.SQLiteParameter)novoParametro);
				break;
			}
		}

		/// <summary>
		/// Adds all inputs, then all outputs, runs the procedure in the current transaction, and
		/// returns the output values in the order of saida, each read back by its nome. For
		/// example, outputs named total and msg give [value of total, value of msg]; an empty saida
		/// gives an empty array.
		/// </summary>
		public object[] ExecuteProcedure(string nomeProcedure, Parametro[] entrada, Parametro[] saida)
		{
			object[] valoresSaida = new object[saida.Length];
			DbCommand dbCommand = _cn.CreateCommand();
			dbCommand.CommandText = nomeProcedure;
			dbCommand.CommandType = CommandType.StoredProcedure;
			dbCommand.Transaction = _trans;
			for (int i = 0; i < entrada.Length; i++)
			{
				CriaParametro(dbCommand, entrada[i], TPParametro.ENTRADA);
			}
			for (int j = 0; j < saida.Length; j++)
			{
				CriaParametro(dbCommand, saida[j], TPParametro.SAIDA);
			}
			dbCommand.ExecuteNonQuery();
			for (int k = 0; k < saida.Length; k++)
			{
				valoresSaida[k] = dbCommand.Parameters[saida[k].nome].Value;
			}
			dbCommand.Dispose();
			return valoresSaida;
		}

		public int Execute(string sentenca)
		{
			return Execute(sentenca, _trans);
		}

		/// <summary>
		/// True when the query returns at least one row; SelectReader has already tried to read the
		/// first row to set IsEmpty, and the reader is disposed before returning.
		/// </summary>
		public bool Select(string sentenca)
		{
			Ldx_DbDataReader leitor = SelectReader(sentenca, _trans);
			bool encontrou = !leitor.IsEmpty;
			leitor.Dispose();
			return encontrou;
		}

		/// <summary>
		/// Select with the values bound, in their order, to the parameters @p0, @p1, ... of the
		/// sentence; a null value is bound as an empty string.
		/// </summary>
		protected bool Select(string sentenca, params string[] valores)
		{
			using (DbCommand dbCommand = _cn.CreateCommand())
			{
				dbCommand.Transaction = _trans;
				dbCommand.CommandText = _parser.Parser(sentenca);
				for (int i = 0; i < valores.Length; i++)
				{
					DbParameter parametro = dbCommand.CreateParameter();
					parametro.ParameterName = "@p" + i;
					parametro.Value = valores[i] ?? "";
					dbCommand.Parameters.Add(parametro);
				}
				using (DbDataReader leitor = dbCommand.ExecuteReader())
				{
					// Read is true only if a first row exists; the using blocks dispose the reader
					// and then the command on return.
					return leitor.Read();
				}
			}
		}

		/// <summary>
		/// Runs in the transaction passed in, which need not be _trans. Next is called once here,
		/// so the reader comes back already on its first row. Callers read the current row first
		/// and then advance with Next in a do...while loop, as GerarSQL does. The caller disposes
		/// the reader.
		/// </summary>
		public Ldx_DbDataReader SelectReader(string sentenca, DbTransaction _trans)
		{
			DbCommand dbCommand = _cn.CreateCommand();
			dbCommand.CommandType = CommandType.Text;
			dbCommand.Transaction = _trans;
			dbCommand.CommandText = _parser.Parser(sentenca);
			Ldx_DbDataReader leitor = new Ldx_DbDataReader(dbCommand.ExecuteReader());
			leitor._isempty = !leitor.Next();
			return leitor;
		}

		public Ldx_DbDataReader SelectReader(string sentenca)
		{
			return SelectReader(sentenca, _trans);
		}

		/// <summary>
		/// A subclass returns its provider's adapter for the command; SelectTable fills through it,
		/// so on the base class every SelectTable call throws.
		/// </summary>
		protected virtual DbDataAdapter NewDataAdapter(DbCommand _cmd)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		/// <summary>
		/// Builds a new DataTable named TabName, lets _afterfill prepare it, then fills it through
		/// the subclass's adapter with load notifications suspended between BeginLoadData and
		/// EndLoadData. A non-empty result is left on its first record by First. The shorter
		/// overloads pass _trans, and an empty TabName gives an unnamed table.
		/// </summary>
		public Fenvivik_DbDataTable SelectTable(string sentenca, string TabName, AfterFillData _afterfill, DbTransaction _trans)
		{
			Fenvivik_DbDataTable tabela = new Fenvivik_DbDataTable(new DataTable(TabName));
			if (_afterfill != null)
			{
				_afterfill(tabela);
			}
			DbCommand dbCommand = _cn.CreateCommand();
			dbCommand.CommandType = CommandType.Text;
			dbCommand.Transaction = _trans;
			dbCommand.CommandText = _parser.Parser(sentenca);
			try
			{
				DbDataAdapter adapter = NewDataAdapter(dbCommand);
				tabela.DataSource.BeginLoadData();
				adapter.Fill(tabela.DataSource);
				tabela.ResetFieldsObject();
				tabela.DataSource.EndLoadData();
				if (tabela.RecordCount > 0)
				{
					tabela.First();
				}
			}
			catch (Exception ex)
			{
				// On failure the command and the table's DataSource are disposed before the
				// exception goes back up, so the caller gets no table.
				dbCommand.Dispose();
				if (tabela.DataSource != null)
				{
					tabela.DataSource.Dispose();
				}
				throw ex;
			}
			dbCommand.Dispose();
			return tabela;
		}

		public Fenvivik_DbDataTable SelectTable(string sentenca, string TabName, AfterFillData _afterfill)
		{
			return SelectTable(sentenca, TabName, _afterfill, _trans);
		}

		public Fenvivik_DbDataTable SelectTable(string sentenca, string TabName)
		{
			return SelectTable(sentenca, TabName, null, _trans);
		}

		public Fenvivik_DbDataTable SelectTable(string sentenca)
		{
			return SelectTable(sentenca, "", null, _trans);
		}

		/// <summary>
		/// Rebuilds the local database from ZFXFile via ralraro.DBSQL.ImpExtrairTabelas and returns
		/// true only when that import finishes. It returns false at once if either file is missing,
		/// or if the connection is open and will not close, because the file is copied while
		/// closed. With Backup false, backupOk stays true and the import runs with no copy to fall
		/// back on.
		/// </summary>
		public bool ExtractZFX(string ZFXFile, bool DbugOn, bool Backup)
		{
			if (!Ldx_File.Existe(ZFXFile) || !Ldx_File.Existe(_localdb) || (IsOpen && !Close()))
			{
				return false;
			}
			bool backupOk = true;
			if (Backup)
			{
				try
				{
					// An older backup is deleted first so that the copy reflects the current file.
					if (Ldx_File.Existe(_localdb + ".bck"))
					{
						Ldx_File.Deleta(_localdb + ".bck");
					}
					backupOk = Ldx_File.Copia(_localdb, _localdb + ".bck", true);
				}
				catch (Exception ex)
				{
					// An IOException while backing up is not shown to the user; either way there is
					// no backup, so nothing is imported.
					backupOk = false;
					if (ex.GetType() != typeof(IOException))
					{
						Ldx_MBox.Erro("Erro ao realizar backup do banco de dados do sistema!");
					}
				}
			}
			if (backupOk)
			{
				if (!Open())
				{
					return false;
				}
				try
				{
					// On success the backup is deleted and the connection stays open for the
					// caller.
					ralraro.DBSQL.ImpExtrairTabelas(Connection, ZFXFile, DbugOn);
					Ldx_File.Deleta(_localdb + ".bck");
					return true;
				}
				catch
				{
				}
				// After a failed import the connection must close before the backup is copied over
				// the file; if it does not close, false is returned without restoring.
				if (IsOpen && !Close())
				{
					return false;
				}
				if (Backup)
				{
					Ldx_File.Copia(_localdb + ".bck", _localdb, true);
				}
			}
			// Paths that fail after the first checks reopen the connection so the object stays
			// usable, but the result is still false.
			if (!IsOpen)
			{
				Open();
			}
			return false;
		}

		public bool ExtractZFX(string ZFXFile, bool DbugOn)
		{
			return ExtractZFX(ZFXFile, DbugOn, true);
		}

		public virtual bool ExistTable(string TableName)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual bool ExistView(string viewName)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string ConcatenaCampos()
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual bool ExistIndex(string IndexName)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual bool ExistPrimaryKey(string TableName)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual bool ExistForeignKey(string ChildTableName, string FatherTableName)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public void StartInicaTransaction()
		{
			// Stores the new transaction in _trans, so every overload without a transaction
			// argument joins it until Commit or Rollback.
			_trans = _cn.BeginTransaction();
		}

		public void StartInicaTransaction(IsolationLevel _level)
		{
			_trans = _cn.BeginTransaction(_level);
		}

		public void Commit()
		{
			// Needs a prior StartInicaTransaction; with _trans null this throws
			// NullReferenceException. Afterwards _trans is null, so InTransaction is false and
			// later statements run outside a transaction.
			_trans.Commit();
			_trans.Dispose();
			_trans = null;
		}

		public void Rollback()
		{
			_trans.Rollback();
			_trans.Dispose();
			_trans = null;
		}

		public DbTransaction Transaction
		{
			get
			{
				return _trans;
			}
		}

		/// <summary>
		/// Returns a transaction without storing it in _trans; the caller must pass it to the
		/// overloads that take a DbTransaction and commit or roll it back itself.
		/// </summary>
		public DbTransaction StartTransaction()
		{
			return _cn.BeginTransaction();
		}

		public DbTransaction StartTransaction(IsolationLevel _level)
		{
			return _cn.BeginTransaction(_level);
		}

		public virtual string DateTimeUnixToDateTime(string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToDateTimeAddDias(string field, string sendias)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToDateTimeAddDias(string field, int ndias)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToDate(string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeToDateTimeUnix(DateTime _datetime)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToDateTimePadrao(string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToDatePadrao(string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeUnixToTimePadrao(string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DecimalToPadrao(decimal _vl)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DecimalToPadrao(string _vl)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeNowDataBase()
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateTimeNowDataBase(int adddias)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateNowDataBase()
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual string DateNowDataBase(int adddias)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual DateTime GetDateTimeNow()
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		public virtual bool ExisteField(string table, string field)
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}

		/// <summary>
		/// Closes and disposes _cn only on the first explicit Dispose. Later calls find disposed
		/// set and do nothing, and the finalizer path only sets the flag.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing && !disposed && _cn != null)
			{
				if (IsOpen)
				{
					Close();
				}
				_cn.Dispose();
			}
			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool GerarSQL(string tabela, string arquivo)
		{
			Ldx_DbDataReader leitor = null;
			StreamWriter streamWriter = null;
			try
			{
				string linha = "";
				string tabelaLiteral = tabela.Replace("'", "''");
				string tabelaIdentificador = "\"" + tabela.Replace("\"", "\"\"") + "\"";
				string sentenca = " SELECT SQL  FROM SQLITE_MASTER  WHERE TYPE = 'table'  AND NAME = '" + tabelaLiteral + "' ";
				leitor = SelectReader(sentenca);
				// If no such table exists, linha stays empty and an empty line is written.
				if (!leitor.IsEmpty)
				{
					linha = leitor.FieldByName("SQL").AsString + ";";
				}
				leitor.Close();
				leitor.Dispose();
				streamWriter = new StreamWriter(arquivo, append: true);
				streamWriter.WriteLine(linha);
				// Indexes SQLite creates itself for PRIMARY KEY or UNIQUE have NULL SQL, and NULL
				// <> '' is not true, so they are left out; the CREATE TABLE statement already
				// recreates them.
				sentenca = " SELECT SQL  FROM SQLITE_MASTER  WHERE TYPE = 'index'  AND TBL_NAME = '" + tabelaLiteral + "'  AND SQL <> '' ";
				leitor = SelectReader(sentenca);
				if (!leitor.IsEmpty)
				{
					do
					{
						linha = leitor.FieldByName("SQL").AsString + ";";
						streamWriter.WriteLine(linha);
					}
					while (leitor.Next());
				}
				leitor.Close();
				leitor.Dispose();
				sentenca = "PRAGMA TABLE_INFO(" + tabelaIdentificador + ")";
				leitor = SelectReader(sentenca);
				List<string> nomesCampos = new List<string>();
				if (!leitor.IsEmpty)
				{
					do
					{
						nomesCampos.Add(leitor.FieldByName("NAME").AsString);
					}
					while (leitor.Next());
				}
				leitor.Close();
				leitor.Dispose();
				string listaCampos = "";
				// Each name gets a leading comma, and Substring(1) drops the first one: columns ID
				// and NOME give ",ID,NOME" and then "ID,NOME". With no columns the string is
				// empty, Substring(1) throws, and the method returns false.
				for (int i = 0; i < nomesCampos.Count; i++)
				{
					listaCampos = listaCampos + "," + nomesCampos[i];
				}
				listaCampos = listaCampos.Substring(1);
				sentenca = " SELECT " + listaCampos + " FROM " + tabelaIdentificador;
				leitor = SelectReader(sentenca);
				string listaValores = "";
				if (!leitor.IsEmpty)
				{
					do
					{
						for (int j = 0; j < nomesCampos.Count; j++)
						{
							// Every value is written as a quoted string with quotes doubled, and
							// null is written as an empty string, so NULLs and types are not kept
							// on rebuild. Decimals are written with '.', whatever the culture, so the
							// script gives back the same numbers.
							Fenvivik_Object campo = leitor.FieldByName(nomesCampos[j]);
							object valor = campo.AsObject;
							string textoValor = valor is decimal || valor is double || valor is float ? Convert.ToString(valor, Globalization.CultureInfo.InvariantCulture) : campo.AsString;
							listaValores = listaValores + ",'" + (textoValor ?? "").Replace("'", "''") + "'";
						}
						// Values of a row use the same leading-comma scheme; both buffers are
						// cleared after each INSERT so rows do not run together.
						listaValores = listaValores.Substring(1);
						linha = "INSERT INTO " + tabela + "( " + listaCampos + " )  VALUES ( " + listaValores + " ); ";
						streamWriter.WriteLine(linha);
						linha = "";
						listaValores = "";
					}
					while (leitor.Next());
				}
				leitor.Close();
				leitor.Dispose();
				streamWriter.Flush();
				streamWriter.Close();
				return true;
			}
			catch (Exception)
			{
				if (leitor != null)
					leitor.Dispose();
				if (streamWriter != null)
					streamWriter.Close();
				return false;
			}
		}

		/// <summary>
		/// With recriar the file is deleted first; otherwise the script is added after what is
		/// already there.
		/// </summary>
		public bool ExtrairTabela(string tabela, string arquivo, bool recriar)
		{
			if (recriar && Ldx_File.Existe(arquivo))
			{
				Ldx_File.Deleta(arquivo);
			}
			return GerarSQL(tabela, arquivo);
		}

		/// <summary>
		/// Stops at the first table that fails and returns false; scripts for the earlier tables
		/// stay in the file.
		/// </summary>
		public bool ExtrairTabelas(List<string> listatabelas, string arquivo, bool recriar)
		{
			if (recriar && Ldx_File.Existe(arquivo))
			{
				Ldx_File.Deleta(arquivo);
			}
			for (int i = 0; i < listatabelas.Count; i++)
			{
				string tabela = listatabelas[i].ToString();
				if (!GerarSQL(tabela, arquivo))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Dumps every table listed in sqlite_master, in catalog order. Its reader stays open while
		/// GerarSQL runs further queries on the same connection.
		/// </summary>
		public bool ExtrairTabelas(string arquivo, bool recriar)
		{
			if (recriar && Ldx_File.Existe(arquivo))
			{
				Ldx_File.Deleta(arquivo);
			}
			string sentenca = " SELECT NAME  FROM SQLITE_MASTER  WHERE TYPE = 'table' ";
			Ldx_DbDataReader leitor = SelectReader(sentenca);
			string tabela = "";
			if (!leitor.IsEmpty)
			{
				do
				{
					tabela = leitor.FieldByName("NAME").AsString;
					if (!GerarSQL(tabela, arquivo))
					{
						leitor.Close();
						leitor.Dispose();
						return false;
					}
				}
				while (leitor.Next());
			}
			leitor.Close();
			leitor.Dispose();
			return true;
		}

		/// <summary>
		/// Sends the whole file as a single statement text through Execute, so the provider must
		/// accept several statements in one command. Returns true only when the reported row count
		/// is above zero, so a script that ran but affected no rows gives false.
		/// </summary>
		public bool ExecutarScript(string arquivo)
		{
			if (!Ldx_File.Existe(arquivo))
			{
				return false;
			}
			StreamReader streamReader = new StreamReader(arquivo);
			string sentenca = streamReader.ReadToEnd();
			streamReader.Close();
			return Execute(sentenca) > 0;
		}

		/// <summary>
		/// Counts seconds from 1970-01-01 00:00 with an unspecified DateTimeKind, so no time-zone
		/// conversion is applied; e.g. 86400 gives 1970-01-02 00:00.
		/// </summary>
		private static DateTime ConvertFromUnixTimestamp(double timestamp)
		{
			DateTime epoca = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			return epoca.AddSeconds(timestamp);
		}

		private static double ConvertToUnixTimestamp(DateTime date)
		{
			DateTime epoca = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// Floors to whole seconds: 1970-01-01 00:01:30.7 gives 90, and times before 1970 give
			// negative values floored downward.
			return Math.Floor((date - epoca).TotalSeconds);
		}

		public virtual Fenvivik_DbDataTable ListaTodasTabelas()
		{
			throw new NotImplementedException("Não é possivel usar está função para classe base.");
		}
	}
}
