/*
 * Splits a command line into space-separated tokens, where a double-quoted run counts as one token
 * with its quotes removed. It also offers two small checks on token text. GetCommand calls
 * GetToken repeatedly, which strips one token at a time off the front of the shared line through
 * ref, until the line is empty.
 */
using System;
using System.Text.RegularExpressions;

namespace ralraro
{
	/// <summary>
	/// some useful string functions
	/// </summary>
	public class Parser
	{
		/// <summary>
		/// Precondition: line must not be empty after trimming, since line[0] is read. GetCommand
		/// only calls it on a non-empty line.
		/// </summary>
		public static string GetToken(ref string line)  //destroys line.
		{
			string token="";
			int index=0;
			line=line.Trim();
			if (line[0]=='"')
			{
				line=line.Substring(1);
				index=line.IndexOf('"');
				// An unclosed quote returns "" with the opening quote already stripped, so the
				// next call reads the rest as plain tokens. A pair of empty quotes also yields "".
				if (index>0)
					token=line.Substring(0,index);
				else
					return "";
			}
			else
			{
				// Only a space separates tokens; tabs stay inside a token.
				index=line.IndexOf(' ');
				if (index>0)
					token=line.Substring(0,index);
				else
				{
					token=line;
					line="";
					return token;
				}
			}
			line=line.Substring(index+1).Trim();
			return token;
		}
  
		/// <summary>
		/// For example, copy "my file" dest becomes the three tokens copy, my file and dest,
		/// returned in an array of exactly that length.
		/// </summary>
		public static string[] GetCommand(string line)
		{
			// Room for 10 tokens at first; it grows when more are found.
			string[] tokens	=new string[10];
			int tokensNum	=0;
			string token;
			line=line.Trim();
			while (line.Length>0)
			{
				token=GetToken(ref line);
				if (tokensNum==tokens.Length)
					Array.Resize(ref tokens, tokensNum*2);
				// Empty tokens from "" or an unclosed quote are dropped.
				if (token.Length>0)
					tokens[tokensNum++]=token;
			}
			//shorter...
			int total=tokensNum;		
			string[] resultado=new string[total];
			for (tokensNum=0;tokensNum<total;tokensNum++)
				resultado[tokensNum]=tokens[tokensNum];						
			return resultado;
		}
		public static bool IsInteger(string str)
		{
			// Matches only ASCII digits with no sign: "42" gives true, while "-5" and "" give
			// false.
			Regex rx=new Regex(@"^[0-9]+$");
			Match mch=rx.Match(str);
			return mch.Success;
		}
		public static bool IsString(string str)
		{
			// True when any non-whitespace character is present.
			str=str.Trim();
			return (str.Length>0);
		}			
	}
}
