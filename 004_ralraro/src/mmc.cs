/*
 * Wraps a native DLL's wide-character entry points as static C# methods that connect and log in to
 * a server, list, compare, send, fetch and delete remote files, run commands, and read the
 * server's replies. It also adds helpers that map directory ids to text prefixes and back, and
 * that parse the server clock. The class keeps no state of its own. The calls read and change
 * state inside the DLL, so each string getter reports what an earlier native call left behind; for
 * example, getdatetime reads response() right after remotedatetime(). Each string result is
 * fetched through a private import that returns a pointer, and a public wrapper copies the text
 * and turns a null pointer into an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace ralraro
{
	/// <summary>
	/// import DLL to C# 
	/// </summary>
	public class MMC
	{
// variables
		private const string dllname = "lmmcwin32.dll";

		/************************************
		constants used in MMC.cs
		must be corresponding to that in win32.h
		*************************************/
		//MMC remote dir IDs
		public const int ID_DIR_LOG = 1;
		public const int ID_DIR_UPLOAD = 2;
		public const int ID_DIR_DOWNLOAD = 3;
		public const int ID_DIR_ENVQ = 4;
		public const int ID_DIR_SQL = 5;
		public const int ID_DIR_USER_POBOX = 6;
		public const int ID_DIR_USER_RUN = 7;
		public const int ID_DIR_USER_MAIL = 8;

		//file entry
		public const int fe_SendInput = 0x0001;
		/// <summary>
		/// Each flag is its own bit, so flags combine with |: fe_SendInput|fe_HasOutput is 0x0005.
		/// </summary>
		public const int fe_ZipedInput = 0x0002;
		public const int fe_HasOutput = 0x0004;
		public const int fe_ZipedOutput = 0x0008;
		public const int fe_InputZipedToUpload= 0x0010;
		public const int fe_InputUnZipToUpload= 0x0020;
		public const int fe_Unset6 = 0x0040;
		public const int fe_Unset7 = 0x0080;

		//MMC proc_states
		public const int 	ps_sendfile_init		=200;
		public const int	ps_sendfile_begin	=201;
		public const int	ps_sendfile_block	=202;
		public const int	ps_sendfile_verify	=203;
		public const int	ps_sendfile_end		=204;

		/// <summary>
		/// States are grouped by hundreds: 2xx for sendfile, 3xx for getfile and 4xx for exec.
		/// Dividing by 100 gives the group, for example 302/100 is 3, the getfile range.
		/// </summary>
		public const int	ps_getfile_init=300;
		public const int	ps_getfile_begin		=301;
		public const int	ps_getfile_block		=302;
		public const int	ps_getfile_verify	=303;
		public const int	ps_getfile_end		=304;

		public const int	ps_exec_init		=400;
		public const int	ps_exec_begin		=401;
		public const int	ps_exec_get_pid	=403;
		public const int	ps_exec_send_input	=404;
		public const int	ps_exec_running		=405;
		public const int	ps_exec_get_output		=406;
		public const int	ps_exec_end		=407;

		public const int	ps_sql_begin	=500;
		public const int	ps_sql_end		=500;

		//timeout profiles
		public const int	prf_default			=0;
		public const int	prf_pegasusiii_9600		=1;
		public const int	prf_pegasusiii_14400	=2;
		public const int	prf_pegasusiii_19200	=3;
		public const int	prf_pegasusiii_28800	=4;

		/* DLL functions
		 */
		/* timeout profiles used by mmc_settimeout()
		 */
		[DllImport(dllname, EntryPoint = "mmc_setprofilew", CharSet = CharSet.Unicode)]
		public static extern void setprofile(int Profile);

		/// <summary>
		/// CharSet.Unicode passes each C# string as a null-terminated UTF-16 buffer, which the
		/// w-suffixed entry points take. A bool return is read as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport(dllname, EntryPoint = "mmc_setmessagew", CharSet = CharSet.Unicode)]
		public static extern void setmessage(IntPtr MHandle, int MNumber);

		/* for now, Secret is the UNIX user account name
		 */
		[DllImport(dllname, EntryPoint = "mmc_connectw", CharSet = CharSet.Unicode)]
		public static extern bool connect(string IP_Remote, string Port, string Secret);

		[DllImport(dllname, EntryPoint = "mmc_disconnectw", CharSet = CharSet.Unicode)]
		public static extern void disconnect();

		//Timeout set to MMC server.
		[DllImport(dllname, EntryPoint = "mmc_settimeoutw", CharSet = CharSet.Unicode)]
		public static extern void settimeout(int Timeout);

		//used internally.
		[DllImport(dllname, EntryPoint = "mmc_serververw", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_serververw();

		//used internally.
		[DllImport(dllname, EntryPoint = "mmc_responsew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_responsew();

		//used internally.
		[DllImport(dllname, EntryPoint = "mmc_errormsgw", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_errormsgw();

		[DllImport(dllname, EntryPoint = "mmc_statusw", CharSet = CharSet.Unicode)]
		public static extern int status();

		[DllImport(dllname, EntryPoint = "mmc_loginw", CharSet = CharSet.Unicode)]
		public static extern bool login(string Username, string Password);

		[DllImport(dllname, EntryPoint = "mmc_quitw", CharSet = CharSet.Unicode)]
		public static extern bool quit();

		/// <summary>
		/// Returns only success. The timestamp itself is read afterwards through response(), as
		/// getdatetime does.
		/// </summary>
		[DllImport(dllname, EntryPoint = "mmc_datetimew", CharSet = CharSet.Unicode)]
		public static extern bool remotedatetime();

		[DllImport(dllname, EntryPoint = "mmc_uniqw", CharSet = CharSet.Unicode)]
		public static extern bool uniq();

		[DllImport(dllname, EntryPoint = "mmc_fileexistsw", CharSet = CharSet.Unicode)]
		public static extern bool fileexists(int RemoteDir /* one into MMC::REMOTE_DIR_ID */,string FileName);

		[DllImport(dllname, EntryPoint = "mmc_filedeletew", CharSet = CharSet.Unicode)]
		public static extern bool filedelete(int RemoteDir,				/* one into REMOTE_DIR_ID */ 
										  string FileName);	/* specify 'uniq' name to delete files in UPLOAD OR DOWNLOAD folder */

		[DllImport(dllname, EntryPoint = "mmc_filecmpw", CharSet = CharSet.Unicode)]
		public static extern bool filecmp(
				string Local,
				int RemoteDir,				/* one into REMOTE_DIR_ID */ 
				string Remote);				

		/// <summary>
		/// Pointer-returning imports stay private because a string return type would make the
		/// marshaller free the native buffer. The public wrappers below copy the text with
		/// PtrToStringUni instead.
		/// </summary>
		[DllImport(dllname, EntryPoint = "mmc_findfilenamew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_findfilenamew();

		[DllImport(dllname, EntryPoint = "mmc_findfilesizew", CharSet = CharSet.Unicode)]
		public static extern int findfilesizew();

		[DllImport(dllname, EntryPoint = "mmc_findfiledatew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_findfiledatew();

		[DllImport(dllname, EntryPoint = "mmc_findfiletimew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_findfiletimew();

		[DllImport(dllname, EntryPoint = "mmc_findfirstw", CharSet = CharSet.Unicode)]
		public static extern int findfirst(int RemoteDir,string Path);

		[DllImport(dllname, EntryPoint = "mmc_findnextw", CharSet = CharSet.Unicode)]
		public static extern int findnext();

		[DllImport(dllname, EntryPoint = "mmc_findclosew", CharSet = CharSet.Unicode)]
		public static extern void findclose();

		[DllImport(dllname, EntryPoint = "mmc_file_namew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_file_namew();

		[DllImport(dllname, EntryPoint = "mmc_file_sizew", CharSet = CharSet.Unicode)]
		public static extern int file_size();

		[DllImport(dllname, EntryPoint = "mmc_file_datew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_file_datew();

		[DllImport(dllname, EntryPoint = "mmc_file_timew", CharSet = CharSet.Unicode)]
		private static extern IntPtr mmc_file_timew();

		[DllImport(dllname, EntryPoint = "mmc_file_transfw", CharSet = CharSet.Unicode)]
		public static extern int file_transf();

		[DllImport(dllname, EntryPoint = "mmc_proc_statew", CharSet = CharSet.Unicode)]
		public static extern int proc_state();

		/// <summary>
		/// The argument order differs from sendfile: the remote location comes first here and the
		/// local path comes first there. Swapping them still compiles, because both are plain
		/// strings.
		/// </summary>
		[DllImport(dllname, EntryPoint = "mmc_getfilew", CharSet = CharSet.Unicode)]
		public static extern bool getfile(int RemoteDir,string RemoteFile,string LocalName);

		[DllImport(dllname, EntryPoint = "mmc_sendfilew", CharSet = CharSet.Unicode)]
		public static extern bool sendfile(string LocalName,int RemoteDir,string RemoteName);

		[DllImport(dllname, EntryPoint = "mmc_execw", CharSet = CharSet.Unicode)]
		public static extern bool exec(int Flags,
			string SrvCommand,
			string LocalInputFile,
			string LocalOutputFile);

//properties
		//used to bypass the limit of char lenght of return string.
		//DllImport directive can't handle this case properly.
		public static string serverver()
		{
			//used by MMC.status()
			IntPtr stringPtr	=mmc_serververw();
			// A null pointer from the DLL becomes an empty string, so callers can test Length
			// instead of checking for null.
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}

		/// <summary>
		/// getdatetime relies on this holding the reply to the remotedatetime call made just before
		/// it.
		/// </summary>
		public static string response()
		{
			// used directly by connect/disconnect
			IntPtr stringPtr	=mmc_responsew();
			if (stringPtr!=IntPtr.Zero)
				return   System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}
		public static string errormsg()
		{
			//used internally
			IntPtr stringPtr	=mmc_errormsgw();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}

		public static string findfilename()
		{
			//used by MMC.findnext()
			IntPtr stringPtr	=mmc_findfilenamew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}  



		public static string findfiledate()
		{
			//used by MMC.findnext()

			IntPtr stringPtr	=mmc_findfiledatew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}  
		public static string findfiletime()
		{
			IntPtr stringPtr	=mmc_findfiletimew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}  
		public static string file_name()
		{
			IntPtr stringPtr	=mmc_file_namew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}  
		public static string file_date()
		{
			IntPtr stringPtr	=mmc_file_datew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}  

		public static string file_time()
		{
			IntPtr stringPtr	=mmc_file_timew();
			if (stringPtr!=IntPtr.Zero)
				return     System.Runtime.InteropServices.Marshal.PtrToStringUni(stringPtr);
			else
				return "";
		}

// tool functions
		public static string StrRemoteDir(int RemoteDir)
		{
			// Maps ids 1 to 8 to their text prefixes, each ending in a colon.
			switch (RemoteDir)
			{
			case ID_DIR_LOG:
				return "LOG:";
			case ID_DIR_UPLOAD:
				return "UPLOAD:";
			case ID_DIR_DOWNLOAD:
				return "DOWNLOAD:";
			case ID_DIR_ENVQ:
				return "ENV:";
			case ID_DIR_SQL:
				return "SQL:";
			case ID_DIR_USER_POBOX:
				return "POBOX:";
			case ID_DIR_USER_RUN:
				return "RUN:";
			case ID_DIR_USER_MAIL:
				return "MAIL:";
			}
			// Any id outside 1 to 8, including 0, yields the bare ":".
			return ":";
		}

		/// <summary>
		/// Reverses StrRemoteDir using exact, case-sensitive matches, so "upload:" or "UPLOAD"
		/// without the colon both give 0. IntRemoteDir(StrRemoteDir(3)) is 3, and the unknown pair
		/// ":" and 0 also round-trips.
		/// </summary>
		public static int IntRemoteDir(string dir)
		{
			if (dir=="LOG:")
				return ID_DIR_LOG;
			else 
				if (dir=="UPLOAD:")
					return ID_DIR_UPLOAD;
				else 
					if (dir=="DOWNLOAD:")
						return ID_DIR_DOWNLOAD;
					else 
						if (dir=="ENV:")
							return ID_DIR_ENVQ;
						else 
							if (dir=="SQL:")
								return ID_DIR_SQL;
							else 
								if (dir=="POBOX:")
									return ID_DIR_USER_POBOX;
								else 
									if (dir=="RUN:")
										return ID_DIR_USER_RUN;
									else 
										if (dir=="MAIL:")
											return ID_DIR_USER_MAIL;
										else 
											return 0;
		}
		
		/// <summary>
		/// Asks the server for its clock and parses the reply as fixed-width digits, falling back
		/// to the local clock.
		/// </summary>
		public static DateTime getdatetime()
		{
			DateTime val;
			string datestr;
			// A false return or an empty reply skips parsing and yields local DateTime.Now, so the
			// result cannot tell server time from local time.
			datestr=(MMC.remotedatetime()?MMC.response():"");
			if (datestr.Length>0)
			{
				// Characters 0-3 are the year, 4-5 the month, 6-7 the day, 8-9 the hour, 10-11 the
				// minute and 12-13 the second. A reply shorter than 14 characters makes Substring
				// throw ArgumentOutOfRangeException, and non-digit text makes Convert.ToInt32
				// throw FormatException; neither is caught here.
				int year   =System.Convert.ToInt32(datestr.Substring(0,4));
				int month  =System.Convert.ToInt32(datestr.Substring(4,2));
				int day    =System.Convert.ToInt32(datestr.Substring(6,2));
				int hour   =System.Convert.ToInt32(datestr.Substring(8,2));
				int minute =System.Convert.ToInt32(datestr.Substring(10,2));
				int second =System.Convert.ToInt32(datestr.Substring(12,2));
				// The constructor throws if a field is out of range, such as month 13. The
				// resulting Kind is Unspecified.
				val=new DateTime(year,month,day,hour,minute,second);
			}
			else
				val=DateTime.Now;
			return val;

		}

	}
}
