using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;

namespace System.Landix
{
	public class Fenvivik_OracleConnection : Fenvivik_DbConnection
	{
		/// <summary>
		/// Oracle joins strings with ||, so the $CONCAT token is mapped to it.
		/// </summary>
		public Fenvivik_OracleConnection(String stringconex, String dbname) : base(stringconex, dbname)
		{
			this._localdb = dbname;
			this._stringconex = stringconex;
			this._databasetype = Fenvivik_DbConnection.TDataBaseType.ORACLE;
            this._cn = new OracleConnection(this._stringconex);
			this._parser.Add("$CONCAT", "||");
		}

        public override void RegistraSQLiteFunction(Type _type)
        {
        }
        
        protected  override DbDataAdapter NewDataAdapter(DbCommand _cmd)
        {
            return new OracleDataAdapter((OracleCommand)_cmd);
        }
        
		public override bool ExistTable(string TableName)
		{
			// Doubles single quotes so a name cannot end the literal; null is treated as empty.
			// Oracle keeps catalog names in upper case unless quoted.
			string sql	 = " SELECT TABLE_NAME FROM USER_TABLES WHERE (TABLE_NAME = '" + (TableName ?? "").Replace("'", "''") + "')";
			return this.Select(sql);
		}
		
		public override bool ExistView(string viewName)
		{
			string sql	 = " SELECT VIEW_NAME FROM USER_VIEWS WHERE (VIEW_NAME = '" + (viewName ?? "").Replace("'", "''") + "')";
			return this.Select(sql);
		}
        
        public override string ConcatenaCampos()
        {
            return "||";
        }
        		
		public override string DateTimeUnixToDateTime(string field)
		{
			return field;
		}
		
		public override string DateTimeUnixToDate(string field)
		{
			return "TO_DATE("+field+")";
		}
		
		public override string DateTimeToDateTimeUnix(DateTime _datetime)
		{
			// The .NET pattern and the Oracle mask describe the same layout, e.g. 2024/03/05
			// 14:07:09.
			return "TO_DATE('"+ _datetime.ToString("yyyy/MM/dd HH:mm:ss") +"', 'yyyy/mm/dd hh24:mi:ss')";
		}
		
		public override string DateTimeUnixToDatePadrao(string field)
		{
			return "TO_CHAR(" + field + ", 'dd/mm/yyyy')";
		}

		public override string DateTimeUnixToTimePadrao(string field)
		{
			return "TO_CHAR(" + field + ", 'hh24:mi')";
		}

		public override string DateTimeUnixToDateTimePadrao(string field)
		{
			return "TO_CHAR(" + field + ", 'dd/mm/yyyy hh24:mi:ss')";
		}
		
		public override string DecimalToPadrao(decimal _vl)
		{
			// The "G" format plus Coma2Point yields a dot decimal mark in any culture, and
			// NLS_NUMERIC_CHARACTERS makes Oracle read D as that dot.
			return "TO_NUMBER('" + (new Fenvivik_Object((Object)_vl)).DecimalFormat().Coma2Point().AsString + "','999999999999999999D9999999999999999999','NLS_NUMERIC_CHARACTERS = ''.,''')";
		}

		public override string DecimalToPadrao(string _vl)
		{
			return "TO_NUMBER('" + (new Fenvivik_Object(_vl)).Coma2Point().AsString + "','999999999999999999D9999999999999999999','NLS_NUMERIC_CHARACTERS = ''.,''')";
		}

		protected override bool CreateDataBaseFile()
		{
			return true;
		}
		
		public override bool ExistIndex(string IndexName)
		{
			string sql = "SELECT INDEX_NAME FROM USER_INDEXES WHERE (INDEX_NAME = '" + (IndexName ?? "").Replace("'", "''") + "')";
			return this.Select(sql);
		}

		public override string DateTimeUnixToDateTimeAddDias(string field, string sendias)
		{
			// Oracle date arithmetic counts in days, so adding 1.5 moves the date on by 36 hours.
			return DateTimeUnixToDateTime(field)+" + ("+sendias+")";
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
			return " (SYSDATE + ("+adddias.ToString()+")) ";
		}
		
		public override string DateNowDataBase()
		{
			// Round trip through text drops the time, giving today at 00:00:00 by the server
			// clock.
			return " (TO_DATE(TO_CHAR(SYSDATE, 'yyyy/mm/dd'), 'yyyy/mm/dd hh24:mi:ss')) ";
		}
		
		public override string DateNowDataBase(int adddias)
		{
			return " (TO_DATE(TO_CHAR((SYSDATE + ("+adddias.ToString()+")), 'yyyy/mm/dd'), 'yyyy/mm/dd hh24:mi:ss')) ";
		}
        
        public override DateTime GetDateTimeNow()
        {
        	// Falls back to the local clock when the query returns no row.
        	DateTime _r = DateTime.Now;
            string sql	 = " SELECT SYSDATE AS DATAHORA FROM DUAL ";
			Fenvivik_DbDataReader _reader =  this.SelectReader(sql);
			if (!_reader.IsEmpty) 
			{
				_r = _reader.FieldByName("DATAHORA").AsDateTime;
			}
			_reader.Close();
			_reader.Dispose();
			return _r;
        }

		public override Fenvivik_DbDataTable ListaTodasTabelas()
		{
			string sql	 = "SELECT TABLE_NAME AS NOME FROM user_tables";
			return this.SelectTable(sql, "TMVSTABELAS", null);
		}
   	
	}
}
