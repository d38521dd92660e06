/*
 * Runs Start.exe from the launcher's own folder inside a separate AppDomain with shadow copying,
 * using a cache folder specific to the user and session. Main first takes a named mutex built from
 * the user, the session and the launcher path. A second launch shows a message and exits with 2.
 * If startnew.new sits beside the launcher, the update path writes compupd.cmd and starts
 * bin\compupd.exe instead of running Start.exe. Otherwise the cache is recreated, the assembly
 * runs, and the cache is deleted after the domain unloads.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;


namespace StartLoader
{
	static class Program
	{
		[DllImport("kernel32.dll")]
		static extern uint WTSGetActiveConsoleSessionId();

		[DllImport("kernel32.dll")]
		static extern uint GetCurrentProcessId();

		/// <summary>
		/// Serializes each DeleteDirectoryDirs pass made by DeleteDirectory; being static, it is
		/// shared by every caller in the process.
		/// </summary>
		static private object _thisLock = new Object();
		static private Mutex _mutex = null;

		
		/// <summary>
		/// Restituisce l'identificativo unico della sessione corrente
		/// </summary>
		/// <returns>Stringa univoca basata su utente e ID sessione</returns>
		private static string GetSessionUniqueId()
		{
			// Stays 0 if reading the session fails, so the id falls back to UserName_0.
			uint sessionId = 0;
			
			try
			{
				uint procId = GetCurrentProcessId();
				sessionId = (uint)System.Diagnostics.Process.GetCurrentProcess().SessionId;
			}
			catch { }
			
			// Feeds both the mutex name and the cache folder name, so each user and session gets
			// its own of each; user X in session 2 gives X_2.
			return string.Format("{0}_{1}", Environment.UserName, sessionId);
		}
		
		/// <summary>
		/// Genera un nome univoco per il mutex basato su sessione e percorso applicazione
		/// </summary>
		/// <returns>Nome univoco del mutex</returns>
		private static string GetMutexName()
		{
			// C:\App\StartLoader.exe becomes C_App_StartLoader.exe; only its hash code enters the
			// name, so copies in different folders get different mutexes.
			string appId = Assembly.GetExecutingAssembly().Location
				.Replace(@"\", "_")
				.Replace(":", "");
			
			return string.Format(@"Local\StartLoader_{0}_{1}", 
				GetSessionUniqueId(), 
				appId.GetHashCode());
		}
		
		[STAThread]
		static int Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			
			bool firstInstance;
			string mutexName = GetMutexName();
			
			// Asks for initial ownership; firstInstance comes back false when the name already
			// exists, and then this process does not own the mutex.
			_mutex = new Mutex(true, mutexName, out firstInstance);
			
			if (!firstInstance) {
				MessageBox.Show(
					"Un'istanza dell'applicazione è già in esecuzione. Attendere il completamento.",
					"StartLoader", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				// Returning before the try keeps the finally from releasing a mutex this process
				// never acquired.
				return 2;
			}
			
			try
			{
				string[] commands = Environment.GetCommandLineArgs();
				// Index 0 holds the program path, so it is skipped; with no arguments the array is
				// empty.
				string[] arrayc = new string[commands.Length - 1];
				for(int i = 1; i < commands.Length; i++)
				{
					arrayc[i-1] = commands[i];
				}
				return ExecuteApplication(arrayc);
			}
			finally
			{
				// Runs on every exit from the try, exceptions included, so the next launch in this
				// session can take the mutex.
				if (_mutex != null)
				{
					_mutex.ReleaseMutex();
					_mutex.Dispose();
				}
			}
		}

		private static int ExecuteApplication(string[] parametri)
		{
			string copyDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The marker file alone selects the update path, and 0 is returned whether or not the
			// updater started.
			if (File.Exists(copyDirectory + "\\" + "startnew.new"))
			{
				Aggiornami(copyDirectory, parametri);
				return 0;
			}

			int nRetVal = 0;

			// Creazione di UNA SOLA cache per utente nella sessione corrente
			// Use a session-specific cache directory name
			string cachePath = System.IO.Path.Combine(copyDirectory, "__cache_" + GetSessionUniqueId());
			string app = Path.Combine(copyDirectory, "Start.exe");

			// Prepara la directory per la cache
			EnsureCleanCacheDirectory(cachePath);

			// Setup dell'app domain
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationName = "Start";
			// Assemblies load from copies under CachePath, so the launcher folder's files are not
			// locked while Start.exe runs.
			setup.ShadowCopyFiles = "true";
			setup.CachePath = cachePath;
			setup.AppDomainInitializerArguments = parametri;

			AppDomain adSetup = null;
			try
			{
				// Crea e esegui il nuovo AppDomain
				adSetup = AppDomain.CreateDomain("Start", AppDomain.CurrentDomain.Evidence, setup);
				// Blocks until Start.exe's entry point returns; its exit code becomes the
				// launcher's.
				nRetVal = adSetup.ExecuteAssembly(app, parametri);
				// Unloading first releases the shadow copies so the cache can be deleted.
				AppDomain.Unload(adSetup);
				
				// Cleanup post-esecuzione
				DeleteDirectory(cachePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(
					ex.ToString(),
					"StartLoader", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				
				// Tenta il cleanup anche in caso di errore
				if (adSetup != null)
				{
					try { AppDomain.Unload(adSetup); } catch { }
				}
				DeleteDirectory(cachePath);
				return 1;
			}

			return nRetVal;
		}
		
		private static void EnsureCleanCacheDirectory(string cachePath)
		{
			// Three attempts 500 ms apart; the third failure is rethrown, and since the call sits
			// outside ExecuteApplication's try, it propagates out of Main.
			int maxRetries = 3;
			int retryDelay = 500;
			
			for (int i = 0; i < maxRetries; i++)
			{
				try
				{
					if (Directory.Exists(cachePath))
					{
						DeleteDirectory(cachePath);
					}
					Directory.CreateDirectory(cachePath);
					break; // Success
				}
				catch (IOException)
				{
					if (i == maxRetries - 1) throw;
					Thread.Sleep(retryDelay);
				}
				catch (UnauthorizedAccessException)
				{
					if (i == maxRetries - 1) throw;
					Thread.Sleep(retryDelay);
				}
			}
		}


		private static void Aggiornami(string sPath, string[] parametri)
		{
			string exe_path = string.Empty;
			string f_path = string.Empty;
			string commands = string.Empty;
			string app_path = string.Empty;
			try
			{
				// Parent of the launcher folder, so C:\App\Loader gives C:\App; compupd.cmd goes
				// there and compupd.exe comes from its bin folder.
				app_path = sPath.Substring( 0, sPath.LastIndexOf(Path.DirectorySeparatorChar) );
				commands = sPath + "\\" + "startnew.exe";
				for(int i = 0; i < parametri.Length; i++)
				{
					// Arguments containing -pf anywhere are dropped; the rest follow the
					// startnew.exe path, separated by tabs, as the first line.
					if (parametri[i].IndexOf("-pf") == -1)
					{
						commands += "\t" + parametri[i];
					}
				}
				f_path = app_path + "\\" + "compupd.cmd";
				System.IO.StreamWriter objWriter = new System.IO.StreamWriter(f_path, false);
				objWriter.WriteLine(commands);
				// Second line pairs the source startnew.new with the target startnew.exe.
				commands = sPath + "\\" + "startnew.new" + "\t" + sPath + "\\" + "startnew.exe";
				objWriter.WriteLine(commands);
				objWriter.Close();
				objWriter.Dispose();
				exe_path = app_path + "\\bin\\compupd.exe";
				System.Diagnostics.Process myprocess = new System.Diagnostics.Process();
				myprocess.StartInfo.FileName = exe_path;
				myprocess.StartInfo.Arguments= "\"" + f_path + "\"";
				myprocess.StartInfo.WorkingDirectory = app_path + "\\bin";
				myprocess.StartInfo.CreateNoWindow = false;
				myprocess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				// Not waited for; disposing the Process object leaves the updater running.
				myprocess.Start();
				myprocess.Dispose();
			}
			catch(Exception x)
			{
				MessageBox.Show(
					x.ToString(),
					"Startnew - Aggiornami", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}

		//Prevedo l'uso del lock all'interno del metodo DeleteDirectory per evitare errori come "file in uso"
		public static void DeleteDirectory(string target_dir)
        {
	        try
	        {
		        DeleteDirectoryFiles(target_dir);
		        // Files go first, then each pass removes empty leaf folders; the loop ends when
		        // the root is gone or a pass removes no subfolder, so an undeletable folder cannot
		        // loop forever.
		        while (Directory.Exists(target_dir))
		        {
			        int before = Directory.GetDirectories(target_dir, "*", SearchOption.AllDirectories).Length;
			        lock (_thisLock)
			        {
				        DeleteDirectoryDirs(target_dir);
			        }
			        if (Directory.Exists(target_dir) && Directory.GetDirectories(target_dir, "*", SearchOption.AllDirectories).Length == before)
			        {
				        break;
			        }
		        }
	        }
	        catch (Exception x)
	        {
		        MessageBox.Show(
			        x.ToString(),
			        "StartLoader - DeleteDirectory",
			        MessageBoxButtons.OK,
			        MessageBoxIcon.Information);
	        }
        }
		
		private static void DeleteDirectoryDirs(string target_dir)
        {
            try
			{
				System.Threading.Thread.Sleep(100);
		        if (Directory.Exists(target_dir))
				{
					string[] subdirectory_entries = Directory.GetDirectories(target_dir);
					// Only a folder without subfolders is deleted; a parent emptied during this
					// pass waits for DeleteDirectory's next iteration.
					if (subdirectory_entries.Length == 0)
					{
						// A questo livello la Directory non contiene altre Subdirectory
						// Se contiene Files vengono cancellati dalla chiamata precedente a DeleteDirectoryFiles
						Directory.Delete(target_dir, false);
					}
					else
					{
						foreach(string subdirectory in subdirectory_entries)
						{
							DeleteDirectoryDirs(subdirectory);
						}
					}
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(
					x.ToString(),
					"StartLoader - DeleteDirectoryDirs", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}
		
		private static void DeleteDirectoryFiles(string target_dir)
		{
			try
			{
				string[] entries = Directory.GetFiles(target_dir);
				string[] subdirectory_entries = Directory.GetDirectories(target_dir);
				foreach(string file in entries)
				{
					// Clearing attributes lets read-only files be deleted.
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				}
				foreach(string subdirectory in subdirectory_entries)
				{
					DeleteDirectoryFiles(subdirectory);
				}
			}
			catch (Exception x)
			{
				// A failure abandons the rest of this folder, but callers higher in the recursion
				// go on with its sibling folders.
				MessageBox.Show(
					x.ToString(), 
					"StartLoader - DeleteDirectoryFiles",
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
		}
	}
}
