/*
 * Exposes functions of a native library to managed code through P/Invoke, grouped into static
 * classes: string encryption and hex conversion, a container file with from, to, subject and date
 * fields plus key-value slots and attached objects, line-based file access, connection entries,
 * system time, and package extraction. Most string wrappers call a private extern that returns a
 * pointer to a UTF-16 string, copy it with Marshal.PtrToStringUni, and turn a null pointer into an
 * empty string, so callers never receive IntPtr.Zero. The container calls share one int handle
 * passed by reference. The file classes pass around the IntPtr returned by their open calls, and
 * dates cross the boundary as fourteen-digit text.
 */
namespace ralraro {

	using System;
	using System.Runtime.InteropServices;



	/// <summary>
	/// Static helpers: three native string transforms wrapped so their pointer results come back as
	/// managed strings, a hex encoder and decoder, and an RC4 stream cipher implemented in managed
	/// code.
	/// </summary>
	public class Utils {
	
		const string	dllname = "lmmcwin32.dll";		
		[DllImport(@"lmmcwin32.dll", EntryPoint="passwdcryptw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		static extern IntPtr 	i_passwdcrypt(string pwckey);
        /// <summary>
        /// Releases a string returned by ldxstrcryptw or ldxstrdecryptw. Both wrappers call it only
        /// after the text has been copied into a managed string.
        /// </summary>
        [DllImport("lmmcwin32.dll", EntryPoint="ldxstrcryptfreew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		static extern void		i_ldxstrcryptfree(IntPtr lpwsrc);
		[DllImport("lmmcwin32.dll", EntryPoint="ldxstrdecryptw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		static extern IntPtr	i_ldxstrdecrypt(int count, string lpwsrc);
		[DllImport("lmmcwin32.dll", EntryPoint="ldxstrcryptw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		static extern IntPtr	i_ldxstrcrypt(int count, string lpwsrc);
		/// <summary>
		/// The bool return uses the default P/Invoke marshaling as a four-byte Win32 BOOL, so any
		/// nonzero native result reads as true.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="passwdcmpw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool	passwdcmp(string pwcPlainPwd, string pwcCryptPwd);
		
 
		/// <summary>
		/// Copies the native result into a managed string and returns "" when the pointer is zero.
		/// No release call follows here, unlike the two ldx wrappers below.
		/// </summary>
		public static string passwdcrypt(string pwckey) {
			IntPtr	lpresult;
			lpresult    = i_passwdcrypt(pwckey);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} else {
				return("");
			}
		}

		/// <summary>
		/// Count and the text go to the native side unchanged. The result is copied before being
		/// released, and a zero pointer yields "".
		/// </summary>
		public static string ldxstrcrypt(int Count, string strClean) {
			string strCrypt;
			IntPtr	lpresult;
			lpresult	= i_ldxstrcrypt(Count, strClean);
			strCrypt	= "";
			if (lpresult != IntPtr.Zero) {
				strCrypt  = Marshal.PtrToStringUni(lpresult);
			}
			// Must run after PtrToStringUni, because copying from the pointer once it is released
			// would read memory the native side has given back. It is reached even when lpresult
			// is zero.
			i_ldxstrcryptfree(lpresult);
			return(strCrypt);
		}

		/// <summary>
		/// Mirror of ldxstrcrypt that calls the decrypt entry point, with the same
		/// copy-then-release order and "" for a zero pointer.
		/// </summary>
		public static string ldxstrdecrypt(int Count, string strCrypted) {		
            string strClean;
			IntPtr  lpresult;
			lpresult    = i_ldxstrdecrypt(Count, strCrypted);
			strClean    = "";
			if (lpresult != IntPtr.Zero) {
				strClean = Marshal.PtrToStringUni(lpresult);
			}
			i_ldxstrcryptfree(lpresult);

		 	return(strClean);
		}

		/// <summary>
		/// Writes each char's UTF-16 code as uppercase hex, padded to at least two digits. For
		/// example, "Az" becomes "417A". A char above 0xFF produces three or four digits, so the
		/// output decodes back through Hex2Str only when every char is at most 0xFF. An empty input
		/// returns "".
		/// </summary>
		public static string Str2Hex(string strSrc) {
			int i		= 0;
			string strres = "";
			for(i = 0;i < strSrc.Length; i++) {
				strres  += String.Format("{0:X2}", Convert.ToInt32(strSrc[i]));
			}
			return(strres);		
						
		}

		/// <summary>
		/// Decodes consecutive two-digit hex pairs into chars. For example, "417A" gives 'A' then
		/// 'z'. Because slen is Length/2 rounded down, a trailing odd digit is ignored. A non-hex
		/// pair makes Convert.ToInt32 with base 16 throw FormatException.
		/// </summary>
		public static string Hex2Str(string strSrc) {
			int i;	
			int slen; 
			int qq;
			slen = strSrc.Length/2;
			string strres = "";
			for(i = 0;i < slen; i++) {
				qq = i*2;
				strres  += Convert.ToChar(Convert.ToInt32(strSrc[qq].ToString()+strSrc[qq+1].ToString(), 16));
			}
			return(strres);		
						
		}
		
		/// <summary>
		/// Standard RC4: the key schedule permutes s using the key, then each byte is XORed with
		/// the next keystream byte. Running it twice with the same key restores the input. An empty
		/// key makes i % key.GetLength(0) divide by zero and throw.
		/// </summary>
		static void RC4Byte(ref byte[] bytes, byte[] key)
		{
			byte[] s = new byte[256];
			byte[] k = new byte[256];
			byte temp;
			int i, j;

			// The key is repeated cyclically to fill 256 slots. With a three-byte key, k[3] is
			// key[0] and k[4] is key[1].
			for(i = 0;i < 256; i++) {
				s[i] = (byte)i;
				k[i] = key[i % key.GetLength(0)];
			}

			j = 0;
			for(i = 0; i < 256; i++) {
				// Each step swaps s[i] with the slot picked by the running sum of j, s[i] and the
				// key byte, kept in 0 to 255 by the modulo.
				j = (j + s[i] + k[i]) % 256;
				temp = s[i];
				s[i] = s[j];
				s[j] = temp;
			}

			i = j = 0;
			// i and j restart at zero, and the permuted s keeps evolving across bytes, so the
			// keystream depends on the position of every byte in the buffer.
			for(int x = 0; x < bytes.GetLength(0); x++)
			{
				i = (i + 1) % 256;
				j = (j + s[i]) % 256;
				temp = s[i];
				s[i] = s[j];
				s[j] = temp;
				int t = (s[i] + s[j]) % 256;
				// XOR makes encryption and decryption the same operation.
				bytes[x] ^= s[t];
			}
		}
		/// <summary>
		/// Converts both key and text to bytes with code page 1252, one byte per char, and decodes
		/// the result the same way, so the output has as many chars as the input. Characters
		/// outside code page 1252 do not come back unchanged.
		/// </summary>
		public static string RC4StrCrypt(string Key, string Buffer) {
			byte[] bytes	= System.Text.Encoding.GetEncoding(1252).GetBytes(Buffer);
			byte[] keyb		= System.Text.Encoding.GetEncoding(1252).GetBytes(Key);
			RC4Byte(ref bytes, keyb);
			return(System.Text.Encoding.GetEncoding(1252).GetString(bytes, 0, bytes.Length));
		}			
	}
	/// <summary>
	/// Wrappers for the container functions. Every call takes the same int handle by reference, so
	/// any value the native side stores in it reaches the caller's variable and the next call.
	/// Dates are exposed as DateTime, and string getters return "" in place of a zero pointer.
	/// </summary>
	public class LME
	{
		const string 	dllname = "lmmcwin32.dll";
		[DllImport("lmmcwin32.dll", EntryPoint="lme_islmew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_islme (
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcFileName  //  LME file Name
		);

		/// <summary>
		/// The handle is passed by reference, so the native side can write into the caller's int.
		/// The bool comes back as a four-byte BOOL.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="lme_rewritew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_rewrite (
			ref int hwLME,     //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcFileName  //  fileName
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_resetw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_reset (
			ref int hwLME,     //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcFileName  //  fileName
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_closew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_close (
			ref int hwLME  //  point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_fromw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_set_from (
			ref int hwLME,     //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcFrom      //  Wide Char Format string
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_tow", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_set_to (
			ref int hwLME,     //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcTo        //  Wide Char Format string
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_positionw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_set_position (
			ref int hwLME,     //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcPosition  //  Wide Char Format string
		);

		/// <summary>
		/// Kept private because the public lme_set_create_date below takes a DateTime and formats
		/// it to the fourteen-digit text this entry point receives.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_create_datew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern void i_lme_set_create_date (
			ref int hwLME,         //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcDate          //  Wide Char Format string
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_ttl_datew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern void i_lme_set_ttl_date (
			ref int hwLME,         //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcDate          //  Wide Char Format string
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_subjectw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_set_subject (
			ref int hwLME,         //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcSubject       //  Wide Char Format string
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_set_slotw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void lme_set_slot (
			ref int hwLME,         //  point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcSlot,         //  slot
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcValue         //  Value
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_addw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_obj_add (
			ref int hwLME,         //  LME resource
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcFileName,      //  object file name
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcMimeType       //  object mime Type
		);



		/// <summary>
		/// The private getters return raw UTF-16 pointers. Each has a public wrapper below that
		/// copies the text and maps a zero pointer to "".
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_fromw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_from (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_tow", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_to (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_positionw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_position (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_create_datew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_create_date (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_ttl_datew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_ttl_date (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_get_subjectw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_get_subject (
			ref int hwLME          // point to LME
		);
		/// <summary>
		/// Gives the number of slots, to use with the by-number getters below.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="lme_slot_get_countw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int lme_slot_get_count (
			ref int hwLME          // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_slot_get_key_bynumw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_slot_get_key_bynum (
			ref int hwLME,            // point to LME
			[In]
			int nSlot           // slot number, start with 0
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_slot_get_value_bynumw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_slot_get_value_bynum (
			ref int hwLME,            // point to LME
			[In]
			int nSlot           // slot number, start with 0
		);

		[DllImport("lmmcwin32.dll", EntryPoint="lme_slot_get_value_bykeyw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_slot_get_value_bykey (
			ref int hwLME,         // point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcSlot          // slot key
		);

		/// <summary>
		/// Gives the number of attached objects, to use with the ObjNum parameter of the object
		/// getters and lme_obj_extract.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_countw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int lme_obj_count (
			ref int hwLME        // point to LME
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_get_filenamew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_obj_get_filename (
			ref int hwLME,        // point to LME
			[In]
			int ObjNum  // object number
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_get_mimetypew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_lme_obj_get_mimetype (
			ref int hwLME,        // point to LME
			[In]
			int ObjNum  // object number
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_get_sizew", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int lme_obj_get_size (
			ref int hwLME,        // point to LME
			[In]
			int ObjNum  // object number
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_extractw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_obj_extract (
			ref int hwLME,             // point to LME
			[In]
			int ObjNum,        // object number
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcOutPath   // output path
		);
		[DllImport("lmmcwin32.dll", EntryPoint="lme_obj_extract_allw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool lme_obj_extract_all (
			ref int hwLME,             // point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcOutPath   // output path
		);

		/// <summary>
		/// Reads digits by position: year 0–3, month 4–5, day 6–7, hour 8–9, minute 10–11, second
		/// 12–13. Characters after the fourteenth are ignored. Shorter non-empty text makes
		/// Substring throw, and non-digits make Convert.ToInt32 throw. An impossible value, such as
		/// month 13, makes the DateTime constructor throw. The result has DateTimeKind.Unspecified.
		/// </summary>
		static DateTime AAMMDDHHMMSSToDateTime(string AMDHMS) {
			if (AMDHMS.Length == 0) { return(DateTime.MinValue); }     // no date set
			return(new DateTime(
				Convert.ToInt32(AMDHMS.Substring(0, 4)), 
				Convert.ToInt32(AMDHMS.Substring(4, 2)), 
				Convert.ToInt32(AMDHMS.Substring(6, 2)), 
				Convert.ToInt32(AMDHMS.Substring(8, 2)), 
				Convert.ToInt32(AMDHMS.Substring(10, 2)), 
				Convert.ToInt32(AMDHMS.Substring(12, 2))
			));
		}
		/// <summary>
		/// Inverse of the parser above, zero-padded to fourteen digits, with milliseconds dropped.
		/// DateTime.MinValue becomes year 0001 digits rather than "", so the "no date" marker that
		/// the getter returns does not come back through the setter as an empty string.
		/// </summary>
		static string DateTimeToAAMMDDHHMMSS(DateTime dt) {
			return(dt.Year.ToString("0000") + 
					dt.Month.ToString("00") + 
					dt.Day.ToString("00") + 
					dt.Hour.ToString("00") + 
					dt.Minute.ToString("00") + 
					dt.Second.ToString("00")
			);
		}
		
		/// <summary>
		/// Formats the DateTime as fourteen digits before the native call, so any sub-second part
		/// is lost.
		/// </summary>
		public static void lme_set_create_date (
			ref int hwLME,         //  point to LME
			DateTime wcDate
		) {
			i_lme_set_create_date(ref hwLME, DateTimeToAAMMDDHHMMSS(wcDate));
		}

		public static void lme_set_ttl_date (
			ref int hwLME,         //  point to LME
			DateTime wcDate
		) {
			i_lme_set_ttl_date(ref hwLME, DateTimeToAAMMDDHHMMSS(wcDate));
		}
		
		/// <summary>
		/// Same pattern in each getter below: call the private extern, copy the UTF-16 text if the
		/// pointer is nonzero, otherwise return "". Callers cannot tell an empty field from a zero
		/// pointer.
		/// </summary>
		public static string lme_get_from(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			lpresult = i_lme_get_from(ref hwLME);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		public static string lme_get_to(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			lpresult = i_lme_get_to(ref hwLME);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
		public static string lme_get_position(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			lpresult = i_lme_get_position(ref hwLME);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		/// <summary>
		/// A zero pointer becomes "", which the parser turns into DateTime.MinValue. Compare
		/// against MinValue to detect an unset date.
		/// </summary>
		public static DateTime lme_get_create_date(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			string textoData;
			lpresult = i_lme_get_create_date(ref hwLME);
			textoData = (lpresult == IntPtr.Zero ? "" : Marshal.PtrToStringUni(lpresult));
			return(AAMMDDHHMMSSToDateTime(textoData));
		}

		public static DateTime lme_get_ttl_date(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			string textoData;
			lpresult = i_lme_get_ttl_date(ref hwLME);
			textoData = (lpresult == IntPtr.Zero ? "" : Marshal.PtrToStringUni(lpresult));
			return(AAMMDDHHMMSSToDateTime(textoData));
		}

		public static string lme_get_subject(
			ref int hwLME          // point to LME
		) {
			IntPtr lpresult;
			lpresult = i_lme_get_subject(ref hwLME);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		/// <summary>
		/// nSlot goes to the native side unchecked, and a zero-pointer result is returned as "".
		/// </summary>
		public static string lme_slot_get_key_bynum (
			ref int hwLME,            // point to LME
			int nSlot           // slot number, start with 0
		) {
			IntPtr lpresult;
			lpresult = i_lme_slot_get_key_bynum(ref hwLME, nSlot);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		public static string lme_slot_get_value_bynum (
			ref int hwLME,            // point to LME
			[In]
			int nSlot           // slot number, start with 0
		) {
			IntPtr lpresult;
			lpresult = i_lme_slot_get_value_bynum(ref hwLME, nSlot);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		/// <summary>
		/// The key is marshaled as a UTF-16 string. A zero pointer, for example when no value is
		/// returned for that key, comes back as "".
		/// </summary>
		public static string lme_slot_get_value_bykey (
			ref int hwLME,         // point to LME
			[MarshalAs(UnmanagedType.LPWStr), In]
			string wcSlot          // slot key
		) {
			IntPtr lpresult;
			lpresult = i_lme_slot_get_value_bykey(ref hwLME, wcSlot);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}

		/// <summary>
		/// Same copy-or-empty pattern as the slot getters, indexed by ObjNum.
		/// </summary>
		public static string lme_obj_get_filename (
			ref int hwLME,        // point to LME
			[In]
			int ObjNum  // object number
		) {
			IntPtr lpresult;
			lpresult = i_lme_obj_get_filename(ref hwLME, ObjNum);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
		public static string lme_obj_get_mimetype (
			ref int hwLME,        // point to LME
			[In]
			int ObjNum  // object number
		) {
			IntPtr lpresult;
			lpresult = i_lme_obj_get_mimetype(ref hwLME, ObjNum);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
	}

	/// <summary>
	/// Line-based file access through an IntPtr file pointer. The open calls (rewrite, reset,
	/// append) return it, isopen tests it for zero, and the other calls take it back until close.
	/// </summary>
	public class TextFile {
		const string dllname = "lmmcwin32.dll";
		[DllImport("lmmcwin32.dll", EntryPoint="textrewrite", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern IntPtr rewrite ([MarshalAs(UnmanagedType.LPWStr), In]string FileName, int MaxLine);
		[DllImport("lmmcwin32.dll", EntryPoint="textreset", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern IntPtr reset ([MarshalAs(UnmanagedType.LPWStr), In]string FileName, int MaxLine);
		[DllImport("lmmcwin32.dll", EntryPoint="textappend", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern IntPtr append ([MarshalAs(UnmanagedType.LPWStr), In]string FileName, int MaxLine);
		[DllImport("lmmcwin32.dll", EntryPoint="textclose", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void close ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="texteof", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool eof ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="textflush", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void flush ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="textwriteln", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int writeln ([In]IntPtr FilePointer, [MarshalAs(UnmanagedType.LPWStr), In]string StrLine);
		[DllImport("lmmcwin32.dll", EntryPoint="textreadln", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_readln ([In]IntPtr FilePointer);
		/// <summary>
		/// Copies the native line. A zero pointer becomes "", so a blank line and a zero result
		/// look the same to the caller.
		/// </summary>
		public static string readln ([In]IntPtr FilePointer) {
			IntPtr lpresult;
			lpresult = i_readln(FilePointer);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
		
		/// <summary>
		/// Only compares against zero and does not ask the native side about the file.
		/// </summary>
		public static bool isopen(IntPtr FilePointer) {
			return(!(FilePointer == IntPtr.Zero));
		}

	}
	/// <summary>
	/// Same shape as TextFile, with different entry points. No CallingConvention is given here, so
	/// the P/Invoke default Winapi applies, which is StdCall on Windows. readln is bound to
	/// zfxgets.
	/// </summary>
	public class ZFX {
		const string dllname = "lmmcwin32.dll";
		[DllImport("lmmcwin32.dll", EntryPoint="zfxreset", CharSet=CharSet.Unicode)]
		public static extern IntPtr reset ([MarshalAs(UnmanagedType.LPWStr), In]string FileName);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxrewrite", CharSet=CharSet.Unicode)]
		public static extern IntPtr rewrite ([MarshalAs(UnmanagedType.LPWStr), In]string FileName);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxclose", CharSet=CharSet.Unicode)]
		public static extern void close ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxeof", CharSet=CharSet.Unicode)]
		public static extern bool eof ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxflush", CharSet=CharSet.Unicode)]
		public static extern void flush ([In]IntPtr FilePointer);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxwriteln", CharSet=CharSet.Unicode)]
		public static extern int writeln ([In]IntPtr FilePointer, [MarshalAs(UnmanagedType.LPWStr), In]string StrLine);
		[DllImport("lmmcwin32.dll", EntryPoint="zfxgets", CharSet=CharSet.Unicode)]
		private static extern IntPtr i_readln ([In]IntPtr FilePointer);
		public static string readln ([In]IntPtr FilePointer) {
			IntPtr lpresult;
			lpresult = i_readln(FilePointer);
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
		
		public static bool isopen(IntPtr FilePointer) {
			return(!(FilePointer == IntPtr.Zero));
		}
	}
	/// <summary>
	/// Connection entries by name: existence test, connect and disconnect with int results,
	/// changing an entry, and filling a ComboBox with entry names.
	/// </summary>
	public class Ras {
		const string dllname = "lmmcwin32.dll";
		[DllImport("lmmcwin32.dll", EntryPoint="ras_exists", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern bool exists (
			[MarshalAs(UnmanagedType.LPWStr), In]
			string EntryName
		);
		
		/// <summary>
		/// Returns entry names as one tab-separated UTF-16 string, which populate_combo splits.
		/// </summary>
		[DllImport("lmmcwin32.dll", EntryPoint="ras_populate_entry", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr i_populate_entry();
		
		[DllImport("lmmcwin32.dll", EntryPoint="ras_connect", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int connect (
			[MarshalAs(UnmanagedType.LPWStr), In]
			string EntryName,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserName,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserPassword,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserDomain,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string PhoneNumber
		);
		
		[DllImport("lmmcwin32.dll", EntryPoint="ras_entry_change", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int entry_change (
			[MarshalAs(UnmanagedType.LPWStr), In]
			string EntryName,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserName,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserPassword,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string UserDomain,
			[MarshalAs(UnmanagedType.LPWStr), In]
			string PhoneNumber
		);
		
		[DllImport("lmmcwin32.dll", EntryPoint="ras_disconnect", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int disconnect();

		static string populate_entry() {
			IntPtr lpresult;
			lpresult = i_populate_entry();
			if (lpresult != IntPtr.Zero) {
				return(Marshal.PtrToStringUni(lpresult));
			} 
			return("");
		}
		
		/// <summary>
		/// Clears the combo first, so if there are no entries it stays empty, with no selection set
		/// and no Refresh call.
		/// </summary>
		public static void populate_combo(
			System.Windows.Forms.ComboBox cb, bool Filter
		) {
    		char[] separadores = { '\t' };
			cb.Items.Clear();
			// Trim also strips leading and trailing tabs, so no empty entry appears at either end
			// of the split.
			string listaEntradas = populate_entry().Trim();
			if (listaEntradas.Length > 0) {
				string[] entradas = listaEntradas.Split(separadores);
				if (entradas.Length > 0) {
					foreach (string entrada in entradas) {
						if (entrada.Length > 0) {
							// With Filter true, names starting with a backtick are dropped. For
							// "A\t`B\t\tC", the combo gets A and C: `B is filtered out and the
							// empty middle entry is skipped by the length check.
							if (Filter == false || entrada[0] != '`') {
								cb.Items.Add(entrada);
							} 
						}
					}
					// Selects the first added entry, which fires SelectedIndexChanged like any
					// other change of selection.
					if (cb.Items.Count > 0) {
						cb.SelectedIndex = 0;
					}
					cb.Refresh();
				}
			}            		
		}
	}
	/// <summary>
	/// Calls into coredll.dll, the Windows CE system library: Sleep, plus system time read and
	/// written in UTC through a SYSTEMTIME struct.
	/// </summary>
	public class Win32 {
		const string coredll = "coredll.dll";
		[DllImport("coredll.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void Sleep (uint dwMilliseconds);

		/// <summary>
		/// Eight 16-bit fields in the SYSTEMTIME order. C# structs use sequential layout by
		/// default, so this matches the native layout passed by reference.
		/// </summary>
		struct SYSTEMTIME {
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}

		[DllImport("coredll.dll", EntryPoint="GetSystemTime")]
		private static extern void iGetSystemTime(ref SYSTEMTIME lpSystemTime);
		[DllImport("coredll.dll", EntryPoint="SetSystemTime")]
		private static extern uint iSetSystemTime(ref SYSTEMTIME lpSystemTime);

		/// <summary>
		/// The native call returns UTC. The DateTime built here has Kind Unspecified and no
		/// milliseconds, so callers must not treat it as local time.
		/// </summary>
		public static DateTime GetSystemTime() {
			SYSTEMTIME lpSystemTime;
			lpSystemTime	= new SYSTEMTIME();
			iGetSystemTime(ref lpSystemTime);
			return(new DateTime(lpSystemTime.wYear, lpSystemTime.wMonth, lpSystemTime.wDay, lpSystemTime.wHour, lpSystemTime.wMinute, lpSystemTime.wSecond));
		}

		/// <summary>
		/// Expects a local time and converts it to UTC before setting, because SetSystemTime takes
		/// UTC.
		/// </summary>
		public static void SetSystemTime(DateTime dt) {
			SYSTEMTIME lpSystemTime;
			lpSystemTime	= new SYSTEMTIME();
			// Now minus UtcNow is the local offset. At UTC−3 the offset is −3 hours, so
			// subtracting it turns local 10:00 into 13:00 UTC.
			dt = dt.Subtract(DateTime.Now - DateTime.UtcNow);
			lpSystemTime.wYear		= Convert.ToUInt16(dt.Year);
			lpSystemTime.wMonth		= Convert.ToUInt16(dt.Month);
			lpSystemTime.wDay		= Convert.ToUInt16(dt.Day);
			lpSystemTime.wHour		= Convert.ToUInt16(dt.Hour);
			lpSystemTime.wMinute	= Convert.ToUInt16(dt.Minute);
			lpSystemTime.wSecond	= Convert.ToUInt16(dt.Second);
			// wDayOfWeek and wMilliseconds stay zero. SetSystemTime ignores wDayOfWeek, and the
			// returned result is discarded, so a failed set goes unnoticed here.
			iSetSystemTime(ref lpSystemTime);
		}
	}


	/// <summary>
	/// Thin bindings whose string arguments are marshaled as UTF-16 because of CharSet.Unicode. The
	/// int and uint results are passed back unchanged.
	/// </summary>
	public class Upgrade {
		const string dllname = "lmmcwin32.dll";
		[DllImport("lmmcwin32.dll", EntryPoint="addxferw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern void addxfer(bool bCreate, string chStatus, string sString);
		[DllImport("lmmcwin32.dll", EntryPoint="pack_extract", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int pack_extract(string lpwcsFileName, string lpwcsDestPath);

		[DllImport("lmmcwin32.dll", EntryPoint="runappw", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern uint runapp(string fn, string param);
	} 
}
