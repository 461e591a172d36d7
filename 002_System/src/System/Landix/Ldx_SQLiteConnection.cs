using System.Data.Odbc;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.Common;
using ralraro;
using System.Data.SQLite;

namespace System.Landix
{
    public class Ldx_SQLiteConnection : Fenvivik_DbConnection
    {
        public Ldx_SQLiteConnection(string stringconex, string dbname)
            : base(stringconex, dbname)
        {
            _localdb = dbname;
            this._stringconex = stringconex;
            this._databasetype = Fenvivik_DbConnection.TDataBaseType.SQLITE;
            // Only builds the connection object from the given string.
            this._cn = new SQLiteConnection(_stringconex);
            this._parser.Add("$CONCAT", "||");
        }

        public override void RegistraSQLiteFunction(Type _type)
        {
            
        }

        protected override System.Data.Common.DbDataAdapter NewDataAdapter(DbCommand _cmd)
        {
            // The command must be a SQLiteCommand, or the cast throws.
            return new SQLiteDataAdapter((SQLiteCommand)_cmd);
        }

        /// <summary>
        /// Verifica se existe tabela no banco de dados        
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public override bool ExistTable(string TableName)
        {
            // The name is compared as a quoted literal with quotes doubled, so only an exact match
            // counts.
            string sql = "select tbl_name from sqlite_master where type = 'table' " +
                         "and tbl_name = '" + (TableName == null ? null : TableName.Replace("'", "''")) + "'";
            return Select(sql);
        }

        public override bool ExistView(string viewName)
        {
            string sql = "select tbl_name from sqlite_master where type = 'view' " +
                         "and tbl_name = '" + (viewName == null ? null : viewName.Replace("'", "''")) + "'";
            return Select(sql);
        }

        public override string DateTimeUnixToDateTime(string field)
        {
            // Reads the field as seconds since the Unix epoch and gives SQLite's 'YYYY-MM-DD
            // HH:MM:SS' text.
            return "DATETIME(" + field + ", 'unixepoch')";
        }

        public override string DateTimeUnixToDateTimePadrao(string field)
        {
            // Same value as DateTimeUnixToDateTime, but written as day/month/year with time, for
            // display.
            return  " STRFTIME('%d/%m/%Y %H:%M:%S',DATETIME(" + field + ", 'unixepoch'))";
        }

        public override string DateTimeUnixToDate(string field)
        {
            return "DATE(" + field + ", 'unixepoch')";
        }

        public override string DateTimeUnixToDatePadrao(string field)
        {
            return " STRFTIME('%d/%m/%Y',DATETIME(" + field + ", 'unixepoch'))";
        }
        public override string DateTimeUnixToTimePadrao(string field)
        {
            return " STRFTIME('%H:%M',DATETIME(" + field + ", 'unixepoch'))";
        }

        public override string ConcatenaCampos()
        {
            return "||";
        }

        /// <summary>
        /// Transforma uma String de uma data e time no formato unix
        /// 'yyyy-MM-dd HH:mm:ss'
        /// </summary>
        /// <param name="_datetime"></param>
        /// <returns></returns>
        public override string DateTimeToDateTimeUnix(DateTime _datetime)
        {
            // Invariant culture keeps the digits and separators that SQLite parses. STRFTIME('%s')
            // then turns the text back into epoch seconds inside the query.
            return "STRFTIME('%s', '" + _datetime.ToString("yyyy-MM-dd HH:mm:ss", Globalization.CultureInfo.InvariantCulture) + "')";
        }

        public override string DecimalToPadrao(decimal _vl)
        {            
            return new Fenvivik_Object(_vl).DecimalFormat().Coma2Point().AsString;
        }

        public override string DecimalToPadrao(string _vl)
        {
            return new Fenvivik_Object(_vl).Coma2Point().AsString;
        }

        protected override bool CreateDataBaseFile()
        {
            // Returns true without creating anything.
            return true;
        }

        public override bool ExistIndex(string IndexName)
        {
            string sql = "select name from sqlite_master where type = 'index' " +
                 "and name = '" + (IndexName == null ? null : IndexName.Replace("'", "''")) + "'";
            return Select(sql);
        }

        public override bool ExistPrimaryKey(string TableName)
        {
            // The table name is passed as parameter @p0, and columns with pk > 0 make up the
            // primary key.
            return Select("select name from pragma_table_info(@p0) where pk > 0", TableName);
        }

        public override bool ExistForeignKey(string ChildTableName, string FatherTableName)
        {
            // "table" is quoted because it is a keyword. The parent name is compared without
            // regard to case.
            return Select("select id from pragma_foreign_key_list(@p0) where upper(\"table\") = upper(@p1)", ChildTableName, FatherTableName);
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, string sendias)
        {
            // For ndias 5 this gives DATETIME(DATETIME(F, 'unixepoch'), (5) || ' DAY'), which is
            // the modifier '5 DAY'. A negative count goes back in time.
            return "DATETIME(" + DateTimeUnixToDateTime(field) +", (" + sendias + ") || ' DAY')";
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, int ndias)
        {
            return DateTimeUnixToDateTimeAddDias(field, ndias.ToString());
        }

        public override string DateTimeNowDataBase()
        {
            // STRFTIME returns text, so the result is cast to INTEGER. 'LOCALTIME' shifts it to
            // local wall-clock time before the conversion to seconds.
            return " CAST(STRFTIME('%s', 'NOW', 'LOCALTIME') AS INTEGER) ";
        }
        public override string DateTimeNowDataBase(int adddias)
        {
            // adddias -3 becomes the modifier '-3 day'.
            return " CAST(STRFTIME('%s', DATETIME('NOW', 'LOCALTIME','" + adddias.ToString() + " day')) AS INTEGER) ";
        }
        public override string DateNowDataBase()
        {
            // DATE drops the time, so this is local midnight of today, in seconds.
            return " CAST(STRFTIME('%s', DATE('NOW', 'LOCALTIME')) AS INTEGER) ";
        }
        public override string DateNowDataBase(int adddias)
        {
            return " CAST(STRFTIME('%s', DATE('NOW','LOCALTIME','" + adddias.ToString() + " day')) AS INTEGER) ";
        }

        public override DateTime GetDateTimeNow()
        {
            // Kept if the query returns no row.
            DateTime _result = DateTime.Now;
            string _sql = " SELECT DATETIME('NOW', 'LOCALTIME') AS DATAHORA ";
            Ldx_DbDataReader _reader = this.SelectReader(_sql);
            if (!_reader.IsEmpty)
            {
                _result = _reader.FieldByName("DATAHORA").AsDateTime;
            }
            _reader.Close();
            _reader.Dispose();
            return _result;
        }

        /// <summary>
        /// Verifica se exite campo no banco de dados
        /// </summary>
        /// <param name="table"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public override bool ExisteField(string table, string field)
        {
            // TABLE_INFO returns one row per column with its NAME. The table name goes in
            // unquoted, while the field is quoted with quotes doubled.
            Fenvivik_DbDataTable _table = this.SelectTable("PRAGMA TABLE_INFO(" + table + ")");
            bool _result = _table.Search("NAME = '" + (field == null ? null : field.Replace("'", "''")) + "'");
            _table.Dispose();
            return _result;
        }

        public override Fenvivik_DbDataTable ListaTodasTabelas()
        {
            // Aliased to NOME, the column callers of this list read.
            string _sql = "select name AS NOME from sqlite_master where type='table' order by name";
            return this.SelectTable(_sql, "TMVSTABELAS");
        }

    }
}
