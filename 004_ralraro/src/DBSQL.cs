/*
 * Moves database tables to and from a line-based ZFX file. On export, ExpCriar opens the file and
 * writes a "!!0" header. Each ExpAnexarTabela call then writes a start line and a field line built
 * from a dictionary table, one fixed-width record line per row, and an end line, and ExpFechar
 * writes "zz9" terminators and closes the file. On import, ImpExtrairTabelas reads the lines,
 * dispatches on the record-type character at index 2, and rebuilds each table inside one
 * transaction. The file handles, connection, command, current table, field layout and SQL text are
 * all static fields, so calls must not overlap and must follow the line order start, indexes,
 * fields, records, end.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;

namespace ralraro
{
	/// <summary>
	/// Layout of one column: name, type letter (I, F, C, T or B), SQL type, width and precision in
	/// the fixed-width record, start offset in that record, and flags copied from the dictionary.
	/// </summary>
	public struct TFieldRec {
		public string fname, fsqltype;
		public string ftype;
		public int flen, fprecision, fpos, flag;
	};
		
	/// <summary>
	/// All members are static and share state, so only one export or import can run at a time.
	/// </summary>
	public class DBSQL {
        //SQLExtract defines
		private const char LMMRecID_PackStart 	= '0';
		/// <summary>
		/// Record-type characters, placed right after the two-digit table number on each line; the
		/// reader switches on this character at index 2 and passes the rest of the line from index
		/// 3.
		/// </summary>
		private const char LMMRecID_FileStart	= '1';
		private	const char LMMRecID_FileIndexs	= '2';
		private const char LMMRecID_FileFields	= '3';
		private const char LMMRecID_FileRecord	= '4';
		private const char LMMRecID_FileEnd		= '5';
		private const char LMMRecID_PackEnd 	= '9';
        private const char LMMRecID_BIN_Start   ='1';
        private const char LMMRecID_BIN_Block   ='2';
        private const char LMMRecID_BIN_End     ='9';

        /// <summary>
        /// FIS separates the parts of a field or index entry and FS ends each field entry, so a
        /// field line always ends with a trailing FS.
        /// </summary>
        private const string FIS = ":";
        private const string FS = ";";
		/// <summary>
		/// ssql accumulates the statement being built across do_start, do_indexs and do_fields, so
		/// the create statement is only complete when do_fields runs.
		/// </summary>
		private static string ssql,stabela,sfields, sprimary;
        private static string [] sidx;
        private static TFieldRec [] frec;
        private static bool ldebug = false;
        /// <summary>
        /// Debug log handle, used by sqlexec only while ldebug is true.
        /// </summary>
        private static nint ftxt;
        private static DbConnection ldbc;
        private static DbCommand ldbcmd;

        /////////////////////////////////////////////////////////////////////////////////////
        //SQLExtract part
        //Variables
        private static nint zfxe;
        /// <summary>
        /// Table counter for export; it is reset by ExpCriar and incremented once per table, so
        /// table numbers start at "01".
        /// </summary>
        private static int iFIXID;
        private static DbTransaction Trans;
        
		/// <summary>
		/// Every restore statement runs through here on the shared command, which carries the
		/// transaction set in do_start; failures are logged when debugging and then rethrown, so
		/// ImpExtrairTabelas can roll back.
		/// </summary>
		private static void sqlexec(string cmd) {
			if (ldebug) {
                TextFile.writeln(ftxt, cmd);
			}
            try {
                ldbcmd.CommandText = cmd;
                ldbcmd.ExecuteNonQuery();
            } catch (Exception e) {
                if (ldebug) {
                    TextFile.writeln(ftxt, "Executando: " + cmd + " Erro: " + e.Message);
                }
                throw;
            }
		}
        //SQLRestore part
		private static void do_start(string line) {
            // Only the first FIS part, the table name, is used; the number and flag the writer
            // appends after it are ignored.
            string[] partes = line.Split(FIS.ToCharArray());
			stabela = partes[0];
            // The transaction opens before the drop, so that the drop, create, inserts and indexes
            // of one table commit or roll back together.
            Trans = ldbc.BeginTransaction();
            ldbcmd.Transaction = Trans;
			// Cleared here so a primary key from the previous table is not added to this one.
			sprimary = "";
			ssql = "drop table if exists " + stabela;
			sqlexec(ssql);
			ssql = "create table " + stabela + " (";
		}
		private static void do_fields(string line) {
            string[] campos = line.Split(FS.ToCharArray());
          	int fpos,i;
            string[] partesCampo;

			fpos = 0;
			// The array takes one extra slot for the empty piece after the trailing FS; the loop
			// stops before it, so that slot stays empty.
			frec = new TFieldRec[campos.Length];
			sfields = "";
			// Offsets accumulate in order, for example widths 11 and 6 give offsets 0 and 11.
			for (i = 0; i < campos.Length - 1; i ++ ) {
                partesCampo = campos[i].Split(FIS.ToCharArray());
				frec[i].fname = partesCampo[0];
				frec[i].ftype = partesCampo[1];
				switch(partesCampo[1]) {
					case "I":
						frec[i].fsqltype = "INT";
						break;
					case "F":
						// For F the width part of the line already includes the extra digit the
						// writer adds, so it becomes the total digit count of the float.
						frec[i].fsqltype = "FLOAT(" + partesCampo[2] + "," + partesCampo[3] + ")";
						break;
					case "C":
						frec[i].fsqltype = "CHAR(" + partesCampo[2] + ")";
						break;
					case "T":
						frec[i].fsqltype = "INT";
						break;
					case "B":
						frec[i].fsqltype = "INT";
						break;
				}
				if (partesCampo[1] == "I" || partesCampo[1] == "T") {
					frec[i].flen = 11;
					frec[i].fprecision = 0;
				} else {
					frec[i].flen = Convert.ToInt32(partesCampo[2]);
					frec[i].fprecision = Convert.ToInt32(partesCampo[3]);
				}
				frec[i].fpos = fpos;
				fpos += frec[i].flen;
				ssql += frec[i].fname + ' ' + frec[i].fsqltype;
				sfields += frec[i].fname;
				// A comma follows every real field except the last, which is at index
				// campos.Length - 2.
				if (i < campos.Length - 2) {
					ssql += ',';
					sfields += ',';
				}
			}
			// sprimary is only set if the index line came before this field line.
			if (sprimary.Length > 0) {
				ssql += sprimary;
			}
			ssql += ')';
			sqlexec(ssql);
		}
		/// <summary>
		/// Called twice per table: with true before the create, to collect only the primary key
		/// clause, and with false at table end, to create the unique and plain indexes.
		/// </summary>
		private static void do_index_commands(bool doprimary) {
			int i,numIndice;
			string colunas;
			char tipo = ' ';

			if (sidx == null) {
				return;
			}
			colunas = "";
			numIndice = 0;
			for ( i = 1; i < sidx.Length - 1; i ++ ) {
				if (sidx[i] == "P" || sidx[i] == "U" || sidx[i] == "I") {
					tipo = sidx[i][0];
				} else
				if (sidx[i] == "*") {
					numIndice ++;
					switch (tipo) {
						case 'P':
							if (doprimary == true) {
								// Substring drops the trailing comma added after each column.
								sprimary = ", PRIMARY KEY (" + colunas.Substring(0,colunas.Length - 1) + ")";
							}
							break;
						case 'U':
							if (doprimary == false) {
								ssql = "create unique index UK_" + stabela + numIndice.ToString() + " on " + stabela + " (" + colunas.Substring(0,colunas.Length - 1) + ")";
								sqlexec(ssql);
							}
							break;
						case 'I':
							if (doprimary == false) {
								ssql = "create index IX_" + stabela + numIndice.ToString() + " on " + stabela + " (" + colunas.Substring(0,colunas.Length - 1) + ")";
								sqlexec(ssql);
							}
							break;
					}
					colunas = "";
				} else {
					colunas += sidx[i] + ',';
					
				}
			}
		}
		private static void do_indexs(string line) {
			// Kept in sidx so do_end can create the remaining indexes after all rows are inserted.
			sidx = line.Split(FIS.ToCharArray());
			do_index_commands(true);
		}
		private static void do_end(string line) {
			// Indexes are built after the inserts, and the commit follows, so the whole table
			// becomes visible at once.
			do_index_commands(false);
            Trans.Commit();
            Trans = null;
		}
		private static void do_record(string line) {
            string valor;
			int i,numero;
			
			// undoes LdxPadChars before the fields are cut at their positions
			line = System.Text.RegularExpressions.Regex.Replace(line, @"\\(.)", m => m.Groups[1].Value == "\\" ? "\\" : ((char)(m.Groups[1].Value[0] - '@')).ToString());
			ssql = "insert into " + stabela + " values (";
			// The extra empty slot at the end of frec matches no case and adds an empty value, and
			// the commas go only between real fields, so the value list lines up with the columns.
			for (i = 0; i < frec.Length; i ++ ) {
				valor = "";
				switch (frec[i].ftype) {
					case "I":
						numero = Convert.ToInt32(line.Substring(frec[i].fpos,frec[i].flen));
						valor = numero.ToString();
						break;
					case "F":
						valor = line.Substring(frec[i].fpos,frec[i].flen).Trim();
						// Restores the decimal point. For example, width 6, precision 2 and
						// "001250" give "0012.50", and the loop below trims this to "12.50".
						// Similarly, "-00350" becomes "-003.50" and then "-3.50".
						valor = valor.Insert(frec[i].flen - frec[i].fprecision,".");
						while (valor.Length > 1) {
							if (valor[0] == '0') {
								valor = valor.Substring(1);
								// If trimming reaches the point, one zero is put back, so "000.50"
								// ends as "0.50".
								if (valor[0] == '.') {
									valor = '0' + valor;
									break;
								}
								continue;
							}
							if (valor.Length > 3 && valor[0] == '-' && valor[1] == '0') {
								valor = '-' + valor.Substring(2);
								continue;
							}
							break;
						}
						break;
					case "C":
						// Quotes are doubled so the text can sit inside the SQL literal.
						valor = "'" + line.Substring(frec[i].fpos,frec[i].flen).Trim().Replace("'", "''") + "'";
						break;
					case "T":
						numero = Convert.ToInt32(line.Substring(frec[i].fpos,frec[i].flen));
						valor = numero.ToString();
						break;
					case "B":
						// Only the first character is checked: 'T' becomes 1, anything else 0.
						if (line[frec[i].fpos] == 'T') {
							valor = "1";
						} else {
							valor = "0";
						}
						break;
				}
				ssql += valor;
				if (i < frec.Length - 2) {
					ssql += ',';
				}
			}
			ssql += ")";
			sqlexec(ssql);
		}

        public static void ImpExtrairTabelas(DbConnection dbc, string FileName, bool debugon) {
            int numLinha;
            string linha;
            System.Exception erro = null;

            ldebug = debugon;
            if (debugon) {
                // If the debug log cannot be opened, the import is skipped entirely.
                ftxt = TextFile.rewrite("\\temp\\zfxdebugimp.txt",2024);
                if (!TextFile.isopen(ftxt)) { return; }
            }
            nint zfxe = ZFX.reset(FileName);
            if (ZFX.isopen(zfxe)) {
                ldbc = dbc;
                ldbcmd = ldbc.CreateCommand();
                numLinha = 0;
                try{
                    while (!ZFX.eof(zfxe)) {
                        linha = ZFX.readln(zfxe);
                        numLinha ++;
                        // Reading stops at the first "zz9", and the "!!0" header is skipped; every
                        // other line is read by its type character at index 2.
                        if (linha == "zz9") {
                            break;
                        }
                        if (linha == "!!0") {
                            continue;
                        }
                        switch (linha[2]) {
                            case LMMRecID_FileStart:
                                do_start(linha.Substring(3));
                                break;
                            case LMMRecID_FileFields:
                                do_fields(linha.Substring(3));
                                break;
                            case LMMRecID_FileIndexs:
                                do_indexs(linha.Substring(3));
                                break;
                            case LMMRecID_FileRecord:
                                do_record(linha.Substring(3));
                                break;
                            case LMMRecID_FileEnd:
                                do_end(linha.Substring(3));
                                break;
                            default:
                                break;
                        }
                    }

                } catch (System.Exception e) { 
                    // Rolls back only the table in progress; tables already committed stay
                    // restored.
                    if (Trans != null) { Trans.Rollback(); Trans = null; }
					MessageBox.Show("ImpExtrairTabelas: Linha(" + numLinha.ToString() + ") Erro: " + e.Message);
					erro = e;
				}
                ZFX.close(zfxe);
                ldbcmd.Dispose();
                if (ldebug) {
                    TextFile.close(ftxt);
                }
                if (erro != null) {
                    throw erro;     // ExtractZFX then puts its backup back
                }
            }
        }

        private static void AbreTextoTabelas (string FileNameIn, string FileNameOut) {
            string linha;
            nint zfxe;
            int numLinha;

            // Writes every line read from the ZFX file, the "zz9" line included, to a text file,
            // one line at a time.
            ftxt = TextFile.rewrite(FileNameOut, 2024);
            if (!TextFile.isopen(ftxt)) { return; }
            zfxe = ZFX.reset(FileNameIn);
            if (ZFX.isopen(zfxe)) {
                numLinha = 0;
                try {
                    while (!ZFX.eof(zfxe)) {
                        linha = ZFX.readln(zfxe);
                        numLinha ++;
                        TextFile.writeln(ftxt,linha);
                        if (linha == "zz9") {
                            break;
                        }
                    }

                } catch (System.Exception e) { 
					MessageBox.Show("AbreTextoTabelas: Linha(" + numLinha.ToString() + ") Erro: " + e.Message);
				}
                TextFile.close(ftxt);
                ZFX.close(zfxe);
            }
            MessageBox.Show ("Abriu");
        }

        public static void ImpExtrairArquivos (string ZFXFileName, string OutPath) {

        }
        /// <summary>
        /// Returns a reader already moved to its first row when there is one, so callers read that
        /// row at once and call Read only to advance. A failed execute gives null instead of an
        /// exception.
        /// </summary>
        private static DbDataReader runsql(DbConnection dbc, string sql) {
            DbCommand cmd;
            DbDataReader dbr;
            
            cmd = dbc.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sql;
            cmd.Prepare();
            try{
                dbr = cmd.ExecuteReader();
                if (dbr.HasRows == true) {
                    dbr.Read();
                }
            } catch (Exception) {
                cmd.Dispose();
                return null;
            }
            cmd.Dispose();
            return dbr;
        }
        /// <summary>
        /// Expects the query to name its count column "Num"; a failed query counts as 0.
        /// </summary>
        private static int sqlcount (DbConnection dbc, string sql) {
            DbDataReader dbr = runsql(dbc, sql);
            if (dbr == null) { return 0;  }
            int i = dbr.GetInt32(dbr.GetOrdinal("Num"));
            dbr.Close();
            return i;
        }
        //Monta uma linha de control para o ZFX                       
        //lXXnnT1:tabelaname.....fieldinfo(needed to create one new blank table / pre-condition)
        //lXXnnT3:Field1:Type1:Size1:Prec1:Flags1;Field2:Type2...FieldN:TypeN:SizeN:PrecN:FlagsN;
        private static bool ExpLoadTabField (DbConnection dbc, string TableName, string DictTableName) {
            DbDataReader dbr;
            string zfxline;
            int qntfield, lentype, i;
            // The dictionary lists one row per column, with columns tab, FIELD, TYPE, SIZE, PREC
            // and FLAGS. The count sizes frec before the rows are read.
            string stab = TableName.Replace("'", "''");

            qntfield = sqlcount (dbc,"select count(*) as Num from " + DictTableName + " where tab = '" + stab + "'");
            dbr = runsql(dbc,"select * from " + DictTableName + " where tab = '" + stab + "'");
            if (dbr == null || dbr.IsClosed == true) {
                return false;
            }
            iFIXID ++;
            // Start line, for example "011clientes:01:0:"; the reader uses only the name.
            zfxline = iFIXID.ToString("D2") + LMMRecID_FileStart + TableName + FIS + iFIXID.ToString ("D2") + FIS + "0" + FIS;
            ZFX.writeln (zfxe,zfxline);
            zfxline = iFIXID.ToString("D2") + LMMRecID_FileFields;
            frec = new TFieldRec[qntfield];
            for (i = 0; i < qntfield; i ++) {
                frec[i].fname = dbr.GetString(dbr.GetOrdinal("FIELD"));
                frec[i].ftype = dbr.GetString(dbr.GetOrdinal("TYPE"));
                frec[i].flen = dbr.GetInt32(dbr.GetOrdinal("SIZE"));
                frec[i].fprecision = dbr.GetInt32(dbr.GetOrdinal("PREC"));
                frec[i].flag = dbr.GetInt32(dbr.GetOrdinal("FLAGS"));
                if (frec[i].ftype == "F") {
                    // F widths get one extra digit, which matches FloatNormalize: it pads to len +
                    // 2 and then removes the separator.
                    lentype = frec[i].flen + 1;
                } else {
                    lentype = frec[i].flen;
                }
                zfxline = zfxline + frec[i].fname + FIS + frec[i].ftype + FIS + lentype.ToString() + FIS + frec[i].fprecision + FIS + frec[i].flag + FS;
                // Stops early if the reader has fewer rows than the count.
                if (dbr.Read() == false) {
                    break;
                }
            }
            ZFX.writeln(zfxe,zfxline);
            if (dbr.IsClosed == false) {
                dbr.Close();
            }
            return true;
        }

        /// <summary>
        /// Always 11 characters: 42 gives "00000000042", and -42 gives "-0000000042".
        /// </summary>
        private static string IntNormalize (int val) {
            bool fneg;
            
            fneg = val < 0;
            val = fneg ? - val : val;
            if (fneg == true) {
                return "-" + val.ToString("D10");
            } else {
                return val.ToString("D11");
            }
        }

        /// <summary>
        /// Fixed-point text without a separator. For example, 12.5, len 5 and prec 2 give "12.50",
        /// padded to "0012.50", then "001250" (6 characters). The comma check covers cultures that
        /// format with a comma.
        /// </summary>
        private static string FloatNormalize (decimal val, int len, int prec) {
            bool fneg;
            string sfmt, ret;
            
            fneg = val < 0;
            val = fneg ? - val : val;
            len += 2;
            sfmt = "F" + prec.ToString();
            if (fneg == true) {
                ret = '-' + val.ToString(sfmt).PadLeft(len - 1,'0');
            } else {
                ret = val.ToString(sfmt).PadLeft(len,'0');
            }
            if (ret.IndexOf('.') >= 0) {
                ret = ret.Remove(ret.IndexOf('.'), 1);
            }
            if (ret.IndexOf(',') >= 0) {
                ret = ret.Remove(ret.IndexOf(','), 1);
            }
            return ret;
        }
        //Faz um parse na string a ser gravada no ZFX, e se achar caracter < 32 adiciona ele + 64 com inicio \ repete \
        private static string LdxPadChars (string str) {
            int i,codigo;
            char chr;
            string ret;
            ret = "";
            for (i = 0; i < str.Length; i ++) {
                chr = str[i];
                if (chr < 32) {
                    codigo = System.Convert.ToInt32(chr);
                    codigo += System.Convert.ToInt32('@');
                    ret = ret + '\\' + Convert.ToChar(codigo);
                } else 
                if (chr == '\\') {
                    ret = ret + "\\\\";
                }else {
                    ret += chr;
                }
            }
            return ret;
        }
        /// <summary>
        /// Joins all fields at their fixed widths in frec order, then escapes the whole line. NULL
        /// values become 0, zero-valued floats, blank text or "F".
        /// </summary>
        private static string ExpMakeRec (DbDataReader dbr) {
            string ret, sprec;
            int i;
            
            ret = iFIXID.ToString("D2") + LMMRecID_FileRecord;
            sprec = "";
            for (i = 0; i < frec.Length; i ++) {
                switch (frec[i].ftype) {
                    case "T":
                    case "I":
                        if (dbr.IsDBNull(dbr.GetOrdinal(frec[i].fname)) == true) {
                            sprec = IntNormalize(0);
                        }
                        else {
                            sprec = IntNormalize(dbr.GetInt32(dbr.GetOrdinal(frec[i].fname)));
				        }
                        break;
                    case "F":
                        if (dbr.IsDBNull(dbr.GetOrdinal(frec[i].fname)) == true) {
                            sprec = FloatNormalize(0,frec[i].flen,frec[i].fprecision);
                        }
                        else {
                            sprec = FloatNormalize(System.Convert.ToDecimal(dbr.GetValue(dbr.GetOrdinal(frec[i].fname))), frec[i].flen, frec[i].fprecision);
				        }
                        break;
                    case "C":
                        if (dbr.IsDBNull(dbr.GetOrdinal(frec[i].fname)) == true) {
                            sprec = "";
                        }
                        else {
                            sprec = dbr.GetString(dbr.GetOrdinal(frec[i].fname));
				        }
                        
                        // Text is padded on the right so the next field starts at its offset.
                        sprec = sprec.PadRight(frec[i].flen);                        
						break;
					case "B":
						if (dbr.IsDBNull(dbr.GetOrdinal(frec[i].fname)))
							sprec = "F";
						else
						if (dbr.GetInt32(dbr.GetOrdinal(frec[i].fname)) == 1)
							sprec = "T";
						else
							sprec = "F";
						break;
				}
			    ret += sprec;
            }
            return LdxPadChars(ret);
		}

        public static bool ExpCriar(string ZFXFileName) {
            zfxe = ZFX.rewrite(ZFXFileName);
            if (!ZFX.isopen(zfxe)) {
                return false;
            }
            // The header line that the reader skips.
            ZFX.writeln(zfxe, "!!0");
            iFIXID = 0;

            return true;
        }
        public static void ExpFechar() {
            int i;
            // Ten terminator lines are written; the reader stops at the first one.
            for (i = 0; i < 10; i ++) {
                ZFX.writeln(zfxe,"zz9");
            }
            ZFX.close(zfxe);
        }

        //Encaxa uma tabela no ZFX gerado para transferencia / backup
        public static bool ExpAnexarTabela (DbConnection dbc, string TableName, string where, string DictTableName) {
            DbDataReader dbr;
            if (ExpLoadTabField(dbc, TableName, DictTableName) == false) {
                return false;
            }
            string sql = "select * from " + TableName;
            // where is added as written after the table name, so it must carry its own keyword,
            // such as "where ...".
            if (where.Length > 0) {
                sql = sql + " " + where;
            }
            dbr = runsql(dbc, sql);
            if (dbr == null) { return false; }
            // The do-while writes the row that runsql already read before it calls Read again.
            if (dbr.HasRows == true) {
                do {
                ZFX.writeln(zfxe,ExpMakeRec(dbr));
                } while (dbr.Read() == true);
            }
            // The end line is what makes the reader create the indexes and commit this table.
            ZFX.writeln(zfxe,iFIXID.ToString("D2") + LMMRecID_FileEnd);
            
            if (dbr.IsClosed == false) {
                dbr.Close();
                dbr.Dispose();
            }
            return true;
        }

        public static bool ExpAnexarArquivo(string BinFileName) {
            return false;
        }
    }
}
