/*
 * Builds and caches one shared database connection for the whole process, picking the backend from
 * the static _banco value: Firebird, Oracle, PostgreSQL, SQL Server or SQLite. Callers first fill
 * the fields of the matching nested settings class and set _banco (directly or through IdfBanco)
 * and _caminho, then read Connection. On the first read the getter turns that class's fields into
 * a "Key=value;" string and passes it with _caminho to the matching connection type's constructor.
 * Later reads return that same object until Connection is assigned again, and assigning null makes
 * the next read rebuild from the current settings.
 */
using System;
using System.Landix;
using System.Data;
using System.Data.Common;

namespace Persistencia
{
    /// <summary>
    /// Holds only static members, so every caller in the process shares one backend choice, one set
    /// of settings per backend and one cached connection.
    /// </summary>
    public class Conexao
    {
        /// <summary>
        /// Null until set. While it is null, none of the getter's branches match, because Nullable
        /// Equals returns false for a boxed enum when there is no value. Connection then returns
        /// whatever cnx holds, which is null on a fresh start.
        /// </summary>
        public static Fenvivik_Enum.BANCO? _banco = null;
        /// <summary>
        /// Reads and writes the same backing field as _banco, so either route can be used. Changing
        /// it after a connection is cached does not switch backends until Connection is set to
        /// null.
        /// </summary>
        public static Fenvivik_Enum.BANCO? IdfBanco { get { return _banco; } set { _banco = value; } }
        /// <summary>
        /// Passed unchanged as the second constructor argument of whichever connection type is
        /// built. It is read only while building, so a later change affects only a connection built
        /// after a reset.
        /// </summary>
        public static string _caminho = "";

        /// <summary>
        /// Cache behind Connection. The getter fills it lazily and the setter replaces it, and
        /// nothing else in this class writes it.
        /// </summary>
        private static Fenvivik_DbConnection cnx = null;
        /// <summary>
        /// Holds the last string built by the getter. A branch that runs overwrites it before
        /// constructing, and it keeps its previous value when no branch runs.
        /// </summary>
        private static string _string_connection = "";

