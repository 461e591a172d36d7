/*
 * Answers schema questions for a Firebird database and builds Firebird SQL fragments for dates,
 * times, day arithmetic and string joining. Table, field and constraint names are embedded as
 * quoted literals with single quotes doubled. ExistIndex instead hands its name to Select as a
 * parameter. Each Exist method returns whatever Select reports for its query. GetDateTimeNow runs
 * a query and reads a value back, keeping the local clock if the reader is empty.
 */
#region

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using OracleClient = System.Data.OracleClient;

#endregion

namespace System.Landix
{
    /// <summary>
    /// Firebird implementation of Fenvivik_DbConnection: schema checks query the RDB$ system tables, and
    /// the date/time helpers return SQL fragments to splice into larger statements.
    /// </summary>
    public class Ldx_FirebirdConnection : Fenvivik_DbConnection
    {
        /// <summary>
        /// The base constructor receives the same arguments. The fields are set again here, along
        /// with the Firebird type tag and an FbConnection built from the connection string.
        /// </summary>
        public Ldx_FirebirdConnection(string stringconex, string dbname) : base(stringconex, dbname)
        {
            _localdb = dbname;
            _stringconex = stringconex;
            _databasetype = TDataBaseType.FIREBIRD;
            _cn = new FbConnection(stringconex);
            // Firebird joins strings with "||", as ConcatenaCampos says.
            _parser.Add("$CONCAT", "||");
        }

