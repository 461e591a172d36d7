using System;
using System.Collections.Generic;
using System.Drawing;

namespace System.Landix
{
    /// <summary>
    /// Keeps the table LDXPCKOD, one row per table and field with type, size, precision, null flag,
    /// default, primary-key flag and auto-increment flag. Each new instance runs the existence
    /// checks and creates whatever is missing.
    /// </summary>
    public class Ldx_PckOD
    {
        /// <summary>
        /// These match the LDXPCKOD column names that FieldByName reads.
        /// </summary>
        internal const string LDXPCKD = "LDXPCKOD";
        internal const string LDXPCKD_TAB = "TAB";
        internal const string LDXPCKD_FIELD = "FIELD";
        internal const string LDXPCKD_TYPE = "TYPE";
        internal const string LDXPCKD_SIZE = "SIZE";
        internal const string LDXPCKD_PREC = "PREC";
        const string LDXPCKD_NULL = "NULLVL";
        const string LDXPCKD_DEF = "DEF";
        const string LDXPCKD_PRK = "PRK";
        const string LDXPCKD_AUTINC = "AUTINC";

        Fenvivik_DbConnection Cn;

        public Ldx_PckOD(Fenvivik_DbConnection _cn)
        {
            Cn = _cn;
            Create_Table_LDXPCKOD();
        }

        /// <summary>
        /// Accepts any object through ToString. Null stays null and concatenates as an empty
        /// literal.
        /// </summary>
        private static string TrataAspas(object valor)
        {
            return valor == null ? null : valor.ToString().Replace("'", "''");
        }

        Boolean Create_Table_LDXPCKOD()
        {
            string strsql;

            //CRIANDO A TABELA PRINCIPAL DO OD-PACKAGE
            strsql = " CREATE TABLE LDXPCKOD " +
                     "(TAB VARCHAR(32) NOT NULL, " +
                     "FIELD VARCHAR(6) NOT NULL, " +
                     "TYPE VARCHAR(1) NOT NULL, " +
                     "SIZE INTEGER DEFAULT 0, " +
                     "PREC INTEGER DEFAULT 0, " +
                     "NULLVL INTEGER DEFAULT 1, " +
                     "DEF VARCHAR(100), " +
                     "PRK INTEGER DEFAULT 0, " +
                     "AUTINC INTEGER DEFAULT 0,  " +
                     "PRIMARY KEY (TAB, FIELD))";

            // SQL Server gets NVARCHAR columns, every other engine VARCHAR. Field names are
            // limited to 6 characters and table names to 32.
            if (Cn.DataBaseType == Fenvivik_DbConnection.TDataBaseType.SQLSERVER)
            {
                strsql = " CREATE TABLE LDXPCKOD " +
                     "(TAB NVARCHAR(32) NOT NULL, " +
                     "FIELD NVARCHAR(6) NOT NULL, " +
                     "TYPE NVARCHAR(1) NOT NULL, " +
                     "SIZE INTEGER DEFAULT 0, " +
                     "PREC INTEGER DEFAULT 0, " +
                     "NULLVL INTEGER DEFAULT 1, " +
                     "DEF NVARCHAR(100), " +
                     "PRK INTEGER DEFAULT 0, " +
                     "AUTINC INTEGER DEFAULT 0,  " +
                     "PRIMARY KEY (TAB, FIELD))";
            }


            // Each object is checked on its own, so a rerun creates only what is missing. The
            // table must come first because both indexes refer to it.
            if (!Cn.ExistTable(Ldx_PckOD.LDXPCKD))
                Cn.Execute(strsql);

            strsql = " CREATE INDEX LDXPCKD_TAB ON LDXPCKOD(TAB)";

            if (!Cn.ExistIndex("LDXPCKD_TAB"))
                Cn.Execute(strsql);

            strsql = " CREATE INDEX LDXPCKD_TABFILED ON LDXPCKOD(TAB, FIELD)";
            if (!Cn.ExistIndex("LDXPCKD_TABFILED"))
                Cn.Execute(strsql);

            return true;
        }

        /// <summary>
        /// Verifica se uma tabela existe no Banco de Dados.
        /// </summary>
        public Boolean ExistsTable(string TableName)
        {
            string strsql = " SELECT TAB FROM "
                          + "   LDXPCKOD WHERE "
                          + "  TAB = '" + TrataAspas(TableName) + "'";

            return Cn.Select(strsql);
        }

        /// <summary>
        /// Verifica se um campo de uma tabela existe no Banco de Dados.
        /// </summary>
        public Boolean ExistsField(string TableName, string FieldName)
        {
            string strsql = " SELECT FIELD FROM "
                          + "   LDXPCKOD WHERE "
                          + "  TAB = '" + TrataAspas(TableName) + "'"
                          + " AND FIELD = '" + TrataAspas(FieldName) + "'";

            // True only when the field is recorded in LDXPCKOD and the column also exists in the
            // database.
            return Cn.Select(strsql) && Cn.ExisteField(TableName, FieldName);
        }


