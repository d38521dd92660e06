/*
 * Runs a list-help screen, choosing its work from a numeric sub-function code in parameter slot 2.
 * Code 1 opens the layout and shows the render. Code 2 adds rows until a row starting with
 * "FineLista" arrives, then waits for input. Codes 9 and 11 also wait for input, and code 9 first
 * applies a title and four flags. The remaining codes either reset the list or reply with the
 * value 9 in slot 2 and "PREN" in slot 3. Replies go back in the same array, in slots 2, 3 and 5.
 * Codes 3 to 17 cast _layout or _render as already set, so they rely on an earlier code 1 or 2
 * call.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	/// <summary>
	/// Descrizione di riepilogo per BarchelpEcp.
	/// </summary>
	public class BarchelpEcp : Operation {
		#region Costanti
		/// <summary>
		/// Width of the title at the start of the code 9 status string; the four one-character
		/// flags follow it at offsets 35 to 38.
		/// </summary>
		protected const int TITOLO_ELENCO_LENGTH = 35;
		#endregion

		#region Variabili protette
		protected IOperationResult _result;
		#endregion
		
		public BarchelpEcp() {
		}
		
		#region Metodi ereditati dalla classe base astratta Operation
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			_result = new OperationResult();
			Array	par	= (Array) pMessage.GetParameter("pParameter").Value;
			// Int32.Parse throws if slot 2 does not hold digits.
			int		SubFuncion	= Int32.Parse(Client.Libraries.Utilities.Utils.BAToString((byte[])par.GetValue(2)));
			int		Action		= -1;
			int		NumRecori	=  0;
			// Character code 32, a space, is what FormatReturnValue appends as the key in the
			// default reply.
			int		key			= 32;
			string	acceptValue	= null;

			// These three entries are added to the message before it is passed to GetLayoutId,
			// GetLayoutManager and GetLayout.
			pMessage.AddParameter("pProject", "SISPAC.BarcHelp");
			pMessage.AddParameter("pId", "SispacBarcHelpEcpRender");
			pMessage.AddParameter("pVersion", "");

			switch (SubFuncion)
			{
				case 1:
					/* La 1 serve per la costruzione del layout */

					if (par.Length == 6 + Client.Libraries.Utilities.Utils.TestSioEndCall(par))
					{
						// Runs only when the array has exactly 6 entries plus the end-call
						// adjustment; otherwise code 1 does nothing.
						ILayoutIdentifier layoutId = GetLayoutId(pMessage);
						BarcHelpLayoutManager lm = (BarcHelpLayoutManager) base.GetLayoutManager(pMessage);
						lm.Open(layoutId);
						_layout = this.GetLayout(pMessage);
						((BarcHelpEcpLayout) _layout).Initialize((byte[])	par.GetValue(4));

						// Carica Render
						this.LoadRender(par);
					
						// Action 3 becomes the letter '0', so the reply in slot 3 is "000"
						// followed by a space.
						Action	= 3;
						NumRecori	= 0;
						par.SetValue (this.FormatReturnValue(Action, NumRecori, key), 3);
					}
					break;
				case 2:
					// Aggiunge campi
					bool	SkipFineLista = false;
					if (par.Length == 6 + Client.Libraries.Utilities.Utils.TestSioEndCall(par))
					{
						string stringaCampi	= VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToStringRaw((byte[])par.GetValue(4));
						string str	= VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToStringRaw((byte[])par.GetValue(5));
						
						this._layout = GetLayout(pMessage);
						this._render = RenderFactory.GetRender(_layout);
						
						// Rows are added until the end marker; the marker itself is not added and
						// instead starts input handling.
						if(!stringaCampi.StartsWith("FineLista"))
						{
							((SispacBarcHelpEcpRender) _render).AggiungiCampi(stringaCampi, (byte[])par.GetValue(5));
						}
						else
						{
							SkipFineLista = true;
						}

						if(SkipFineLista)
						{
							((SispacRender) this._render).Accept((SispacLayout) _layout, null, ref acceptValue, ref key, null);
							AnalizeAccept(ref par, key);
						}
					}
					break;
				case 3:
					// Conferma stampa
					int conferma = Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(3), true);
					// A value of 1 in slot 3 shows the reservation error before the reservation
					// reply is written.
					if (conferma ==1)
						((SispacBarcHelpRender) _render).PrenotationErrorSingle();

					Action	= 16;
					// Slot 2 gets the integer 9 as four bytes and slot 3 gets "PREN"; codes 4 and
					// 13 send the same reply.
					par.SetValue (Client.Libraries.Utilities.Utils.IntToBA(9, 4), 2);
					par.SetValue (Client.Libraries.Utilities.Utils.StringToBA("PREN"), 3);
					break;
				case 4:
					// Stampa
					if (!((SispacBarcHelpRender) _render)._listAll)
					{
						Action	= 3;
						NumRecori	= 0;
						par.SetValue (this.FormatReturnValue(Action, NumRecori, 32), 3);
						((SispacBarcHelpRender) _render).ResetListView ();
					}
					else
					{
						Action	= 16;
						par.SetValue (Client.Libraries.Utilities.Utils.IntToBA(9, 4), 2);
						par.SetValue (Client.Libraries.Utilities.Utils.StringToBA("PREN"), 3);
					}
					break;
				// Codes 7 and 8, like 16 and 17, reset the list and reply with the default "000 "
				// value.
				case 7:
				case 8:
					// Nuova Registrazione
					Action	= 3;
					NumRecori	= 0;
					par.SetValue (this.FormatReturnValue(Action, NumRecori, 32), 3);
					((SispacBarcHelpRender) _render).ResetListView ();
					break;
				case 9:
					// Ritorno da operazione CloseWindow
					int checkResult = Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(3), true);
					string titoloHelp = "";
					if (checkResult ==1)
					{
						string valTotale = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(5));
						// Slot 5 must hold at least 39 characters, the 35-character title plus
						// four flags, or Substring throws.
						titoloHelp = valTotale.Substring(0,TITOLO_ELENCO_LENGTH);
						((BarcHelpLayout) _layout).TitoloHelp = titoloHelp;
						string colorSearchFlag;
						string noPrintSearchFlag;
						string searchIndexFlag;
						string continueSearchFlag;
						colorSearchFlag = valTotale.Substring (TITOLO_ELENCO_LENGTH, 1);
						noPrintSearchFlag = valTotale.Substring (36, 1);
						searchIndexFlag = valTotale.Substring (37, 1);
						continueSearchFlag = valTotale.Substring (38, 1);

						
						bool ColorSearch =false;
						bool NoPrintSearch=false;
						bool SearchIndex=false;
						bool ContinueSearch=false;
						
						
						// Only the exact character "1" sets a flag; any other character leaves it
						// false.
						if (colorSearchFlag.Equals("1")) ColorSearch = true;
						if (noPrintSearchFlag.Equals("1")) NoPrintSearch = true;
						if (searchIndexFlag.Equals("1")) SearchIndex = true;
						if (continueSearchFlag.Equals("1")) ContinueSearch = true;

						((SispacBarcHelpRender) _render).SetStatus (ColorSearch, NoPrintSearch,SearchIndex, ContinueSearch );
					}
					((SispacRender) _render).Accept((SispacLayout) _layout, null, ref acceptValue, ref key, null);
					AnalizeAccept(ref par, key);
					break;
				case 11:
					// Prenotazione singola o cumulativa
					((SispacRender) _render).Accept((SispacLayout) _layout, null, ref acceptValue, ref key, null);
					AnalizeAccept(ref par, key);
					break;
				case 13:
					// Prenotazione Lista
					Action	= 16;
					par.SetValue (Client.Libraries.Utilities.Utils.IntToBA(9, 4), 2);
					par.SetValue (Client.Libraries.Utilities.Utils.StringToBA("PREN"), 3);
					break;
				case 16:
				case 17:
					// Stampa Lista Fatta
					Action	= 3;
					NumRecori	= 0;
					par.SetValue (this.FormatReturnValue(Action, NumRecori, 32), 3);
					((SispacBarcHelpRender) _render).ResetListView ();
					break;

			}

			return _result;
		}
		#endregion

		/// <summary>
		/// Shows the render for the current layout and writes the default reply into slot 3.
		/// </summary>
		private void LoadRender(Array pParametri)
		{
			_render = RenderFactory.GetRender(_layout);
			_render.Show(_layout);
			pParametri.SetValue (this.FormatReturnValue(3, 0, 32), 3);
		}

		/// <summary>
		/// Builds a four-character reply: an action letter, a two-digit record count and the key
		/// character. Actions 0 to 8 map to letters, and any other action gives a space. The count
		/// is prefixed with "00" and only its last two digits are kept, so 5 becomes "05" and 123
		/// becomes "23". For example, action 3, count 0 and key 32 give "000 ".
		/// </summary>
		private byte[] FormatReturnValue(int pAction, int pNumRecord, int pKeyCode) {
			char	ActionId	= ' ';
			switch(pAction)
			{
				case 0:	ActionId = 'A';
					break;
				case 1:	ActionId = 'I';
					break;
				case 2:	ActionId = 'J';
					break;
				case 3:	ActionId = '0';
					break;
				case 4:	ActionId = '9';
					break;
				case 5:	ActionId = 'E';
					break;
				case 6:	ActionId = 'C';
					break;
				case 7:	ActionId = 'F';
					break;
				case 8:	ActionId = 'W';
					break;
			}

			string strRit	= "00" + pNumRecord.ToString();
			string strA	= ActionId + strRit.Substring(strRit.Length -2) + ((char) pKeyCode);
			
			return Client.Libraries.Utilities.Utils.StringToBA(strA);
		}

		/// <summary>
		/// Acts only when the render reports action 5, 6 or 7: the pressed key goes to slot 3, and
		/// for action 5 the selected item key, if any, goes to slot 5. The render is then closed.
		/// Any other action leaves the array unchanged.
		/// </summary>
		protected void AnalizeAccept(ref Array pParametri, int pKeyCode) {
			int		Action	= ((SispacBarcHelpEcpRender) _render).Action;
			int		NumRecord = ((SispacBarcHelpEcpRender) _render).NumRecord;

			if (Action==6 || Action==5 || Action==7)
			{
				pParametri.SetValue(Client.Libraries.Utilities.Utils.StringToBA(((SispacBarcHelpEcpRender) _render).KeyPressed), 3);
				if (Action==5 && ((SispacBarcHelpEcpRender) _render).SelectedItemKey != null)
				{
					pParametri.SetValue(((SispacBarcHelpEcpRender) _render).SelectedItemKey, 5);
				}

				_render.Close(_layout);
			}

		}
	}
}
