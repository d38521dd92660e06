using System;
using System.IO;
using System.Windows.Forms;

namespace VALLAREX.Utils
{
	public sealed class PathUtils
	{
		/// <summary>
		/// Relative paths are resolved against the application base directory, not the process's
		/// current directory.
		/// </summary>
		public static string GetFullPath(string p_path) 
		{
			//La stringa di path è già un path completo
			if (Path.IsPathRooted(p_path)) 
			{
				return p_path;
			}
			//Va combinata col path corrente
			string l_strCurrentPath = AppDomain.CurrentDomain.BaseDirectory;
			p_path = Path.Combine(l_strCurrentPath,p_path);
			return p_path;
		}
	}
}
