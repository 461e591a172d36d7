/*
 * Adapts the base connection to PostgreSQL through Npgsql. The constructor creates the connection
 * and registers the $CONCAT rewrite, CreateDataBaseFile lets Open proceed, and NewDataAdapter lets
 * SelectTable fill tables. The catalog checks run as parameterized queries through the base Select
 * and match names case-insensitively within the schemas on the search path. The date and number
 * helpers return SQL fragments for callers to splice into statements, and they treat dates as
 * TIMESTAMP values rather than Unix seconds.
 */
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace System.Landix
{
	public class Fenvivik_PostgreSQLConnection:Fenvivik_DbConnection
	{
		/// <summary>
		/// The base constructor stores nothing, so the fields the base class relies on are set
		/// here; the connection is created but not opened.
		/// </summary>
		public Fenvivik_PostgreSQLConnection(string stringconex,string dbname):base(stringconex,dbname)
		{
            _localdb = dbname;
            _stringconex = stringconex;
            _databasetype = TDataBaseType.POSTGRESQL;
            _cn = new NpgsqlConnection(stringconex);            
            // $CONCAT is rewritten to PostgreSQL's "||" in every statement sent through _parser.
            _parser.Add("$CONCAT", "||");       
		}			
			
        /// <summary>
        /// PostgreSQL has no local file to create, so this only lets Open open the connection.
        /// </summary>
        protected override bool CreateDataBaseFile()
        {
            return true;
        }        

        protected override DbDataAdapter NewDataAdapter(DbCommand _cmd)
        {
            return new NpgsqlDataAdapter((NpgsqlCommand)_cmd);
        }

        /// <summary>
        /// The checks look in the schemas of the search path; unquoted names are stored in lower
        /// case, so the comparison ignores case.
        /// </summary>
        public override bool ExistTable(string TableName)
        {
            return Select("SELECT table_name FROM information_schema.tables WHERE table_type = 'BASE TABLE' " +
                          "AND table_schema = ANY (current_schemas(false)) AND LOWER(table_name) = LOWER(@p0)", TableName);
        }

        public override bool ExistView(string viewName)
        {
            return Select("SELECT table_name FROM information_schema.views WHERE table_schema = ANY (current_schemas(false)) " +
                          "AND LOWER(table_name) = LOWER(@p0)", viewName);
        }

        public override bool ExistIndex(string IndexName)
        {
            return Select("SELECT indexname FROM pg_catalog.pg_indexes WHERE schemaname = ANY (current_schemas(false)) " +
                          "AND LOWER(indexname) = LOWER(@p0)", IndexName);
        }

        public override bool ExisteField(string table, string field)
        {
            return Select("SELECT column_name FROM information_schema.columns WHERE table_schema = ANY (current_schemas(false)) " +
                          "AND LOWER(table_name) = LOWER(@p0) AND LOWER(column_name) = LOWER(@p1)", table, field);
        }

        public override bool ExistPrimaryKey(string TableName)
        {
            return Select("SELECT constraint_name FROM information_schema.table_constraints WHERE constraint_type = 'PRIMARY KEY' " +
                          "AND table_schema = ANY (current_schemas(false)) AND LOWER(table_name) = LOWER(@p0)", TableName);
        }

        /// <summary>
        /// regclass::text writes each table's name as PostgreSQL shows it under the current search
        /// path, schema-qualified when the table lies outside it, so plain names match only tables
        /// on the path. Any foreign key from the child table to the father table counts.
        /// </summary>
        public override bool ExistForeignKey(string ChildTableName, string FatherTableName)
        {
            return Select("SELECT c.conname FROM pg_catalog.pg_constraint c WHERE c.contype = 'f' " +
                          "AND LOWER(c.conrelid::regclass::text) = LOWER(@p0) AND LOWER(c.confrelid::regclass::text) = LOWER(@p1)",
                          ChildTableName, FatherTableName);
        }

        public override string ConcatenaCampos()
        {
            // The same operator that the $CONCAT token is rewritten to.
            return "||";
        }

        /// <summary>
        /// Table names come back in a column named NOME of a table named TMVSTABELAS, sorted by
        /// name.
        /// </summary>
        public override Fenvivik_DbDataTable ListaTodasTabelas()
        {
            return SelectTable("SELECT table_name AS NOME FROM information_schema.tables WHERE table_type = 'BASE TABLE' " +
                               "AND table_schema = ANY (current_schemas(false)) ORDER BY table_name", "TMVSTABELAS", null);
        }

        /// <summary>
        /// Dates are kept in TIMESTAMP columns, so the field needs no conversion.
        /// </summary>
        public override string DateTimeUnixToDateTime(string field)
        {
            return field;
        }

        public override string DateTimeUnixToDate(string field)
        {
            return "CAST(" + field + " AS DATE)";
        }

        public override string DateTimeToDateTimeUnix(DateTime _datetime)
        {
            // Formatted with the invariant culture to whole seconds, so a time of 21:05:30.7 is
            // written as 21:05:30.
            return "CAST('" + _datetime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' AS TIMESTAMP)";
        }

        public override string DateTimeUnixToDateTimePadrao(string field)
        {
            return "TO_CHAR(" + field + ", 'DD/MM/YYYY HH24:MI:SS')";
        }

        public override string DateTimeUnixToDatePadrao(string field)
        {
            return "TO_CHAR(" + field + ", 'DD/MM/YYYY')";
        }

        public override string DateTimeUnixToTimePadrao(string field)
        {
            return "TO_CHAR(" + field + ", 'HH24:MI')";
        }

        public override string DateTimeUnixToDateTimeAddDias(string field, string sendias)
        {
            // sendias is spliced in as SQL text, so it may be a number, a column or an expression;
            // field F with "2" gives (F + (2) * INTERVAL '1 DAY').
            return "(" + DateTimeUnixToDateTime(field) + " + (" + sendias + ") * INTERVAL '1 DAY')";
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

        public override string DateTimeNowDataBase()
        {
            return " LOCALTIMESTAMP ";
        }

        public override string DateTimeNowDataBase(int adddias)
        {
            // A negative adddias moves back in time: -1 gives LOCALTIMESTAMP minus one day.
            return " (LOCALTIMESTAMP + (" + adddias.ToString() + ") * INTERVAL '1 DAY') ";
        }

        public override string DateNowDataBase()
        {
            return " CAST(CURRENT_DATE AS TIMESTAMP) ";
        }

        public override string DateNowDataBase(int adddias)
        {
            // Adding an integer to a PostgreSQL date adds that many days; the cast gives a
            // TIMESTAMP at midnight, the same type the other helpers return.
            return " CAST(CURRENT_DATE + (" + adddias.ToString() + ") AS TIMESTAMP) ";
        }

        public override DateTime GetDateTimeNow()
        {
            // Falls back to the client's clock read here if the server query returns no row.
            DateTime dt = DateTime.Now;
            Ldx_DbDataReader dr = SelectReader(" SELECT LOCALTIMESTAMP AS DATAHORA ");
            if (!dr.IsEmpty)
            {
                dt = dr.FieldByName("DATAHORA").AsDateTime;
            }
            dr.Close();
            dr.Dispose();
            return dt;
        }
	}
}
