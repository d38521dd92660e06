/*
 * Starts the Windows Forms update window, passing the command line on when it carries arguments.
 * It also installs a fallback resolver that loads assemblies the runtime cannot find from a
 * bpoint\bin folder next to the program's folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using VALLAREX.UpdateGraf;
namespace VALLAREX.UpdateGraf
{



	static class Program
	{
		static string[] arguments;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{

			arguments = System.Environment.GetCommandLineArgs();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(currentDomain_AssemblyResolve);

			// GetCommandLineArgs puts the executable path at index 0, so more than one element
			// means arguments were given. The full array, path included, goes to the form.
			if (arguments.Length > 1)
				Application.Run(new FrmUpdGraf(arguments));
			else
				Application.Run(new FrmUpdGraf());
		}


		static Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string probingPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\..\bpoint\bin";
			string fileName = args.Name.Split(',')[0] + ".dll";
			string filePath = probingPath + @"\" + fileName;

			if (File.Exists(filePath))
			{
				return Assembly.LoadFrom(filePath);
			}
			// Returning null lets the load fail as it would without this handler.
			return null;
		}


	}
}