        /// <summary>
        /// Settings are read once: the getter builds only while cnx is null. Edits to any settings
        /// class after the first read are ignored until Connection = null forces a rebuild on the
        /// next read.
        /// </summary>
        public static Fenvivik_DbConnection Connection
        {
            get
            {
                #region FIREBIRD
                // The whole build, with all five backend branches, sits inside this null check.
                // The #region markers are editor-only and do not change that scope.
                if (cnx == null)
                {
                    // Each backend test is a separate if rather than else-if, comparing _banco
                    // with a different enum member. A branch that runs assigns both
                    // _string_connection and cnx.
                    if (_banco.Equals(Fenvivik_Enum.BANCO.FIREBIRD))
                    {
                        // Each segment follows one rule by field type. Strings are added when
                        // non-empty after Trim, but the untrimmed value is written. Ints are added
                        // when they have a value above -1, so zero counts. Bools are added when
                        // set, written as true or false. Every segment ends in ';'. Dialect must
                        // also be below 4. Example: Database "dados.fdb", Port 3050, User "u", all
                        // else default, gives "Database=dados.fdb;Port=3050;User=u;". A string
                        // field set to null makes Trim throw NullReferenceException.
                        _string_connection =
                           (!Conexao.FirebirdStringConnection.Charset.Trim().Equals("") ? "Charset=" + Conexao.FirebirdStringConnection.Charset + ";" : "") +
                           (Conexao.FirebirdStringConnection.ConnectionLifeTime > -1 && Conexao.FirebirdStringConnection.ConnectionLifeTime.HasValue ? "Connection Lifetime=" + Conexao.FirebirdStringConnection.ConnectionLifeTime + ";" : "") +
                           (Conexao.FirebirdStringConnection.ConnectionTimeout > -1 && Conexao.FirebirdStringConnection.ConnectionTimeout.HasValue ? "Connection Timeout=" + Conexao.FirebirdStringConnection.ConnectionTimeout + ";" : "") +
                           (Conexao.FirebirdStringConnection.ContextConnection.HasValue ? (Conexao.FirebirdStringConnection.ContextConnection.Value ? "Context Connection=true;" : "Context Connection=false;") : "") +
                           (!Conexao.FirebirdStringConnection.Database.Trim().Equals("") ? "Database=" + Conexao.FirebirdStringConnection.Database + ";" : "") +
                           (!Conexao.FirebirdStringConnection.DataSource.Trim().Equals("") ? "DataSource=" + Conexao.FirebirdStringConnection.DataSource + ";" : "") +
                           (Conexao.FirebirdStringConnection.Dialect > -1 && Conexao.FirebirdStringConnection.Dialect < 4 && Conexao.FirebirdStringConnection.Dialect.HasValue ? "Dialect=" + Conexao.FirebirdStringConnection.Dialect + ";" : "") +
                           (Conexao.FirebirdStringConnection.FetchSize > -1 && Conexao.FirebirdStringConnection.FetchSize.HasValue ? "Fetch Size=" + Conexao.FirebirdStringConnection.FetchSize + ";" : "") +
                           (Conexao.FirebirdStringConnection.MinPoolSize > -1 && Conexao.FirebirdStringConnection.MinPoolSize.HasValue ? "MinPoolSize=" + Conexao.FirebirdStringConnection.MinPoolSize + ";" : "") +
                           (Conexao.FirebirdStringConnection.MaxPoolSize > -1 && FirebirdStringConnection.MaxPoolSize.HasValue ? "MaxPoolSize=" + Conexao.FirebirdStringConnection.MaxPoolSize + ";" : "") +
                           (Conexao.FirebirdStringConnection.PacketSize > -1 && FirebirdStringConnection.PacketSize.HasValue ? "Packet Size=" + Conexao.FirebirdStringConnection.PacketSize + ";" : "") +
                           (!Conexao.FirebirdStringConnection.Password.Trim().Equals("") ? "Password=" + Conexao.FirebirdStringConnection.Password + ";" : "") +
                           (Conexao.FirebirdStringConnection.Pooling.HasValue ? (Conexao.FirebirdStringConnection.Pooling.Value ? "Pooling=true;" : "Pooling=false;") : "") +
                           (Conexao.FirebirdStringConnection.Port > -1 && Conexao.FirebirdStringConnection.Port.HasValue ? "Port=" + Conexao.FirebirdStringConnection.Port + ";" : "") +
                           (Conexao.FirebirdStringConnection.RecordsAffected.HasValue ? (Conexao.FirebirdStringConnection.RecordsAffected.Value ? "Records Affected=true;" : "Records Affected=false;") : "") +
                           (!Conexao.FirebirdStringConnection.Role.Trim().Equals("") ? "Role=" + Conexao.FirebirdStringConnection.Role + ";" : "") +
                           (!Conexao.FirebirdStringConnection.Server.Trim().Equals("") ? "Server=" + Conexao.FirebirdStringConnection.Server + ";" : "") +
                           (Conexao.FirebirdStringConnection.ServerType > -1 && Conexao.FirebirdStringConnection.ServerType.HasValue ? "ServerType=" + Conexao.FirebirdStringConnection.ServerType + ";" : "") +
                           (!Conexao.FirebirdStringConnection.User.Trim().Equals("") ? "User=" + Conexao.FirebirdStringConnection.User + ";" : "");

                        // The constructor receives the string exactly as built, trailing ';'
                        // included, along with _caminho. If every Firebird field is at its
                        // default, the string is empty and that empty string is what gets passed.
                        cnx = new Ldx_FirebirdConnection(_string_connection, _caminho);
                    }
                    #endregion

                    #region ORACLE
                    // Reached even after the Firebird branch assigned cnx; only the _banco
                    // comparison keeps this branch from rebuilding.
                    if (_banco.Equals(Fenvivik_Enum.BANCO.ORACLE))
                    {
                        // Same per-type rules as the Firebird string, applied to the Oracle fields
                        // in the order written here. Example: DataSource "orcl", UserID "app",
                        // Password "pw", Pooling false gives "Data
                        // Source=orcl;Password=pw;Pooling=false;User ID=app;".
                        _string_connection =
                        (Conexao.OracleStringConnection.ConnectionLifetime > -1 && Conexao.OracleStringConnection.ConnectionLifetime.HasValue ? "Connection Lifetime=" + Conexao.OracleStringConnection.ConnectionLifetime + ";" : "") +
                        (!Conexao.OracleStringConnection.DataSource.Trim().Equals("") ? "Data Source=" + Conexao.OracleStringConnection.DataSource + ";" : "") +
                        (Conexao.OracleStringConnection.Enlist.HasValue ? (Conexao.OracleStringConnection.Enlist.Value ? "Enlist=true;" : "Enlist=false;") : "") +
                        (Conexao.OracleStringConnection.IntegratedSecurity.HasValue ? (Conexao.OracleStringConnection.IntegratedSecurity.Value ? "Integrated Security=true;" : "Integrated Security=false;") : "") +
                        (Conexao.OracleStringConnection.MaxPoolSize > -1 && Conexao.OracleStringConnection.MaxPoolSize.HasValue ? "Max Pool Size =" + Conexao.OracleStringConnection.MaxPoolSize + ";" : "") +
                        (Conexao.OracleStringConnection.MinPoolSize > -1 && Conexao.OracleStringConnection.MinPoolSize.HasValue ? "Min Pool Size=" + Conexao.OracleStringConnection.MinPoolSize + ";" : "") +
                        (!Conexao.OracleStringConnection.Password.Trim().Equals("") ? "Password=" + Conexao.OracleStringConnection.Password + ";" : "") +
                        (Conexao.OracleStringConnection.PersistSecurityInfo.HasValue ? (Conexao.OracleStringConnection.PersistSecurityInfo.Value ? "Persist Security Info =true;" : "Persist Security Info =false;") : "") +
                        (Conexao.OracleStringConnection.Pooling.HasValue ? (Conexao.OracleStringConnection.Pooling.Value ? "Pooling=true;" : "Pooling=false;") : "") +
                        (!Conexao.OracleStringConnection.Server.Trim().Equals("") ? "Server=" + Conexao.OracleStringConnection.Server + ";" : "") +
                        (Conexao.OracleStringConnection.Unicode.HasValue ? (Conexao.OracleStringConnection.Unicode.Value ? "Unicode=true;" : "Unicode=false;") : "") +
                        (!Conexao.OracleStringConnection.UserID.Trim().Equals("") ? "User ID=" + Conexao.OracleStringConnection.UserID + ";" : "");

                        // Like every branch, this one builds with the same _caminho, and the
                        // Oracle string is then kept in _string_connection.
                        cnx = new Ldx_OracleConnection(_string_connection, _caminho);
                    }
                    #endregion

                    #region POSTGRESQL
                    if (_banco.Equals(Fenvivik_Enum.BANCO.POSTGRESQL))
                    {
                        // Same rules for PostgreSQL. CommandTimeout, ConnectionLifeTime and
                        // Timeout are separate ints, each written under its own key, and Sslmode
                        // and SyncNotification are strings copied as they are. Example: Server
                        // "localhost", Port 5432, Database "db", UserId "u", SSL true gives
                        // "Database=db;Port=5432;Server=localhost;SSL=true;User Id=u;".
                        _string_connection =
                        (Conexao.PostgreSQLStringConnection.CommandTimeout > -1 && Conexao.PostgreSQLStringConnection.CommandTimeout.HasValue ? "CommandTimeout=" + Conexao.PostgreSQLStringConnection.CommandTimeout + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.ConnectionLifeTime > -1 && Conexao.PostgreSQLStringConnection.ConnectionLifeTime.HasValue ? "Connection Lifetime=" + Conexao.PostgreSQLStringConnection.ConnectionLifeTime + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.Database.Trim().Equals("") ? "Database=" + Conexao.PostgreSQLStringConnection.Database + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.MaxPoolSize > -1 && Conexao.PostgreSQLStringConnection.MaxPoolSize.HasValue ? "MaxPoolSize=" + Conexao.PostgreSQLStringConnection.MaxPoolSize + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.MinPoolSize > -1 && Conexao.PostgreSQLStringConnection.MinPoolSize.HasValue ? "MinPoolSize=" + Conexao.PostgreSQLStringConnection.MinPoolSize + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.Password.Trim().Equals("") ? "Password=" + Conexao.PostgreSQLStringConnection.Password + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.Pooling.HasValue ? (Conexao.PostgreSQLStringConnection.Pooling.Value ? "Pooling=true;" : "Pooling=false;") : "") +
                        (Conexao.PostgreSQLStringConnection.Port > -1 && Conexao.PostgreSQLStringConnection.Port.HasValue ? "Port=" + Conexao.PostgreSQLStringConnection.Port + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.Protocol.Trim().Equals("") ? "Protocol=" + Conexao.PostgreSQLStringConnection.Protocol + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.SearchPath.Trim().Equals("") ? "SearchPath=" + Conexao.PostgreSQLStringConnection.SearchPath + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.Server.Trim().Equals("") ? "Server=" + Conexao.PostgreSQLStringConnection.Server + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.SSL.HasValue ? (Conexao.PostgreSQLStringConnection.SSL.Value ? "SSL=true;" : "SSL=false;") : "") +

                        (!Conexao.PostgreSQLStringConnection.Sslmode.Trim().Equals("") ? "Sslmode=" + Conexao.PostgreSQLStringConnection.Sslmode + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.SyncNotification.Trim().Equals("") ? "SyncNotification=" + Conexao.PostgreSQLStringConnection.SyncNotification + ";" : "") +
                        (Conexao.PostgreSQLStringConnection.Timeout > -1 && Conexao.PostgreSQLStringConnection.Timeout.HasValue ? "Timeout=" + Conexao.PostgreSQLStringConnection.Timeout + ";" : "") +
                        (!Conexao.PostgreSQLStringConnection.UserId.Trim().Equals("") ? "User Id=" + Conexao.PostgreSQLStringConnection.UserId + ";" : "");

                        // Built from the PostgreSQL string just assigned, so the key order above
                        // is the order the constructor sees.
                        cnx = new Fenvivik_PostgreSQLConnection(_string_connection, _caminho);
                    }
                    #endregion

                    #region SQL SERVER
                    if (_banco.Equals(Fenvivik_Enum.BANCO.SQL_SERVER))
                    {
                        // These segments name the nested class without the Conexao. prefix, which
                        // inside Conexao refers to the same class. Related keys such as Server,
                        // Data Source, Address and Addr, or User ID and UID, or Password and PWD,
                        // are each written when their own field is set. Nothing checks that only
                        // one of such a group is filled. ConnectionLifetime and LoadBalanceTimeout
                        // are strings here, so they are tested for emptiness, not for a value
                        // above -1.
                        _string_connection =
                        (!SQLServerStringConnection.Addr.Trim().Equals("") ? "Addr=" + SQLServerStringConnection.Addr + ";" : "") +
                        (!SQLServerStringConnection.Address.Trim().Equals("") ? "Address=" + SQLServerStringConnection.Address + ";" : "") +
                        (!SQLServerStringConnection.App.Trim().Equals("") ? "App=" + SQLServerStringConnection.App + ";" : "") +
                        (!SQLServerStringConnection.ApplicationName.Trim().Equals("") ? "Application Name=" + SQLServerStringConnection.ApplicationName + ";" : "") +
                        (SQLServerStringConnection.Async.HasValue ? (SQLServerStringConnection.Async.Value ? "Async=true;" : "Async=false;") : "") +
                        (SQLServerStringConnection.AsynchronousProcessing.HasValue ? (SQLServerStringConnection.AsynchronousProcessing.Value ? "Asynchronous Processing =true;" : "Asynchronous Processing =false;") : "") +
                        (!SQLServerStringConnection.AttachDBFilename.Trim().Equals("") ? "AttachDBFilename=" + SQLServerStringConnection.AttachDBFilename + ";" : "") +
                        (SQLServerStringConnection.ConnectTimeout > -1 && SQLServerStringConnection.ConnectTimeout.HasValue ? "Connect Timeout =" + SQLServerStringConnection.ConnectTimeout + ";" : "") +
                        (!SQLServerStringConnection.ConnectionLifetime.Trim().Equals("") ? "Connection Lifetime=" + SQLServerStringConnection.ConnectionLifetime + ";" : "") +
                        (SQLServerStringConnection.ConnectionTimeout > -1 && SQLServerStringConnection.ConnectionTimeout.HasValue ? "Connection Timeout=" + SQLServerStringConnection.ConnectionTimeout + ";" : "") +
                        (SQLServerStringConnection.ContextConnection.HasValue ? (SQLServerStringConnection.ContextConnection.Value ? "Context Connection=true;" : "Context Connection=false;") : "") +
                        (!SQLServerStringConnection.CurrentLanguage.Trim().Equals("") ? "Current Language=" + SQLServerStringConnection.CurrentLanguage + ";" : "") +
                        (!SQLServerStringConnection.Database.Trim().Equals("") ? "Database=" + SQLServerStringConnection.Database + ";" : "") +
                        (!SQLServerStringConnection.DataSource.Trim().Equals("") ? "Data Source=" + SQLServerStringConnection.DataSource + ";" : "") +
                        (SQLServerStringConnection.Encrypt.HasValue ? (SQLServerStringConnection.Encrypt.Value ? "Encrypt=true;" : "Encrypt=false;") : "") +
                        (SQLServerStringConnection.Enlist.HasValue ? (SQLServerStringConnection.Enlist.Value ? "Enlist=true;" : "Enlist=false;") : "") +
                        (!SQLServerStringConnection.ExtendedProperties.Trim().Equals("") ? "Extended Properties=" + SQLServerStringConnection.ExtendedProperties + ";" : "") +
                        (!SQLServerStringConnection.FailoverPartner.Trim().Equals("") ? "Failover Partner=" + SQLServerStringConnection.FailoverPartner + ";" : "") +
                        (!SQLServerStringConnection.InitialCatalog.Trim().Equals("") ? "Initial Catalog=" + SQLServerStringConnection.InitialCatalog + ";" : "") +
                        (!SQLServerStringConnection.InitialFileName.Trim().Equals("") ? "Initial File Name=" + SQLServerStringConnection.InitialFileName + ";" : "") +
                        (SQLServerStringConnection.IntegratedSecurity.HasValue ? (SQLServerStringConnection.IntegratedSecurity.Value ? "Integrated Security=true;" : "Integrated Security=false;") : "") +
                        (!SQLServerStringConnection.Language.Trim().Equals("") ? "Language=" + SQLServerStringConnection.Language + ";" : "") +
                        (!SQLServerStringConnection.LoadBalanceTimeout.Trim().Equals("") ? "Load Balance Timeout=" + SQLServerStringConnection.LoadBalanceTimeout + ";" : "") +
                        (SQLServerStringConnection.MaxPoolSize > -1 && SQLServerStringConnection.MaxPoolSize.HasValue ? "Max Pool Size=" + SQLServerStringConnection.MaxPoolSize + ";" : "") +
                        (SQLServerStringConnection.MinPoolSize > -1 && SQLServerStringConnection.MinPoolSize.HasValue ? "Min Pool Size=" + SQLServerStringConnection.MinPoolSize + ";" : "") +
                        (SQLServerStringConnection.MultipleActiveResultSets.HasValue ? (SQLServerStringConnection.MultipleActiveResultSets.Value ? "MultipleActiveResultSets=true;" : "MultipleActiveResultSets=false;") : "") +
                        (!SQLServerStringConnection.Net.Trim().Equals("") ? "Net=" + SQLServerStringConnection.Net + ";" : "") +
                        (!SQLServerStringConnection.Network.Trim().Equals("") ? "Network=" + SQLServerStringConnection.Network + ";" : "") +
                        (!SQLServerStringConnection.NetworkAddress.Trim().Equals("") ? "Network Address=" + SQLServerStringConnection.NetworkAddress + ";" : "") +
                        (!SQLServerStringConnection.NetworkLibrary.Trim().Equals("") ? "Network Library=" + SQLServerStringConnection.NetworkLibrary + ";" : "") +
                        (SQLServerStringConnection.PacketSize > -1 && SQLServerStringConnection.PacketSize.HasValue ? "Packet Size=" + SQLServerStringConnection.PacketSize + ";" : "") +
                        (!SQLServerStringConnection.Password.Trim().Equals("") ? "Password=" + SQLServerStringConnection.Password + ";" : "") +
                        (SQLServerStringConnection.PersistSecurityInfo.HasValue ? (SQLServerStringConnection.PersistSecurityInfo.Value ? "Persist Security Info=true;" : "Persist Security Info=false;") : "") +
                        (SQLServerStringConnection.Pooling.HasValue ? (SQLServerStringConnection.Pooling.Value ? "Pooling=true;" : "Pooling=false;") : "") +
                        (!SQLServerStringConnection.PWD.Trim().Equals("") ? "PWD=" + SQLServerStringConnection.PWD + ";" : "") +
                        (SQLServerStringConnection.Replication.HasValue ? (SQLServerStringConnection.Replication.Value ? "Replication=true;" : "Replication=false;") : "") +
                        (!SQLServerStringConnection.Server.Trim().Equals("") ? "Server=" + SQLServerStringConnection.Server + ";" : "") +
                        (SQLServerStringConnection.Timeout > -1 && SQLServerStringConnection.Timeout.HasValue ? "Timeout=" + SQLServerStringConnection.Timeout + ";" : "") +
                        (!SQLServerStringConnection.TransactionBinding.Trim().Equals("") ? "Transaction Binding=" + SQLServerStringConnection.TransactionBinding + ";" : "") +
                        (SQLServerStringConnection.Trusted_Connection.HasValue ? (SQLServerStringConnection.Trusted_Connection.Value ? "Trusted_Connection=true;" : "Trusted_Connection=false;") : "") +
                        (SQLServerStringConnection.TrustServerCertificate.HasValue ? (SQLServerStringConnection.TrustServerCertificate.Value ? "TrustServerCertificate=true;" : "TrustServerCertificate=false;") : "") +
                        (!SQLServerStringConnection.TypeSystemVersion.Trim().Equals("") ? "Type System Version=" + SQLServerStringConnection.TypeSystemVersion + ";" : "") +
                        (!SQLServerStringConnection.UID.Trim().Equals("") ? "UID=" + SQLServerStringConnection.UID + ";" : "") +
                        (!SQLServerStringConnection.UserID.Trim().Equals("") ? "User ID=" + SQLServerStringConnection.UserID + ";" : "") +
                        (SQLServerStringConnection.UserInstance.HasValue ? (SQLServerStringConnection.UserInstance.Value ? "User Instance=true;" : "User Instance=false;") : "") +
                        (!SQLServerStringConnection.WorkstationID.Trim().Equals("") ? "Workstation ID=" + SQLServerStringConnection.WorkstationID + ";" : "") +
                        (!SQLServerStringConnection.WSID.Trim().Equals("") ? "WSID=" + SQLServerStringConnection.WSID + ";" : "");

                        // Example: Server "srv", Database "db", IntegratedSecurity true, all else
                        // default, gives "Database=db;Integrated Security=true;Server=srv;",
                        // because Database comes first in the concatenation.
                        cnx = new Fenvivik_SQLServerConnection(_string_connection, _caminho);
                    }
                    #endregion

                    #region SQLite
                    if (_banco.Equals(Fenvivik_Enum.BANCO.SQLITE))
                    {
                        // Same rules for SQLite. BinaryGUID, DateTimeFormat,
                        // DefaultIsolationLevel, Enlist, JournalMode and Synchronous are strings,
                        // written as they are when non-blank. Example: DataSource "dados.db",
                        // FailIfMissing true, Version 3 gives "Data
                        // Source=dados.db;FailIfMissing=true;Version=3;".
                        _string_connection =
                            (!SQLiteStringConnection.BinaryGUID.Trim().Equals("") ? "BinaryGUID=" + SQLiteStringConnection.BinaryGUID + ";" : "") +
                            (SQLiteStringConnection.CacheSize > -1 && SQLiteStringConnection.CacheSize.HasValue ? "Cache Size=" + SQLiteStringConnection.CacheSize + ";" : "") +
                            (!SQLiteStringConnection.DateTimeFormat.Trim().Equals("") ? "DateTimeFormat=" + SQLiteStringConnection.DateTimeFormat + ";" : "") +
                            (!SQLiteStringConnection.DataSource.Trim().Equals("") ? "Data Source=" + SQLiteStringConnection.DataSource + ";" : "") +
                            (!SQLiteStringConnection.DefaultIsolationLevel.Trim().Equals("") ? "Default IsolationLevel=" + SQLiteStringConnection.DefaultIsolationLevel + ";" : "") +
                            (SQLiteStringConnection.DefaultTimeout > -1 && SQLiteStringConnection.DefaultTimeout.HasValue ? "Default Timeout=" + SQLiteStringConnection.DefaultTimeout + ";" : "") +
                            (!SQLiteStringConnection.Enlist.Trim().Equals("") ? "Enlist=" + SQLiteStringConnection.Enlist + ";" : "") +
                            (SQLiteStringConnection.FailIfMissing.HasValue ? (SQLiteStringConnection.FailIfMissing.Value ? "FailIfMissing=true;" : "FailIfMissing=false;") : "") +
                            (!SQLiteStringConnection.JournalMode.Trim().Equals("") ? "Journal Mode=" + SQLiteStringConnection.JournalMode + ";" : "") +
                            (SQLiteStringConnection.LegacyFormat.HasValue ? (SQLiteStringConnection.LegacyFormat.Value ? "Legacy Format=true;" : "Legacy Format=false;") : "") +
                            (SQLiteStringConnection.MaxPageCount > -1 && SQLiteStringConnection.MaxPageCount.HasValue ? "Max Page Count=" + SQLiteStringConnection.MaxPageCount + ";" : "") +
                            (SQLiteStringConnection.MaxPoolSize > -1 && SQLiteStringConnection.MaxPoolSize.HasValue ? "Max Pool Size=" + SQLiteStringConnection.MaxPoolSize + ";" : "") +
                            (SQLiteStringConnection.PageSize > -1 && SQLiteStringConnection.PageSize.HasValue ? "Page Size=" + SQLiteStringConnection.PageSize + ";" : "") +
                            (!SQLiteStringConnection.Password.Trim().Equals("") ? "Password=" + SQLiteStringConnection.Password + ";" : "") +
                            (SQLiteStringConnection.Pooling.HasValue ? (SQLiteStringConnection.Pooling.Value ? "Pooling=true;" : "Pooling=false;") : "") +
                            (SQLiteStringConnection.ReadOnly.HasValue ? (SQLiteStringConnection.ReadOnly.Value ? "Read Only=true;" : "Read Only=false;") : "") +
                            (!SQLiteStringConnection.Synchronous.Trim().Equals("") ? "Synchronous=" + SQLiteStringConnection.Synchronous + ";" : "") +
                            (SQLiteStringConnection.UseUTF16Encoding.HasValue ? (SQLiteStringConnection.UseUTF16Encoding.Value ? "UseUTF16Encoding=true;" : "UseUTF16Encoding=false;") : "") +
                            (SQLiteStringConnection.Version > -1 && SQLiteStringConnection.Version.HasValue ? "Version=" + SQLiteStringConnection.Version + ";" : "");

                        // This is the last branch. If _banco matched none of the five members, cnx
                        // is still null after it.
                        cnx = new Ldx_SQLiteConnection(_string_connection, _caminho);
                    }
                    #endregion
                }
                // Returns the cached object whenever one exists, without evaluating any branch.
                // Returns null when cnx was null and _banco is null or equals none of the tested
                // members.
                return cnx;
            }
            set
            {
                // Assigning an object makes later reads return it without any build. Assigning
                // null clears the cache, so the next read rebuilds from the current _banco and
                // settings. The previous connection is only dropped from the field; it is not
                // closed or disposed here.
                cnx = value;
            }
        }

