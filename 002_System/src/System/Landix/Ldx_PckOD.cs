using System;
using System.Collections.Generic;


namespace System.Landix
{
    /// <summary>
    /// Keeps the LDXPCKOD table, which records for each table the column definitions that schema
    /// upgrades compare against.
    /// Keeps the table LDXPCKOD, one row per table and field with type, size, precision, null flag,
    /// default, primary-key flag and auto-increment flag. Each new instance runs the existence
    /// checks and creates whatever is missing.
    /// </summary>
    public class Ldx_PckOD
    {
        internal const String LDXPCKD = "LDXPCKOD";
        internal const String LDXPCKD_TAB = "TAB";
        internal const String LDXPCKD_FIELD = "FIELD";
        internal const String LDXPCKD_TYPE = "TYPE";
        internal const String LDXPCKD_SIZE = "SIZE";
        internal const String LDXPCKD_PREC = "PREC";
        /// <summary>
        /// NULLVL stores 1 or 0, matching the flags written by FieldModificado and InsertField.
        /// </summary>
        private const String LDXPCKD_NULL = "NULLVL";
        private const String LDXPCKD_DEF = "DEF";
        private const String LDXPCKD_PRK = "PRK";
        private const String LDXPCKD_AUTINC = "AUTINC";

        private Fenvivik_DbConnection Cn;

        /// <summary>
        /// Operação de atualização do banco de dados.
        /// </summary>
        /// <param name="_cn">Conexão com o banco de dados.</param>
        public Ldx_PckOD(Fenvivik_DbConnection _cn)
        {
            Cn = _cn;
            // The constructor makes sure the table and its indexes exist, so every query below can
            // assume LDXPCKOD is present.
            Create_Table_LDXPCKOD();
        }

