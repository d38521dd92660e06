/*
 * P/Invoke declarations for UxTheme.dll: one fills caller-sized Unicode buffers with current theme
 * names, the other reports whether the application is themed.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace VALLAREX.Windows.Win32
{
	public class UxTheme
	{
		[DllImport("UxTheme.dll", EntryPoint = "GetCurrentThemeName", CharSet = CharSet.Unicode)]
		public static extern int GetCurrentThemeName(StringBuilder pszThemeFileName, int dwMaxNameChars, StringBuilder pszColorBuff, int cchMaxColorChars, StringBuilder pszSizeBuff, int cchMaxSizeChars);

		[DllImport("UxTheme.dll", EntryPoint = "IsAppThemed")]
		public static extern bool IsAppThemed();
	}
}