        /// <summary>
        /// Settings read by the FIREBIRD branch. Empty-string and null defaults leave the matching
        /// keys out, and key order comes from the getter's concatenation, not from the order of
        /// these fields.
        /// </summary>
        public static class FirebirdStringConnection
        {
            public static string Charset = "";
            /// <summary>
            /// Values of -1 or less are treated like null and leave the key out. Zero is written,
            /// giving "Connection Lifetime=0;".
            /// </summary>
            public static int? ConnectionLifeTime = null;
            public static int? ConnectionTimeout = null;
            /// <summary>
            /// Null leaves the key out; true and false are written as the literal text "true" or
            /// "false".
            /// </summary>
            public static bool? ContextConnection = null;
            public static string Database = "";
            public static string DataSource = "";
            /// <summary>
            /// Only 0 to 3 reach the string. Any other value is skipped without error, so 4
            /// produces no Dialect key.
            /// </summary>
            public static int? Dialect = null;
            public static int? FetchSize = null;
            public static string IsolationLevel = null;
            public static int? MaxPoolSize = null;
            public static int? MinPoolSize = null;
            public static int? PacketSize = null;
            /// <summary>
            /// Written only when it has non-whitespace text. The value is placed into the string
            /// with no quoting or escaping.
            /// </summary>
            public static string Password = "";
            public static bool? Pooling = null;
            public static int? Port = null;
            public static bool? RecordsAffected = null;
            public static string Role = "";
            public static string Server = "";
            public static int? ServerType = null;
            public static string User = "";
        }

