/*
 * Keeps a field-dictionary table, named LDXED by default or by the caller, with columns TAB,
 * FIELD, TYPE, SIZE, PREC and FLAGS. Each constructor creates or upgrades that table before
 * anything else runs. Callers queue tables with AddTable, each tagged PDA or MW.
 * ProcessaDicionario then, in one transaction, empties the dictionary and copies each queued
 * table's field rows from LDXPCKOD or LDXOD through AddField, storing types as one-letter codes.
 * ExpAnexarTabela passes this dictionary's name to the ralraro export.
 */
using System.Collections.Generic;

namespace System.Landix
{
    public class Ldx_PckEd
    {
        private const string LDXED_TAB = "TAB";
        private const string LDXED_FIELD = "FIELD";
        private const string LDXED_TYPE = "TYPE";
        private const string LDXED_SIZE = "SIZE";
        private const string LDXED_PREC = "PREC";
        private const string LDXED_FLAG = "FLAGS";
        private Fenvivik_DbConnection Cn;
        /// <summary>
        /// Table name used in every statement. The two-argument constructor replaces it before the
        /// table is created.
        /// </summary>
        private string LDXED = "LDXED";
        //inner class
        internal class TableProcess
        {
            /// <summary>
            /// Chooses the source table: PDA reads LDXPCKOD, and MW reads LDXOD.
            /// </summary>
            internal TPDIC _dic;
            internal string _tabela = "";
            public TableProcess(string tabela, TPDIC dic)
            {
                this._tabela = tabela;
                this._dic = dic;
            }
        }

        /// <summary>
        /// Queue filled by AddTable and read only by ProcessaDicionario. Nothing here clears it, so
        /// repeated calls process the same entries again.
        /// </summary>
        private List<TableProcess> _listprocess = new List<TableProcess>();

        public Ldx_PckEd(Fenvivik_DbConnection _cn)
        {
            this.Cn = _cn;
            this.Create_Table_LDXPCKED();
        }

        public Ldx_PckEd(Fenvivik_DbConnection _cn, string _dicname)
        {
            this.Cn = _cn;
            LDXED = _dicname;
            this.Create_Table_LDXPCKED();
        }

        public string DicionarioName
        {
            get
            {
                return LDXED;
            }
        }

        private bool Create_Table_LDXPCKED()
        {
            Ldx_EngineTable _engine = new Ldx_EngineTable(Cn, LDXED);
            _engine.AddField(new Fenvivik_Field(LDXED_TAB, Fenvivik_Enum.DataTypes.String, 32, 0, false));
            _engine.AddField(new Fenvivik_Field(LDXED_FIELD, Fenvivik_Enum.DataTypes.String, 6, 0, false));
            _engine.AddField(new Fenvivik_Field(LDXED_TYPE, Fenvivik_Enum.DataTypes.String, 1, 0, false));
            _engine.AddField(new Fenvivik_Field(LDXED_SIZE, Fenvivik_Enum.DataTypes.Integer, 10, 0, false));
            _engine.AddField(new Fenvivik_Field(LDXED_PREC, Fenvivik_Enum.DataTypes.Integer, 10, 0, false));
            _engine.AddField(new Fenvivik_Field(LDXED_FLAG, Fenvivik_Enum.DataTypes.Integer, 10, 0, false));
            // The engine is disposed on both paths, and the result only reports whether the table
            // could be opened or upgraded.
            if (_engine.OpenUpgradeTable() == false)
            {
                _engine.Dispose();
                return false;
            }
            _engine.Dispose();
            return true;
        }

        public bool AddField(string TableName, string FieldName, Fenvivik_Enum.DataTypes Type, int Size, int Prec, Fenvivik_Enum.Flags Flag)
        {
            string _type;
            // Boolean is stored as B, String as C, DateTime as T and Decimal as F. Integer and any
            // other type fall through to I.
            if (Type == Fenvivik_Enum.DataTypes.Boolean)
                _type = "B";
            else if (Type == Fenvivik_Enum.DataTypes.String)
                _type = "C";
            else if (Type == Fenvivik_Enum.DataTypes.DateTime)
                _type = "T";
            else if (Type == Fenvivik_Enum.DataTypes.Decimal)
                _type = "F";
            else _type = "I";

            string flag;
            // Any flag other than None is stored as 1.
            if (Flag == Fenvivik_Enum.Flags.None)
                flag = "0";
            else flag = "1";

            // Single quotes in table and field names are doubled so they stay inside the SQL
            // literals. Size and precision are written as bare numbers.
            string _sql = "INSERT INTO " + this.LDXED + "(TAB, FIELD, TYPE, SIZE, PREC, FLAGS)  VALUES ('" + (TableName == null ? null : TableName.Replace("'", "''")) + "', '" + (FieldName == null ? null : FieldName.Replace("'", "''")) + "', '" + _type + "', " + Size + ", " + Prec + ", " + flag + ")";
            Cn.Execute(_sql);
            return true;
        }

