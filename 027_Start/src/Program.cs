using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

using System.Globalization;

using System.IO.Compression;
using IWshRuntimeLibrary;          // Riferimento a Microsoft.IWshRuntimeLibrary
using VelveDex;

namespace Start
{
	/// <summary>
	/// Descrizione di riepilogo per Program.
	/// </summary>
	internal static class Program
	{
		
		private const byte  NUM_PARAMETRI_MIN		= 2;

		private const byte	POS_PAR_AMBIENTE  = 1;
		private const byte	POS_PAR_PRODOTTO	= 2;

		private static string	_sProdotto;
		private static string	_sAmbiente;
		private static string	_pathClient;
		private static string	_pathMyTemp;
		private static Log		_Registratore;

		private static System.Reflection.Assembly FindAssembly(System.Object sender, ResolveEventArgs args)
		{		
			string  sTmp    = string.Empty;
			string  sAssName = string.Empty;

			try
			{
				AssemblyName     objAssName = new AssemblyName(args.Name);

				sAssName = objAssName.Name;

				if (sAssName.ToLower().Contains(".resource")) 
				{ 
					// A satellite request such as "Foo.resources" is cut back to "Foo", so it is
					// served from the same embedded "Start.Foo.dll".
					sAssName = sAssName.Substring(0, sAssName.LastIndexOf('.')); 
				}

				sTmp = "Start." + sAssName + ".dll";

				// If no such resource is embedded, GetManifestResourceStream returns null. The
				// resulting exception is caught below, the message box is shown and null is
				// returned.
				byte[] arrByte = new byte[Assembly.GetExecutingAssembly().GetManifestResourceStream(sTmp).Length];

				// A single Read call is relied on to fill the whole buffer.
				Assembly.GetExecutingAssembly().GetManifestResourceStream(sTmp).Read(arrByte, 0, arrByte.Length);

				return Assembly.Load(arrByte);
			}//try
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString() + "\n " + args.Name + "\n "  + sAssName + "\n " + sTmp, 
												"FindAssembly", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return null;
			}//catch(Exception ex)
		}//private static System.Reflection.Assembly FindAssembly(object sender, ResolveEventArgs args)

		/// <summary>
		/// Punto di ingresso principale dell'applicazione.
		/// </summary>
		[STAThread]
		static int Main()
		{
			string	sOSVersion;
			// This stays 1 only if a branch throws before assigning it.
			int		iRetValue = 1;

			try
			{
				

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// This must be registered before any type from an embedded assembly is touched, or
				// the runtime will fail to find those assemblies. It follows the Windows Forms set-up,
				// whose start under Mono probes an optional assembly that is not embedded.
				AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(FindAssembly);

				// Per evitare problemi di localizzazione con il filesystem
				Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;

				// La dir corrente dovrebbe essere la cartella client altrimenti 
				// da problemi con le variabili ambiente COMUNE in CGPIPE
				Directory.SetCurrentDirectory(Application.StartupPath);

				_Registratore = new Log();
				_Registratore.Init("Start.log");
				_Registratore.Write("-------------- INIZIO LOG --------------");

				_Registratore.Write("Directory di lavoro " + Directory.GetCurrentDirectory());


				sOSVersion = Utility.GetOSVersionFromRegistry();
				_Registratore.Write("Sistema operativo " + sOSVersion);

				string[] args		= System.Environment.GetCommandLineArgs();

				int iPos = 0;
				// Each argument is masked if it contains a credential prefix anywhere, not only at
				// its start. The whole argument is then replaced, so any text next to the prefix
				// is hidden as well.
				foreach (string s in args)
				{
					string text = s;

					if (text.Contains("-s:"))
					{
						text = "-s:************";
					}
					else if (text.Contains("-po:"))
					{
						text = "-po:************";
					}
					else if (text.Contains("-pw:"))
					{
						text = "-pw:************";
					}
					else if (text.Contains("-ussh:"))
					{
						text = "-ussh:************";
					}
					else if (text.Contains("-pwssh:"))
					{
						text = "-pwssh:************";
					}
					else if (text.Contains("-sktssh:"))
					{
						text = "-sktssh:************";
					}

					_Registratore.Write("Parametro " + iPos++ + "  " + text);
				}
				
				// GetCommandLineArgs puts the executable path at index 0, so Length - 1 is the
				// count of user arguments. At least two are needed: environment and product.
				if ( (args.Length - 1) < NUM_PARAMETRI_MIN)
				{
					MessageBox.Show(string.Format("Formato Start <ambiente> <nome prodotto>") ,
						"Start", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Stop);
					
					_Registratore.Write("Errore parametri su riga di comando");

					_Registratore.Close();

					// A wrong argument count returns 0, not the error value 1 that the catch block
					// returns.
					return 0;
				}


				//argomento 1 = ambiente
				//argomento 2 = prodotto
				_sAmbiente	= args[POS_PAR_AMBIENTE];
				_Registratore.Write("_sAmbiente = " + _sAmbiente);

				_sProdotto	= args[POS_PAR_PRODOTTO];
				_Registratore.Write("_sProdotto = " + _sProdotto);


				//cartella client
				_pathClient = Utility.GetSuitePath();
				_Registratore.Write("_pathClient = " + _pathClient);

				//MyTemp = cartella tmp utente
				_pathMyTemp = Utility.GetMyTemp();
				_Registratore.Write("_pathMyTemp = " + _pathMyTemp);

				// The product match ignores case. Any name other than "soldebex" or "sti" goes to
				// the legacy routine.
				if (_sProdotto.ToLower().Equals("soldebex"))
				{
					BPointSp a_BPoint = new BPointSp(args, _sAmbiente, _pathClient, _pathMyTemp, _Registratore);

					// Aggiorno i SETUP.INI "Mirror"
					iRetValue = a_BPoint.AggiornaLinkAmbientiDuplicati();
					
					// Eseguo il mirror
					iRetValue = a_BPoint.Esegui();
				}
				else if  (_sProdotto.ToLower().Equals("sti"))
				{
					Studi a_Studi = new Studi(args, _sAmbiente, _pathClient, _Registratore);
					iRetValue = a_Studi.Esegui();
				}
				else 
				{
					OldCOSIMI a_OldCOSIMI = new OldCOSIMI(args, _sAmbiente, _pathClient ,_Registratore);
					// The INI files are updated before Esegui runs.
					a_OldCOSIMI.AggiornaFileINI();
					iRetValue = a_OldCOSIMI.Esegui();
				}

				_Registratore.Write("Ritorno il valore : " + iRetValue.ToString());
				_Registratore.Close();

				return iRetValue;
			}//try
			catch(Exception ex)
			{
				_Registratore.Write("Program - Main " + ex.ToString());
				_Registratore.Close();

				MessageBox.Show(ex.ToString(), "Program - Main", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
				return 1;
			}//catch
		}//static int Main()
	}//class
}//namespace