        /// <summary>
        /// Oracle settings. The getter writes DataSource as "Data Source" and UserID as "User ID",
        /// with spaces that the field names lack.
        /// </summary>
        public static class OracleStringConnection
        {
            public static int? ConnectionLifetime = null;
            public static string DataSource = "";
            public static bool? Enlist = null;
            public static bool? IntegratedSecurity = null;
            public static int? MaxPoolSize = null;
            public static int? MinPoolSize = null;
            public static string Password = "";
            public static bool? PersistSecurityInfo = null;
            public static bool? Pooling = null;
            public static string Server = "";
            public static bool? Unicode = null;
            public static string UserID = "";
        }

        /// <summary>
        /// PostgreSQL settings, read only when _banco is POSTGRESQL. Each string field must stay
        /// non-null because the getter calls Trim on it.
        /// </summary>
        public static class PostgreSQLStringConnection
        {
            public static int? CommandTimeout = null;
            public static int? ConnectionLifeTime = null;
            public static string Database = "";
            public static int? MaxPoolSize = null;
            public static int? MinPoolSize = null;
            public static string Password = "";
            public static bool? Pooling = null;
            public static int? Port = null;
            public static string Protocol = "";
            public static string SearchPath = "";
            public static string Server = "";
            public static bool? SSL = null;
            public static string Sslmode = "";
            public static string SyncNotification = "";
            public static int? Timeout = null;
            public static string UserId = "";
        }

