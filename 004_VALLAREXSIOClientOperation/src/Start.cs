/*
 * Reads the project and framework code from the start message and fills the static SIOParameter
 * settings for that code: graphic flag, framework, product name, paths and the SoldeBexLight flag.
 * Codes 8893, 8884 and 8880 build their paths inline. The other known codes set the flag and
 * names, then share ValorizzaPathname. Afterwards SIOParameter.Initialize runs, an empty layout is
 * created for the project, and the render RenderFactory picks for it and the optional target
 * control is started. An unknown code throws before Initialize, so nothing is rendered.
 */
#region Using

using System;
using System.Windows.Forms;

using VALLAREX.Configuration;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Const;

#endregion

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione della classe 'Start'.
	/// </summary>
	public class Start : OperationEx
	{

		#region Metodi

		/// <summary>
		/// Esegue il comando.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage)
		{
			// Delegates with no target control; all setup happens in the overload below.
			return ExecuteCommand(pMessage, null);
		}
		
		
		/// <summary>
		/// Esegue il comando avviando il rendering sul controllo indicato.
		/// </summary>
		/// <param name="pMessage">Messaggio contenuto nel comando.</param>
		/// <param name="pTargetRendering">Controllo di destinazione del rendering.</param>
		/// <returns>Il risultato dell'esecuzione del comando.</returns>
		public override IOperationResult ExecuteCommand (IOperationMessage pMessage, ISIOControl pTargetRendering)
		{
			// Stored first because the empty layout built after the switch is created for this
			// project.
			_project = (string)pMessage.GetParameter("pProject").Value;

			// acquisisco le variabili
			string PathLocale = string.Empty;
			string PathShare = string.Empty;
			string PathApplicativo = string.Empty;
			string PathBOffice = string.Empty;
			string PathImg = string.Empty;
			string sValue = string.Empty;
			// Filled and stored only by the 8880 branch.
			string cmdAttEmulatore = string.Empty;


			// in base a quale framework sto lanciando setto le variabili;
			string framework = pMessage.GetParameter("pFramework").Value.ToString();

			// The value stored in SIOParameter.Framework is not always the incoming code: 8881
			// stores 8884 and 8885 stores 8881.
			switch (framework)
			{
				case "8893":// BPSTUDIO

					SIOParameter.IsGraphic = false;

					// Prendo il pathname per Windows
					VALLAREXConfigStorage.GetParameter("BPSTUDIO", "Client", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref PathLocale);
					// Path is the base client folder and PathCosmo the program root; both are read
					// before either is rewritten below.
					VALLAREXConfigStorage.GetParameter("BPSTUDIO", "Client", "PathCosmo", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref PathApplicativo);
					
					// imposto i pathname delle immagini e del bOffice
					PathImg = PathLocale + @"\..\img";
					PathBOffice = PathLocale + @"\office";

					// With Path D:\p and pIntes 01, PathImg is D:\p\..\img and PathBOffice
					// D:\p\office, then PathLocale becomes D:\p\01. The image and office paths
					// must be built before this line because they hang off the base folder.
					PathLocale = PathLocale + @"\" + pMessage.GetParameter("pIntes").Value;
					// PathShare keeps PathCosmo with a trailing separator (D:\c gives
					// D:\c\prg\com\). PathApplicativo is then replaced by the per-pIntes local
					// folder, so PathCosmo survives only in PathShare.
					PathShare = PathApplicativo + @"\prg\com\";
					PathApplicativo = PathLocale;

					sValue = string.Empty;
					try
					{
						sValue = Environment.GetEnvironmentVariable("OTTIM_CLIENT_SERVER");
                        
						// An unset OTTIM_CLIENT_SERVER leaves SoldeBexLight at its previous value;
						// a set one gives true only for TRUE in any letter case.
						if (sValue != null)
						{
							if (sValue.ToUpper().Equals("TRUE"))
							{
								SIOParameter.SoldeBexLight = true;
							}
							else
							{
                            	SIOParameter.SoldeBexLight = false;
							}
						}
					}
					catch
					{
						SIOParameter.SoldeBexLight = false;
					}

					SIOParameter.Framework = "8893";
					SIOParameter.ProductName = "BPSTUDIO";
					SIOParameter.PathApplicativo = PathApplicativo;
					SIOParameter.PathLocale = PathLocale;
					SIOParameter.PathShare = PathShare;
					SIOParameter.PathImg = PathImg;
					SIOParameter.PathBOffice = PathBOffice;
					
					break;

				case "8884":// BPOINT

					SIOParameter.IsGraphic = false;

					// Same rules as the 8893 branch, read from the BPOINT configuration keys and
					// stored as Framework 8884.
					VALLAREXConfigStorage.GetParameter("BPOINT", "Client", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref PathLocale);
					VALLAREXConfigStorage.GetParameter("BPOINT", "Client", "PathCosmo", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref PathApplicativo);

					// imposto i pathname delle immagini e del bOffice
					PathImg = PathLocale + @"\..\img";
					PathBOffice = PathLocale + @"\office";

					PathLocale = PathLocale + @"\" + pMessage.GetParameter("pIntes").Value;
					PathShare = PathApplicativo + @"\prg\com\";
					PathApplicativo = PathLocale;
					
					sValue = string.Empty;
					try
					{
						sValue = Environment.GetEnvironmentVariable("OTTIM_CLIENT_SERVER");
                        
						if (sValue != null)
						{
							if (sValue.ToUpper().Equals("TRUE"))
							{
								SIOParameter.SoldeBexLight = true;
							}
							else
							{
                            	SIOParameter.SoldeBexLight = false;
							}
						}
					}
					catch
					{
						// Any exception while reading the variable forces the flag to false.
						SIOParameter.SoldeBexLight = false;
					}

					SIOParameter.Framework = "8884";
					SIOParameter.ProductName = "BPOINT";
					SIOParameter.PathApplicativo = PathApplicativo;
					SIOParameter.PathLocale = PathLocale;
					SIOParameter.PathShare = PathShare;
					SIOParameter.PathImg = PathImg;
					SIOParameter.PathBOffice = PathBOffice;

                    break;

				case "8880":// SOLDEBEX

					string NumLogin = string.Empty;
					VALLAREXConfigStorage.PARAMETER_TYPE tipoAmbiente = VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT;
					
					try
					{
						// When IS_TERMINAL_SERVER is exactly "TRUE" (case-sensitive here), the
						// system settings below are read with PARAMETER_TYPE.SYSTEM instead of CLIENT.
						NumLogin = Environment.GetEnvironmentVariable("IS_TERMINAL_SERVER");
					}
					catch
					{
					}

					if (NumLogin != null && NumLogin.Equals("TRUE"))
						tipoAmbiente = VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM;

					SIOParameter.IsGraphic = false;

					// rootDirLocale is always read with CLIENT, whatever tipoAmbiente holds; only
					// the per-system reads below use tipoAmbiente.
					VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Generali", "rootDirLocale", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref PathLocale);

					// imposto i pathname delle immagini e del bOffice
					PathImg = PathLocale + @"\..\img";
					// Unlike 8893 and 8884, the office folder sits beside the base folder: D:\p
					// gives D:\p\..\office.
					PathBOffice = PathLocale + @"\..\office";

					PathLocale = PathLocale + @"\" + pMessage.GetParameter("pIntes").Value;
					PathApplicativo = PathLocale;

					//  imposto i path per le gestione dei link
					string sistemaCorrente = "";
					// lastLogin selects the system section: its default 0 makes the next reads use
					// section Sistema0, and a stored 2 would select Sistema2.
					VALLAREXConfigStorage.GetParameter("SOLDEBEX", "connessione", "lastLogin", "default", "0", tipoAmbiente, ref sistemaCorrente);
					// PathShare comes straight from shareSamba with an empty default, and no
					// separator is appended.
					VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + sistemaCorrente, "shareSamba", "default", "", tipoAmbiente, ref PathShare);

					string nomeSistema = "";
					
					VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + sistemaCorrente, "nome", "default", "", tipoAmbiente, ref nomeSistema);
					SIOParameter.NomeSistema = nomeSistema;

					VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + sistemaCorrente, "cmdAttEmulatore", "default", "", tipoAmbiente, ref cmdAttEmulatore);
					// Each %SISTEMA% placeholder is replaced by the system name read above; an
					// empty nome just removes the placeholder.
					cmdAttEmulatore = cmdAttEmulatore.Replace("%SISTEMA%", nomeSistema);
					SIOParameter.CmdAttEmulatore = cmdAttEmulatore;
					
					sValue = string.Empty;
					try
					{
						sValue = Environment.GetEnvironmentVariable("OTTIM_CLIENT_SERVER");
						if (sValue != null)
						{
							if (sValue.ToUpper().Equals("TRUE"))
							{
								SIOParameter.SoldeBexLight = true;
							}
							else
							{
								SIOParameter.SoldeBexLight = false;
							}
						}
						else
						{
							// The per-system ottimizzaColloquio setting decides only when
							// OTTIM_CLIENT_SERVER is unset: si in any letter case gives true,
							// anything else false.
							VALLAREXConfigStorage.GetParameter("SOLDEBEX", "Sistema" + sistemaCorrente, "ottimizzaColloquio", "default", "", tipoAmbiente, ref sValue);
							if (sValue.ToLower().Equals("si"))
							{
								SIOParameter.SoldeBexLight = true;
							}
							else
							{
								SIOParameter.SoldeBexLight = false;
							}
						}
					}
					catch
					{
						// Any exception in the block, including the configuration read, sets the
						// flag to false.
						SIOParameter.SoldeBexLight = false;
					}

					SIOParameter.Framework = "8880";
					SIOParameter.ProductName = "SOLDEBEX";
					SIOParameter.PathApplicativo = PathApplicativo;
					SIOParameter.PathLocale = PathLocale;
					SIOParameter.PathShare = PathShare;
					SIOParameter.PathImg = PathImg;
					SIOParameter.PathBOffice = PathBOffice;

                    break;

				case "8881":// BPOINT grafico

					// Each graphic code sets ProductName before calling ValorizzaPathname, which
					// branches on SIOParameter.ProductName.
					SIOParameter.IsGraphic = true;

					// Code 8881 is stored as Framework 8884 and product BPOINT, so
					// ValorizzaPathname takes its BPOINT branch.
					SIOParameter.Framework = "8884";
					SIOParameter.ProductName = "BPOINT";
					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;
				
				case "8885":// COSMO
					
					SIOParameter.IsGraphic = true;
					
					// Code 8885 is stored as Framework 8881.
					SIOParameter.Framework = "8881";
					SIOParameter.ProductName = "COSMO";
					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;
                
				case "8882":// MITOS

					SIOParameter.IsGraphic = true;


					SIOParameter.Framework = "8882";
					SIOParameter.ProductName = "MITOS";
					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8883":// SOFTSAND

					SIOParameter.IsGraphic = true;

					SIOParameter.Framework = "8883";
					SIOParameter.ProductName = "SOFTSAND";
					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8886":// SISPAC32

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8886";
					SIOParameter.ProductName = "SISPAC32";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8887":// SIS

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8887";
					SIOParameter.ProductName = "SIS";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8888":// GECOCOCO

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8888";
					SIOParameter.ProductName = "GECOCOCO";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8889":// SIP

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8889";
					SIOParameter.ProductName = "SIP";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8890":// JALDAREL770

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8890";
					SIOParameter.ProductName = "JALDAREL770";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8891":// AZIMUT

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8891";
					SIOParameter.ProductName = "AZIMUT";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

				case "8892":// CENTRIC

					SIOParameter.IsGraphic = true;
					SIOParameter.Framework = "8892";
					SIOParameter.ProductName = "CENTRIC";

					ValorizzaPathname(pMessage, SIOParameter.ProductName);
					break;

                case "8894":// STI

                    SIOParameter.IsGraphic = true;
                    SIOParameter.Framework = "8894";
                    SIOParameter.ProductName = "STI";

                    ValorizzaPathname(pMessage, SIOParameter.ProductName);
                    break;

				default:
					// Stops before Initialize and before any layout or render exists; the unknown
					// code is shown in the message.
					throw new Exception("Riconoscimento Framework non identificato.\n(" + framework + ")\nPremere OK per continuare.");

			} // switch(framework)



			// Runs only after the switch has written the SIOParameter values for the chosen code.
			SIOParameter.Initialize();

			// Creo il layout in questo caso vuoto
			_layout = new SispacLayout(_project, "SispacRender", "", null);

			// Seleziono il triple a cui associare il layout
			_render = RenderFactory.GetRender(_layout, pTargetRendering);

			// Avvio il triple
			_render.Start();
            
			// Elaboro il risultato
			_result = new OperationResult();
			return _result;
		} // ExecuteCommand


		/// <summary>
		/// Riempie le parti dei pathname.
		/// </summary>
		void ValorizzaPathname(IOperationMessage pMessage, string pNomeProdotto)
		{
			string sValue = string.Empty;

			// Prendo il pathname dal registry per il client
            VALLAREXConfigStorage.GetParameter(pNomeProdotto, "Client", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref sValue);
			SIOParameter.PathLocale = sValue;
			
            // Appends the pMessag parameter. With Path D:\p and pMessag 01, PathLocale is D:\p\01
            // and PathImg D:\p\01\..\..\img, which resolves to D:\img. That is the same folder the
            // 8893 rule gives for this base.
            SIOParameter.PathLocale = SIOParameter.PathLocale + @"\" + pMessage.GetParameter("pMessag").Value.ToString();
            SIOParameter.PathImg = SIOParameter.PathLocale + @"\..\..\img";

			// Prendo il pathname dal registry per il client
			if (SIOParameter.ProductName == "BPOINT")
			{
                // For BPOINT the application path is PathCosmo, but a set AMB_DUP_BPOINT
                // environment variable replaces it.
                VALLAREXConfigStorage.GetParameter(pNomeProdotto, "Client", "PathCosmo", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref sValue);
				string sValueLettDup = Environment.GetEnvironmentVariable("AMB_DUP_BPOINT");

				// Controllo se il pathname del programmi è stato sovrascritto con chiave passata nel batch di lancio
				if (sValueLettDup!=null)
					sValue = sValueLettDup;
			}
			else
			{   // Prendo il pathname dal registry per il server
                // Other products read the server path from SYSTEM settings first. Getting back the
                // __default_value__ default counts as not found and triggers a second read from
                // CLIENT settings.
                VALLAREXConfigStorage.GetParameter(pNomeProdotto, "Server", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref sValue);

				if (sValue.Equals("__default_value__"))
				{
					// se non trovo il percorso del server tra i parametri comuni lo cerco tra quelli dell'utente
                    VALLAREXConfigStorage.GetParameter(pNomeProdotto, "Server", "Path", "default", "__default_value__", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref sValue);
				}
			}

            // imposto i pathname delle immagini e del bOffice
            SIOParameter.PathApplicativo = sValue;
			// No share path here; the office folder hangs off the application path, so D:\s gives
			// D:\s\prg\com\office.
			SIOParameter.PathShare = string.Empty;
			SIOParameter.PathBOffice = sValue + @"\prg\com\office";
			// Reset first, so in this method an unset OTTIM_CLIENT_SERVER always yields false,
			// unlike the 8893 and 8884 branches, which leave the flag unchanged.
			SIOParameter.SoldeBexLight = false;

			sValue = Environment.GetEnvironmentVariable("OTTIM_CLIENT_SERVER");
			if (sValue != null && sValue.ToUpper().Equals("TRUE"))
			{
				SIOParameter.SoldeBexLight = true;
			}
		}// ValorizzaPathname

		#endregion
	} // Start
} // VALLAREX.SIO.Client.Operation