        private static string QuoteLiteral(string value)
        {
            // Doubling each quote keeps a name like O'BRIEN inside the literal as 'O''BRIEN'. Null
            // becomes an empty literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override bool CreateDataBaseFile()
        {
            // Reports success without creating anything.
            return true;
        }

        protected override DbDataAdapter NewDataAdapter(DbCommand _cmd)
        {
            // The cast throws InvalidCastException if the command is not an FbCommand.
            return new FbDataAdapter((FbCommand) _cmd);
        }

        public override bool ExistTable(string TableName)
        {
            // RDB$RELATIONS lists views as well as tables, so this also matches a view of that
            // name. Unquoted Firebird names are stored in upper case and the comparison is exact.
            var _sql =
                " SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '" + QuoteLiteral(TableName) + "'";
            return Select(_sql);
        }

        public override bool ExisteField(string table, string field)
        {
            var _sql = "SELECT 1 FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = '" + QuoteLiteral(table) +
                       "' AND RDB$FIELD_NAME = '" + QuoteLiteral(field) + "'";
            return Select(_sql);
        }

        public override bool ExistView(string viewName)
        {
            // Same query as ExistTable, so a table of that name matches too.
            var _sql =
                " SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '" + QuoteLiteral(viewName) + "'";
            return Select(_sql);
        }

        public override bool ExistPrimaryKey(string TableName)
        {
            var _sql =
                "SELECT rdb$constraint_name FROM RDB$RELATION_CONSTRAINTS WHERE RDB$RELATION_NAME = '" + QuoteLiteral(TableName) +
                "' AND RDB$CONSTRAINT_TYPE = 'PRIMARY KEY'";
            return Select(_sql);
        }

        public override bool ExistForeignKey(string ChildTableName, string FatherTableName)
        {
            // Follows the foreign key of the child table to the primary or unique constraint it
            // references, and checks that constraint belongs to the father table.
            var _sql = "SELECT c.rdb$constraint_name   " + "FROM rdb$relation_constraints c " +
                       "inner join        rdb$ref_constraints      rc  on rc.rdb$constraint_name = c.rdb$constraint_name " +
                       "inner join        rdb$relation_constraints uqc on uqc.rdb$constraint_name = rc.rdb$const_name_uq " +
                       " WHERE c.rdb$relation_name = '" + QuoteLiteral(ChildTableName) + "' " +
                       "   AND uqc.rdb$relation_name = '" + QuoteLiteral(FatherTableName) + "'";
            return Select(_sql);
        }

        public override bool ExistIndex(string IndexName)
        {
            return Select(" SELECT RDB$INDEX_NAME FROM RDB$INDICES WHERE RDB$INDEX_NAME = @p0", IndexName);
        }

        public override string ConcatenaCampos()
        {
            return "||";
        }

        public override Fenvivik_DbDataTable ListaTodasTabelas()
        {
            var _sql =
                "select rdb$relation_name AS NOME from rdb$relations where rdb$system_flag = 0";
            return SelectTable(_sql, "TMVSTABELAS");
        }

        public override string DateTimeUnixToDateTime(string field)
        {
            // Firebird columns hold real timestamps, so no conversion is wrapped around the field.
            return field;
        }

        /// <summary>
        /// Builds a literal in month/day/year form, for example 03/07/2024 14:05:09, cast to
        /// TIMESTAMP. The format and the invariant culture keep the literal fixed, whatever the machine locale.
        /// </summary>
        public override string DateTimeToDateTimeUnix(DateTime _datetime)
        {
            return "cast( '" + _datetime.ToString("MM/dd/yyyy HH:mm:ss", Globalization.CultureInfo.InvariantCulture) + "' as TIMESTAMP)";
        }

        public override string DateTimeUnixToDate(string field)
        {
            return "cast( " + field + " as DATE)";
        }

        /// <summary>
        /// Adding a number to a TIMESTAMP adds days; sendias goes into the SQL as is.
        /// </summary>
        public override string DateTimeUnixToDateTimeAddDias(string field, string sendias)
        {
            // Example: field DT and sendias "2" gives (DT + (2)), two days later.
            return "(" + DateTimeUnixToDateTime(field) + " + (" + sendias + "))";
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, int ndias)
        {
            return DateTimeUnixToDateTimeAddDias(field, ndias.ToString());
        }

        public override string DecimalToPadrao(decimal _vl)
        {
            return new Fenvivik_Object(_vl).DecimalFormat().Coma2Point().AsString;
        }

        public override string DecimalToPadrao(string _vl)
        {
            return new Fenvivik_Object(_vl).Coma2Point().AsString;
        }
        //********************************************************
        // FUNCOES PADRAO DE DATA E HORA
        //========================================================

        public override string DateTimeUnixToDateTimePadrao(string field)
        {
            return "cast( " + field + " as TIMESTAMP)";
        }

        public override string DateTimeUnixToDatePadrao(string field)
        {
            return "cast( " + field + " as DATE)";
        }

        public override string DateTimeUnixToTimePadrao(string field)
        {
            // Keeps the first five characters of the time text, for example 14:05:09 becomes
            // 14:05.
            return " SUBSTRING(cast( " + field + " as TIME) FROM 1 FOR 5)";
        }

        public override string DateTimeNowDataBase()
        {
            return " CURRENT_TIMESTAMP ";
        }

        public override string DateTimeNowDataBase(int adddias)
        {
            return " (CURRENT_TIMESTAMP + (" + adddias + ")) ";
        }

        public override string DateNowDataBase()
        {
            // The date cast to TIMESTAMP gives midnight of the current server day.
            return " cast(CURRENT_DATE as TIMESTAMP) ";
        }

        public override string DateNowDataBase(int adddias)
        {
            // The days are added to the date before the cast. For example, -1 gives midnight of
            // the previous day.
            return " cast((CURRENT_DATE + (" + adddias + ")) as TIMESTAMP) ";
        }

        public override DateTime GetDateTimeNow()
        {
            var _now = DateTime.Now;
            // RDB$DATABASE always holds a single row, so this yields one server timestamp.
            const string _sql = " SELECT CURRENT_TIMESTAMP AS DATAHORA FROM RDB$DATABASE ";
            var _sqlreader = SelectReader(_sql);
            try
            {
                if (!_sqlreader.IsEmpty)
                {
                    // The server clock replaces the local one only when the reader is not empty.
                    _now = _sqlreader.FieldByName("DATAHORA").AsDateTime;
                }
            }
            finally
            {
                // The reader is closed and disposed on both paths. An exception from the query or the
                // field read, once the reader is open, still reaches these steps.
                _sqlreader.Close();
                _sqlreader.Dispose();
            }
            return _now;
        }
    }
}
