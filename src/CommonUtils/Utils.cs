/*
 * Small text and path helpers. GetFullPath returns "" when Path.GetFullPath throws for any reason.
 * StringZToString cuts text at its first null character: "ab\0cd" gives "ab", and text with no
 * null comes back unchanged.
 */
using System;
using System.Text;
using System.IO;

namespace CommonUtils
{
	public class Utils
	{
		public static byte[] StrToByteArray(string str)
		{
			// UnicodeEncoding.GetBytes writes UTF-16 little-endian with no byte order mark, two
			// bytes per char, so "ab" gives 4 bytes.
			System.Text.UnicodeEncoding  encoding = new System.Text.UnicodeEncoding();
			return encoding.GetBytes(str);
		}

		public static string GetFullPath(string path)
		{
			string filePath = "";

			//just want to filter bad paths
			try
			{
				filePath = Path.GetFullPath(path);
			}
			catch 
			{
				filePath = "";
			}

			return filePath;

		}

		public static string StringZToString(char[] nullTerminatedStringBuffer)
		{
			return StringZToString(new string(nullTerminatedStringBuffer));
		}

		public static string StringZToString(string original)
		{
			int indexOfNull = original.IndexOf('\0');
			if ( indexOfNull >= 0 )
				return original.Substring(0, indexOfNull);
			else
				return original;
		}

	}
}
