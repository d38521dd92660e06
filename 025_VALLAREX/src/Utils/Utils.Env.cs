namespace VALLAREX.Utils
{
	public class Env
	{
		[System.Runtime.InteropServices.DllImport("mpr.dll")]
		private static extern int WNetGetConnection(string strLocalName, System.Text.StringBuilder strbldRemoteName, ref int intRemoteNameLength);

		/// <summary>
		/// Starts "mono -V" and returns its standard output. If pRaiseExceptionInCaseOfErrors is
		/// false, a failure returns the exception text as the version string. Otherwise the
		/// exception is traced and rethrown.
		/// </summary>
		public static string GetMonoVersion(bool pRaiseExceptionInCaseOfErrors)
		{
			using (VALLAREX.Utils.Trace.TraceContext l_objTraceContext = new VALLAREX.Utils.Trace.TraceContext())
			{
				try
				{
					System.Diagnostics.ProcessStartInfo l_psiMonoVersion = new System.Diagnostics.ProcessStartInfo("mono", "-V");
					l_psiMonoVersion.UseShellExecute = false;
					l_psiMonoVersion.RedirectStandardOutput = true;
					System.Diagnostics.Process l_prcMonoVersion = System.Diagnostics.Process.Start(l_psiMonoVersion);
					// Pauses half a second before reading. ReadToEnd then blocks until the child
					// closes its output, so the result does not depend on this delay.
					System.Threading.Thread.Sleep(500);
					return l_prcMonoVersion.StandardOutput.ReadToEnd();
				}
				catch(System.Exception l_objException)
				{
					if (pRaiseExceptionInCaseOfErrors)
					{
						l_objTraceContext.TraceError(l_objException);
						throw;  //rilancio l'eccezione al chiamante
					}
					l_objTraceContext.TraceError(l_objException, System.Diagnostics.TraceEventType.Warning);
					//restituisco la stringa dell'eccezione in modo da avere informazioni nel campo della versione
					return l_objException.ToString();
				}
			}
		}

		/// <summary>
		/// Strips the bracketed build date from a version string. If the string starts with
		/// "version", it also drops that word. For "2.0.50727.42 (RTM.050727-4200)" the result is
		/// "2.0.50727.42 ", because the text does not contain "version" and only the date is
		/// removed. Null returns null.
		/// </summary>
		public static string GetFormattedDotNetVer(string pDotNetVer)
		{
			string l_strFrmtdDotNetVer = pDotNetVer;
			//
			//Ex.: pDotNetVer = 2.0.50727.42 (RTM.050727-4200)
			//
			if (l_strFrmtdDotNetVer == null)
				return null;
			
			//
			//se non trovo parentesi restituisco la stringa completa perchè non 
			//potrò poi ripulirla anche alla fine
			//
			int l_intPos1 = l_strFrmtdDotNetVer.IndexOf("(");
			// Without a "(" there is no end point to cut at, so the input is returned unchanged.
			if (l_intPos1 == -1)
				return l_strFrmtdDotNetVer;
			
			//
			//se non trovo la stringa "version" restituisco la sottostringa 
			//comprendente anche la data ma senza la stringa "version"
			//che di solito è inclusa nelle versioni di Mono
			//
			int l_intPos2 = l_strFrmtdDotNetVer.IndexOf("version");
			// This branch only runs when "version" is not found. Otherwise the Substring below
			// begins just after the word "version".
			if (l_intPos2 == -1)
			{
				l_strFrmtdDotNetVer = l_strFrmtdDotNetVer.Substring(0, l_intPos1);
				return l_strFrmtdDotNetVer;
			}
			
			//
			//ripulisco la stringa senza data e senza stringa "version"
			//di solito è inclusa nelle versioni di Mono
			//
			l_strFrmtdDotNetVer = l_strFrmtdDotNetVer.Substring(l_intPos2 + ("version".Length + 1), l_intPos1 - (l_intPos2 + ("version".Length + 2)));
			return l_strFrmtdDotNetVer;
		}

		/// <summary>
		/// Treats a missing "windir" environment variable as running on Mono. Any non-Windows host
		/// therefore counts as Mono.
		/// </summary>
		public static bool IsMono
		{
			get
			{
				string l_strWinDir = System.Environment.GetEnvironmentVariable("windir");
				return (l_strWinDir == null)? true: false;
			}
		}

		/// <summary>
		/// Joins the parts with backslashes, then turns every slash or backslash into the platform
		/// separator. Doubled separators collapse to one first, so "a\\b" becomes "a\b" on Windows.
		/// A null or empty array ends up in the catch and returns null.
		/// </summary>
		public static string PreparePath(params string[] pCurrentPath)
		{
			string l_strNewPath = string.Empty;
			try
			{
				l_strNewPath = pCurrentPath[0];
				int l_i = 1;
				for(l_i = 1; l_i < pCurrentPath.Length; l_i++)
				{
					l_strNewPath = l_strNewPath + @"\" + pCurrentPath[l_i];
				}
				l_strNewPath = l_strNewPath.Replace(@"\\", System.IO.Path.DirectorySeparatorChar.ToString());
				l_strNewPath = l_strNewPath.Replace(@"\", System.IO.Path.DirectorySeparatorChar.ToString());
				l_strNewPath = l_strNewPath.Replace(@"//", System.IO.Path.DirectorySeparatorChar.ToString());
				l_strNewPath = l_strNewPath.Replace(@"/", System.IO.Path.DirectorySeparatorChar.ToString());
			} 
			catch(System.Exception l_Exception)
			{
				System.Console.WriteLine(l_Exception.Message);
				return null;
			} 
			return l_strNewPath;
		}
	
		/// <summary>
		/// The OS checks compare the NT major.minor version: 5.0 for Windows 2000, 5.1 for XP and
		/// 5.2 for Server 2003. Any exception yields false.
		/// </summary>
		public static bool IsWin2000()
		{
			bool l_blnIsWin2000 = false;

			try
			{
				System.OperatingSystem l_objInfoOS = System.Environment.OSVersion;
				if (l_objInfoOS.Platform == System.PlatformID.Win32NT && l_objInfoOS.Version.Major == 5 && l_objInfoOS.Version.Minor == 0)
				{
					l_blnIsWin2000 = true;
				}
			}
			catch
			{
			}
			return l_blnIsWin2000;
		}

		public static bool IsWinXP()
		{
			bool l_blnIsWinXP = false;
			try
			{
				System.OperatingSystem l_objInfoOS = System.Environment.OSVersion;
				if (l_objInfoOS.Platform == System.PlatformID.Win32NT && l_objInfoOS.Version.Major == 5 && l_objInfoOS.Version.Minor == 1)
				{
					l_blnIsWinXP = true;
				}
			}
			catch
			{
			}

			return l_blnIsWinXP;
		}

		public static bool IsWin2003()
		{
			bool l_blnIsWin2003 = false;
			try
			{
				System.OperatingSystem l_objInfoOS = System.Environment.OSVersion;
				if (l_objInfoOS.Platform == System.PlatformID.Win32NT && l_objInfoOS.Version.Major == 5 && l_objInfoOS.Version.Minor == 2)
				{
					l_blnIsWin2003 = true;
				}
			}
			catch
			{
			}
			return l_blnIsWin2003;
		}
		
		/// <summary>
		/// An unset SESSIONNAME makes IndexOf throw, and the catch turns that into false.
		/// </summary>
		public static bool IsTerminalServer()
		{
			bool l_blnIsTerminalServer = false;
			try
			{
				string l_strTerminalServerSession = System.Environment.GetEnvironmentVariable("SESSIONNAME");
				if (l_strTerminalServerSession.IndexOf("RDP-") != -1)
				{
					l_blnIsTerminalServer = true;
				}
			}
			catch
			{
			}
			return l_blnIsTerminalServer;
		}

		/// <summary>
		/// Recurses into subfolders first, then the files. SetAttributes replaces all attributes
		/// with Archive alone, which clears ReadOnly and Hidden as well. Returns false on the first
		/// exception, and entries already changed stay changed.
		/// </summary>
		public static bool SetArchiveAttribute(string pFileSystemEntry)
		{
			try
			{
				if (System.IO.Directory.Exists(pFileSystemEntry))
				{
					//imposto l'attributo nelle sottocartelle
					foreach(string l_strDirName in System.IO.Directory.GetDirectories(pFileSystemEntry))
					{
						Env.SetArchiveAttribute(l_strDirName);
					}
					//imposto l'attributo su tutti i files della dir
					foreach(string l_strFileName in System.IO.Directory.GetFiles(pFileSystemEntry, @"*.*"))
					{
						System.IO.File.SetAttributes(l_strFileName, System.IO.FileAttributes.Archive);
					}				
				}
				if (System.IO.File.Exists(pFileSystemEntry))
				{
					System.IO.File.SetAttributes(pFileSystemEntry, System.IO.FileAttributes.Archive);
				}
			
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// For a folder, the rule is added to the existing ACL and is inherited by child folders
		/// and files. For anything else, the new FileSecurity holds only this single rule when it
		/// is applied. The account is looked up by the name "Everyone", so this depends on that
		/// name resolving on the system.
		/// </summary>
		public static bool SetFullControl(string pFileName)
		{
			bool l_blnRetVal = false;
			try
			{
				if (System.IO.Directory.Exists(pFileName))
				{
					//directory
					//Ottengo un'istanza di DirectorySecurity che rappresenta le condizioni
					//di protezione correnti per questa directory.
					System.Security.AccessControl.DirectorySecurity l_objDirUserSecurity = 
						System.IO.Directory.GetAccessControl(pFileName);
                			
					//Aggiungo l'Access Control Rule per permettere a tutti gli utenti 
					//il full control sulla Directory
					System.Security.AccessControl.FileSystemAccessRule l_objFSAccessRuleEveryone =
						new System.Security.AccessControl.FileSystemAccessRule("Everyone", 
						System.Security.AccessControl.FileSystemRights.FullControl,
						System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
						System.Security.AccessControl.PropagationFlags.None,
						System.Security.AccessControl.AccessControlType.Allow);
					l_objDirUserSecurity.AddAccessRule(l_objFSAccessRuleEveryone);

					//Infine Setto la nuova security come Access Control List (ACL)
					//della Directory
					System.IO.DirectoryInfo l_objDir = new  System.IO.DirectoryInfo(pFileName);
					l_objDir.SetAccessControl(l_objDirUserSecurity);
				}
				else
				{
					//file					
					//Ottengo un'istanza di FileSecurity che rappresenta le condizioni
					//di protezione per questo file.
					System.Security.AccessControl.FileSecurity l_objFileSecurity = 
						new System.Security.AccessControl.FileSecurity();
                			
					//Aggiungo l'Access Control Rule per permettere a tutti gli utenti 
					//il full control sul file
					System.Security.AccessControl.FileSystemAccessRule l_objFSAccessRuleEveryone =
						new System.Security.AccessControl.FileSystemAccessRule("Everyone", 
						System.Security.AccessControl.FileSystemRights.FullControl,
						System.Security.AccessControl.InheritanceFlags.None,
						System.Security.AccessControl.PropagationFlags.None,
						System.Security.AccessControl.AccessControlType.Allow);
					l_objFileSecurity.SetAccessRule(l_objFSAccessRuleEveryone);

					//Infine Setto la nuova security come Access Control List (ACL)
					//del file
					System.IO.File.SetAccessControl(pFileName, l_objFileSecurity);
				}
				l_blnRetVal = true;
			}
			catch
			{
				l_blnRetVal = false;
			}
			return l_blnRetVal;
		}

		/// <summary>
		/// Always returns true; the arguments are not used.
		/// </summary>
		public static bool SetOwnership(string pFileName, string pOwner)
		{
			bool l_blnRetVal = false;
			try
			{
				l_blnRetVal = true;
			}
			catch
			{
				l_blnRetVal = false;
			}
			return l_blnRetVal;
		}

		/// <summary>
		/// Clears attributes before deleting, because File.Delete fails on read-only files. Returns
		/// null on success or when the file is absent; otherwise it returns the exception message.
		/// </summary>
		public static string RemoveFile(string pFilePath)
		{
			try
			{
				if (System.IO.File.Exists(Env.PreparePath(pFilePath)))
				{
					Env.SetArchiveAttribute(Env.PreparePath(pFilePath));
					System.IO.File.Delete(Env.PreparePath(pFilePath));
				}
			}
			catch(System.Exception l_Exception)
			{
				return l_Exception.Message;
			}
			return null;
		}

		/// <summary>
		/// Returns null on success or when the folder is absent, else the exception message.
		/// Attributes are reset recursively so the recursive delete does not stop on read-only
		/// entries.
		/// </summary>
		public static string RemoveFolder(string pFolderPath)
		{
			try
			{
				if (System.IO.Directory.Exists(Env.PreparePath(pFolderPath)))
				{
					Env.SetArchiveAttribute(Env.PreparePath(pFolderPath));
					System.IO.Directory.Delete(Env.PreparePath(pFolderPath), true);
				}				
			}
			catch(System.Exception l_Exception)
			{
				return l_Exception.Message;
			}
			return null;
		}

		/// <summary>
		/// Returns false if creation throws. If PreparePath returns null, Directory.Exists(null) is
		/// false and CreateDirectory throws, so the result is also false.
		/// </summary>
		public static bool CreatePath(string pFullPathName)
		{
			string l_strFullPathName = Env.PreparePath(pFullPathName);
			try
			{
				if (!System.IO.Directory.Exists(l_strFullPathName))
				{
					System.IO.Directory.CreateDirectory(l_strFullPathName);
				}
			}
			catch 
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Looks for the Outlook command first and strips quotes and "/recycle" from it, then
		/// returns "/recycle" separately as the parameter. Otherwise it reads the default mail
		/// client name and its open command, which is returned unchanged. On any failure both
		/// outputs are set to empty and the method returns false.
		/// </summary>
		public static bool LoadMailClient(ref string pMailClientPath, ref string pMailClientParams)
		{
			try
			{
				string l_strMailClientPath;
				string l_strMailClientNameKeyValue;
				string l_strMailClientName;

				//prima cerco se il default mail client è outlook
				Microsoft.Win32.RegistryKey l_regKeyMailClient = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Clients\Mail\Microsoft Outlook\shell\open\command");
				if (l_regKeyMailClient != null)
				{
					l_strMailClientPath = (string) l_regKeyMailClient.GetValue("");
					Microsoft.Win32.Registry.LocalMachine.Close();
					l_strMailClientPath = l_strMailClientPath.Replace("\"", "");
					l_strMailClientPath = l_strMailClientPath.Replace("/recycle", "");
					pMailClientPath = l_strMailClientPath;
					pMailClientParams = "/recycle";
					return true;
				}
				else
				{
					//cerco il mail default client in generale
					l_regKeyMailClient = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Clients\Mail");
					// If the Mail key is missing, this throws, and the catch leads to the false
					// return.
					l_strMailClientNameKeyValue = (string) l_regKeyMailClient.GetValue("");
					l_regKeyMailClient = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Clients\Mail\" + l_strMailClientNameKeyValue + @"\shell\open\command");
					if (l_regKeyMailClient != null)
					{
						l_strMailClientName = (string) l_regKeyMailClient.GetValue("");
						Microsoft.Win32.Registry.LocalMachine.Close();
						pMailClientPath = l_strMailClientName;
						pMailClientParams = string.Empty;
						return true;
					}
					else
						Microsoft.Win32.Registry.LocalMachine.Close();
				}
			}
			catch
			{
			}

			pMailClientPath = string.Empty;
			pMailClientParams = string.Empty;
			return false;
		}

		/// <summary>
		/// Turns a mapped-drive path into UNC form, for example "Z:\dir\f.txt" into
		/// "\\server\share\dir\f.txt". Any failure, or a non-zero API result, returns the input
		/// unchanged.
		/// </summary>
		public static string GetUNCPath(string pRemotePath)
		{
			System.Text.StringBuilder l_strbldUNCRemotePath = new System.Text.StringBuilder();
			// 100 characters is passed as both the buffer capacity and the size, so a longer
			// remote name makes the call return non-zero and the path is kept as it is.
			int l_intSizeBuffer = 100;
			l_strbldUNCRemotePath.Capacity = l_intSizeBuffer;
			int l_intRetVal = 0;
			string l_strReturnedUNCRemotePath = pRemotePath;

			try
			{
				string l_strLocalNameDrive = pRemotePath.Substring(0, 2);
				l_intRetVal = Env.WNetGetConnection(l_strLocalNameDrive, l_strbldUNCRemotePath, ref l_intSizeBuffer);

				if (l_intRetVal == 0)
				{
					l_strReturnedUNCRemotePath = l_strbldUNCRemotePath.ToString();
					if (pRemotePath.Length > 2)
					{
						// Skips "X:\" (three characters) before appending the rest. Input of
						// exactly three characters, such as "Z:\", produces a trailing backslash.
						l_strReturnedUNCRemotePath = l_strReturnedUNCRemotePath + @"\" + pRemotePath.Substring(3, pRemotePath.Length - 3);
					}
				}
				else
				{
					l_strReturnedUNCRemotePath = pRemotePath;
				}
			}
			catch
			{
				l_strReturnedUNCRemotePath = pRemotePath;
			}
			return l_strReturnedUNCRemotePath;
		}

		/// <summary>
		/// executes a process silently and returns the content of its standard error-stream
		/// </summary>
		/// <param name="pProcessFileName">the file to be executed</param>
		/// <param name="pProcessParameters">the parameters for the process</param>
		/// <returns>content of the standard error-stream of the subprocess</returns>
		public static string ExecSilentProcess(string pProcessFileName, string pProcessParameters)
		{
			int l_intExitCode;
			return Env.ExecSilentProcess(pProcessFileName, pProcessParameters, out l_intExitCode);			
		}

		/// <summary>
		/// executes a process silently and returns the content of its standard error-stream
		/// </summary>
		/// <param name="pProcessFileName">the file to be executed</param>
		/// <param name="pProcessParameters">the parameters for the process</param>
		/// <returns>content of the standard error-stream of the subprocess</returns>
		public static string ExecSilentProcess(string pProcessFileName, string pProcessParameters, out int pExitCode)
		{
			// Standard output is not redirected; only stderr is read. ReadToEnd comes before
			// WaitForExit, so the child cannot block on a full stderr pipe while this code waits
			// for it to exit.
			System.Diagnostics.Process l_objProcess = new System.Diagnostics.Process();

			//set up process info
			l_objProcess.StartInfo.FileName = Env.PreparePath(pProcessFileName);
			l_objProcess.StartInfo.Arguments = pProcessParameters;
			l_objProcess.StartInfo.RedirectStandardError = true;
			l_objProcess.StartInfo.UseShellExecute = false;	//attention to this: otherwise the parameters are ignored!

			//execute
			l_objProcess.Start();

			//wait till process has finished
			string l_strErrorStream = l_objProcess.StandardError.ReadToEnd();
			l_objProcess.WaitForExit();
			
			//get exit code
			pExitCode = l_objProcess.ExitCode;
			
			return l_strErrorStream;
		}

		/// <summary>
		/// executes a process silently and returns its standard output, its standard error and its exit code
		/// </summary>
		/// <param name="pProcessFileName">the file to be executed</param>
		/// <param name="pProcessParameters">the parameters for the process</param>
		/// <returns>exit code of the subprocess</returns>
		public static int ExecNoOutputProcess(string pProcessFileName, string pProcessParameters, out string pProcessOutput, out string pProcessError)
		{
			System.Diagnostics.Process l_objProcess = new System.Diagnostics.Process();

			//set up process info
			l_objProcess.StartInfo.FileName = Env.PreparePath(pProcessFileName);
			l_objProcess.StartInfo.Arguments = pProcessParameters;
			l_objProcess.StartInfo.RedirectStandardOutput = true;
			l_objProcess.StartInfo.RedirectStandardError = true;
			l_objProcess.StartInfo.UseShellExecute = false;	//attention to this: otherwise the parameters are ignored!

			//execute
			l_objProcess.Start();


			//wait till process has finished
			string l_strError = null;
			System.Threading.Thread l_thrError = new System.Threading.Thread(delegate() { l_strError = l_objProcess.StandardError.ReadToEnd(); });
			l_thrError.Start();
			pProcessOutput = l_objProcess.StandardOutput.ReadToEnd();
			l_thrError.Join();
			pProcessError = l_strError;
			l_objProcess.WaitForExit();
			
			//get exit code
			return l_objProcess.ExitCode;			
		}

		/// <summary>
		/// Name of this computer.
		/// </summary>
		public static string PCNAME
		{
			get { return System.Environment.MachineName; }
		}

		/// <summary>
		/// A new empty file in the user's temp folder.
		/// </summary>
		public static string GetTempFileName()
		{
			return System.IO.Path.GetTempFileName();
		}

		/// <summary>
		/// Creates the folder with any missing parents; a failure throws when pRaiseException is
		/// true, otherwise it returns false.
		/// </summary>
		public static bool CreateDirectoryRecursive(string pFullPathName, bool pRaiseException)
		{
			try
			{
				System.IO.Directory.CreateDirectory(Env.PreparePath(pFullPathName));
			}
			catch
			{
				if (pRaiseException)
					throw;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Turns the Windows firewall on or off for the domain, private and public profiles
		/// (COM HNetCfg.FwPolicy2). Returns the outcome as text for the caller's log.
		/// </summary>
		public static string SetFirewall(bool pEnable)
		{
			try
			{
				NetFwTypeLib.INetFwPolicy2 l_objPolicy = (NetFwTypeLib.INetFwPolicy2)System.Activator.CreateInstance(System.Type.GetTypeFromProgID("HNetCfg.FwPolicy2", true));
				l_objPolicy[NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN] = pEnable;
				l_objPolicy[NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE] = pEnable;
				l_objPolicy[NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC] = pEnable;
				return "Firewall enabled=" + pEnable;
			}
			catch (System.Exception l_Exception)
			{
				return "SetFirewall(" + pEnable + ") failed: " + l_Exception.Message;
			}
		}
	}
}