        public Boolean FieldModificado(string nomeTabela, Fenvivik_Field field)
        {
            // Matches only a row whose every stored attribute equals the field's current
            // definition, with the flags written as 1 or 0.
            string strsql = " SELECT FIELD FROM "
                      + "   LDXPCKOD WHERE "
                      + "  TAB = '" + TrataAspas(nomeTabela) + "'"
                      + " AND FIELD = '" + TrataAspas(field.NameValue) + "'"
                      + " AND NULLVL =  " + (field.NotNullExists ? "1" : "0")
                      + "  AND AUTINC =  " + (field.AutoIncrementExists ? "1" : "0")
                      + "  AND TYPE = '" + TrataAspas(field.TypeDefValue) + "'"
                      + " AND SIZE = '" + TrataAspas(field.SizeValue) + "'"
                      + " AND PRK =  " + (field.PrimaryKeyExists ? "1" : "0")
                      + "  AND DEF = '" + TrataAspas(field.DefaultValue) + "'"
                      + " AND PREC =  " + field.PrecisaoValue.ToString();
            return Cn.Select(strsql);
        }

        /// <summary>
        /// Insere o registro de um campo no OD-PACKAGE
        /// </summary>
        /// <returns>
        /// Nro de Regs afetados
        /// </returns>
        public Boolean InsertField(String TableName, String FieldName,
                                  String Type, int Size, int Prec, int Null, String DefValue,
                                  int PrimaryKey, int AutoInc)
        {
            // A second row for the same table and field breaks the primary key (TAB, FIELD).
            string strsql = "INSERT INTO "
                          + "LDXPCKOD(TAB, FIELD, TYPE, SIZE, PREC, NULLVL, DEF, PRK, AUTINC) "
                          + " VALUES ('"
                          + TrataAspas(TableName) + "', '"
                          + TrataAspas(FieldName) + "', '"
                          + TrataAspas(Type) + "', "
                          + Size + ", "
                          + Prec + ", "
                          + Null + ", '"
                          + TrataAspas(DefValue) + "', "
                          + PrimaryKey + ", "
                          + AutoInc + ")";

            // True when at least one row was inserted.
            return Cn.Execute(strsql) > 0;
        }

        public Boolean DeleteField(String TableName, String FieldName)
        {
            string strsql = " DELETE FROM LDXPCKOD WHERE "
                          + "TAB = '" + TrataAspas(TableName) + "' AND "
                          + "       FIELD = '" + TrataAspas(FieldName) + "'";

            return Cn.Execute(strsql) >= 0;
        }

        public Boolean DropTable(string TableName)
        {
            // The real table is dropped only if it exists. Its LDXPCKOD rows are deleted either
            // way, and the method always returns true.
            if (Cn.ExistTable(TableName))
                Cn.Execute("DROP TABLE " + TableName);

            string strsql = "DELETE FROM LDXPCKOD WHERE TAB = '" + TrataAspas(TableName) + "'";
            Cn.Execute(strsql);

            return true;
        }

        public Boolean DropAllTables()
        {

            string[] stab = Tables();

            // Tables returns null rather than an empty array when nothing is recorded.
            if (stab == null || stab.Length <= 0)
                return true;

            foreach (string ss in stab)
            {
                DropTable(ss);
            }

            return true;
        }

        public Boolean DropTables(string[] tables)
        {
            // A null array throws on the foreach.
            foreach (string ss in tables)
            {
                DropTable(ss);
            }
            return true;
        }

        string[] Tables()
        {
            string strsql = "SELECT DISTINCT TAB FROM LDXPCKOD";
            Fenvivik_DbDataTable dt = Cn.SelectTable(strsql);

            string[] st = null;


            if (!dt.IsEmpty)
            {
                // The array is sized from RecordCount. The do/while reads the current row before
                // advancing, so the first row is not skipped.
                st = new string[dt.RecordCount];
                int i = 0;
                do
                {
                    st[i] = dt.FieldByName(Ldx_PckOD.LDXPCKD_TAB).AsString;
                    i++;
                } while (dt.Next());
            }
            dt.Dispose();
            return st;

        }

        public List<string> Fields(string nomeTabela)
        {
            string strsql = " SELECT FIELD FROM LDXPCKOD WHERE TAB = '" + TrataAspas(nomeTabela) + "'";
            Fenvivik_DbDataTable dttab = Cn.SelectTable(strsql);

            List<string> Flds = new List<string>();

            // Returns an empty list, never null, when the table has no recorded fields.
            if (!dttab.IsEmpty)
            {
                do
                {
                    Flds.Add(dttab.FieldByName(Ldx_PckOD.LDXPCKD_FIELD).AsString);
                } while (dttab.Next());
            }
            dttab.Dispose();

            return Flds;

        }

    }


}
