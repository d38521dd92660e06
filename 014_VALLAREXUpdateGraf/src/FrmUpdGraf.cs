/*
 * Moves data from a source folder into the WK tree under a destination folder, and can first
 * import records. The constructors fill the fields from arguments or config storage.
 * btnavanti_Click checks the inputs and compares versions against migrainf.ini. If
 * checkBox_ImportAnag is on, it runs clsGetAnag extraction and then a clsInteropBPoint import
 * before CopyArchive and CopyProtezioni. The status file gets returnState: "0" on a failed or
 * abandoned run, "1" after a full copy. pfIsDsInstalled reads a registry-referenced XML file and
 * picks which fields are required and which StartUpdateBP overload is called.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using VALLAREX.UpdateGraf;
using System.Reflection;
using Microsoft.Win32;
using System.Xml;

namespace VALLAREX.UpdateGraf
{
	public partial class FrmUpdGraf : Form
	{
		/// <summary>
		/// With no arguments the log writer gets an empty FileName, and any GetPathDest error is
		/// silently swallowed, leaving the destination box empty.
		/// </summary>
		public FrmUpdGraf()
		{
			InitializeComponent();
			_logfile = new LogWriter();
			_logfile.FileName = String.Empty;
			_logfile.WriteMessage("Inizio Applicazione", "INF");

			_statusfile = new LogWriter();
			// Default status path: for an entry assembly named "Upd" run from C:\App this gives
			// C:\App\Upd.ini.
			_statusfile.FileName = Environment.CurrentDirectory + "\\" + Assembly.GetEntryAssembly().GetName().Name.Trim() + ".ini";


			try
			{
        GetPathDest();

        txtDstPath.Text = pathDst;

        // The designer disables btnDstPath, so the user can browse for a destination only when
        // config storage gave none.
        if (String.IsNullOrEmpty(txtDstPath.Text))
        {
          btnDstPath.Enabled = true;
        }
      }
      catch { }
    }

		/// <summary>
		/// Command-line constructor, positional by index: 1 operator, 2 password, 4 source path, 5
		/// log file name, 6 status file name. Index 0 and index 3 are read but ignored, and extra
		/// arguments fall through the switch.
		/// </summary>
		public FrmUpdGraf(string[] arguments)
		{
			InitializeComponent();
			try
			{
				for (int i = 1; i < arguments.Length; i++)
				{
					switch(i)
					{
						case 1:
							// Surrounding spaces and every double quote are removed, so "\"ROSSI
							// \"" becomes "ROSSI".
							txtUser.Text = arguments[i].Trim().Replace("\"", "");
							break;
						case 2:
							txtPass.Text = arguments[i].Trim().Replace("\"", "");
							break;
						case 4:
							txtSrcPath.Text = arguments[i].Trim().Replace("\"", "");
							break;
						case 5:
							NameLogFile = arguments[i].Trim().Replace("\"", "");
							break;
						case 6:
							NameStatusFile = arguments[i].Trim().Replace("\"", "");
							break;
					}
				}

        // GetPathDest runs before _logfile is created here, so a failure there is shown and
        // setup of the writers still continues.
        try
        {
          GetPathDest();
        }
        catch (Exception exPath)
        {
          MessageBox.Show(exPath.Message);
        }

        txtDstPath.Text = pathDst;

        if (String.IsNullOrEmpty(txtDstPath.Text))
        {
          btnDstPath.Enabled = true;
        }

        _logfile = new LogWriter();
				_logfile.FileName = NameLogFile;

				_statusfile = new LogWriter();
				// An empty or absent sixth argument falls back to the same .ini path the
				// parameterless constructor uses.
				if (NameStatusFile == string.Empty)
				{
					_statusfile.FileName = Environment.CurrentDirectory + "\\" + Assembly.GetEntryAssembly().GetName().Name.Trim() + ".ini";
				}
				else
				{
					_statusfile.FileName = NameStatusFile;
				}
				_logfile.WriteMessage("Inizio Applicazione", "INF");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Runs one full transfer on the UI thread: validation, confirmation, version check,
		/// optional record import, folder copy, then the status write. Each validation failure
		/// shows a message and returns before anything is logged or written.
		/// </summary>
		private void btnavanti_Click(object sender, EventArgs e)
		{
			try
			{
				string errMsg = string.Empty;
                
				
               pathInstSrc = txtSrcPath.Text.Trim();
				 pathDst = txtDstPath.Text.Trim();
				 user = txtUser.Text.Trim();
				 pwd = txtPass.Text.Trim();
				studio = txtTrademark.Text.Trim();

				
				txtStatus.Text = "";

				// controlli preliminari

				if(user == String.Empty)
				{
					MessageBox.Show("Indicare l'operatore",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}
				
				// The missing-field message says "studio" or "trademark" to match the label that
				// FrmUpdGraf_Load sets from the same check.
				if(studio == String.Empty)
				{
				    if (pfIsDsInstalled())
                    {
                        MessageBox.Show("Indicare lo studio", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("Indicare il trademark", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

					return;
				}

				if(pathInstSrc == String.Empty)
				{
					MessageBox.Show("Indicare la cartella origine",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}
                
				if(!Directory.Exists (pathInstSrc))
				{
					MessageBox.Show("Cartella origine inesistente",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}

				if(pathDst == String.Empty)
				{
					MessageBox.Show("Indicare la cartella destinazione",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}

				if(!Directory.Exists (pathDst))
				{
					MessageBox.Show("Cartella destinazione inesistente",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}

				// migrainf.ini must exist in the source root; the version check below reads the
				// same file.
				if(!File.Exists (pathInstSrc + "\\migrainf.ini"))
				{
					MessageBox.Show("La cartella origine non è compatibile con la migrazione. Verificarne il contenuto",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}


				// The four server fields are required whenever the suite config lists neither
				// product, even if the import checkbox is off.
				if(!pfIsDsInstalled())
				{
					if(String.IsNullOrEmpty(textBoxServer.Text))
					{
						MessageBox.Show("Indicare il server di destinazione",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
						return;
					}

					if(String.IsNullOrEmpty(textBoxPort.Text))
					{
						MessageBox.Show("Indicare la porta del servizio di attivazione applicativi",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
						return;
					}
					if(String.IsNullOrEmpty(textBoxPathConf.Text))
					{
						MessageBox.Show("Indicare la configurazione di SP da utilizzare",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
						return;
					}
					if(String.IsNullOrEmpty(textBoxInstPathserver.Text))
					{
						MessageBox.Show("Indicare la directory di instalazione di BpointSP (percorso server).\nes. /u/vallarex/bpointsp (llinux) ; k:\\bpointsp (Windows)",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Hand);
						return;
					}
				}

				if(MessageBox.Show("Si desidera eseguire l'operazione di trasferimento ? ",Application.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question) ==  DialogResult.No)
				{
					return;
				}

				// This runs only after the user confirmed. It rejects overwrite mode when both
				// data checkboxes are cleared, since scelta would then carry no overwrite flag.
				if (checkBox_ImportAnag.Checked && rbyes.Checked && !chkanag.Checked && !chksoc.Checked)
				{
					MessageBox.Show("Indicare almeno una opzione per il caso di ripresa da prodotti complementari", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return; 
				}


				// fine controlli
				_logfile.WriteMessage("Avvio Autenticazione", "INF");

				// Marking the run as started here means closing the form after a failed version
				// check does not write the "no processing" message; the version-check branch
				// writes the status itself.
				ExecutionDone = true;
				_statusfile.Reset();

                // verifica se sono state aggiornate le versioni dei prodotti necessari per l'update
                clsInfoVers cls = new clsInfoVers();
                if (!cls.IsOkMigration(pathInstSrc + "\\migrainf.ini", pathDst, ref errMsg))
				{
					MessageBox.Show(errMsg, Application.ProductName + " - Controllo Versioni fallito", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_logfile.WriteMessage(errMsg, "ERR");
					_logfile.WriteMessage("Controllo Versioni fallito", "ERR");
					_statusfile.WriteMessage(returnState, "");
					return;
				}


				// The inputs and both buttons are locked while the import and the copy run.
				pnlA.Enabled  =false;
				btnavanti.Enabled = false;
				btnesci.Enabled = false;

				if (checkBox_ImportAnag.Checked)
                                {
                                    #region Import anagrafiche
                                    //----------ELABORAZIONE ANAGRAFICHE ----------------------
                                    // prima va fatta la procedura di aggiornamento anagrafiche sul BP
                                    // in quanto tabelle teseo modificate per le anagrafiche hanno impatto diretto su bp

                                    clsGetAnag cAnag = new clsGetAnag();
    cAnag.AnagGetted += new VALLAREX.UpdateGraf.clsGetAnag.GetAnagEventHandler(this.AnagGetted);
    cAnag.PathDati = pathInstSrc;
    cAnag.NameLogFile = NameLogFile;

					_logfile.WriteMessage("Avvio elaborazioni anagrafiche","INF");
					txtStatus.Text = "Avvio elaborazioni anagrafiche";
					// ExecGetAnag reports each record through AnagGetted. A false result stops the
					// run before any folder is copied.
					if(cAnag.ExecGetAnag(pathDst) == true)
					{
						_logfile.WriteMessage("Elaborazioni anagrafiche (ExecGetAnag) completata con successo" ,"INF");

						System.Threading.Thread.Sleep(500);
						this.Refresh();
						
						// Two-character mode passed to StartUpdateBP. rbno gives "B " whatever the
						// checkboxes say. With rbyes: anag only gives "BA", soc only gives "BC",
						// both give "BT" (anag sets "BA", then soc upgrades it).
						string scelta = "B ";
						
						if(rbyes.Checked)
						{
							if(chkanag.Checked)
							{
								scelta = "BA";
							}
							if(chksoc.Checked)
							{
								if(scelta == "BA")
								{
									scelta = "BT";
								}
								else
								{
									scelta = "BC";
								}
							}
						}

						try
						{
							_logfile.WriteMessage("Avvio importazione anagrafiche" ,"INF");

							// If the suite product is found, the short overload gets studio.
							// Otherwise the server, login, port, configuration, trademark, fixed
							// "SP" and server install path are passed instead.
							if(pfIsDsInstalled())
							{
								clsInteropBPoint.StartUpdateBP(scelta,pathInstSrc,pathDst,user,pwd,studio);
							}
							else
							{

                                clsInteropBPoint.StartUpdateBP(scelta, pathInstSrc, pathDst, user, pwd,
                                    textBoxServer.Text, textBoxLogin.Text, textBoxLoginPwd.Text, textBoxPort.Text, textBoxPathConf.Text, txtTrademark.Text, "SP", textBoxInstPathserver.Text);
                            }
							System.Threading.Thread.Sleep(500);
							_logfile.WriteMessage("Operazione Copia completata" ,"INF");
						}
						catch(Exception ex)
						{
							// The buttons are re-enabled and the exception is rethrown to the
							// outer handler, which writes returnState (still "0") to the status
							// file; pnlA is left as it was.
							MessageBox.Show("Errore: " + ex.Message , Application.ProductName , MessageBoxButtons.OK , MessageBoxIcon.Hand);
							_logfile.WriteMessage("Operazione Copia interrotta: " + ex.Message ,"INF");

                            btnavanti.Enabled = true;
                            btnesci.Enabled = true;
                            throw ex;
                        }

					}
					else
					{
						// A failed record extraction is logged and reported; the folder copy is
						// skipped and the failure state is written.
						_logfile.WriteMessage("Elaborazioni anagrafiche (ExecGetAnag) completata con errore" ,"INF");
						MessageBox.Show("Elaborazioni anagrafiche completata con errore", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						btnavanti.Enabled = true;
						btnesci.Enabled = true;
						pnlA.Enabled = true;
						_statusfile.WriteMessage(returnState, "");
						return;
					}

                                        #endregion
                                }

					//----------FINE ELABORAZIONE ANAGRAFICHE
				
				CopyArchive();
                

				btnavanti.Enabled = true;
				btnesci.Enabled = true;
				pnlA.Enabled  = true;

					// returnState becomes "1" only after CopyArchive returns. Errors in the
					// protection step are logged inside CopyProtezioni and do not change this.
					returnState = "1";
					_statusfile.WriteMessage(returnState,"");

					MessageBox.Show("Operazione completata correttamente" , Application.ProductName , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);

			}
			catch(Exception ex)
			{
				// Any exception from the checks, the import or the copy ends here; the status file
				// gets the current returnState.
				MessageBox.Show("Errore durante la fase di aggiornamento: " + ex.Message + Environment.NewLine + ex.StackTrace , Application.ProductName , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                _statusfile.WriteMessage(returnState, "");
            }

        }

        /// <summary>
        /// Looks up the XML file path in the registry and returns "BPOINT" if a Product element
        /// with that name exists under VallarexConfig, else "BPSTUDIO" if that one exists, else "".
        /// If both are listed, "BPOINT" wins. A missing registry value or a missing file throws
        /// instead of returning "".
        /// </summary>
        internal static string pfdsprodname()
        {

            string sVallarexConfig = GetConfigPathInRegistry();

            if (string.IsNullOrEmpty(sVallarexConfig))
            {
                throw new Exception("chiave " + VALLAREX_SUITE_JALDAREL + "\\" + CONFIG_FILE_NAME + " non trovata");
            }

            if (File.Exists(sVallarexConfig) == false)
            {
                throw new Exception("file " + sVallarexConfig + " non trovato");
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(sVallarexConfig);

            if (xmlDoc.SelectSingleNode("VallarexConfig/Product[@name='BPOINT']") != null)
            {
                return "BPOINT";
            }

            if (xmlDoc.SelectSingleNode("VallarexConfig/Product[@name='BPSTUDIO']") != null)
            {
                return "BPSTUDIO";
            }

            return "";
        }


        /// <summary>
        /// True when pfdsprodname finds either product. Every call logs the result through the
        /// static _logfile, and exceptions from pfdsprodname pass through to the caller.
        /// </summary>
        private static bool pfIsDsInstalled()
        {
            bool boReturn = false;

            if( !string.IsNullOrEmpty(pfdsprodname()) )
            {
                boReturn = true;
            }
            _logfile.WriteMessage("pfIsDsInstalled=" + boReturn.ToString(),"INF");

            return boReturn;
        }

        /// <summary>
        /// Reads the value named CONFIG_FILE_NAME under VALLAREX_SUITE_JALDAREL in
        /// HKEY_LOCAL_MACHINE. It returns "" when the key or the value is absent, otherwise the
        /// value's string form.
        /// </summary>
        public static string GetConfigPathInRegistry()
        {
            string sConfigPath = "";

            using (RegistryKey rkLocalMachine = Registry.LocalMachine)
            {
                using (RegistryKey rkSuite = rkLocalMachine.OpenSubKey(VALLAREX_SUITE_JALDAREL))
                {
                    if (rkSuite != null)
                    {
                        object oValue = rkSuite.GetValue(CONFIG_FILE_NAME);
                        if (oValue != null)
                        {
                            sConfigPath = oValue.ToString();
                        }
                    }
                }
            }

            return sConfigPath;
        }


		/// <summary>
		/// Copies up to five subfolders (Teseo, TM, B2, Bilancio, SIAR2003) recursively from the
		/// source root into pathDst\WK with the same names, then the protection files. A missing
		/// source subfolder is skipped without a log line.
		/// </summary>
		private void CopyArchive()
		{
			progressBar1.Value = 0;
			progressBar1.Minimum = 0;
			// The bar counts 0 to NUMPRODGRAF (5). There is one increment before each of the five
			// folders, so it reaches 5 just before SIAR2003 is copied.
			progressBar1.Maximum = NUMPRODGRAF;
			ClsCopy = new ClsCopyDir();
			ClsCopy.Recursive=true;
			ClsCopy.FileCopied+=new ClsCopyDir.FileCopyEventHandler(InCopia);
			txtStatus.Text = "Ripristino - Copia in corso.....";
			_logfile.WriteMessage("Avvio copia cartelle","INF");
			// The copy runs on the UI thread, so DoEvents and Refresh let the status text and bar
			// repaint between steps.
			Application.DoEvents();
			this.Refresh();
			Application.DoEvents();
			progressBar1.Value ++ ;
			this.Refresh();

			System.Threading.Thread.Sleep(500);
			// copia Teseo
			if (Directory.Exists(pathInstSrc + "\\Teseo"))
			{
				ClsCopy.Copy(pathInstSrc + "\\Teseo",pathDst + "\\WK\\Teseo");
				_logfile.WriteMessage("Copiati dati Teseo","INF");
			}

			Application.DoEvents();
			progressBar1.Value ++ ;
			this.Refresh();
			System.Threading.Thread.Sleep(500);
			// copia TuttoModelli
			if (Directory.Exists(pathInstSrc + "\\TM"))
			{
				ClsCopy.Copy(pathInstSrc + "\\TM",pathDst + "\\WK\\TM");
				_logfile.WriteMessage("Copiati dati TuttoModelli","INF");
			}

			Application.DoEvents();
			progressBar1.Value ++ ;
			this.Refresh();
			System.Threading.Thread.Sleep(500);
			// copia Basilea2
			if (Directory.Exists(pathInstSrc + "\\B2"))
			{
				ClsCopy.Copy(pathInstSrc + "\\B2",pathDst + "\\WK\\B2");
				_logfile.WriteMessage("Copiati dati Basilea2","INF");
			}

			Application.DoEvents();
			progressBar1.Value ++ ;
			this.Refresh();
			System.Threading.Thread.Sleep(500);
			// copia Bilancio
			if (Directory.Exists(pathInstSrc + "\\Bilancio"))
			{
				ClsCopy.Copy(pathInstSrc + "\\Bilancio",pathDst + "\\WK\\Bilancio");
				_logfile.WriteMessage("Copiati dati Bilancio","INF");
			}

			Application.DoEvents();
			progressBar1.Value ++ ;
			this.Refresh();
			System.Threading.Thread.Sleep(500);
			// copia Siar
			if (Directory.Exists(pathInstSrc + "\\SIAR2003"))
			{
				ClsCopy.Copy(pathInstSrc + "\\SIAR2003",pathDst + "\\WK\\SIAR2003");
				_logfile.WriteMessage("Copiati dati Siar","INF");
			}

			// copia protezioni
			CopyProtezioni();
		}

		/// <summary>
		/// Works only when the source has a PROT folder. Each key file is copied only when the
		/// target is missing or still empty, so keys already in place are kept. The first exception
		/// is logged and ends the step, so later files are not tried.
		/// </summary>
		private void CopyProtezioni()
		{
			bool copiaProt = false;
			try
			{
				// protezioni
				if(Directory.Exists(pathInstSrc + "\\PROT"))
				{
					if(File.Exists(pathInstSrc + "\\PROT\\chiavebite.txt"))
					{
						copiaProt = true;
						// A zero-length target counts as missing, and the copy overwrites it
						// (overwrite flag true).
						if(File.Exists(pathDst + "\\WK\\TESEO\\chiavebite.txt") && new FileInfo(pathDst + "\\WK\\TESEO\\chiavebite.txt").Length > 0)
						{
							copiaProt = false;
						}
                        if (copiaProt)
                        {
                            _logfile.WriteMessage("Copia file protezione TESEO (1)", "INF");
                            File.Copy(pathInstSrc + "\\PROT\\chiavebite.txt", pathDst + "\\WK\\TESEO\\chiavebite.txt", true);
                        }
					}
					if(File.Exists(pathInstSrc + "\\PROT\\protteseo.txt"))
					{
						copiaProt = true;
						if(File.Exists(pathDst + "\\WK\\TESEO\\prg\\etc\\protteseo.txt") && new FileInfo(pathDst + "\\WK\\TESEO\\prg\\etc\\protteseo.txt").Length > 0)
						{
							copiaProt = false;
						}
                        if (copiaProt)
                        {
                            _logfile.WriteMessage("Copia file protezione TESEO (2)", "INF");
                            File.Copy(pathInstSrc + "\\PROT\\protteseo.txt", pathDst + "\\WK\\TESEO\\prg\\etc\\protteseo.txt", true);
                        }
					}
					if(File.Exists(pathInstSrc + "\\PROT\\chiavesiar.txt"))
					{
						copiaProt = true;
						if(File.Exists(pathDst + "\\WK\\SIAR2003\\chiavesiar.txt") && new FileInfo(pathDst + "\\WK\\SIAR2003\\chiavesiar.txt").Length > 0)
						{
							copiaProt = false;
						}
                        if (copiaProt)
                        {
                            _logfile.WriteMessage("Copia file protezione SIAR", "INF");
                            File.Copy(pathInstSrc + "\\PROT\\chiavesiar.txt", pathDst + "\\WK\\SIAR2003\\chiavesiar.txt", true);
                        }
					}
					if (Directory.Exists(pathInstSrc + "\\PROT\\Protbil_tutbil"))
					{
						// Forward slashes are turned into backslashes so the name after the last
						// backslash is the bare file name, for example "a/b\\x.ini" gives "x.ini".
						string[] filesBil = Array.ConvertAll(Directory.GetFiles(pathInstSrc + "\\PROT\\Protbil_tutbil"), f => f.Replace('/', '\\'));
						for (int i = 0; i <= filesBil.GetUpperBound(0); i++)
						{
							copiaProt = true;
							string nomeFile = filesBil[i].Substring(filesBil[i].LastIndexOf('\\') + 1);
							// These targets go to pathDst\Protbil_tutbil, not under WK. A file is
							// kept when its Protezione/Chiave entry is non-blank after trimming.
							if ( File.Exists( pathDst + "\\Protbil_tutbil\\" + nomeFile ) && new clsini(pathDst + "\\Protbil_tutbil\\" + nomeFile).IniReadValue("Protezione", "Chiave").Trim().Length > 0)
							{
								copiaProt = false;
							}
							if (copiaProt)
							{
								File.Copy(filesBil[i],pathDst + "\\Protbil_tutbil\\" +  nomeFile,true);
							}
						}
						_logfile.WriteMessage("Copia files protezione BILANCIO/BASILEA","INF");
					}
					if(File.Exists(pathInstSrc + "\\PROT\\ute_25.ini"))
					{
						copiaProt = true;
						// If the target ute_25.ini already has a line that is exactly "[T]" after
						// trimming, it is left unchanged.
						if(File.Exists(pathDst + "\\WK\\TM\\P\\ute_25.ini"))
						{
							using(StreamReader fileData = File.OpenText(pathDst + "\\WK\\TM\\P\\ute_25.ini") )
							{
								string dataLine;
								while ((dataLine = fileData.ReadLine()) != null)
								{
									if(dataLine.Trim() == "[T]")
									{
										copiaProt = false;
										break;
									}
								}
								fileData.Close();
							}
						}
						if(copiaProt)
						{
							if(!File.Exists( pathDst + "\\WK\\TM\\P\\ute_25.ini"))
							{
								File.CreateText(pathDst + "\\WK\\TM\\P\\ute_25.ini").Dispose();
							}
							StreamWriter myFileRessult;
							using(StreamReader fileData = File.OpenText(pathInstSrc + "\\Prot\\ute_25.ini"))
							{
								// Copies from the first "[T]" line to the end of the source,
								// because IsTargBlock is never reset. For source lines
								// "[A]","x=1","[T]","k=2","[Z]" the target gets "[T]","k=2","[Z]"
								// appended.
								bool IsTargBlock = false;
								
								string dataLine;
								myFileRessult = File.AppendText(pathDst + "\\WK\\TM\\P\\ute_25.ini");
								
								while ((dataLine = fileData.ReadLine()) != null)
								{
									
									if(dataLine.Trim() == "[T]")
									{
										IsTargBlock = true;
									}
										
									if(IsTargBlock)
									{
										myFileRessult.WriteLine(dataLine);
									}
								}
								
								fileData.Close();
								myFileRessult.Close();
							}
							_logfile.WriteMessage("Copia file protezione TM","INF");
						}
					}
				}
			}
			catch(Exception ex)
			{
				_logfile.WriteMessage("Errore in copia files protezione=" + ex.Message ,"ERR");
			}
		}

		/// <summary>
		/// FileCopied handler called by ClsCopyDir for each file. The 100 ms pause per file adds 10
		/// seconds for every 100 files.
		/// </summary>
		private void InCopia(string Nomefile)
		{
			txtStatus.Text = "Copia di: " + Nomefile;
			Application.DoEvents();
			this.Refresh();
			System.Threading.Thread.Sleep(100);
		}

		/// <summary>
		/// AnagGetted handler for each extracted record: shows the name, logs it, and pauses 100
		/// ms.
		/// </summary>
		private void AnagGetted(string NomeAnag)
		{
			txtStatus.Text = "Anag: " + NomeAnag;
			_logfile.WriteMessage("Anag: " + NomeAnag,"INF");
			Application.DoEvents();
			this.Refresh();
			System.Threading.Thread.Sleep(100);
		}

		private void rbno_CheckedChanged(object sender, EventArgs e)
		{
			if(rbno.Checked)
			{
				rbyes.Checked = false;
			}
		}

		private void chkanag_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void chksoc_CheckedChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Writes returnState (still "0") only when the transfer was never started, so a run that
		/// started and ended keeps its own status line.
		/// </summary>
		private void FrmUpdGraf_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(!ExecutionDone)
			{
				_logfile.WriteMessage("Uscita dall'applicazione. Nessuna elaborazione eseguita","ERR");
				_statusfile.WriteMessage(returnState,"");
			}
		}

		private void btnesci_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnSrcPath_Click(object sender, EventArgs e)
		{
			// The browse dialog opens at the path already typed, and Cancel leaves the box
			// unchanged.
			DialogDir.SelectedPath = txtSrcPath.Text;
			if(DialogDir.ShowDialog() == DialogResult.OK)
			{
				txtSrcPath.Text = DialogDir.SelectedPath;
			}		
		}

		private void btnDstPath_Click(object sender, EventArgs e)
		{
			DialogDir.SelectedPath = txtDstPath.Text;
			if(DialogDir.ShowDialog() == DialogResult.OK)
			{
				txtDstPath.Text = DialogDir.SelectedPath;
			}		
		}

		private void FrmUpdGraf_Load(object sender, EventArgs e)
		{
			// With a suite product installed, the third credential field is relabeled "Studio";
			// otherwise it keeps the designer text "Trademark".
			if(pfIsDsInstalled())
			{
				labeltrademarkOStudio.Text = "Studio";
			}
		}

    private void GetPathDest()
    {
      string valore = string.Empty;
      // pathDst is cleared first, so if GetParameter throws, callers see an empty destination
      // rather than an older value.
      pathDst = string.Empty;
      VALLAREXConfigStorage.GetParameter("SYSTEM", "Complementary_Products", "Integration", "Path", string.Empty, VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref valore);
      pathDst = valore;
    }

    private void FrmUpdGraf_Shown(object sender, EventArgs e)
		{
		}

		private void txtDstPath_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void FrmUpdGraf_Activated(object sender, EventArgs e)
		{
			// Forces a repaint each time the form gains focus.
			Application.DoEvents();
			this.Refresh();
		}

		/// <summary>
		/// Turning the import on enables the options group and checks both data boxes. The
		/// credential group is always shown, and the server group only when no suite product is
		/// found. Turning it off clears both boxes and hides both groups.
		/// </summary>
		private void checkBox_ImportAnag_CheckedChanged(object sender, EventArgs e)
		{
			groupBox1.Enabled = checkBox_ImportAnag.Checked;
			if (checkBox_ImportAnag.Checked)
			{
				chkanag.Checked = true;
				chksoc.Checked = true;

				groupBox3.Enabled = true;

				if( !(pfIsDsInstalled()))
				{
					groupBox2.Enabled = true;
					groupBox2.Visible = true;
				}
				groupBox3.Enabled = true;
				groupBox3.Visible = true;
            }
			else 
			{
				chkanag.Checked = false;
				chksoc.Checked = false;
                groupBox3.Enabled = false;
                groupBox3.Visible = false;
				groupBox2.Visible = false;
				groupBox2.Enabled = false;

			}
		}

		/// <summary>
		/// Both data checkboxes are locked checked unless overwrite is chosen, so "don't overwrite"
		/// mode always covers both kinds of data on screen.
		/// </summary>
		private void rbyes_CheckedChanged(object sender, EventArgs e)
		{
			if (!rbyes.Checked)
			{
				chksoc.Checked = true;
				chkanag.Checked = true;

				chksoc.Enabled = false;
				chkanag.Enabled = false;

			}
			else
			{
				chksoc.Enabled =true ;
				chkanag.Enabled =true ;

			}
		}


	}
}
