/*
 * Defines the base for host-driven client operations and the commands that open a layout, display
 * it, switch tabs, set guide state and end a session. Each command reads its inputs from an
 * IOperationMessage: pProject, pId and an optional pVersion name a layout, and pParameter carries
 * an array of byte arrays decoded through Utils. The base class turns those names into a layout
 * identifier, asks LayoutManagerFactory for the matching manager, and loads the layout from it.
 * Several commands share static state, notably one display timer for all subclasses and the global
 * SIOParameter settings, so results depend on the order in which commands arrive.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Descrizione di riepilogo per Operation.
	/// </summary>
	public abstract class Operation : IOperation
	{
		protected string _project;
		protected ILayout _layout;
		protected IRender _render;
		protected IOperationResult _result;
		/// <summary>
		/// Static and shared by every operation subclass; only the Display constructor creates it,
		/// so it stays null until the first Display exists.
		/// </summary>
		protected static Timer _displayTimer;

		/// <summary>
		/// The result under the names that operations written for another version of this class use.
		/// </summary>
		protected IOperationResult b { get { return _result; } set { _result = value; } }
		protected IOperationResult OperationResult { get { return _result; } set { _result = value; } }

		protected ILayoutManager GetLayoutManager(IOperationMessage pMessage)
		{
			//Prendo l'identificativo del layout
			ILayoutIdentifier li = GetLayoutId(pMessage);
			//Prendo l'oggetto gestore della tipologia di layout
			ILayoutManager lyMan = LayoutManagerFactory.GetLayoutManager(li);
			return lyMan;
		}
		
		/// <summary>
		/// With OperationMessage, a missing pProject or pId makes GetParameter return null and
		/// reading Value throws; pVersion is optional and becomes an empty string when absent.
		/// </summary>
		protected ILayoutIdentifier GetLayoutId(IOperationMessage pMessage)
		{
			//Prendo l'identificativo del layout
			string prj = (string) pMessage.GetParameter("pProject").Value;
			string id = (string) pMessage.GetParameter("pId").Value;
			string ver = "";
			if(pMessage.GetParameter("pVersion") != null)
			{
				ver = (string) pMessage.GetParameter("pVersion").Value;
			}

			ILayoutIdentifier li = new LayoutId(prj, id, ver);
			return li;
		}

		/// <summary>
		/// The identifier is built twice, once inside GetLayoutManager and once here, from the same
		/// message parameters; the manager's answer is returned as is, and Display treats null as a
		/// layout that was never opened.
		/// </summary>
		protected ILayout GetLayout(IOperationMessage pMessage)
		{
			//Prendo l'oggetto gestore della tipologia di layout
			ILayoutManager lyMan = GetLayoutManager(pMessage);
			//Prendo l'identificativo del layout
			ILayoutIdentifier li = GetLayoutId(pMessage);

			ILayout ly = lyMan.GetLayout(li);
			return ly;
		}

		public abstract IOperationResult ExecuteCommand(IOperationMessage pMessage);
	}

	public class Open : Operation
	{
		/// <summary>
		/// These statics live only for one ExecuteCommand call and are cleared at its end, but they
		/// keep their values if Open throws first.
		/// </summary>
		protected static System.IO.Stream _stream;
		protected static ILayoutIdentifier _layoutId;
		protected static ILayoutManager _layoutManager;

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			_layoutId = GetLayoutId(pMessage);
			_layoutManager = GetLayoutManager(pMessage);
			_stream = (System.IO.Stream) pMessage.GetParameter("pLayoutStream").Value;
			String ly_id = _layoutId.GetId();
			// An id such as "menu001.xml" (4 + 3 + 4 = 11 characters) is recorded as the current
			// menu file before opening; "menu01.xml" or "menu0001.xml" leave the setting
			// unchanged.
			if (ly_id.StartsWith ("menu") && ly_id.EndsWith (".xml") && ly_id.Length == 11)
				SIOParameter.FRM_MENUXML = ly_id;
			_layoutManager.Open(_layoutId, _stream);

			_stream = null;
			_layoutId = null;
			_layoutManager = null;
			// Returns null rather than a result object.
			return null;
		}
	}

	public class End : Operation
	{
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Prendo il progetto e identifico il layout (mediante multilayout)
			_project = (string) pMessage.GetParameter("pProject").Value;
			// A layout is built here only to obtain the main render, which is ended before any
			// file cleanup.
			_layout = new SispacLayout(_project, "SispacRender", "", null);
			_render = RenderFactory.GetRender(_layout);
			_render.End();
			_result = new OperationResult();
            try
            {
                // The temporary directory is deleted recursively only when Framework equals this
                // value; any failure, including an unset variable, is swallowed so the session
                // still ends.
                if (SIOParameter.Framework.Equals("8880"))
                {
                    String directory = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                    Directory.Delete(directory, true);
                }
            }
            catch
            {
                //attenzione alla gestione dei messaggi di errore
        }

            GenericFunctions.Reset();

            // ope.txt, one level above the temporary directory, holds pipe-separated lines; this
            // block rewrites it without this session's lines and notes whether any remaining line
            // still names the favourites file.
            if (File.Exists(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope.txt"))
            {
                try
                {
                    StreamReader sr = new StreamReader(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope.txt");
                    StreamWriter sw = File.AppendText(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope2.txt");
                    string line;
                    string[] csv;
                    bool found = false;
                    String pref = System.IO.Path.GetFileNameWithoutExtension(SIOParameter.PreferitiFileName);
                    // The key is trademark, operator and temporary directory joined by pipes, so
                    // only lines starting with all three are dropped; the same operator in another
                    // directory is kept.
                    String trad_comp_oper = SIOParameter.ClientTrademark + "|" + SIOParameter.ClientOperatore + "|" + Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                    while ((line = sr.ReadLine()) != null)
                    {

                        csv = line.Split('|');
                        if (!line.StartsWith(trad_comp_oper))
                        {
                            sw.WriteLine(line);//conserva tutto,tranne la riga inerente alla sessione che sta per terminare
                            // Field 3 of each kept line is compared with the favourites file name
                            // without extension; a kept line with fewer than four fields throws,
                            // and the outer catch then leaves ope.txt unchanged.
                            if (csv[3].Equals(pref))
                                found = true;//mi segno che è presente un legame tra operatore e preferiti
                        }
                    }

                    sw.Close();
                    sr.Close();

                    // The overwrite comes after both streams are closed, so the writer has flushed
                    // ope2.txt and the reader has released ope.txt.
                    File.Copy(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope2.txt", Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope.txt", true);
                    File.Delete(Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\..\ope2.txt");

                    // When no other line names the favourites file, it is deleted; a failed delete
                    // is ignored.
                    if (!found)//se non ho mai trovato il legame tra preferiti e operatore cancello il file dei preferiti
                    {
                        try
                        {
                            File.Delete(SIOParameter.PreferitiFileName);
                        }
                        catch { }//l'errore non può crearci problemi
                    }
                }
                catch { }
            }

            // The result is returned even when the file cleanup failed.
            return _result;
		}
	}

	public class EnableGO : Operation
	{
		/// <summary>
		/// Index into pParameter of the byte array that holds the guide value.
		/// </summary>
		protected const int PARAM = 3;
		protected IOperationResult _result;

		public EnableGO()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			System.Array _params = (System.Array) pMessage.GetParameter("pParameter").Value;
			byte[] guida = (byte[]) _params.GetValue(PARAM);

			string value;
			bool[] C = new bool[1];

			// Characters 0–5 go to ApplicativoGuidaOperativa and 6–7 to QuadroGuidaOperativa, so a
			// value shorter than 8 characters makes Substring throw; six spaces mark the guide
			// closed and anything else opens it.
			value = Utils.BAToString(guida, C);
			if(value != null && !value.Equals(""))
			{				
				SIOParameter.ApplicativoGuidaOperativa = value.Substring(0, 6);
				SIOParameter.QuadroGuidaOperativa = value.Substring(6, 2);
				if(SIOParameter.ApplicativoGuidaOperativa.Equals("      "))
				{
					SIOParameter.StatoGuidaOperativa = SIOParameter.GuideState.Closed;
				}
				else
				{
					SIOParameter.StatoGuidaOperativa = SIOParameter.GuideState.Opened;
				}
			}
			// A null or empty value leaves every guide setting unchanged but still returns a
			// result.
			return new OperationResult();
		}
	}

	public class ChangeTabPage : Operation
	{
		protected Array _parametri;
		protected string _layoutId;
		protected string _controlId;
		protected SispacXmlLayout _lyt;
		protected Hashtable _container;
		protected System.Windows.Forms.Control _control;

		public ChangeTabPage()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// Elements 4, 5 and 6 of pParameter carry the layout id, control id and tab page name,
			// in that order.
			_parametri  = (System.Array) pMessage.GetParameter("pParameter").Value;
			_layoutId   = Utils.BAToString((Byte[]) _parametri.GetValue(4));
			_controlId  = Utils.BAToString((Byte[]) _parametri.GetValue(5));
			string page = Utils.BAToString((Byte[]) _parametri.GetValue(6));

			//Prendo il layout xml
			_lyt        = (SispacXmlLayout) SispacLayoutManager.GetLayout(_layoutId);

			//Prendo il controllo
			_container  = _lyt.ControlsHashtable;
			// The control is looked up by id in the layout's control table; an unknown id gives
			// null and ends in the exception below.
			_control    = (System.Windows.Forms.Control)_container[_controlId];

			if(_control != null && _control is System.Windows.Forms.TabControl)
			{
				// The render's tab click handler is detached around SelectTab so the programmatic
				// switch does not run it, then reattached.
				SispacXmlRender sxr = (SispacXmlRender)(RenderFactory.GetRender(_lyt));
				sxr.RemoveTabControlClick((TabControl)_control);
				((System.Windows.Forms.TabControl)_control).SelectTab(page);
				sxr.AddTabControlClick((TabControl)_control);
			}
			else
				throw new Exception("Chiamata SIO-PARAM-VAR ChangeTabPage: Il controllo " + _controlId + " del formato " + _layoutId +" non e' un TabControl");

			return null;
		}
	}

	public class Display : Operation
	{
		/// <summary>
		/// Static, so shared by all Display and ShowFields instances; set to the layout id each
		/// time a non-xml layout with matching ids is shown.
		/// </summary>
		protected static string _currentLayoutDisplayed = "";

		public Display()
		{
			// Only the first Display constructed creates the timer; later instances reuse it, and
			// the Tick handler stays bound to that first instance, so Refresh uses that instance's
			// _render.
			if (_displayTimer == null)
			{
				//Inizializzazione del Timer
				//Attenzione, il Timer non è in multithread
				_displayTimer = new Timer();
				// One tick fires 700 milliseconds after Start; the handler stops the timer first,
				// so each Start yields a single refresh.
				_displayTimer.Interval = 700;
				_displayTimer.Tick += new System.EventHandler(DisplayTimer_Tick);
			}
		}
		private void DisplayTimer_Tick(object sender, EventArgs e)
		{
			_displayTimer.Stop();
			try
			{	//forzo il refresh delle label di linea 24
				// Any exception thrown by Refresh is swallowed.
				if((_render!=null) && (_render is SispacMainRender))
					((SispacMainRender) _render).Refresh();
			}
			catch
			{
				//attenzione alla gestione dei messaggi di errore
			}

		}

		/// <summary>
		/// Each of these predicates tests only the first byte of element 2 of pParameter, the
		/// element ExecuteCommand decodes as the refresh code; an empty array there throws.
		/// </summary>
		protected bool CasoAzzeraScroll(System.Array pParametri)
		{
			byte[] isAzzeraScroll = (byte[]) pParametri.GetValue(2);
			if(isAzzeraScroll[0] == 48)
			{
				return true;
			}
			return false;
		}

		protected bool CasoSetScrollAvanti(System.Array pParametri)
		{
			byte[] isSetScrollAvanti = (byte[]) pParametri.GetValue(2);
			if(isSetScrollAvanti[0] == 65)
			{
				return true;
			}
			return false;
		}

		protected bool CasoSetScrollIndietro(System.Array pParametri)
		{
			byte[] isSetScrollIndietro = (byte[]) pParametri.GetValue(2);
			if(isSetScrollIndietro[0] == 73)
			{
				return true;
			}
			return false;
		}

		protected bool CasoEmettiSuono(System.Array pParametri)
		{
			byte[] isEmettiSuono = (byte[]) pParametri.GetValue(2);
			if(isEmettiSuono[0] == 66)
			{
				return true;
			}
			return false;
		}

		protected bool CasoEseguiRefresh(System.Array pParametri)
		{
			byte[] isEseguiRefresh = (byte[]) pParametri.GetValue(2);
			if(isEseguiRefresh[0] == 83)
			{
				return true;
			}
			return false;
		}

		protected bool CasoModificaFormato(System.Array pParametri)
		{
			byte[] isModificaFormato = (byte[]) pParametri.GetValue(2);
			if(isModificaFormato[0] == 77)
			{
				return true;
			}
			return false;
		}

		protected bool CasoDisplayStringa(System.Array pParametri)
		{
			byte[] isDisplayStringa = (byte[]) pParametri.GetValue(2);
			if(isDisplayStringa[0] == 32)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True for a layout with more than one Ripetizioni unless element 2 marks a display-string
		/// call; such non-xml layouts skip the ShowSispacLayout redraw.
		/// </summary>
		protected bool CasoFormatoScroll(System.Array pParametri, SispacLayout sl)
		{
			if(!CasoDisplayStringa(pParametri) && sl.Ripetizioni > 1)
				return true;

			return false;
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Prendo il progetto
			string msg_end_call = Utils.BAToString (SIOEndCall.Messaggio);
			_project = (string) pMessage.GetParameter("pProject").Value;
			System.Array _params = (System.Array) pMessage.GetParameter("pParameter").Value;
			//preleviamo il messaggio di fine scenario e facciamo logica di guida operativa					
			string value;
			bool[] C = new bool[1];
			byte[] ba_guida = VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.Messaggio;
			value = Utils.BAToString(ba_guida, C);
			if(value != null && !value.Equals("") && value.StartsWith("<<#@#"))
			{				
				SIOParameter.ApplicativoGuidaOperativa = value.Substring(5, 6);
				SIOParameter.QuadroGuidaOperativa = value.Substring(11, 2);
				if(SIOParameter.ApplicativoGuidaOperativa != "      ")
				{
					SIOParameter.StatoGuidaOperativa = SIOParameter.GuideState.Opened;
				}
				else
				{
					SIOParameter.StatoGuidaOperativa = SIOParameter.GuideState.Closed;
				}
			}


			// The beep check runs first for any length; after it the branch is picked by
			// pParameter length: 4 with a plain end message, 3 to erase the screen, more than 4 to
			// display a layout.
			if(CasoEmettiSuono(_params))
			{
				// One beep per element from index 2 to the second-to-last: with 5 elements i takes
				// 2 and 3, so two beeps.
				for(int i = 2; i < _params.Length - 1; i++)
				{
					Win32.Beep(500, 10);
				}
				return null;
			}
			else if(_params.Length == 4 && msg_end_call != null && !msg_end_call.Equals("") &&!msg_end_call.StartsWith("<<#@#"))
			{
				// _render is whatever an earlier command left on this instance; if it is null or
				// neither render type, nothing is shown.
				if(_render is SispacMainRender)
				{
					((SispacMainRender)_render).DisplayLinea24Msg(msg_end_call);
				}
				else
					if(_render is SispacXmlRender)
				{
					IRender ir = RenderFactory.GetMainRender();
					((SispacMainRender)ir).DisplayLinea24Xml(msg_end_call);
				}
				
			}
			else
			if(_params.Length == 3)
			{
				//Prendo il multilayout
				_layout = new SispacLayout(_project, "SispacRender", "", null);
				//Prendo l'oggetto render specifico
				_render = RenderFactory.GetRender(_layout);
				ShowSispacLayout sl = new ShowSispacLayout(_render);
				OperationResult or = (OperationResult) sl.EraseScreen();
				if(_render is SispacMainRender)
					((SispacMainRender)_render).ResetInvalidateArea();
				_render.Show(null);
				return or;
			
			}	
			else if(_params.Length > 4)
			{
				// Element 3 is the target layout id, element 4 a second id compared with it below,
				// and element 2 the refresh code.
				string lyid = Utils.BAToString((Byte[]) _params.GetValue(3));
				string lyid2 = Utils.BAToString((byte[]) _params.GetValue(4));
				string refresh = Utils.BAToString((Byte[]) _params.GetValue(2));
		
				// For xml layouts, five-element calls with refresh S, N or 0, and any
				// modify-format call, return before the layout is loaded.
				if(Utils.IsXmlLayout(lyid))
				{
					if(_params.Length == 5)
					{
						if(refresh.Equals("S") || refresh.Equals("N"))
						{
							return new OperationResult();
						}
					}
					if(_params.Length == 5 && refresh.Equals("0"))
					{
						return new OperationResult();
					}
					if(CasoModificaFormato(_params))
						return new OperationResult();
				}
				//Prendo l'identificativo del layout
				pMessage.AddParameter("pId", lyid);
				_layout = GetLayout(pMessage);
				if(_layout == null)
				{
					throw new Exception("Operazione di display su formato " + 
										lyid +
										" non aperto");
				}
				// With five elements, S or N erases and reshows the layout, 0 unscrolls it when it
				// repeats and has scrolled, and any other code returns without drawing.
				if(_params.Length == 5)
				{
					if(refresh.Equals("S") || refresh.Equals("N"))
					{
						// Erasing uses the previous _render before it is replaced with the
						// layout's own render.
						ShowSispacLayout sh = new ShowSispacLayout(_render, _layout);
						OperationResult or = (OperationResult) sh.EraseLayout();
						//Prendo l'oggetto render specifico
						_render = RenderFactory.GetRender(_layout);
						_render.Show(_layout);
						return or;
					}
				}
				if(_params.Length == 5 && refresh.Equals("0"))
				{
					if(((SispacLayout) _layout).Ripetizioni > 1 && ((SispacLayout) _layout).ContaScroll > 0)
					{
						ShowSispacFields sfScroll = new ShowSispacFields(_render, _layout);
						sfScroll.Scroll((SispacLayout) _layout, SIOConst.ComandiScroll.UNSCROLL);
					}
					return new OperationResult();
				}
				if(_params.Length == 5)
				{
					return new OperationResult();
				}
				//controlliamo se sono nello stesso multiformato
				//Se sono nello stesso multiformato controlliamo se è un comando speciale, 
				//se è un comando speciale eseguiamo ShowLayout che esegue un refresh.
				//In caso contrario muoviamo un campo e quindi viene eseguito ShowFields
				if(lyid.Equals(lyid2))
				{
					//Se il layout è di tipo xml eseguo il metodo Visible con il parametro
					if(Utils.IsXmlLayout(lyid))
					{
						if(refresh.Equals("H"))
						{
							_render=RenderFactory.GetRender(_layout);
							((SispacXmlRender)_render).Visible(_layout, null, false);
							return null;
						}
						else if(refresh.Equals("V"))
						{
							_render=RenderFactory.GetRender(_layout);
							((SispacXmlRender)_render).Visible(_layout, null, true);
							return null;
						}
						ShowLayout sh = new ShowLayout();
						// With six elements the ShowLayout result is returned; with more, control
						// falls through to the modify-format check and field display.
						if(_params.Length == 6)
						{
							return sh.ExecuteCommand(pMessage);
						}
						else
						{
							sh.ExecuteCommand(pMessage);
						}
					}
					else
					{
						if(!CasoFormatoScroll(_params, (SispacLayout) _layout))
						{
							_currentLayoutDisplayed = lyid;
							ShowLayout sh = new ShowSispacLayout(_render, _layout);
							// pRefresh passes the refresh code to ShowSispacLayout through the
							// message.
							pMessage.AddParameter("pRefresh", refresh);
							//Prendo l'oggetto render specifico
							_render = RenderFactory.GetRender(_layout);
							if(_params.Length == 6)
							{
								OperationResult or = (OperationResult) sh.ExecuteCommand(pMessage);
								_render.Show(_layout);
								// Starting only an idle timer means displays arriving within 700
								// ms share one refresh.
								if(!_displayTimer.Enabled)
								{
									_displayTimer.Start();
								}
								return or;
							}
							else
							{
								sh.ExecuteCommand(pMessage);
							}
							_render.Show(_layout);
						}
					}
				}
				else
				{
					//Se il layout è di tipo xml eseguo il metodo Visible con il parametro
					if(Utils.IsXmlLayout(lyid))
					{
						// Different ids: in an xml layout H and V hide or show the part named by
						// the second id; other codes and non-xml layouts go on to field display.
						if(refresh.Equals("H"))
						{
							_render=RenderFactory.GetRender(_layout);
							((SispacXmlRender)_render).Visible(_layout, lyid2, false);
							return null;
						}
						else if(refresh.Equals("V"))
						{
							_render=RenderFactory.GetRender(_layout);
							((SispacXmlRender)_render).Visible(_layout, lyid2, true);
							return null;
						}
					}
				}
				//Verifico se sono State modificate la righe del formato
				if(CasoModificaFormato(_params))
				{
					//aggiornamento format
					UpdateSispacLayout sul = new UpdateSispacLayout(_layout);
					return sul.ModifyLayout(_params);
				}
				//x format multiplo
				lyid = Utils.BAToString((Byte[]) _params.GetValue(3));
				_render = RenderFactory.GetRender(_layout);
				ShowSispacFields sf = new ShowSispacFields(_render, _layout);
				sf.Show(_params);
				// Field display schedules a refresh unless element 2 marks a display-string call.
				if(!_displayTimer.Enabled)
				{
					if(!CasoDisplayStringa(_params))
					{
						_displayTimer.Start();
					}
				}
				
			}
			// Paths that draw fields, or fall through without a match, return null.
			return null;
		}
	}

	public class ShowFields : Display
	{
		public ShowFields()
		{
		}

		/// <summary>
		/// Loads the message's layout and its render into the inherited fields and returns a new
		/// result without calling the render.
		/// </summary>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Prendo il progetto
			_project = (string) pMessage.GetParameter("pProject").Value;
			//Prendo il layout
			_layout = GetLayout(pMessage);
			//Prendo l'oggetto render specifico
			_render = RenderFactory.GetRender(_layout);
			System.Array _params = (System.Array) pMessage.GetParameter("pParameter").Value;
			string id1 = Utils.BAToString((Byte[]) _params.GetValue(3));
			string id2 = Utils.BAToString((Byte[]) _params.GetValue(4));
			if(!id1.Equals(id2))
			{
				int pos1 = ((SispacLayout) _layout).GetFieldIndex(id2);
			}
			_result = new OperationResult();
			return _result;
		}
	}

	
}
