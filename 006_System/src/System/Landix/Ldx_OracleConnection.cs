/*
 * Builds Oracle SQL for the shared connection base. Schema checks look a name up in the current
 * user's dictionary views and return whatever the base Select reports for that query. Date and
 * number helpers return SQL text for callers to splice into larger statements. GetDateTimeNow and
 * ListaTodasTabelas run their queries through the base reader and table helpers.
 */
using System;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace System.Landix
{
    public class Ldx_OracleConnection : Fenvivik_DbConnection
    {
        /// <summary>
        /// Instancia uma conexão com banco Oracle.
        /// </summary>
        /// <param name="stringconex"></param>
        public Ldx_OracleConnection(String stringconex, string dbname)
            : base(stringconex, dbname)
        {
            // The base constructor got the same values; _stringconex must be set before the
            // OracleConnection below is built from it.
            _localdb = dbname;
            _stringconex = stringconex;
            _databasetype = TDataBaseType.ORACLE;
            _cn = new OracleConnection(_stringconex);
            // Maps the $CONCAT placeholder to Oracle's || operator, the same text ConcatenaCampos
            // returns.
            _parser.Add("$CONCAT", "||");
        }

        /// <summary>
        /// Doubles single quotes so a name like A'B becomes A''B inside a quoted SQL literal; null
        /// stays null.
        /// </summary>
        private static string TrataAspas(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        #region propriedades-abstract

        public override string ConcatenaCampos()
        {
            return "||";
        }

        #endregion

        public override void RegistraSQLiteFunction(Type _type)
        {
         //pertence ao SQLite
        }

        protected override System.Data.Common.DbDataAdapter NewDataAdapter(System.Data.Common.DbCommand _cmd)
        {
            return new OracleDataAdapter((OracleCommand)_cmd);
        }

        /// <summary>
        /// The comparison is exact, so callers must pass names as Oracle stores them, which is
        /// uppercase for unquoted identifiers.
        /// </summary>
        public override Boolean ExistTable(String TableName)
        {
            String strSQL;

            strSQL = " SELECT TABLE_NAME FROM USER_TABLES WHERE " +
                     " (TABLE_NAME = '" + TrataAspas(TableName) + "')";

            return Select(strSQL);
        }

        public override Boolean ExisteField(string table, string field)
        {
            String strSQL;

            strSQL = " SELECT * FROM USER_TAB_COLUMNS WHERE " +
                     " TABLE_NAME = '" + TrataAspas(table) + "' AND " +
                     " COLUMN_NAME = '" + TrataAspas(field) + "'";

            return Select(strSQL);
        }

        public override Boolean ExistView(String viewName)
        {
            String strSQL;

            strSQL = " SELECT VIEW_NAME FROM USER_VIEWS WHERE " +
                     " (VIEW_NAME = '" + TrataAspas(viewName) + "')";

            return Select(strSQL);
        }

        public override Boolean ExistPrimaryKey(String TableName)
        {
            String strSQL;

            strSQL = "SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS " +
                     "WHERE TABLE_NAME = '" + TrataAspas(TableName) +
                     "' AND CONSTRAINT_TYPE = 'P'";

            return Select(strSQL);
        }

        /// <summary>
        /// Finds only foreign keys whose referenced constraint is named PK_ plus the father table
        /// name, e.g. PK_CLIENTE for CLIENTE.
        /// </summary>
        public override Boolean ExistForeignKey(String ChildTableName, String FatherTableName)
        {
            String strSQL;

            strSQL = "SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS" +
                     " WHERE TABLE_NAME = '" + TrataAspas(ChildTableName) +
                     "' AND CONSTRAINT_TYPE = 'R' " +
                     " AND R_CONSTRAINT_NAME = 'PK_" + TrataAspas(FatherTableName) + "'";

            return Select(strSQL);
        }

        /// <summary>
        /// Oracle DATE values already carry date and time, so the field is returned unchanged;
        /// DateTimeUnixToDateTimeAddDias builds on this.
        /// </summary>
        public override String DateTimeUnixToDateTime(String field)
        {
            return field;
        }

        public override String DateTimeUnixToDate(String field)
        {
            return "TO_DATE(" + field + ")";
        }

        public override String DateTimeToDateTimeUnix(DateTime _datetime)
        {
            // Invariant culture keeps the separators and digits the same on any machine locale,
            // and .NET HH matches Oracle hh24 so the hour is read back in 24-hour form.
            return "TO_DATE('" + _datetime.ToString("yyyy/MM/dd HH:mm:ss", Globalization.CultureInfo.InvariantCulture) + "', 'yyyy/mm/dd hh24:mi:ss')";
        }

        /// <summary>
        /// NLS_NUMERIC_CHARACTERS makes '.' the decimal mark and ',' the group mark for this call
        /// only, so the session locale does not change how the text is read; the mask allows 18
        /// digits before D and 19 after.
        /// </summary>
        public override string DecimalToPadrao(decimal _vl)
        {
            return "TO_NUMBER('" + (new Fenvivik_Object(_vl).DecimalFormat().Coma2Point().AsString) + "','999999999999999999D9999999999999999999','NLS_NUMERIC_CHARACTERS = ''.,''')";
        }

        public override string DecimalToPadrao(string _vl)
        {
            // Same mask for text input; only the comma-to-point step runs, without DecimalFormat.
            return "TO_NUMBER('" + (new Fenvivik_Object(_vl).Coma2Point().AsString) + "','999999999999999999D9999999999999999999','NLS_NUMERIC_CHARACTERS = ''.,''')";
        }

        public override String DateTimeUnixToDatePadrao(String field)
        {
            return "TO_CHAR(" + field + ", 'dd/mm/yyyy')";
        }

        public override String DateTimeUnixToTimePadrao(String field)
        {
            return "TO_CHAR(" + field + ", 'hh24:mi')";
        }

        public override String DateTimeUnixToDateTimePadrao(String field)
        {
            return "TO_CHAR(" + field + ", 'dd/mm/yyyy hh24:mi:ss')";
        }



        /// <summary>
        /// Oracle has no local database file to create, so this just reports success.
        /// </summary>
        protected override bool CreateDataBaseFile()
        {
            return true;
        }

        public override Boolean ExistIndex(String IndexName)
        {
            String strSQL;

            strSQL = "SELECT INDEX_NAME FROM USER_INDEXES WHERE " +
                     " (INDEX_NAME = '" + TrataAspas(IndexName) + "')";

            return Select(strSQL);
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, string sendias)
        {

            // Oracle adds a plain number to a DATE as days, so field + (3) is three days later;
            // sendias is spliced in as raw SQL text.
            return DateTimeUnixToDateTime(field) + " + (" + sendias + ")";
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, int ndias)
        {
            return DateTimeUnixToDateTimeAddDias(field, ndias.ToString());
        }

        public override string DateTimeNowDataBase()
        {
            return " (SYSDATE) ";
        }

        public override string DateTimeNowDataBase(int adddias)
        {
            // A negative adddias gives an earlier time, e.g. -1 yields SYSDATE + (-1), one day
            // ago.
            return " (SYSDATE + (" + adddias.ToString() + ")) ";
        }

        public override string DateNowDataBase()
        {
            // Formatting only the date part and parsing it back gives today at 00:00:00.
            // Round trip through text drops the time, giving today at 00:00:00 by the server
            // clock.
            return " (TO_DATE(TO_CHAR(SYSDATE, 'yyyy/mm/dd'), 'yyyy/mm/dd hh24:mi:ss')) ";
        }

        public override string DateNowDataBase(int adddias)
        {
            // Days are added before the time is dropped, so the result is midnight of the shifted
            // day.
            return " (TO_DATE(TO_CHAR((SYSDATE + (" + adddias.ToString() + ")), 'yyyy/mm/dd'), 'yyyy/mm/dd hh24:mi:ss')) ";
        }

        public override DateTime GetDateTimeNow()
        {
            // The client clock stays as the result if the query returns no row.
            DateTime dt = DateTime.Now;

            String strSQL = " SELECT SYSDATE AS DATAHORA FROM DUAL ";

            Ldx_DbDataReader dr = SelectReader(strSQL);

            if (!dr.IsEmpty)
            {
                dt = dr.FieldByName("DATAHORA").AsDateTime;
            }
            dr.Close();
            dr.Dispose();

            return dt;
        }

        /// <summary>
        /// Lists the current user's tables in a column named NOME, loaded into a table named
        /// TMVSTABELAS.
        /// </summary>
        public override Fenvivik_DbDataTable ListaTodasTabelas()
        {
            string strsql = "SELECT TABLE_NAME AS NOME FROM user_tables";
            return SelectTable(strsql, "TMVSTABELAS", null);
        }
    }
}