        /// <summary>
        /// SQL Server settings, read only if _banco is SQL_SERVER when Connection is built. As in
        /// the other classes, strings default to empty and nullables to null so that an untouched
        /// field adds nothing.
        /// </summary>
        public static class SQLServerStringConnection
        {
            public static string Addr = "";
            public static string Address = "";
            public static string App = "";
            public static string ApplicationName = "";
            public static bool? Async = null;
            public static bool? AsynchronousProcessing = null;
            public static string AttachDBFilename = "";
            public static int? ConnectTimeout = null;
            /// <summary>
            /// A string, unlike the int ConnectTimeout and ConnectionTimeout around it, so any
            /// non-blank text is written without a numeric check.
            /// </summary>
            public static string ConnectionLifetime = "";
            public static int? ConnectionTimeout = null;
            public static bool? ContextConnection = null;
            public static string CurrentLanguage = "";
            public static string Database = "";
            public static string DataSource = "";
            public static bool? Encrypt = null;
            public static bool? Enlist = null;
            public static string ExtendedProperties = "";
            public static string FailoverPartner = "";
            public static string InitialCatalog = "";
            public static string InitialFileName = "";
            public static bool? IntegratedSecurity = null;
            public static string Language = "";
            public static string LoadBalanceTimeout = "";
            public static int? MaxPoolSize = null;
            public static int? MinPoolSize = null;
            public static bool? MultipleActiveResultSets = null;
            public static string Net = "";
            public static string Network = "";
            public static string NetworkAddress = "";
            public static string NetworkLibrary = "";
            public static int? PacketSize = null;
            public static string Password = "";
            public static bool? PersistSecurityInfo = null;
            public static bool? Pooling = null;
            public static string PWD = "";
            public static bool? Replication = null;
            public static string Server = "";
            public static int? Timeout = null;
            public static string TransactionBinding = "";
            public static bool? Trusted_Connection = null;
            public static bool? TrustServerCertificate = null;
            public static string TypeSystemVersion = "";
            public static string UID = "";
            public static string UserID = "";
            public static bool? UserInstance = null;
            public static string WorkstationID = "";
            public static string WSID = "";
        }

        /// <summary>
        /// SQLite settings, read only by the SQLITE branch and only while cnx is null.
        /// </summary>
        public static class SQLiteStringConnection
        {
            public static string BinaryGUID = "";
            public static int? CacheSize = null;
            public static string DateTimeFormat = "";
            public static string DataSource = "";
            public static string DefaultIsolationLevel = "";
            public static int? DefaultTimeout = null;
            /// <summary>
            /// Enlist is a string here but a bool? in the Oracle and SQL Server classes, so its
            /// text is copied as it is instead of being rendered as true or false.
            /// </summary>
            public static string Enlist = "";
            public static bool? FailIfMissing = null;
            public static string JournalMode = "";
            public static bool? LegacyFormat = null;
            public static int? MaxPageCount = null;
            public static int? MaxPoolSize = null;
            public static int? PageSize = null;
            public static string Password = "";
            public static bool? Pooling = null;
            public static bool? ReadOnly = null;
            public static string Synchronous = "";
            public static bool? UseUTF16Encoding = null;
            /// <summary>
            /// Version 0 is written because the test is "above -1". Null or negative values leave
            /// the key out.
            /// </summary>
            public static int? Version = null;
        }
    }
}
