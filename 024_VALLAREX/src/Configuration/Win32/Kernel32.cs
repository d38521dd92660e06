using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace VALLAREX.Configuration.Win32{
	/// <summary>
	/// Thin P/Invoke wrappers over kernel32. The profile functions use ANSI marshalling, so INI
	/// section, key and value text outside the ANSI code page is not carried over as is.
	/// </summary>
	public class Kernel32{
		// USAGE:
		//
		// VB.NET:
		// ----------------------------------------------------------------
		// Copy the following line in your code:
		// Private Declare Function <name> Lib "kernel32.dll" Alias "GetPrivateProfileString" (byval <type> <parameters>) as <type>
		// Then call it like pre-declared:
		// value = GetPrivateProfileString(.....)  
		// 
		// C#
		// ----------------------------------------------------------------
		// Copy the following line in your code:
		// [DllImport("kernel32.dll")]
		// static extern <type> GetPrivateProfileString(<type> <paramenters>)
		// Then call it like pre-declared:
		// value = GetPrivateProfileString(.....)

		[DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int GetPrivateProfileSection(string pAppName, [Out] char[] pReturnedString, int pSize, string pFileName); 

		/// <summary>
		/// Returns the count of characters copied. pSize bounds the buffer, so the StringBuilder
		/// needs at least that capacity, and a result of pSize minus one means the value was cut
		/// short.
		/// </summary>
		[DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int GetPrivateProfileString(string pSection, string pKey, string pDefaultValue, StringBuilder pReturnedString, int pSize, string pFileName); 

		/// <summary>
		/// Despite its name, pDefaultValue is the value written. A null key removes the key, and a
		/// null value removes the section.
		/// </summary>
		[DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool WritePrivateProfileString(string pSection, string pKey, string pDefaultValue, string pFileName);



		[DllImport("Kernel32.dll")]
		public static extern bool SetProcessWorkingSetSize(IntPtr hProcess, 
			int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
	}
}
