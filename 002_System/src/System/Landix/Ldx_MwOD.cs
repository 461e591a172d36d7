/*
 * Keeps a set of database tables in step with a metadata table named LDXOD, whose rows pair a
 * table name (TAB) with its fields. All SQL goes through the connection given to the constructor.
 * The Exists methods look up rows in LDXOD. The Drop methods remove the physical table and then
 * its LDXOD rows; DropAllTables and DropRestrictTables read their table list from LDXOD itself. A
 * missing LDXOD is treated as having no entries.
 */
using System;
namespace System.Landix
{
    public class Ldx_MwOD
    {
        #region Field
        /// <summary>
        /// Column and table names used to build the SQL below; FLAGS is private and none of the
        /// methods here read it.
        /// </summary>
        internal const string LDXOD = "LDXOD";
        internal const string LDXOD_TAB = "TAB";
        internal const string LDXOD_FIELD = "FIELD";
        internal const string LDXOD_TYPE = "TYPE";
        internal const string LDXOD_SIZE = "SIZE";
        internal const string LDXOD_PREC = "PREC";
        private const string LDXOD_FLAGS = "FLAGS";

        private Fenvivik_DbConnection Cn;
        #endregion

        public Ldx_MwOD(Fenvivik_DbConnection _cn)
        {
            Cn = _cn;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a SQL string literal: O'Neil becomes
        /// O''Neil. Null stays null.
        /// </summary>
        private static string QuoteValue(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Returns false when LDXOD does not exist; otherwise it returns what Cn.Select reports for
        /// the name.
        /// </summary>
        public bool ExistsTable(string TableName)
        {
            bool bResult = false;
            if (Cn.ExistTable(LDXOD))
            {
                string SQL = "SELECT TAB FROM LDXOD WHERE TAB = '" + QuoteValue(TableName) + "'";

                bResult = Cn.Select(SQL);
                return bResult;
            }
            else
                return bResult;
        }

        /// <summary>
        /// Same as ExistsTable, but the row must match both the table name and the field name.
        /// </summary>
        public bool ExistsTableField(string TableName, string Field)
        {
            bool bResult = false;
            if (Cn.ExistTable(LDXOD))
            {
                string SQL = " SELECT TAB FROM LDXOD WHERE TAB = '" +
                    QuoteValue(TableName) + "' AND FIELD = '" + QuoteValue(Field) + "'";

                bResult = Cn.Select(SQL);
                return bResult;
            }
            else
                return bResult;
        }


        /// <summary>
        /// Drops the physical table only if it exists, then deletes its LDXOD rows. Returns true
        /// whenever LDXOD exists, whether or not the table did.
        /// </summary>
        public bool DropTable(string TableName)
        {
            string SQL;
            SQL = "DROP TABLE " + TableName;
            if (Cn.ExistTable(TableName))
                Cn.Execute(SQL);

            if (Cn.ExistTable(LDXOD))
            {
                SQL = " DELETE FROM LDXOD WHERE TAB = '" + QuoteValue(TableName) + "'";

                Cn.Execute(SQL);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the distinct names from LDXOD. An empty list, including the case where LDXOD is
        /// missing, still returns true.
        /// </summary>
        public bool DropAllTables()
        {
            string []tables = Tables();

            if (tables == null || tables.Length <= 0)
                return true;
            
            foreach(string table in tables)
                DropTable(table);

            return true;
        }


        public bool DropTables(string []tables)
        {
            foreach (string table in tables)
                DropTable(table);

            return true;
        }


        /// <summary>
        /// Drops every table listed in LDXOD except the given ones. For {"A","B"} the loop builds
        /// ",'A','B'" and Substring(1) cuts the leading comma to give "'A','B'".
        /// </summary>
        public bool DropRestrictTables(string []tables)
        {
            string table_names = "";
            // With no names the list becomes '' instead, so the NOT IN clause never receives an
            // empty list.
            if (tables.Length > 0)
            {
                foreach (string table in tables)
                    table_names = table_names + ",'" + QuoteValue(table) + "'";

                table_names = table_names.Substring(1);
            }
            else
                table_names = "''";


            if (Cn.ExistTable(LDXOD))
            {
                string SQL;
                SQL = "SELECT DISTINCT " + LDXOD_TAB + " FROM " + LDXOD +
                    " WHERE " + LDXOD_TAB + " NOT IN ("+ table_names +")";

                Fenvivik_DbDataTable _tab = null;
                _tab = Cn.SelectTable(SQL);

                // The do/while reads the current row before calling Next, so the IsEmpty test is
                // what guards the first read.
                if (!_tab.IsEmpty)
                    do
                    {
                        DropTable(_tab.FieldByName(LDXOD_TAB).AsString);

                    } while (_tab.Next());

                _tab.Dispose();
            }
            return true;
        }


        /// <summary>
        /// Returns the distinct LDXOD table names in an array sized by RecordCount. When LDXOD is
        /// missing or has no rows it returns an empty array, not null.
        /// </summary>
        private string []Tables()
        {
            string []_table_names = new string[0];
            if (Cn.ExistTable(LDXOD))
            {
                string SQL;
                SQL = "SELECT DISTINCT "+ LDXOD_TAB + " FROM " + LDXOD;
                Fenvivik_DbDataTable _tab = null;

                _tab = Cn.SelectTable(SQL);

                if (!_tab.IsEmpty)
                {
                    int i = 0;

                    _table_names = new string[_tab.RecordCount];

                    do   
                    {
                       _table_names[i] = _tab.FieldByName(LDXOD_TAB).AsString;

                        i++;

                    } while (_tab.Next());
                }
                _tab.Dispose();
            }

            return _table_names;
        }
    }
}