        private Fenvivik_Enum.DataTypes GetTypeChar(string key)
        {
            if (key.ToUpper() == "B")
                return Fenvivik_Enum.DataTypes.Boolean;
            else if (key.ToUpper() == "I")
                return Fenvivik_Enum.DataTypes.Integer;
            else if (key.ToUpper() == "T")
                return Fenvivik_Enum.DataTypes.DateTime;
            else if (key.ToUpper() == "F")
                return Fenvivik_Enum.DataTypes.Decimal;
            else return Fenvivik_Enum.DataTypes.String;
        }

        public void AddTable(string tablename, TPDIC _dic)
        {
            this._listprocess.Add(new TableProcess(tablename, _dic));
        }

        public bool ProcessaDicionario()
        {
            // The delete and all inserts share this transaction, so a rollback restores the old
            // dictionary.
            Cn.StartInicaTransaction();
            if (this.DeleteAllTables())
            {
                if (this._listprocess.Count > 0)
                {
                    // Each existence check runs once, not once per queued table.
                    bool exldxod = Cn.ExistTable("LDXOD");
                    bool exldxpckod = Cn.ExistTable("LDXPCKOD");
                    foreach(TableProcess _t in this._listprocess)
                    {
                        string _sql = "";
                        string _tabela = _t._tabela == null ? null : _t._tabela.Replace("'", "''");
                        // App (PDA) tables are read from LDXPCKOD and MW tables from LDXOD, each
                        // only if that source table exists. With no source query the table is
                        // skipped without an error.
                        if (_t._dic == TPDIC.PDA && exldxpckod != false)
                        {
                            //define processamento do dicionario do pacote
                            _sql = " SELECT FIELD AS FIELD, PREC AS PREC, SIZE AS SIZE, TAB AS TAB, TYPE AS TYPE  FROM LDXPCKOD WHERE TAB = '" + _tabela + "'";
                        }
                        else if (_t._dic == TPDIC.MW)
                        {
                            //define processamento do dicionario banco de dados.
                            if (exldxod)
                                _sql = " SELECT FIELD AS FIELD, PREC AS PREC, SIZE AS SIZE, TAB AS TAB, TYPE AS TYPE  FROM LDXOD WHERE TAB = '" + _tabela + "'";
                        }
                        // An empty query means the source table is missing, and this table is
                        // skipped.
                        if (_sql.Trim().Length > 0)
                        {
                            Ldx_DbDataReader _reader = Cn.SelectReader(_sql);
                            if (!_reader.IsEmpty)
                            {
                                do
                                {
                                    // Source flags are not copied: each row is written with
                                    // Flags.None, so FLAGS is 0.
                                    if (this.AddField(_reader.FieldByName(LDXED_TAB).AsString,
                                            _reader.FieldByName(LDXED_FIELD).AsString,
                                            this.GetTypeChar(_reader.FieldByName(LDXED_TYPE).AsString),
                                            _reader.FieldByName(LDXED_SIZE).AsInteger,
                                            _reader.FieldByName(LDXED_PREC).AsInteger,
                                            Fenvivik_Enum.Flags.None) == false)
                                    {
                                        Cn.Rollback();
                                        return false;
                                    }
                                } while (_reader.Next());
                            }
                            _reader.Close();
                            _reader.Dispose();
                        }
                    }
                }
                // Also commits when no tables are queued, which leaves the dictionary empty.
                Cn.Commit();
                return true;
            }
            else
            {
                Cn.Rollback();
                return false;
            }
        }

        public bool DeleteAllTables()
        {
            string _sql = "DELETE FROM " + this.LDXED;
            Cn.Execute(_sql);
            return true;
        }

        public bool DeleteTable(string Table)
        {
            // Removes only one table's rows, with quotes doubled as in AddField.
            string _sql = "DELETE FROM " + this.LDXED + " WHERE TAB = '" + (Table == null ? null : Table.Replace("'", "''")) + "'";
            Cn.Execute(_sql);
            return true;
        }

        /// <summary>
        /// Hands the export to ralraro with this dictionary's name, so the field list comes from
        /// this table.
        /// </summary>
        public bool ExpAnexarTabela(string tablename, string wheresql)
        {
            return ralraro.DBSQL.ExpAnexarTabela(Cn.Connection, tablename, wheresql, this.DicionarioName);
        }

        public bool ExpAnexarTabela(string tablename)
        {
            // An empty filter, passed on to the export.
            return ralraro.DBSQL.ExpAnexarTabela(Cn.Connection, tablename, "", this.DicionarioName);
        }
    }
}
