using System.Data.Common;
using Npgsql;

namespace System.Landix
{
	public class Fenvivik_PostgreSQLConnection:Fenvivik_DbConnection
	{
		/// <summary>
		/// The dbname is kept as _localdb. The file and backup methods in the base class treat
		/// _localdb as a file path.
		/// </summary>
		public Fenvivik_PostgreSQLConnection(string stringconex,string dbname):base(stringconex,dbname)
		{
            _localdb = dbname;
            _stringconex = stringconex;
            _databasetype = TDataBaseType.POSTGRESQL;
            _cn = new NpgsqlConnection(stringconex);            
            // $CONCAT is rewritten to "+" in every statement sent through _parser.
            _parser.Add("$CONCAT", "+");       
		}			
			
        /// <summary>
        /// No database file is needed, so Open always proceeds to open the connection.
        /// </summary>
        protected override bool CreateDataBaseFile()
        {
            return true;
        }        
       
	}
}
