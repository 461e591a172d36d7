/*
 * Maps a subclass's own fields to one database table and moves values between them by reflection,
 * for Oracle, SQL Server, SQLite, Firebird and PostgreSQL. A subclass is built with a connection
 * and must set MappingTable, whose Fields pair each field name (Atributo) with a column (Field)
 * and carry the flags Key, IncField and NotNull. Reads build SELECT text with the filter values
 * written inline and copy each column back through SetValorAtributo. Insert, Update and Delete
 * build a parameterized provider command in GetSQLCommand and run it through InstanceToBase. The
 * database kind is read from Persistencia.Conexao._banco on every call, and IsEmpty is updated
 * after each load or write.
 */
#region << USINGS (MySystem) >>
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Landix;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
#endregion
namespace Persistencia
{
    public abstract class ModelBase : IModel
    {
        #region << ATRIBUTOS PRIVADOS >>
        /// <summary>
        /// Chooses the statement GetSQLCommand builds; only INSERT, UPDATE and DELETE have a branch
        /// there, while SELECT text comes from GetSQLCommandSELECT and the string overload of
        /// GetSQLCommand.
        /// </summary>
        private enum EnCommand { SELECT, INSERT, UPDATE, DELETE }
        #endregion
        #region << ATRIBUTOS PRIVADOS >>
        /// <summary>
        /// Set only by the constructor. Reads go through its SelectReader and SelectTable, SELECT
        /// text uses its date and decimal formatters, and write commands are created from its
        /// Connection.
        /// </summary>
        private Fenvivik_DbConnection _conexao;
        /// <summary>
        /// Must be assigned before any load, retrieve or write, since each of them walks
        /// MappingTable.Fields; every Atributo listed must be a field of the runtime type or the
        /// reflection helpers throw.
        /// </summary>
        private MappingTable _mappingfields;
        /// <summary>
        /// Starts true. Load and LoadSemChave set it to whether no row was found; Insert and Update
        /// set it false when at least one row was affected; Delete sets it true when at least one
        /// row was affected.
        /// </summary>
        private bool _isempty = true;
        #endregion
        #region << PROPRIEDADES >>
        public Fenvivik_DbConnection Conexao
        {
            get { return _conexao; }
        }

        /// <summary>
        /// Has a setter so a subclass can assign its mapping after the base constructor has run.
        /// </summary>
        public MappingTable MappingTable
        {
            get { return _mappingfields; }
            set { _mappingfields = value; }
        }

        /// <summary>
        /// The public setter lets callers overwrite the state that the load and write methods keep.
        /// </summary>
        public bool IsEmpty
        {
            get { return _isempty; }
            set { _isempty = value; }
        }
        #endregion
        #region << CONSTRUTOR >>
        /// <summary>
        /// Stores the connection only; MappingTable stays null until the subclass assigns it.
        /// </summary>
        public ModelBase(Fenvivik_DbConnection conex)
        {
            _conexao = conex;
        }
        #endregion
        #region << FUNÇÃO PRIVADA >>
        /// <summary>
        /// Runs the SELECT built by GetSQLCommandSELECT and, when the reader has data, copies every
        /// mapped column into its field by column name. With com_chave true the filter is the Key
        /// fields, with false the IncField fields. Returns true only when the reader is not empty;
        /// with no match the fields keep their earlier values.
        /// </summary>
        private bool
        BaseToInstance(bool com_chave)
        {
            bool retorno = false;
            Ldx_DbDataReader dr = _conexao.SelectReader(GetSQLCommandSELECT(com_chave));
            if (!dr.IsEmpty)
            {
                foreach (TableField Item in this.MappingTable.Fields)
                {
                    // SetValorAtributo converts each value to the field's declared type. DateTime
                    // columns are still found under their own name because GetSQLFieldAtributo
                    // aliases the converted expression back to it.
                    SetValorAtributo(Item.Atributo, dr.FieldByName(Item.Field).AsObject);
                }
                retorno = true;
            }

            // The reader is closed and disposed on both the found and not-found paths before the
            // result is returned.
            dr.Close();
            dr.Dispose();

            return retorno;
        }

        /// <summary>
        /// Whole seconds since 1970-01-01 00:00, rounded down; for example 1970-01-02 00:00:30
        /// gives 86430. Math.Floor moves fractions toward negative infinity, so half a second
        /// before 1970 gives -1. The date's Kind is not taken into account. Used for SQLite, where
        /// dates travel as numbers.
        /// </summary>
        private double
        ConvertDateTimeToUnixTimestamp(DateTime date)
        {
            DateTime OriginTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Math.Floor((date - OriginTime).TotalSeconds);
        }

        /// <summary>
        /// Deletes the row matched by the IncField fields and returns the affected-row count
        /// reported by the provider.
        /// </summary>
        public virtual int
        Delete()
        {
            int implementado = InstanceToBase(EnCommand.DELETE);
            // A positive count sets IsEmpty to true; a count of zero sets it to false.
            _isempty = implementado > 0 ? true : false;
            return implementado;
        }