        /// <summary>
        /// Escapa as aspas simples de um valor literal SQL.
        /// </summary>
        private static String SqlText(Object value)
        {
            // Doubling single quotes keeps a value inside its quoted SQL literal, for example
            // O'Neil becomes O''Neil. A null value becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Criar a tabela de alterações no banco..
        /// </summary>
        /// <returns></returns>
        private Boolean Create_Table_LDXPCKOD()
        {
            //CRIANDO A TABELA PRINCIPAL DO OD-PACKAGE
            // FIELD allows at most 6 characters, so longer field names will not fit in this
            // column.
            String txtSql = " CREATE TABLE LDXPCKOD " +
                   "(TAB VARCHAR(32) NOT NULL, FIELD VARCHAR(6) NOT NULL, TYPE VARCHAR(1) NOT NULL, SIZE INTEGER DEFAULT 0, PREC INTEGER DEFAULT 0, NULLVL INTEGER DEFAULT 1, DEF VARCHAR(100), PRK INTEGER DEFAULT 0, AUTINC INTEGER DEFAULT 0, " +
                   " PRIMARY KEY (TAB, FIELD))";

            if (Cn.DataBaseType == Fenvivik_DbConnection.TDataBaseType.SQLSERVER)
            {
                // SQL Server gets NVARCHAR columns so Unicode names are stored. All other database
                // types use VARCHAR.
                txtSql = " CREATE TABLE LDXPCKOD " +
                   "(TAB NVARCHAR(32) NOT NULL, FIELD NVARCHAR(6) NOT NULL, TYPE NVARCHAR(1) NOT NULL, SIZE INTEGER DEFAULT 0, PREC INTEGER DEFAULT 0, NULLVL INTEGER DEFAULT 1, DEF NVARCHAR(100), PRK INTEGER DEFAULT 0, AUTINC INTEGER DEFAULT 0, " +
                   " PRIMARY KEY (TAB, FIELD))";
            }

            // Each step checks for the object before creating it, so running it again on an
            // existing database does nothing.
            if (!Cn.ExistTable(LDXPCKD))
            {
                Cn.Execute(txtSql);
            }

            txtSql = " CREATE INDEX LDXPCKD_TAB ON LDXPCKOD(TAB)";

            if (!Cn.ExistIndex("LDXPCKD_TAB"))
            {
                Cn.Execute(txtSql);
            }

            txtSql = " CREATE INDEX LDXPCKD_TABFILED ON LDXPCKOD(TAB, FIELD)";

            if (!Cn.ExistIndex("LDXPCKD_TABFILED"))
            {
                Cn.Execute(txtSql);
            }
            return true;
        }

        /// <summary>
        /// Testa a existência da tabela.
        /// </summary>
        /// <param name="TableName">Nome da Tabela</param>
        /// <returns></returns>
        public Boolean ExistsTable(String TableName)
        {
            // Returns whether any row matched. It only tells whether this table has recorded
            // columns, not whether the physical table exists.
            String strSql = " SELECT TAB FROM   LDXPCKOD WHERE  TAB = '" + SqlText(TableName) + "'";
            return Cn.Select(strSql);
        }

        /// <summary>
        /// Teste a existência de um campo.
        /// </summary>
        /// <param name="TableName">Nome da Tabela</param>
        /// <param name="FieldName">Nome do Campo</param>
        /// <returns></returns>
        public Boolean ExistsField(String TableName, String FieldName)
        {
            String strSql = " SELECT FIELD FROM   LDXPCKOD WHERE  TAB = '" + SqlText(TableName) + "' AND FIELD = '" + SqlText(FieldName) + "'";
            // True only when the field is recorded in LDXPCKOD and also exists in the physical
            // table.
            return Cn.Select(strSql) && Cn.ExisteField(TableName, FieldName);
        }

        /// <summary>
        /// Teste se um campo foi modificado.
        /// </summary>
        /// <param name="nomeTabela">Nome da tabela</param>
        /// <param name="field">Campo</param>
        /// <returns></returns>
        public Boolean FieldModificado(String nomeTabela, Fenvivik_Field field)
        {
            // True means the stored definition matches in every column, so a false result means
            // the field is new or has changed. A NULL DEF never matches DEF = '', so a field saved
            // with a null default always counts as changed.
            String strSql = " SELECT FIELD FROM   LDXPCKOD WHERE  TAB = '" + SqlText(nomeTabela) + "' AND FIELD = '" + SqlText(field.NameValue) + "' AND NULLVL =  " + (field.NotNullExists?"1":"0") +
                                  "  AND AUTINC =  " + (field.AutoIncrementExists?"1":"0") + "  AND TYPE = '" + SqlText(field.TypeDefValue) + "' AND SIZE = '" + field.SizeValue + "' AND PRK =  "+ (field.PrimaryKeyExists?"1":"0") +
                                  "  AND DEF = '" + SqlText(field.DefaultValue) + "' AND PREC =  "+ field.PrecisaoValue.ToString();
            return Cn.Select(strSql);
        }

        

        /// <summary>
        /// Inserir uma modificação ddigitada
        /// Insere o registro de um campo no OD-PACKAGE
        /// </summary>
        /// <param name="TableName">Nome da Tabela</param>
        /// <param name="FieldName">Nome do Campo</param>
        /// <param name="Type">Tipo</param>
        /// <param name="Size">Tamanho</param>
        /// <param name="Null">Nulo</param>
        /// <param name="DefValue">Valor Default</param>
        /// <returns></returns>
        public Boolean InsertField(String TableName, String FieldName, String Type, Int32 Size, Int32 Prec, Int32 Null, String DefValue, Int32 PrimaryKey, Int32 AutoInc)
        {
            // Numbers are written directly and text goes through SqlText. Because (TAB, FIELD) is
            // the primary key, inserting an existing pair fails.
            String strSql = "INSERT INTO LDXPCKOD(TAB, FIELD, TYPE, SIZE, PREC, NULLVL, DEF, PRK, AUTINC) " +
                            " VALUES ('" + SqlText(TableName) + "', '" + SqlText(FieldName) + "', '" + SqlText(Type) + "', " + Size + ",  " + Prec + ",  " + Null + ", '" + SqlText(DefValue) + "', " + PrimaryKey + ",  " + AutoInc + ")";
            return (Cn.Execute(strSql) > 0);
        }

        /// <summary>
        /// Apagar uma Alteração
        /// </summary>
        /// <param name="TableName">Nome da Tabela</param>
        /// <param name="FieldName">Nome do Campo</param>
        /// <returns></returns>
        public Boolean DeleteField(String TableName, String FieldName)
        {
            String strSql = " DELETE FROM LDXPCKOD WHERE TAB = '" + SqlText(TableName) + "' AND        FIELD = '" + SqlText(FieldName) + "'";
            // Returns true even when no row was deleted, since a count of 0 still passes the test.
            return Cn.Execute(strSql) >= 0;
        }

        /// <summary>
        /// Destruir tabela e registros
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public Boolean DropTable(String TableName)
        {
            // The real table is dropped only if it exists. Its LDXPCKOD rows are deleted either
            // way, and the method always returns true.
            if (Cn.ExistTable(TableName))
            {
                // The table name is put into the SQL without quoting or escaping, so it must be a
                // plain identifier.
                Cn.Execute("DROP TABLE " + TableName);
            }

            // The recorded rows are removed whether or not the physical table existed, which keeps
            // the record from outliving the table.
            String strSql = "DELETE FROM LDXPCKOD WHERE TAB = '" + SqlText(TableName) + "'";
            Cn.Execute(strSql);
            return true;
        }

        /// <summary>
        /// Destruir os campos arquivo de alterações
        /// </summary>
        /// <returns></returns>
        public Boolean DropAllTables()
        {
            String[] ListaTabelas = Tables();

            // Tables() returns null when nothing is recorded, so this check has to handle null as
            // well as empty.
            if (ListaTabelas == null || ListaTabelas.Length <= 0)
            {
                return true;
            }

            foreach (String nomeTab in ListaTabelas)
            {
                DropTable(nomeTab);
            }
            return true;
        }

        /// <summary>
        /// Apaga tabelas necessárias
        /// </summary>
        /// <param name="tables"></param>
        /// <returns></returns>
        public Boolean DropTables(String[] tables)
        {
            // A null array makes the foreach throw. Names that are not recorded are still passed
            // to DropTable.
            foreach (String nomeTabela in tables)
            {
                DropTable(nomeTabela);
            }
            return true;
        }

        /// <summary>
        /// Todas as tabelas
        /// </summary>
        /// <returns></returns>
        private String[] Tables()
        {
            String strSql = "SELECT DISTINCT TAB FROM LDXPCKOD";

            Fenvivik_DbDataTable ldx_dt = Cn.SelectTable(strSql);

            String[] listaTabelas = null;

            // The do/while reads the current row first, so it relies on the data table starting on
            // its first row when not empty.
            if (!ldx_dt.IsEmpty)
            {
                // The array is sized from RecordCount, so the loop relies on that count matching
                // the rows Next() visits.
                listaTabelas = new String[ldx_dt.RecordCount];

                Int32 currIndice = 0;

                do
                {
                    listaTabelas[currIndice] = ldx_dt.FieldByName(LDXPCKD_TAB).AsString;
                    currIndice++;
                } while (ldx_dt.Next());
            }
            ldx_dt.Dispose();

            return listaTabelas;
        }

        /// <summary>
        /// Campos em uma tabela
        /// </summary>
        /// <param name="nomeTabela"></param>
        /// <returns></returns>
        public List<String> Fields(String nomeTabela)
        {
            String strSql = " SELECT FIELD FROM LDXPCKOD WHERE TAB = '" + SqlText(nomeTabela) + "'";

            Fenvivik_DbDataTable ldx_dt = Cn.SelectTable(strSql);

            // Returns an empty list, never null, when the table has no recorded fields. This
            // differs from Tables().
            List<String> campos = new List<string>();

            if (!ldx_dt.IsEmpty)
            {
                do
                {
                    campos.Add(ldx_dt.FieldByName(LDXPCKD_FIELD).AsString);
                } while (ldx_dt.Next());
            }
            ldx_dt.Dispose();

            return campos;
        }

    }
}
