using System.Runtime.InteropServices;
using System.Text;

namespace VALLAREX.Configuration
{
	namespace Win32  
	{
		/// <summary>
		/// Reports the Windows version through the kernel32 GetVersionEx call.
		/// </summary>
		public static class OSInfo
        {
			[DllImport("kernel32")]
			static extern bool GetVersionEx(ref OSVersionInfo osvi);
			public static OSVersionInfo GetWinOS()
			{
				OSVersionInfo OSInfo = new OSVersionInfo();
				// GetVersionEx needs the structure size filled in before the call, and it fails if
				// this field is not set.
				OSInfo.dwOSVersionInfoSize = (uint)Marshal.SizeOf(OSInfo);
				if (GetVersionEx(ref OSInfo))
					return OSInfo;
				else
					throw new System.Exception("GetVersionEx returned false");
			}
		}

		public class Kernel32
		{
            /// <summary>
            /// These are the ANSI entry points of the Windows profile functions, so strings are
            /// marshalled in the system code page. The return value is the number of characters
            /// copied, not counting the terminating null. A section comes back as its key=value
            /// entries, each ended by a null, so it is read into a char array and split on '\0'.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionA", CharSet = CharSet.Ansi, ExactSpelling = true)]
            public static extern int GetPrivateProfileSection(             
                string pAppName,           // points to section name  
                [Out] char[] pReturnedString,          // points to return buffer  
                int pSize,                 // size of return buffer  
                string pFileName           // points to initialization file name  
                );

            [DllImport("kernel32", EntryPoint= "GetPrivateProfileStringA", CharSet = CharSet.Ansi, ExactSpelling = true)]
			public static extern int GetPrivateProfileString(             
				string pSection,           // points to section name  
				string pKey,               // points to key name  
				string pDefaultValue,      // points to default string  
				StringBuilder pReturnedString,          // points to destination buffer  
				int pSize,               // size of destination buffer  
				string pFileName           // points to initialization file name  
				);

            /// <summary>
            /// Despite its parameter name, the third argument is the value to write. Passing null
            /// as the key deletes the whole section, and passing null as the value deletes the key.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
			public static extern bool WritePrivateProfileString(			
				string pSection,           // points to section name  
				string pKey,               // points to key name  
				string pDefaultValue,      // points to default string  
				string pFileName           // points to initialization file name  
				);

			/// <summary>
			/// Passing -1 for both sizes asks Windows to trim the working set of the process.
			/// </summary>
			[DllImport("Kernel32.dll", EntryPoint = "SetProcessWorkingSetSize", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
			private static extern bool SetProcessWorkingSetSizeW32(    
				System.IntPtr hProcess,
				int dwMinimumWorkingSetSize,
				int dwMaximumWorkingSetSize   
				);

			/// <summary>
			/// Mono's kernel32 has no working set to trim: there the call does nothing and answers false.
			/// </summary>
			public static bool SetProcessWorkingSetSize(System.IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize)
			{
				try
				{
					return SetProcessWorkingSetSizeW32(hProcess, dwMinimumWorkingSetSize, dwMaximumWorkingSetSize);
				}
				catch (System.EntryPointNotFoundException)
				{
					return false;
				}
			}

		}

	}
}
