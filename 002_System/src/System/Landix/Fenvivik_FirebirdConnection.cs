using System;
using System.Data.Common;
using System.Globalization;
using FirebirdSql.Data.FirebirdClient;

namespace System.Landix
{
    /// <summary>
    /// Firebird flavour of the connection: supplies Firebird SQL fragments and system-table queries
    /// for the base class.
    /// </summary>
    public class Fenvivik_FirebirdConnection : Fenvivik_DbConnection
    {
        public Fenvivik_FirebirdConnection(string stringconex, string dbname) : base(stringconex, dbname)
        {
            _localdb = dbname;
            _stringconex = stringconex;
            _databasetype = TDataBaseType.FIREBIRD;
            _cn = new FbConnection(stringconex);

            // $CONCAT is mapped to "+" while ConcatenaCampos returns "||", so the two
            // concatenation paths yield different SQL.
            _parser.Add("$CONCAT", "+");
        }

        protected override bool CreateDataBaseFile()
        {
            return true;
        }

        protected override DbDataAdapter NewDataAdapter(DbCommand _cmd)
        {
            return (new FbDataAdapter((FbCommand)_cmd));
        }

        public override bool ExistTable(string TableName)
        {
            // Quotes are doubled so the name stays one string literal; a null name searches for an
            // empty name.
            string comando = " SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '" + (TableName ?? "").Replace("'", "''") + "'";
            // Views are stored in RDB$RELATIONS too, so this query also matches a view with that
            // name.
            return Select(comando);
        }

        public override bool ExistView(string viewName)
        {
            string comando = " SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '" + (viewName ?? "").Replace("'", "''") + "'";
            return Select(comando);
        }

        public override string ConcatenaCampos()
        {
            return "||";
        }

        public override Fenvivik_DbDataTable ListaTodasTabelas()
        {
            String Comando = "select rdb$relation_name AS NOME from rdb$relations where rdb$system_flag = 0";
            return SelectTable(Comando, "TMVSTABELAS", null);
        }

        public override string DateTimeUnixToDateTime(string field)
        {
            return field;
        }

        public override string DateTimeToDateTimeUnix(DateTime _datetime)
        {
            // Invariant culture keeps the date separators and digits fixed regardless of the
            // machine locale.
            return "cast( '" + _datetime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "' as TIMESTAMP)";
        }

        public override string DateTimeUnixToDatePadrao(string field)
        {
            return "cast( " + field + " as DATE)";
        }

        public override string DateTimeUnixToTimePadrao(string field)
        {
            return " SUBSTRING(cast( " + field + " as TIME) FROM 1 FOR 5)";
        }

        public override string DateTimeNowDataBase()
        {
            return " CURRENT_TIMESTAMP ";
        }

        public override string DateTimeNowDataBase(int adddias)
        {
            // Adding a number to a TIMESTAMP adds whole days in Firebird, so a negative value goes
            // back in time.
            return " (CURRENT_TIMESTAMP + (" + adddias.ToString() + ")) ";
        }

        /// <summary>
        /// Returns the server clock; the local clock is used only if the query gives no row.
        /// </summary>
        public override DateTime GetDateTimeNow()
        {
            DateTime dt = DateTime.Now;

            string _str_sql = " SELECT CURRENT_TIMESTAMP AS DATAHORA FROM RDB$DATABASE ";
            Fenvivik_DbDataReader _reader = SelectReader(_str_sql);
            if (!_reader.IsEmpty)
            {
                dt = _reader.FieldByName("DATAHORA").AsDateTime;
            }
            _reader.Close();
            _reader.Dispose();

            return dt;
        }
    }
}
