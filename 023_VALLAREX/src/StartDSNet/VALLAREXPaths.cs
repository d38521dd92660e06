/*
 * Collects relative folder names and builds the absolute paths used during startup. The paths
 * derive from two roots, the temp root from WSIOTempManager and the bpoint root from
 * ConfigManager, plus the Windows system directory. Every property is recomputed on each read, so
 * nothing is cached and a change in those roots shows up at once.
 */
using System;
using System.IO;

using VALLAREX.Configuration;
using VALLAREX.Utils;
using Microsoft.Win32;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.StartDSNet
{
    internal static class VALLAREXPaths
	{
		#region address

		/// <summary>
		/// Relative paths with backslash separators, meant to be combined with a root. They have no
		/// leading backslash, so Path.Combine keeps the root.
		/// </summary>
		public const string PRG_COM_BIN_CPY_CLIENT = @"prg\com\bin\cpy\client";
		public const string PRG_COM_BIN_CPY_SYSTEM = @"prg\com\bin\cpy\system";
		public const string PRG_COM_BIN_REG_CLIENT = @"prg\com\bin\reg\client";
		public const string PRG_COM_BIN_REG_SYSTEM = @"prg\com\bin\reg\system";
		public const string PRG_COM_BIN_REG_SERVER = @"prg\com\bin\reg\server";
		public const string PRG_COM = @"prg\com";
		public const string PRG_ETC = @"prg\etc";
		public const string PRG_COM_BIN = @"prg\com\bin";
        public const string PRG_COM_IMG = @"prg\com\img";
        public const string PRG_COM_OFFICE = @"prg\com\office";

		public const string CLIENTPATH_OFFICE = "office";
		public const string CLIENTPATH_IMG = "img";
		public const string CLIENTPATH_BPOINT="bpoint";
		public const string SRCPATH_BIN_REG_CLIENT = @"bin\reg\client";
		public const string SRCPATH_BIN_REG_SERVER = @"bin\reg\server";
		public const string PATH_CLIENTBIN_SP = "bin";

		#endregion



		#region property
		
        internal static string PathOfSuite
		{
			get
			{
                // Goes one level up from the bpoint root and normalizes the result; for example,
                // C:\Suite\BPoint gives C:\Suite.
                string lRootSuite = Path.GetFullPath(Path.Combine(VALLAREX.Cosmo.Runtime.ConfigManager.PathRootBPoint, ".."));
                return lRootSuite;


			}
		}

		internal static string TempRoot
		{
			get
			{

                return WSIOTempManager.GetRootTempPath();
			}
		}
        internal static string WsioInTempRoot
        {
            get
            {
                // The wsio folders below all join TempRoot and a backslash-prefixed subpath
                // through Env.PreparePath, so they share one base.
                return Env.PreparePath(TempRoot,@"\wsio");

            }
        }
        internal static string bpambverInRootWSIO
        {
            get
            {
                return Env.PreparePath(TempRoot,@"\wsio\bpambver");

            }
        }
        internal static string ambverInRootWSIO
        {
            get
            {
                return Env.PreparePath(TempRoot, @"\wsio\ambver");
                
            }
        }
        internal static string bpointverInRootWSIO
        {
            get
            {
                return Env.PreparePath(TempRoot,@"\wsio\bpointver");
            }
        }
        internal static string bpointverfullInRootWSIO
        {
            get
            {
                return Env.PreparePath(TempRoot, @"\wsio\bpointverfull");
            }
        }
        internal static string sisverInRootWSIO
        {
            get
            {
                return Env.PreparePath(TempRoot, @"\wsio\sisver");
            }
        }
		internal static string PathBpoint
		{
            get { return VALLAREX.Cosmo.Runtime.ConfigManager.PathRootBPoint; }
		}


        internal static string ImageDSRoot
        {
            get
            {
                // The image roots are plain Path.Combine joins under the temp root, with no check
                // that they exist.
                return Path.Combine(WSIOTempManager.GetRootTempPath(),"dssrvimage_saas");
            }
        }
        /// <summary>
        /// SetupPDL deletes this folder recursively when it runs for the BPOINT behaviour.
        /// </summary>
        internal static string ImagePluginRoot
        {
            get
            {
                return Path.Combine(WSIOTempManager.GetRootTempPath(), "pluginsrvimage_saas");
            }
        }


        internal static string WindowsSystemDirectory
		{
			get
			{
				// Falls back to the user's temp path when Environment.SystemDirectory is empty.
				return  Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath();
				
			}
		}
		internal static string WindowsDirectory
		{
			get
			{
                // Parent of the system directory, normalized; for example, C:\Windows\System32
                // gives C:\Windows.
                return Path.GetFullPath(Path.Combine(Environment.SystemDirectory, ".."));
				
			}
		}

		internal static string ImageSPRoot
		{
			get
			{
                return Path.Combine(WSIOTempManager.GetRootTempPath(), "cobolsrvimage_saas");
			}
		}

		#endregion

	}
}
