/*
 * Starts the conversion program and reports any startup failure, in a message box or, when an
 * argument reads REMOTEMK=TRUE, on standard output. Main2 attaches an assembly resolve handler and
 * then calls privatemain. privatemain builds the driver from the arguments and chooses a console
 * or a frmMain as clsMain.formMessage. It then runs clsMain.Run on a second thread, and runs the
 * form's message loop only when a form was chosen. The resolve handler looks for a missing DLL in
 * six folders relative to the executable, logging each search.
 */
using VALLAREX.Utils.Trace;
using System.Diagnostics;
using VALLAREX.Cosmo.Business;
using System.Security.Principal;
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace VALLAREX.Conversions
{
	public class clsMainX
	{

		/// <summary>
		/// Windows Forms expects the thread that calls Application.Run to be single-threaded
		/// apartment, so frmMain's message loop depends on this attribute.
		/// </summary>
		[STAThread()]
        private static void Main(string[] args)
        {
            // Catches whatever escapes Main2, including exceptions that privatemain rethrows after
            // tracing them.
            try
            {
                Main2(args);
            }
            catch (Exception ex)
            {
                bool remoteMK = false;
                // The flag is read straight from the raw arguments, so the error is still routed
                // correctly when MakeConvDriver.Create itself failed. ToUpper makes
                // "remoteMK=true" match, but "REMOTEMK = TRUE" does not.
                foreach (string s in args)
                {
                    if (s.ToUpper().Equals("REMOTEMK=TRUE"))
                    {
                        remoteMK = true;
                        break;
                    }
                }
                // Without the flag the error blocks in a modal box; with it, it goes to standard
                // output and the process ends.
                if (remoteMK == false)
                {
                    MessageBox.Show(ex.ToString());
                }
                else
                {
                    System.Console.WriteLine(ex.ToString());
                }
            }
        }


		/// <summary>
		/// Not inlined, so the resolve handler is attached before privatemain, whose code uses the
		/// VALLAREX types, is compiled and needs those assemblies.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void Main2(string[] args)
		{
			
			try
			{
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Must run before privatemain is entered, or assemblies needed by privatemain
                // would be looked up without this handler.
                currentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);
				privatemain(args);

			}
			catch (Exception)
			{
				// A bare throw keeps the original stack trace for Main's catch.
				throw ;
			}
		}
		

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void privatemain(string[] args)
		{
			
			// The trace context encloses the whole form lifetime. In remote mode privatemain
			// returns right after starting the thread, so the context is disposed while the
			// conversion is still running.
			using (TraceContext context = new TraceContext(TraceEventType.Information))
			{
				try
				{
					
					// Set before the conversion thread starts, so the static is already in place
					// when clsMain.Run begins.
					CosmoDB.MakeConvDriver = MakeConvDriver.Create(args);
					if (CosmoDB.MakeConvDriver.IsRemoteMK)
					{
						clsMain.formMessage = new clsMain.RemoteConsole();
					}
					else
					{
						clsMain.formMessage = new frmMain();
					}
					// The thread is a foreground thread by default, so the process keeps running
					// until clsMain.Run ends, even in remote mode where Main returns at once.
					System.Threading.Thread conversionThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(clsMain.Run));
					conversionThread.Start(args);

                    // Only a form needs a message loop, and Application.Run blocks until the form
                    // closes.
                    if (clsMain.formMessage is frmMain)
                    {
                        Application.Run((frmMain)clsMain.formMessage);
                    }


				}
				catch (Exception ex)
				{
                    // The error is written here and then shown or printed again by Main after the
                    // rethrow.
                    System.Console.WriteLine("Error privatemain=" + ex.ToString());
					context.TraceError(ex, TraceEventType.Error);
					throw;
				}
			}

		}

        /// <summary>
        /// Opens the resolve log for appending, shared with other threads; if it cannot be
        /// opened, a null stream is returned so resolving goes on without the log.
        /// </summary>
        private static Stream OpenResolveLog(string fileName)
        {
            try
            {
                // FileShare.ReadWrite lets several resolve calls, or other processes, hold the log
                // open at once.
                return new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            }
            catch (IOException)
            {
                // Stream.Null accepts writes and discards them.
                return Stream.Null;
            }
            catch (UnauthorizedAccessException)
            {
                return Stream.Null;
            }
        }

        /// <summary>
        /// Resolves an assembly that was not found beside the executable.
        /// The 3rd party folders are looked in first, then the local kit folders
        /// and last the dirstudio folders, each in shared and server flavors.
        /// Every search is written to a log beside the executable; a log older
        /// than 30 days is started anew.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly execAssembly = Assembly.GetExecutingAssembly();

            // All search folders are relative to the executable's directory, not to the working
            // directory.
            string lBaseDir = Path.GetDirectoryName(execAssembly.Location);

            string afullname = args.Name;
            string filename = afullname.Split(new char[] { ',' })[0] + ".dll";

            filename = filename.ToLower();

            string fRelServer = @"..\3thlib\bin\cpy\server";
            string fRelShared = @"..\3thlib\bin\cpy\shared";

            string fExeLocalShared = @".\cpy\shared";
            string fExeLocalServer = @".\cpy\server";

            string fRelDevShared = @"..\dirstudio\bin\cpy\shared";
            string fRelDevServer = @"..\dirstudio\bin\cpy\server";

            // but want both shared and server flavors to be checked!
            string filenameFull0a = Path.Combine(Path.Combine(lBaseDir, fRelServer), filename);
            string filenameFull0b = Path.Combine(Path.Combine(lBaseDir, fRelShared), filename);
            string filenameFull1a = Path.Combine(Path.Combine(lBaseDir, fRelDevShared), filename);
            string filenameFull1b = Path.Combine(Path.Combine(lBaseDir, fRelDevServer), filename);
            string filenameFull2a = Path.Combine(Path.Combine(lBaseDir, fExeLocalShared), filename);
            string filenameFull2b = Path.Combine(Path.Combine(lBaseDir, fExeLocalServer), filename);

            string fileName = Path.Combine(lBaseDir, "currentDomain_AssemblyResolve.log");
            // Age is measured from the last write, and every resolve appends, so a log that is in
            // steady use is never reset. If the delete fails, logging just appends to the old
            // file.
            if (File.Exists(fileName) && 
                DateTime.Now - File.GetLastWriteTime(fileName) > new TimeSpan(30, 0, 0, 0))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            using (Stream fileAppend = OpenResolveLog(fileName))
            {
                using (StreamWriter sw = new StreamWriter(fileAppend))
                {
                    sw.WriteLine("lBaseDir=" + lBaseDir);
                    sw.WriteLine(DateTime.Now + " args.Name =" + args.Name);
                    sw.WriteLine(DateTime.Now 
                        + " filename=" + filename
                        + " filenameFull0a=" + filenameFull0a
                        + " filenameFull0b=" + filenameFull0b
                        + " filenameFull1a=" + filenameFull1a
                        + " filenameFull1b=" + filenameFull1b
                        + " filenameFull2a=" + filenameFull2a
                        + " filenameFull2b=" + filenameFull2b);

                    // Search order is 3thlib server, 3thlib shared, the exe-local shared and
                    // server folders, then dirstudio shared and server. The first existing file
                    // wins. For example, a DLL present in both 3thlib shared and dirstudio shared
                    // loads from 3thlib.
                    if (File.Exists(filenameFull0a))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull0a + " )");
                        return Assembly.LoadFrom(filenameFull0a);
                    }
                    else if (File.Exists(filenameFull0b))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull0b + " )");
                        return Assembly.LoadFrom(filenameFull0b);
                    }
                    else if (File.Exists(filenameFull2a))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull2a + " )");
                        return Assembly.LoadFrom(filenameFull2a);
                    }
                    else if (File.Exists(filenameFull2b))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull2b + " )");
                        return Assembly.LoadFrom(filenameFull2b);
                    }
                    else if (File.Exists(filenameFull1a))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull1a + " )");
                        return Assembly.LoadFrom(filenameFull1a);
                    }
                    else if (File.Exists(filenameFull1b))
                    {
                        sw.WriteLine(DateTime.Now + " File.Exists(" + filenameFull1b + " )");
                        return Assembly.LoadFrom(filenameFull1b);
                    }
                    else
                    {
                        // Lists every candidate in search order, so the log shows where the file
                        // was expected.
                        sw.WriteLine(DateTime.Now +" Seraching for " + filename 
                            + " Could not find " + filenameFull0a + ", " + filenameFull0b 
                            + ", " + filenameFull2a + ", " + filenameFull2b
                            + ", " + filenameFull1a + ", " + filenameFull1b
                            );
                        // Returning null lets the runtime report its usual failure to load the
                        // assembly.
                        return null;
                    }

                }
            }

        }


	}

}