        /// <summary>
        /// Returns, boxed as object, the provider's own type enumeration value for a CLR field type
        /// under the current database, so each caller casts it to OracleType, SqlDbType, DbType,
        /// FbDbType or NpgsqlDbType to match. Types other than string, int, DateTime, decimal and
        /// byte[], bool included, fall to the integer member; a database not listed returns null.
        /// </summary>
        private object
        GetDbTypeValorAtributo(Type _type)
        {
            // Decimal maps to OracleType.Double here, while the other providers get a decimal or
            // numeric kind.
            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
            {
                if (_type.Equals(typeof(String)))
                    return System.Data.OracleClient.OracleType.VarChar;
                else if (_type.Equals(typeof(Int32)))
                    return System.Data.OracleClient.OracleType.Int32;
                else if (_type.Equals(typeof(DateTime)))
                    return System.Data.OracleClient.OracleType.DateTime;
                else if (_type.Equals(typeof(Decimal)))
                    return System.Data.OracleClient.OracleType.Double;
                else if (_type.Equals(typeof(byte[])))
                    return System.Data.OracleClient.OracleType.Blob;
                else
                    return System.Data.OracleClient.OracleType.Int32;
            }
            else if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
            {
                if (_type.Equals(typeof(String)))
                    return System.Data.SqlDbType.VarChar;
                else if (_type.Equals(typeof(Int32)))
                    return System.Data.SqlDbType.Int;
                else if (_type.Equals(typeof(DateTime)))
                    return System.Data.SqlDbType.DateTime;
                else if (_type.Equals(typeof(Decimal)))
                    return System.Data.SqlDbType.Decimal;
                else if (_type.Equals(typeof(byte[])))
                    return System.Data.SqlDbType.Binary;
                else
                    return System.Data.SqlDbType.Int;
            }
            else if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
            {
                // DateTime maps to Double because GetSQLValorAtributo sends SQLite dates as Unix
                // seconds from ConvertDateTimeToUnixTimestamp, so the parameter type matches the
                // value.
                if (_type.Equals(typeof(String)))
                    return DbType.String;
                else if (_type.Equals(typeof(Int32)))
                    return DbType.Int32;
                else if (_type.Equals(typeof(DateTime)))
                    return DbType.Double;
                else if (_type.Equals(typeof(Decimal)))
                    return DbType.Decimal;
                else if (_type.Equals(typeof(byte[])))
                    return DbType.Binary;
                else
                    return DbType.Int32;
            }
            else if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
            {
                // Firebird dates use FbDbType.Date; PostgreSQL below uses Timestamp for the same
                // CLR type.
                if (_type.Equals(typeof(String)))
                    return FbDbType.VarChar;
                else if (_type.Equals(typeof(Int32)))
                    return FbDbType.Integer;
                else if (_type.Equals(typeof(DateTime)))
                    return FbDbType.Date;
                else if (_type.Equals(typeof(Decimal)))
                    return FbDbType.Decimal;
                else if (_type.Equals(typeof(byte[])))
                    return FbDbType.Binary;
                else
                    return FbDbType.Integer;
            }
            else if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
            {
                if (_type.Equals(typeof(String)))
                    return NpgsqlTypes.NpgsqlDbType.Varchar;
                else if (_type.Equals(typeof(Int32)))
                    return NpgsqlTypes.NpgsqlDbType.Integer;
                else if (_type.Equals(typeof(DateTime)))
                    return NpgsqlTypes.NpgsqlDbType.Timestamp;
                else if (_type.Equals(typeof(Decimal)))
                    return NpgsqlTypes.NpgsqlDbType.Numeric;
                else if (_type.Equals(typeof(byte[])))
                    return NpgsqlTypes.NpgsqlDbType.Bytea;
                else
                    return NpgsqlTypes.NpgsqlDbType.Integer;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds a ready-to-run DELETE, UPDATE or INSERT with one input parameter per used field,
        /// named after its column. SQLClean1 holds the final text, SQLClean2 the INSERT column
        /// list, SQLClean3 the WHERE terms each prefixed " AND ", and SQLClean4 the SET items or
        /// VALUES placeholders each prefixed ", ". Oracle, SQLite and PostgreSQL placeholders use
        /// ':' and SQL Server and Firebird use '@'; the parameter name itself has no prefix.
        /// </summary>
        private System.Data.Common.DbCommand
        GetSQLCommand(EnCommand _command)
        {
            StringBuilder SQLClean1 = new StringBuilder();
            StringBuilder SQLClean2 = new StringBuilder();
            StringBuilder SQLClean3 = new StringBuilder();
            StringBuilder SQLClean4 = new StringBuilder();
            object DBCommand = null;
            object DBParameter = null;
            FieldInfo field_info;
            object field_info_value;
            FieldInfo field_clean;
            object value_field;
            FieldInfo field_clean2;
            object value_field2;

            // The command is created from this instance's connection; each cast checks it is the
            // provider type that the later branches cast to, and a mismatch throws
            // InvalidCastException here.
            switch (Persistencia.Conexao._banco)
            {
                case Fenvivik_Enum.BANCO.ORACLE: DBCommand = (System.Data.OracleClient.OracleCommand)this.Conexao.Connection.CreateCommand();
                    break;
                case Fenvivik_Enum.BANCO.SQL_SERVER: DBCommand = (System.Data.SqlClient.SqlCommand)this.Conexao.Connection.CreateCommand();
                    break;
                case Fenvivik_Enum.BANCO.SQLITE: DBCommand = (System.Data.SQLite.SQLiteCommand)this.Conexao.Connection.CreateCommand();
                    break;
                case Fenvivik_Enum.BANCO.FIREBIRD: DBCommand = (FbCommand)this.Conexao.Connection.CreateCommand();
                    break;
                case Fenvivik_Enum.BANCO.POSTGRESQL: DBCommand = (NpgsqlCommand)this.Conexao.Connection.CreateCommand();
                    break;
                default: DBCommand = this.Conexao.Connection.CreateCommand();
                    break;
            }

            switch (_command)
            {
                // DELETE filters on the IncField fields only; Key and other fields are ignored. If
                // no field is IncField, the text gets no WHERE and covers every row of the table.
                case EnCommand.DELETE: foreach (TableField Item in this.MappingTable.Fields)
                    {
                        if (Item.IncField)
                        {
                            field_clean = this.GetType().GetField(Item.Atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                            // The value comes from GetSQLValorAtributo, so SQLite dates are Unix
                            // seconds and bools are the strings "0" or "1".
                            value_field = GetSQLValorAtributo(Item.Atributo);
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
                            {
                                SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                // A string longer than 4000 characters is sent as Clob, otherwise
                                // as the mapped OracleType: a 4001-character value becomes Clob, a
                                // 4000-character one VarChar. Convert.ToString of null gives an
                                // empty string, so a null string takes the mapped type.
                                DBParameter = ((System.Data.OracleClient.OracleCommand)DBCommand).CreateParameter();
                                ((System.Data.OracleClient.OracleParameter)DBParameter).OracleType = (field_clean.FieldType.Equals(typeof(String)) && Convert.ToString(value_field).Length > 4000 ? System.Data.OracleClient.OracleType.Clob : (System.Data.OracleClient.OracleType)GetDbTypeValorAtributo(field_clean.FieldType));
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Value = value_field;
                                ((System.Data.OracleClient.OracleCommand)DBCommand).Parameters.Add((System.Data.OracleClient.OracleParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
                            {
                                SQLClean3.Append(" AND " + Item.Field + " = @" + Item.Field);
                                // Same 4000-character rule, with SqlDbType.Text as the type for
                                // long strings.
                                DBParameter = ((System.Data.SqlClient.SqlCommand)DBCommand).CreateParameter();
                                ((System.Data.SqlClient.SqlParameter)DBParameter).SqlDbType = (field_clean.FieldType.Equals(typeof(String)) && Convert.ToString(value_field).Length > 4000 ? System.Data.SqlDbType.Text : (System.Data.SqlDbType)GetDbTypeValorAtributo(field_clean.FieldType));
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Value = value_field;
                                ((System.Data.SqlClient.SqlCommand)DBCommand).Parameters.Add((System.Data.SqlClient.SqlParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
                            {
                                SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                // SQLite and the branches below have no long-string rule and
                                // always take the mapped type.
                                DBParameter = ((System.Data.SQLite.SQLiteCommand)DBCommand).CreateParameter();
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).DbType = (DbType)GetDbTypeValorAtributo(field_clean.FieldType);
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Value = value_field;
                                ((System.Data.SQLite.SQLiteCommand)DBCommand).Parameters.Add((System.Data.SQLite.SQLiteParameter)DBParameter);
                            }
                            // The Firebird check is joined to the PostgreSQL one by else, while
                            // the others are separate ifs; only one database matches per call, so
                            // each field still gets exactly one parameter.
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
                            {
                                SQLClean3.Append(" AND " + Item.Field + " = @" + Item.Field);
                                DBParameter = ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).CreateParameter();
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).FbDbType = (FbDbType)GetDbTypeValorAtributo(field_clean.FieldType);
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).ParameterName = Item.Field;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Value = value_field;
                                ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).Parameters.Add((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter);
                            }
                            else if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
                            {
                                SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                DBParameter = ((NpgsqlCommand)DBCommand).CreateParameter();
                                ((NpgsqlParameter)DBParameter).NpgsqlDbType = (NpgsqlTypes.NpgsqlDbType)GetDbTypeValorAtributo(field_clean.FieldType);
                                ((NpgsqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((NpgsqlParameter)DBParameter).ParameterName = Item.Field;
                                ((NpgsqlParameter)DBParameter).Value = value_field;
                                ((NpgsqlCommand)DBCommand).Parameters.Add((NpgsqlParameter)DBParameter);
                            }
                        }
                    }

                    SQLClean1.Append("DELETE FROM ");
                    SQLClean1.Append(this.MappingTable.NomeTabela);
                    // Substring(4) cuts the leading " AND" of the first term and keeps its space:
                    // terms " AND ID = :ID AND SEQ = :SEQ" give "DELETE FROM T WHERE  ID = :ID AND
                    // SEQ = :SEQ".
                    if (SQLClean3.Length > 0)
                    {
                        SQLClean1.Append(" WHERE ");
                        SQLClean1.Append(SQLClean3.ToString().Substring(4));
                    }
                    break;
                // UPDATE uses fields flagged IncField or Key. Key fields form the WHERE, the rest
                // form the SET list, and every used field gets a parameter either way.
                case EnCommand.UPDATE: foreach (TableField Item in this.MappingTable.Fields)
                    {
                        // The field and its value are fetched for every mapped field before the
                        // flags are checked, so an unknown Atributo throws here even when the
                        // field would be skipped.
                        field_clean2 = this.GetType().GetField(Item.Atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                        value_field2 = GetSQLValorAtributo(Item.Atributo);
                        if (Item.IncField || Item.Key)
                        {
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
                            {
                                // A NotNull field holding null stops the build with an exception
                                // before anything is sent; only string and byte[] fields can yield
                                // null here, as the other types come back boxed.
                                if (Item.NotNull)
                                {
                                    if (value_field2 == null)
                                    {
                                        throw new Exception("Atributo [" + Item.Atributo + "] inválido para a classe [" + this.GetType().FullName + "] não pode ser nulo!");
                                    }
                                }
                                // A field flagged both Key and IncField goes to the WHERE only, so
                                // key columns are never assigned by the SET.
                                if (!Item.Key)
                                {
                                    SQLClean4.Append(", ");
                                    SQLClean4.Append(Item.Field + " = :" + Item.Field);
                                }
                                else
                                {
                                    SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                }
                                DBParameter = ((System.Data.OracleClient.OracleCommand)DBCommand).CreateParameter();
                                ((System.Data.OracleClient.OracleParameter)DBParameter).OracleType = (field_clean2.FieldType.Equals(typeof(String)) && Convert.ToString(value_field2).Length > 4000 ? System.Data.OracleClient.OracleType.Clob : (System.Data.OracleClient.OracleType)GetDbTypeValorAtributo(field_clean2.FieldType));
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Value = value_field2;
                                ((System.Data.OracleClient.OracleCommand)DBCommand).Parameters.Add((System.Data.OracleClient.OracleParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
                            {
                                if (Item.NotNull)
                                {
                                    if (value_field2 == null)
                                    {
                                        throw new Exception("Atributo [" + Item.Atributo + "] inválido para a classe [" + this.GetType().FullName + "] não pode ser nulo!");
                                    }
                                }
                                if (!Item.Key)
                                {
                                    SQLClean4.Append(", ");
                                    SQLClean4.Append(Item.Field + " = @" + Item.Field);
                                }
                                else
                                {
                                    SQLClean3.Append(" AND " + Item.Field + " = @" + Item.Field);
                                }
                                DBParameter = ((System.Data.SqlClient.SqlCommand)DBCommand).CreateParameter();
                                ((System.Data.SqlClient.SqlParameter)DBParameter).SqlDbType = (field_clean2.FieldType.Equals(typeof(String)) && Convert.ToString(value_field2).Length > 4000 ? System.Data.SqlDbType.Text : (System.Data.SqlDbType)GetDbTypeValorAtributo(field_clean2.FieldType));
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Value = value_field2;
                                ((System.Data.SqlClient.SqlCommand)DBCommand).Parameters.Add((System.Data.SqlClient.SqlParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
                            {
                                if (Item.NotNull)
                                {
                                    if (value_field2 == null)
                                    {
                                        throw new Exception("Atributo [" + Item.Atributo + "] inválido para a classe [" + this.GetType().FullName + "] não pode ser nulo!");
                                    }
                                }
                                if (!Item.Key)
                                {
                                    SQLClean4.Append(", ");
                                    SQLClean4.Append(Item.Field + " = :" + Item.Field);
                                }
                                else
                                {
                                    SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                }
                                DBParameter = ((System.Data.SQLite.SQLiteCommand)DBCommand).CreateParameter();
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).DbType = (DbType)GetDbTypeValorAtributo(field_clean2.FieldType);
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Value = value_field2;
                                ((System.Data.SQLite.SQLiteCommand)DBCommand).Parameters.Add((System.Data.SQLite.SQLiteParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
                            {
                                if (Item.NotNull)
                                {
                                    if (value_field2 == null)
                                    {
                                        throw new Exception("Atributo [" + Item.Atributo + "] inválido para a classe [" + this.GetType().FullName + "] não pode ser nulo!");
                                    }
                                }
                                if (!Item.Key)
                                {
                                    SQLClean4.Append(", ");
                                    SQLClean4.Append(Item.Field + " = @" + Item.Field);
                                }
                                else
                                {
                                    SQLClean3.Append(" AND " + Item.Field + " = @" + Item.Field);
                                }
                                DBParameter = ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).CreateParameter();
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).FbDbType = (FbDbType)GetDbTypeValorAtributo(field_clean2.FieldType);
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).ParameterName = Item.Field;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Value = value_field2;
                                ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).Parameters.Add((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
                            {
                                if (Item.NotNull)
                                {
                                    if (value_field2 == null)
                                    {
                                        throw new Exception("Atributo [" + Item.Atributo + "] inválido para a classe [" + this.GetType().FullName + "] não pode ser nulo!");
                                    }
                                }
                                if (!Item.Key)
                                {
                                    SQLClean4.Append(", ");
                                    SQLClean4.Append(Item.Field + " = :" + Item.Field);
                                }
                                else
                                {
                                    SQLClean3.Append(" AND " + Item.Field + " = :" + Item.Field);
                                }
                                DBParameter = ((NpgsqlCommand)DBCommand).CreateParameter();
                                ((NpgsqlParameter)DBParameter).NpgsqlDbType = (NpgsqlTypes.NpgsqlDbType)GetDbTypeValorAtributo(field_clean2.FieldType);
                                ((NpgsqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((NpgsqlParameter)DBParameter).ParameterName = Item.Field;
                                ((NpgsqlParameter)DBParameter).Value = value_field2;
                                ((NpgsqlCommand)DBCommand).Parameters.Add((NpgsqlParameter)DBParameter);
                            }
                        }
                    }

                    // Substring(1) drops the leading comma: ", NOME = :NOME, VALOR = :VALOR"
                    // becomes " NOME = :NOME, VALOR = :VALOR". With no non-key field in use
                    // SQLClean4 is empty and Substring(1) throws ArgumentOutOfRangeException.
                    SQLClean1.Append("UPDATE ");
                    SQLClean1.Append(this.MappingTable.NomeTabela);
                    SQLClean1.Append(" SET ");
                    SQLClean1.Append(SQLClean4.ToString().Substring(1));
                    // With no Key field the UPDATE has no WHERE and applies to every row of the
                    // table.
                    if (SQLClean3.Length > 0)
                    {
                        SQLClean1.Append(" WHERE ");
                        SQLClean1.Append(SQLClean3.ToString().Substring(4));
                    }
                    break;
                // INSERT uses fields flagged IncField or NotNull; all others are left out of both
                // lists. Unlike UPDATE, no null check is made here.
                case EnCommand.INSERT: foreach (TableField Item in this.MappingTable.Fields)
                    {
                        field_info = this.GetType().GetField(Item.Atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                        if (Item.IncField || Item.NotNull)
                        {
                            field_info_value = GetSQLValorAtributo(Item.Atributo);
                            // Column name and placeholder are appended in the same pass, which
                            // keeps the column list and the VALUES list in the same order.
                            SQLClean2.Append(", ");
                            SQLClean2.Append(Item.Field);
                            SQLClean4.Append(", ");
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
                            {
                                SQLClean4.Append(":" + Item.Field);
                                DBParameter = ((System.Data.OracleClient.OracleCommand)DBCommand).CreateParameter();
                                ((System.Data.OracleClient.OracleParameter)DBParameter).OracleType = (field_info.FieldType.Equals(typeof(String)) && Convert.ToString(field_info_value).Length > 4000 ? System.Data.OracleClient.OracleType.Clob : (System.Data.OracleClient.OracleType)GetDbTypeValorAtributo(field_info.FieldType));
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.OracleClient.OracleParameter)DBParameter).Value = field_info_value;
                                ((System.Data.OracleClient.OracleCommand)DBCommand).Parameters.Add((System.Data.OracleClient.OracleParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
                            {
                                SQLClean4.Append("@" + Item.Field);
                                DBParameter = ((System.Data.SqlClient.SqlCommand)DBCommand).CreateParameter();
                                ((System.Data.SqlClient.SqlParameter)DBParameter).SqlDbType = (field_info.FieldType.Equals(typeof(String)) && Convert.ToString(field_info_value).Length > 4000 ? System.Data.SqlDbType.Text : (System.Data.SqlDbType)GetDbTypeValorAtributo(field_info.FieldType));
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SqlClient.SqlParameter)DBParameter).Value = field_info_value;
                                ((System.Data.SqlClient.SqlCommand)DBCommand).Parameters.Add((System.Data.SqlClient.SqlParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
                            {
                                SQLClean4.Append(":" + Item.Field);
                                DBParameter = ((System.Data.SQLite.SQLiteCommand)DBCommand).CreateParameter();
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).DbType = (DbType)GetDbTypeValorAtributo(field_info.FieldType);
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).ParameterName = Item.Field;
                                ((System.Data.SQLite.SQLiteParameter)DBParameter).Value = field_info_value;
                                ((System.Data.SQLite.SQLiteCommand)DBCommand).Parameters.Add((System.Data.SQLite.SQLiteParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
                            {
                                SQLClean4.Append("@" + Item.Field);
                                DBParameter = ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).CreateParameter();
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).FbDbType = (FbDbType)GetDbTypeValorAtributo(field_info.FieldType);
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).ParameterName = Item.Field;
                                ((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter).Value = field_info_value;
                                ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).Parameters.Add((FirebirdSql.Data.FirebirdClient.FbParameter)DBParameter);
                            }
                            if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
                            {
                                SQLClean4.Append(":" + Item.Field);
                                DBParameter = ((NpgsqlCommand)DBCommand).CreateParameter();
                                ((NpgsqlParameter)DBParameter).NpgsqlDbType = (NpgsqlTypes.NpgsqlDbType)GetDbTypeValorAtributo(field_info.FieldType);
                                ((NpgsqlParameter)DBParameter).Direction = ParameterDirection.Input;
                                ((NpgsqlParameter)DBParameter).ParameterName = Item.Field;
                                ((NpgsqlParameter)DBParameter).Value = field_info_value;
                                ((NpgsqlCommand)DBCommand).Parameters.Add((NpgsqlParameter)DBParameter);
                            }
                        }
                    }

                    // Both lists lose their first character, the comma: columns ", ID, NOME" and
                    // values ", :ID, :NOME" give "INSERT INTO T(  ID, NOME)  VALUES (  :ID, :NOME)
                    // ". If no field qualifies, Substring(1) on the empty list throws.
                    SQLClean1.Append("INSERT INTO ");
                    SQLClean1.Append(this.MappingTable.NomeTabela);
                    SQLClean1.Append("( ");
                    SQLClean1.Append(SQLClean2.ToString().Substring(1));
                    SQLClean1.Append(") ");
                    SQLClean1.Append(" VALUES ");
                    SQLClean1.Append("( ");
                    SQLClean1.Append(SQLClean4.ToString().Substring(1));
                    SQLClean1.Append(") ");
                    break;
            }
            // The transaction is taken from Persistencia.Conexao.Connection rather than from this
            // instance's Conexao and cast to the provider's transaction type, so the command runs
            // inside whatever transaction that connection holds.
            switch (Persistencia.Conexao._banco)
            {
                case Fenvivik_Enum.BANCO.FIREBIRD: ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).CommandType = CommandType.Text;
                    ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).CommandText = SQLClean1.ToString();
                    ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand).Transaction = (FirebirdSql.Data.FirebirdClient.FbTransaction)Persistencia.Conexao.Connection.Transaction;
                    return ((FirebirdSql.Data.FirebirdClient.FbCommand)DBCommand);
                case Fenvivik_Enum.BANCO.ORACLE: ((System.Data.OracleClient.OracleCommand)DBCommand).CommandType = CommandType.Text;
                    ((System.Data.OracleClient.OracleCommand)DBCommand).CommandText = SQLClean1.ToString();
                    ((System.Data.OracleClient.OracleCommand)DBCommand).Transaction = (System.Data.OracleClient.OracleTransaction)Persistencia.Conexao.Connection.Transaction;
                    return ((System.Data.OracleClient.OracleCommand)DBCommand);
                case Fenvivik_Enum.BANCO.SQL_SERVER: ((System.Data.SqlClient.SqlCommand)DBCommand).CommandType = CommandType.Text;
                    ((System.Data.SqlClient.SqlCommand)DBCommand).CommandText = SQLClean1.ToString();
                    ((System.Data.SqlClient.SqlCommand)DBCommand).Transaction = (System.Data.SqlClient.SqlTransaction)Persistencia.Conexao.Connection.Transaction;
                    return ((System.Data.SqlClient.SqlCommand)DBCommand);
                case Fenvivik_Enum.BANCO.SQLITE: ((System.Data.SQLite.SQLiteCommand)DBCommand).CommandType = CommandType.Text;
                    ((System.Data.SQLite.SQLiteCommand)DBCommand).CommandText = SQLClean1.ToString();
                    ((System.Data.SQLite.SQLiteCommand)DBCommand).Transaction = (System.Data.SQLite.SQLiteTransaction)Persistencia.Conexao.Connection.Transaction;
                    return ((System.Data.SQLite.SQLiteCommand)DBCommand);
                case Fenvivik_Enum.BANCO.POSTGRESQL: ((NpgsqlCommand)DBCommand).CommandType = CommandType.Text;
                    ((NpgsqlCommand)DBCommand).CommandText = SQLClean1.ToString();
                    ((NpgsqlCommand)DBCommand).Transaction = (NpgsqlTransaction)Persistencia.Conexao.Connection.Transaction;
                    return ((NpgsqlCommand)DBCommand);
                // A database not listed gets no command text and null is returned.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds free-form SELECT text. A blank fields string selects every mapped column, with
        /// DateTime ones converted by GetSQLFieldAtributo; otherwise fields is used verbatim. where
        /// and sort are appended verbatim after one space, so the caller writes the WHERE and ORDER
        /// BY keywords; a blank string adds nothing and a null one throws at Trim.
        /// </summary>
        private string
        GetSQLCommand(string fields, string where, string sort)
        {
            StringBuilder SQLClean1 = new StringBuilder();
            StringBuilder SQLClean2 = new StringBuilder();

            // The full column list is built even when fields is given, so an unknown Atributo
            // throws in every case.
            foreach (TableField Item in this.MappingTable.Fields)
            {
                SQLClean2.Append(", ");
                SQLClean2.Append(GetSQLFieldAtributo(Item.Atributo, Item.Field));
            }

            SQLClean1.Append("SELECT ");
            if (fields.Trim().Length <= 0)
            {
                SQLClean1.Append(SQLClean2.ToString().Substring(1));
            }
            else
            {
                SQLClean1.Append(fields);
            }
            SQLClean1.Append(" FROM ");
            SQLClean1.Append(this.MappingTable.NomeTabela);
            if (where.Trim().Length > 0)
            {
                SQLClean1.Append(" " + where);
            }
            if (sort.Trim().Length > 0)
            {
                SQLClean1.Append(" " + sort);
            }

            return SQLClean1.ToString();
        }

        /// <summary>
        /// Builds SELECT text for a single-instance read, with the filter values written into the
        /// text instead of as parameters. idf_chave_prim true filters on the Key fields, false on
        /// the IncField fields; when none match, there is no WHERE.
        /// </summary>
        private string
        GetSQLCommandSELECT(bool idf_chave_prim)
        {
            StringBuilder SQLClean1 = new StringBuilder();
            StringBuilder SQLClean2 = new StringBuilder();
            StringBuilder SQLClean3 = new StringBuilder();
            StringBuilder SQLClean4 = new StringBuilder();
            FieldInfo field_clean;
            Type field_type;

            foreach (TableField Item in this.MappingTable.Fields)
            {
                field_clean = this.GetType().GetField(Item.Atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                SQLClean2.Append(", ");
                SQLClean2.Append(GetSQLFieldAtributo(Item.Atributo, Item.Field));
                if ((idf_chave_prim && Item.Key) || (!idf_chave_prim && Item.IncField))
                {
                    field_type = field_clean.FieldType;
                    // Each literal depends on the field type. Strings are wrapped in single quotes
                    // with inner quotes doubled, so O'Neil becomes 'O''Neil', and a null string
                    // becomes ''. DateTime and decimal go through the connection's
                    // DateTimeToDateTimeUnix and DecimalToPadrao. Anything else uses
                    // GetSQLValorAtributo, so a bool writes 0 or 1 and an int its digits.
                    SQLClean3.Append(" AND " + Item.Field + " = " +
                                        (field_type.Equals(typeof(String)) ? "'" : "") +
                                        (field_type.Equals(typeof(String)) ? Convert.ToString(GetSQLValorAtributo(Item.Atributo)).Replace("'", "''") :
                                         field_type.Equals(typeof(DateTime)) ? _conexao.DateTimeToDateTimeUnix((DateTime)GetValorAtributo(Item.Atributo)) :
                                         field_type.Equals(typeof(Decimal)) ? _conexao.DecimalToPadrao((decimal)GetValorAtributo(Item.Atributo)) : GetSQLValorAtributo(Item.Atributo)) +
                                        (field_type.Equals(typeof(String)) ? "'" : "")
                                    );
                }
            }

            SQLClean1.Append("SELECT ");
            SQLClean1.Append(SQLClean2.ToString().Substring(1));
            SQLClean1.Append(" FROM ");
            SQLClean1.Append(this.MappingTable.NomeTabela);
            if (SQLClean3.Length > 0)
            {
                SQLClean1.Append(" WHERE ");
                // As in DELETE, Substring(4) strips the first " AND" and keeps its space.
                SQLClean1.Append(SQLClean3.ToString().Substring(4));
            }

            return SQLClean1.ToString();
        }

        /// <summary>
        /// Gives the column expression for a SELECT list. DateTime fields are wrapped by the
        /// connection's DateTimeUnixToDateTime and aliased back to the column name, so readers
        /// still find them by that name; other fields return the bare column. Throws when the class
        /// has no field named atributo.
        /// </summary>
        private string
        GetSQLFieldAtributo(string atributo, string field)
        {
            // Looks up instance fields of any visibility on the runtime type; without DeclaredOnly
            // this also finds public and protected fields of base classes, but not private fields
            // declared in a base class.
            FieldInfo fieldInfo = this.GetType().GetField(atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));

            if (fieldInfo == null)
            {
                throw new Exception("Atributo [" + atributo + "] inválido para a classe [" + this.GetType().FullName + "]!");
            }

            Type fieldType = fieldInfo.FieldType;

            if (fieldType.Equals(typeof(DateTime)))
            {
                return _conexao.DateTimeUnixToDateTime(field) + " AS " + field;
            }

            return field;
        }

        /// <summary>
        /// Reads a field and gives the value sent to the database: strings as themselves or null,
        /// int and decimal unchanged, DateTime as Unix seconds (a double) under SQLite and
        /// unchanged elsewhere, bool as the string "0" or "1", byte[] unchanged. Any other field
        /// type, such as long or a nullable int, throws.
        /// </summary>
        private object
        GetSQLValorAtributo(string atributo)
        {
            FieldInfo fieldInfo = this.GetType().GetField(atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));

            if (fieldInfo == null)
            {
                throw new Exception("Atributo [" + atributo + "] inválido para a classe [" + this.GetType().FullName + "]!");
            }

            object fieldInfo_value = fieldInfo.GetValue(this);
            Type fieldType = fieldInfo.FieldType;

            if (fieldType.Equals(typeof(string)))
            {
                if (fieldInfo_value != null)
                {
                    return Convert.ToString(fieldInfo_value);
                }

                return null;
            }

            if (fieldType.Equals(typeof(int)))
            {
                if (fieldInfo_value != null)
                {
                    return fieldInfo_value;
                }

                return null;
            }

            if (fieldType.Equals(typeof(decimal)))
            {
                return fieldInfo_value;
            }

            if (fieldType.Equals(typeof(DateTime)))
            {
                // The boxed date goes through Convert.ToDateTime and then
                // ConvertDateTimeToUnixTimestamp; 1970-01-01 01:00:00 is sent as 3600.
                if (Persistencia.Conexao._banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
                {
                    return ConvertDateTimeToUnixTimestamp(Convert.ToDateTime(fieldInfo_value));
                }

                return fieldInfo_value;
            }

            if (fieldType.Equals(typeof(bool)))
            {
                // Convert.ToBoolean turns the boxed bool back into its value; false gives "0" and
                // true gives "1".
                if (!Convert.ToBoolean(fieldInfo_value))
                {
                    return "0";
                }

                return "1";
            }

            if (fieldType.Equals(typeof(byte[])))
            {
                return fieldInfo_value;
            }

            // Reached only for a type none of the checks above matched.
            throw new Exception("Atributo [" + atributo + "] tem um tipo não especificado para a classe [" + this.GetType().FullName + "]!");
        }

        /// <summary>
        /// Raw field value with no conversion; GetSQLCommandSELECT needs it to unbox the typed
        /// DateTime and decimal before formatting them.
        /// </summary>
        private object
        GetValorAtributo(string atributo)
        {
            FieldInfo fieldInfo = this.GetType().GetField(atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));

            if (fieldInfo == null)
            {
                throw new Exception("Atributo [" + atributo + "] inválido para a classe [" + this.GetType().FullName + "]!");
            }

            return fieldInfo.GetValue(this);
        }

        /// <summary>
        /// Inserts the IncField and NotNull fields and returns the affected-row count.
        /// </summary>
        public virtual int
        Insert()
        {
            int implementado = InstanceToBase(EnCommand.INSERT);
            // A positive count sets IsEmpty to false; zero sets it to true.
            _isempty = implementado > 0 ? false : true;
            return implementado;
        }

        /// <summary>
        /// Shared write path for Insert, Update and Delete: builds the provider command for the
        /// statement and returns the count from ExecuteNonQuery, which the callers turn into
        /// IsEmpty.
        /// </summary>
        private int
        InstanceToBase(EnCommand _command)
        {
            System.Data.Common.DbCommand dbCommand = GetSQLCommand(_command);

            return dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Reloads the fields from the row matched by the Key fields and returns true when one was
        /// found.
        /// </summary>
        public virtual bool
        Load()
        {
            // IsEmpty is the negation of the found flag, and the result is read back from it.
            _isempty = !BaseToInstance(true);
            return !_isempty;
        }

        /// <summary>
        /// Same as Load but matches on the IncField fields instead of the Key fields.
        /// </summary>
        public virtual bool
        LoadSemChave()
        {
            _isempty = !BaseToInstance(false);
            return !_isempty;
        }

        /// <summary>
        /// Returns a table of the rows matched by the Key fields, using the same SELECT text as
        /// Load, without changing this instance's fields or IsEmpty.
        /// </summary>
        public virtual Fenvivik_DbDataTable
        Retrieve()
        {
            return _conexao.SelectTable(GetSQLCommandSELECT(true), this.MappingTable.NomeTabela);
        }

        /// <summary>
        /// Every mapped column of every row, with no filter and no order.
        /// </summary>
        public virtual Fenvivik_DbDataTable
        RetrieveALL()
        {
            return _conexao.SelectTable(GetSQLCommand("", "", ""), this.MappingTable.NomeTabela);
        }

        /// <summary>
        /// Chosen columns, every row; a blank fields string falls back to all mapped columns.
        /// </summary>
        public virtual Fenvivik_DbDataTable
        RetrieveALL(string fields)
        {
            return _conexao.SelectTable(GetSQLCommand(fields, "", ""), this.MappingTable.NomeTabela);
        }

        /// <summary>
        /// where is appended verbatim and must include its own WHERE keyword.
        /// </summary>
        public virtual Fenvivik_DbDataTable
        RetrieveALL(string fields, string where)
        {
            return _conexao.SelectTable(GetSQLCommand(fields, where, ""), this.MappingTable.NomeTabela);
        }

        /// <summary>
        /// sort is appended verbatim after where and must include its own ORDER BY keyword.
        /// </summary>
        public virtual Fenvivik_DbDataTable
        RetrieveALL(string fields, string where, string sort)
        {
            return _conexao.SelectTable(GetSQLCommand(fields, where, sort), this.MappingTable.NomeTabela);
        }

        /// <summary>
        /// Converts a value read from the database to the field's declared type and stores it. A
        /// bool becomes true only when the value's string form is exactly "1", so a value whose
        /// string form is "True" gives false. byte[] is a direct cast, and a value of another type
        /// throws InvalidCastException. Types other than the six handled here throw.
        /// </summary>
        private void
        SetValorAtributo(string atributo, object value)
        {
            FieldInfo fieldInfo = this.GetType().GetField(atributo, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));

            if (fieldInfo == null)
            {
                throw new Exception("Atributo [" + atributo + "] inválido para a classe [" + this.GetType().FullName + "]!");
            }

            Type fieldType = fieldInfo.FieldType;

            if (fieldType.Equals(typeof(string)))
            {
                // Convert.ToString turns a DBNull into an empty string, so a null column leaves an
                // empty string rather than null.
                fieldInfo.SetValue(this, Convert.ToString(value));
                return;
            }

            if (fieldType.Equals(typeof(int)))
            {
                fieldInfo.SetValue(this, Convert.ToInt32(value));
                return;
            }

            if (fieldType.Equals(typeof(decimal)))
            {
                fieldInfo.SetValue(this, Convert.ToDecimal(value));
                return;
            }

            if (fieldType.Equals(typeof(DateTime)))
            {
                fieldInfo.SetValue(this, Convert.ToDateTime(value));
                return;
            }

            if (fieldType.Equals(typeof(bool)))
            {
                fieldInfo.SetValue(this, ((Convert.ToString(value) == "1") ? true : false));
                return;
            }

            if (fieldType.Equals(typeof(byte[])))
            {
                fieldInfo.SetValue(this, (byte[])value);
                return;
            }

            throw new Exception("Atributo [" + atributo + "] tem um tipo não especificado para a classe [" + this.GetType().FullName + "]!");
        }

        /// <summary>
        /// Updates the non-key IncField fields of the row matched by the Key fields and returns the
        /// affected-row count. A NotNull field holding null throws before anything is sent.
        /// </summary>
        public virtual int
        Update()
        {
            int implementado = InstanceToBase(EnCommand.UPDATE);
            // A positive count sets IsEmpty to false; zero sets it to true.
            _isempty = implementado > 0 ? false : true;
            return implementado;
        }
        #endregion
    }
}
