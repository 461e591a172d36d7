/*
 * Static holder for nested enums: a column key flag, the supported database engines and the column
 * data types.
 */
using System;

namespace System.Landix
{
    public static class Fenvivik_Enum
    {
        public enum Flags
        {
            PrimaryKey,
            None
        }

        public enum BANCO
        {
            FIREBIRD,
            ORACLE,
            POSTGRESQL,
            SQLITE,
            SQL_SERVER
        }

        public enum DataTypes
        {
            String,
            Decimal,
            Integer,
            DateTime,
            Boolean
        }
    }
}
