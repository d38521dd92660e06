/*
 * Runs one numbered operation of a list/selection help screen, taking its input from the
 * "pParameter" array in the message and writing its reply back into that same array. Slot 2 holds
 * the operation number as text. Slot 3 gets either a four-character reply code or the literal
 * "PREN"; in the "PREN" case slot 2 is replaced by the operation number to go to. OPEN must run
 * first, because it creates the layout and render kept in fields, and every later case casts and
 * uses them. Accept-style cases let the render take the user's input, then AnalizeAccept turns the
 * render's Action into the reply.
 */
using System;
using System.Collections.Generic;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
    public class Barchelp : Operation
	{
		/// <summary>
		/// Width of the title at the start of the slot-5 text in operation 9; the four action flags
		/// sit at offsets 35 to 38.
		/// </summary>
		protected const int TITOLO_ELENCO_LENGTH = 35;
		protected Array _parametri;
		/// <summary>
		/// Static, so one manager is shared by every Barchelp instance; only OPEN assigns it.
		/// </summary>
		protected static BarcHelpLayoutManager _layoutManager;
		protected ILayoutIdentifier _layoutId;
		protected string _param1;
		protected string _param2;
        protected static IOperationResult _result;

		public Barchelp() : base()
		{

		}


		#region IOperation Members

		/// <summary>
		/// Always returns null, so callers must read the outcome from the parameter array this
		/// method edits in place.
		/// </summary>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			if(_displayTimer != null && _displayTimer.Enabled)
			{
				_displayTimer.Stop();
			}

			_parametri = (Array)pMessage.GetParameter("pParameter").Value;
			// Int32.Parse throws FormatException if slot 2 does not decode to decimal digits.
			int operationNumber = Int32.Parse(Utils.BAToString((byte[])_parametri.GetValue(2)));
			int pAction = -1;
			int pNumRecord = 0;
			int pKeyCode = 32;
			string pDataSel = null;
			// GetLayoutId reads these three parameters in OPEN to name the layout to open.
			pMessage.AddParameter("pProject", "SISPAC.BarcHelp");
			pMessage.AddParameter("pId", "SispacBarcHelpRender");
			pMessage.AddParameter("pVersion", "");
			
			// Operation numbers not listed here (10, 15, or above 17) leave the parameter array
			// unchanged.
			switch (operationNumber)
			{
				case 1:		//OPEN
						// OPEN needs exactly five slots plus whatever TestSioEndCall adds; any
						// other count makes it do nothing.
						if (_parametri.Length == 5 + Utils.TestSioEndCall(_parametri))
						{
							_layoutId = GetLayoutId(pMessage);
							_layoutManager = (BarcHelpLayoutManager)GetLayoutManager(pMessage);
							// The manager must open the layout before GetLayout fetches it, and
							// the layout is initialised from slot 4 before LoadRender builds the
							// render for it.
							_layoutManager.Open(_layoutId);
							_layout = GetLayout(pMessage);
							((BarcHelpLayout)_layout).Initialize((byte[])_parametri.GetValue(4));									
							LoadRender(_parametri);
							pAction = 2;
							pNumRecord = 0;
							// This overwrites the "000 " that LoadRender just wrote: action 2 maps
							// to 'J', so the reply is "J00 ".
							_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
						}
						break;
				case 2:		//PREN
						{
							bool prenFieldsOk = false;
							if (_parametri.Length == 6 + Utils.TestSioEndCall(_parametri))
							{
								_param1 = Utils.BAToStringRaw((byte[])_parametri.GetValue(4));
								_param2 = Utils.BAToStringRaw((byte[])_parametri.GetValue(5));
								// A leading NUL in slot 4 skips adding fields and goes straight on
								// to the reservation check.
								if (_param1.Substring(0, 1) != "\0")
								{
									((SispacBarcHelpRender)_render).AggiungiCampi(_param1, (byte[])_parametri.GetValue(5));
									if (((SispacBarcHelpRender)_render).Status == SispacBarcHelpRender.statusEnum.Error)
									{
										prenFieldsOk = true;
									} 
								} 
								else 
								{
									prenFieldsOk = true;
								}

								if (prenFieldsOk) 
								{
									// When PrenotazioneHelp is "1" there is no accept step; the
									// reply redirects by setting slot 2 to 9 as a 4-byte integer
									// and slot 3 to "PREN", the same redirect used by operations
									// 3, 12, 13 and 14, and by 4 in list-all mode.
									if (((BarcHelpLayout)_layout).PrenotazioneHelp == "1") 
									{
										pAction =16;
										_parametri.SetValue(Utils.IntToBA(9,4),2);
										_parametri.SetValue(Utils.StringToBA("PREN"),3);
									}
									else 
									{
										((SispacRender)((SispacBarcHelpRender)_render)).Accept((SispacLayout)_layout, (SispacField)null, ref pDataSel, ref pKeyCode, (byte[])null);
										// Accept stores the user's choice in the render;
										// AnalizeAccept then reads its Action, NumRecord and keys
										// to build the reply.
										AnalizeAccept(ref _parametri, pKeyCode);
									}
								}
							}
							break;
						}
				case 3:		//CHECK PRENOTAZIONI
						{
							// A value of 1 in slot 3 makes the render report a reservation error,
							// and the redirect to operation 9 follows in every case.
							int checkResult = Utils.BAToInt((byte[])_parametri.GetValue(3), true);
							if (checkResult == 1) 
							{
								((SispacBarcHelpRender)_render).PrenotationErrorSingle();
							}
							pAction = 16;
							_parametri.SetValue(Utils.IntToBA(9,4),2);
							_parametri.SetValue(Utils.StringToBA("PREN"),3);
							break;
						}
				case 4:		//FIND
						// Outside list-all mode FIND replies "000 " and clears the list; in
						// list-all mode it redirects to operation 9 instead.
						if (!((SispacBarcHelpRender)_render)._listAll) 
						{
							pAction = 3;
							pNumRecord = 0;
							_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
							((SispacBarcHelpRender)_render).ResetListView();
						}
						else 
						{
							pAction = 16;
							_parametri.SetValue(Utils.IntToBA(9,4),2);
							_parametri.SetValue(Utils.StringToBA("PREN"),3);
						}
						break;
				case 5:		//FORWARD
				case 6:		//BACKWARD
				case 7:		//FREETEXTSEARCH
				case 8:		//LOAD
						pAction = 3;
						pNumRecord = 0;
						_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
						((SispacBarcHelpRender)_render).ResetListView();
						break;
				case 9:		//ACCEPTSINGLE
						{
							int checkResult = Utils.BAToInt((byte[])_parametri.GetValue(3), true);
							String titoloHelpDaLayout = "";
							if (checkResult == 1) 
							{
								// valTotale needs at least 39 characters, or Substring throws
								// ArgumentOutOfRangeException. For example, a 35-character title
								// followed by "1010" turns on reorder and create-file only; any
								// character other than '1' turns that action off.
								string valTotale = Utils.BAToString((byte[])_parametri.GetValue(5));
								titoloHelpDaLayout = valTotale.Substring(0,TITOLO_ELENCO_LENGTH);
								if (((BarcHelpLayout)_layout).TitoloHelp.Trim().Equals("") || !((BarcHelpLayout)_layout).TitoloHelp.Equals(titoloHelpDaLayout)) 
								{
									((BarcHelpLayout)_layout).TitoloHelp = titoloHelpDaLayout;
								}
								
								//Aggiorna le azioni disponibili
								string sezioneAzioni1 = valTotale.Substring(TITOLO_ELENCO_LENGTH,1);
								string sezioneAzioni2 = valTotale.Substring(TITOLO_ELENCO_LENGTH + 1,1);
								string sezioneAzioni3 = valTotale.Substring(TITOLO_ELENCO_LENGTH + 2,1);
								string sezioneAzioni4 = valTotale.Substring(TITOLO_ELENCO_LENGTH + 3,1);
								bool showReorder = false;
								bool showSelectOption = false;
								bool showCreateFile = false;
								bool showCreateOffleg = false;
								if (sezioneAzioni1.Equals("1")) 
								{
									showReorder = true;
								}
								if (sezioneAzioni2.Equals("1")) 
								{
									showSelectOption = true;
								}
								if (sezioneAzioni3.Equals("1")) 
								{
									showCreateFile = true;
								}
								if (sezioneAzioni4.Equals("1")) 
								{
									showCreateOffleg = true;
								}
								((SispacBarcHelpRender)_render).SetStatus(showReorder, showSelectOption, showCreateFile, showCreateOffleg);
							}
							((SispacRender)((SispacBarcHelpRender)_render)).Accept((SispacLayout)_layout, (SispacField)null, ref pDataSel, ref pKeyCode, (byte[])null);
							AnalizeAccept(ref _parametri, pKeyCode);
							break;
						}
				case 11:	//DBLCLICK
						((SispacRender)((SispacBarcHelpRender)_render)).Accept((SispacLayout)_layout, (SispacField)null, ref pDataSel, ref pKeyCode, (byte[])null);
						AnalizeAccept(ref _parametri, pKeyCode);
						break;
				case 12:	//DELHELP
				case 13:	//SELHELP
				case 14:	//CREAORD
						pAction = 16;
						_parametri.SetValue(Utils.IntToBA(9,4),2);
						_parametri.SetValue(Utils.StringToBA("PREN"),3);
						break;
				case 16:	//LIST
				case 17:	//LISTALL
						pAction = 3;
						pNumRecord = 0;
						_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
						((SispacBarcHelpRender)_render).ResetListView();
						break;
			}
			// The reply lives only in _parametri; nothing is returned.
			return null;
		}

        #endregion
	


		/// <summary>
		/// Used by OPEN and by render action 8: it gets the render for the current _layout from
		/// RenderFactory, shows it, and writes the list reply "000 " into slot 3.
		/// </summary>
		protected void LoadRender(Array _parametri)
		{
			_render = RenderFactory.GetRender(_layout);
			_render.Show(_layout);
			_parametri.SetValue(FormatReturnValue(3,0,32),3);
		}

		/// <summary>
		/// Writes "S00 " (action 26 with no records and a space key) into slot 3.
		/// </summary>
		protected void CardView(Array _parametri)
		{
			_parametri.SetValue(FormatReturnValue(26,0,32),3);
		}

		/// <summary>
		/// Builds a four-character code: action letter, record count as its last two zero-padded
		/// digits, then the key code as a character. (3,0,32) gives "000 ", (2,7,32) gives "J07 ",
		/// a count of 123 becomes "23", and any action missing from the table gives a space letter.
		/// </summary>
		protected byte[] FormatReturnValue(int pAction, int pNumRecord, int pKeyCode)
		{
			Char pActionC = ' ';
			switch (pAction)
			{
				case 0:	    //INIZIALIZE
					pActionC = 'A';
					break;
				case 1:	    //RESULT
					pActionC = 'I';
					break;
				case 2:	    //DETAIL
					pActionC = 'J';
					break;
				case 3:	    //LIST
					pActionC = '0';
					break;
				case 4:	    //LISTALL
					pActionC = '9';
					break;
				case 5:	    //SINGLEACCEPT
					pActionC = 'E';
					break;
				case 6:	    //DBLCLICK
					pActionC = 'C';
					break;
				case 7:	    //MULTIPLEACCEPT
					pActionC = 'F';
					break;
				case 8:	    //EXIT
					pActionC = 'W';
					break;
				case 26:	//CARDVIEW
					pActionC = 'S';
					break;
			}

			string pNumRecC = "00" + pNumRecord.ToString();
			string returnValue = pActionC.ToString() + pNumRecC.Substring(pNumRecC.Length - 2) + (Char)pKeyCode;
            return Utils.StringToBA(returnValue);
		}

		/// <summary>
		/// Reads Action and NumRecord from the render after Accept. Each handled action writes its
		/// own reply and returns; only action 2 and action values not handled here reach the
		/// FormatReturnValue call at the end.
		/// </summary>
		protected void AnalizeAccept(ref Array _parametri, int pKeyCode)
		{
			int pAction = ((SispacBarcHelpRender)_render).Action;
			int pNumRecord = ((SispacBarcHelpRender)_render).NumRecord;
			
			// For actions 5, 6 and 7, slot 3 gets the render's KeyPressed text instead of a
			// formatted code, and slot 5 gets the selected key only when one exists.
			if (pAction == 6 || pAction == 5 || pAction == 7) 
			{
				_parametri.SetValue(Utils.StringToBA(((SispacBarcHelpRender)_render).KeyPressed), 3);
				if (((SispacBarcHelpRender)_render).SelectedItemKey != null) 
				{
					_parametri.SetValue(((SispacBarcHelpRender)_render).SelectedItemKey, 5);
				}
				// A non-fix render has its Action set to 8 around a RenderFactory.GetRender call,
				// and the old value is put back afterwards; a SispacBarcHelpFixRender is closed
				// instead.
				if (!(_render is SispacBarcHelpFixRender)) 
				{
					int pActionOld = pAction;
					((SispacBarcHelpRender)_render).Action = 8;
					RenderFactory.GetRender(_layout);
					((SispacBarcHelpRender)_render).Action = pActionOld;
				}
				else
				{
					_render.Close(_layout);
				} 
				return;
			}

			// Action 9 becomes the list reply: '0', "00", then the key character.
			if (pAction == 9) 
			{
				pAction = 3;
				pNumRecord = 0;
				_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
				return;
			}

			if (pAction == 8) 
			{
				LoadRender(_parametri);
				return;
			}

			// Actions 12 and 13 redirect to operations 3 and 4 respectively and pass the render's
			// RecordKey in slot 5.
			if (pAction == 12) 
			{
				byte[] recordkey = ((SispacBarcHelpRender)_render).RecordKey;
				_parametri.SetValue(Utils.IntToBA(3,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				_parametri.SetValue(recordkey,5);
				return;
			}

			if (pAction == 13) 
			{
				byte[] recordkey = ((SispacBarcHelpRender)_render).RecordKey;
				_parametri.SetValue(Utils.IntToBA(4,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				_parametri.SetValue(recordkey,5);
				return;
			}

			// Actions 22 and 23 differ only in the target operation (5 or 6). opzACod goes into
			// slot 4 in a zeroed buffer as long as old slot 5, and opzDaCod goes into slot 5 sized
			// like old slot 4. CopyTo throws ArgumentException if a code is longer than its
			// buffer.
			if (pAction == 22) 
			{
				byte[] opzDaCod = ((SispacBarcHelpRender)_render).OpzSelDaCod;
				byte[] opzACod = ((SispacBarcHelpRender)_render).OpzSelACod;
				_parametri.SetValue(Utils.IntToBA(5,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				int lengthTmp1 = ((byte[])_parametri.GetValue(4)).Length;
				int lengthTmp2 = ((byte[])_parametri.GetValue(5)).Length;
				byte[] var = new byte[lengthTmp2];
				for (int i = 0; i < var.Length; i++) 
				{
					var[i] = 0;
				}
				opzACod.CopyTo(var,0);
				_parametri.SetValue(var,4);
				var = new byte[lengthTmp1];
				for (int i = 0; i < var.Length; i++) 
				{
					var[i] = 0;
				}
				opzDaCod.CopyTo(var,0);
				_parametri.SetValue(var,5);
				return;
			}

			if (pAction == 23) 
			{
				byte[] opzDaCod = ((SispacBarcHelpRender)_render).OpzSelDaCod;
				byte[] opzACod = ((SispacBarcHelpRender)_render).OpzSelACod;
				_parametri.SetValue(Utils.IntToBA(6,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				int lengthTmp1 = ((byte[])_parametri.GetValue(4)).Length;
				int lengthTmp2 = ((byte[])_parametri.GetValue(5)).Length;
				byte[] var = new byte[lengthTmp2];
				for (int i = 0; i < var.Length; i++) 
				{
					var[i] = 0;
				}
				opzACod.CopyTo(var,0);
				_parametri.SetValue(var,4);
				var = new byte[lengthTmp1];
				for (int i = 0; i < var.Length; i++) 
				{
					var[i] = 0;
				}
				opzDaCod.CopyTo(var,0);
				_parametri.SetValue(var,5);
				return;
			}

			// The remaining redirects: 14 goes to 7, 15 to 8, 17 to 11 after closing the render,
			// 18 to 17 or 16 depending on _listAll, 19 to 13, 20 to 12 and 24 to 14.
			if (pAction == 14) 
			{
				_parametri.SetValue(Utils.IntToBA(7,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}

			if (pAction == 15) 
			{
				_parametri.SetValue(Utils.IntToBA(8,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}

			if (pAction == 17) 
			{
				_render.Close(_layout);
				_parametri.SetValue(Utils.IntToBA(11,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}

			if (pAction == 18) 
			{
				if (((SispacBarcHelpRender)_render)._listAll) 
				{
					_parametri.SetValue(Utils.IntToBA(17,4),2);
				}
				else 
				{
					_parametri.SetValue(Utils.IntToBA(16,4),2);
				}
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}
			
			if (pAction == 19) 
			{
				string tmp = ((SispacBarcHelpRender)_render)._listName;
				_parametri.SetValue(Utils.IntToBA(13,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				int lengthTmp = ((byte[])_parametri.GetValue(4)).Length;
				// The list name is re-encoded at slot 4's current length, so the slot keeps its
				// size.
				_parametri.SetValue(Utils.StringToBA(tmp, lengthTmp),4);
				return;
			}

			if (pAction == 20) 
			{
				_parametri.SetValue(Utils.IntToBA(12,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}

			if (pAction == 24) 
			{
				_parametri.SetValue(Utils.IntToBA(14,4),2);
				_parametri.SetValue(Utils.StringToBA("PREN"),3);
				return;
			}

			// Action 21 closes the render and puts the fixed text "0303" in slot 3, leaving slot 2
			// untouched.
			if (pAction == 21) 
			{
				_render.Close(_layout);
				_parametri.SetValue(Utils.StringToBA("0303"),3);
				return;
			}

			if (pAction == 26) 
			{
				CardView(_parametri);
				return;
			}

			// A go-to key shorter than slot 5 is padded with spaces (32) to slot 5's length. For
			// example, "ABC" into a 10-byte slot becomes "ABC" plus seven spaces. Longer or equal
			// keys are stored as they are.
			if (pAction == 2 ) 
			{
				byte[] goToKey = ((SispacBarcHelpRender)_render).GoToItemKey;
				int _parametriKeyLength = ((byte[])_parametri.GetValue(5)).Length;
				int goToKeyLength = ((SispacBarcHelpRender)_render).GoToItemKey.Length;
				if (goToKeyLength < _parametriKeyLength) 
				{
					goToKey = new byte[_parametriKeyLength];
					for (int i=0; i< _parametriKeyLength; i++) 
					{
						goToKey[i] = 32;
					}
					for (int i=0 ; i < goToKeyLength ; i++) 
					{
						goToKey[i] = ((SispacBarcHelpRender)_render).GoToItemKey[i];
					}
				}
				_parametri.SetValue(goToKey, 5);
			}

			// For action 2 with NumRecord 5 and key 32, this writes "J05 ".
			_parametri.SetValue(FormatReturnValue(pAction,pNumRecord,pKeyCode),3);
		}


	}
}
