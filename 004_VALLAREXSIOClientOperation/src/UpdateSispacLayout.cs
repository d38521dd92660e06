using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Render;
using System.Drawing;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for UpdateSispacLayout.
	/// </summary>
	public class UpdateSispacLayout  : Display
	{
		#region Protected definitions
		/// <summary>
		/// Header of the layout info buffer is 28 bytes: id 15, rows 2, columns 2, start row 2,
		/// start column 2, field count 3, repetitions 2. Each field entry that follows is 62 bytes:
		/// name 15, row 2, column 2, length 2, five 1-byte codes, TabF 35, attribute 1.
		/// </summary>
		protected const int C_PARDI_INFOFO_FIELD_LEN = 62;
		protected const int C_PARDI_INFOFO_HEADER_LEN = 28;

		protected SispacLayout _sispacLayout;
		protected WinImage _wi;
		#endregion protected definitions

		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public UpdateSispacLayout(ILayout pLayout)
		{
			// The cast throws InvalidCastException unless the layout is a SispacLayout.
			_sispacLayout = (SispacLayout)pLayout;
		}
		#endregion constructor

		#region Public definitions
		/// <summary>
		/// Perform an modify on layout, field and layout information values.
		/// </summary>
		/// <param name="pParametri">Parameters Array</param>
		/// <returns>Operation result</returns>
		public IOperationResult ModifyLayout(Array pParametri)
		{
			int lRiga = 0, lColonna = 0;
			OperationResult lOperationResult = new OperationResult();

			// The first byte of parameter 5 selects the operation. Only 'T' also has a lowercase
			// form; any other letter falls to IFUN.
			byte[] lFunzione = (byte[])pParametri.GetValue(5);

			switch(((char)lFunzione[0]))
			{			
					/*
						 * Operazione di modifica delle coordinate dell'immagine del layout
						 * 
						 * NB: viene effettuato il controllo se sono uscito dalla
						 * dimensione dello schermo (80x24).
						*/
				case 'T': //Tlay
				case 't':
					// Each operation checks its own parameter count and returns NPAR before
					// touching the layout.
					if(pParametri.Length != 9)
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.NPAR;
						return lOperationResult;
					}
					try
					{
						lRiga = int.Parse(Utils.BAToString((byte[])pParametri.GetValue(6), new bool[0]));
					}
					catch
					{
						// A row that does not parse falls back to the current Startlin.
						lRiga = _sispacLayout.Startlin;
					}
					try
					{
						lColonna = int.Parse(Utils.BAToString((byte[])pParametri.GetValue(7), new bool[0]));
					}
					catch
					{
						lColonna = _sispacLayout.Startcol;
					}
					//Controllo se esco dalla dimensione dello schermo
					if((lRiga + _sispacLayout.Numlin - 2 < 24) && (lColonna + _sispacLayout.Numcol -2 < 80))
					{
						// Zero or negative coordinates leave the stored position unchanged but
						// still report OK.
						if(lRiga > 0)
						{
							lRiga--;
							_sispacLayout.Startlin = lRiga;
						}
						if(lColonna > 0)
						{
							lColonna--;
							_sispacLayout.Startcol = lColonna;
						}
						lOperationResult.Result = SIOConst.SIOStatusMessage.OK;
					}
					else
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.ERRGRAFICO;
					}
					break;
					/*
						* Operazione di modifica dell'attributo di un campo di input del layout.
						* Attraverso la funzione ModifyField vengono elaborate le modifiche necesssarie
						* ai valori del layout e all'immagine dello schermo.
					*/
				case 'M':
					if(pParametri.Length != 9)
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.NPAR;
						return lOperationResult;
					}
					lOperationResult.Result = ModifyField(pParametri);
					break;
					/*
						* Operazione di lettura di un campo di input del layout
					*/
				case 'L':
					// A tenth parameter asks for the field content to be copied back into
					// parameter 8.
					if(pParametri.Length != 9 && pParametri.Length != 10)
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.NPAR;
						return lOperationResult;
					}
					lOperationResult.Result = ReadField(pParametri);
					break;
					/*
							* Operazione di lettura della ripetizione e coordinate del layout.
						*/
				case 'I':
					if(pParametri.Length != 8)
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.NPAR;
						return lOperationResult;
					}
					lOperationResult.Result = ReadLayoutInfo(pParametri);
					break;
					/*
							* Operazione di modifica delle informazioni di Layout (PARDIINF).
							* Vengono considerati il numero di righe e di colonne, le coordinate,
							* il numero di campi totali, il numero di ripetizioni (attivazione corretta della scrollbar)
							* e i dati dei singoli campi.
						*/
				case 'C':
					if(pParametri.Length != 8)
					{
						lOperationResult.Result = SIOConst.SIOStatusMessage.NPAR;
						return lOperationResult;
					}
					lOperationResult.Result = ModifyLayoutInfo(pParametri);
					break;
				default:
					lOperationResult.Result = SIOConst.SIOStatusMessage.IFUN;
					break;
			}

			return lOperationResult;
		}
		#endregion public definitions

		#region Protected services
		/// <summary>
		/// Read layout field informations
		/// </summary>
		/// <param name="pParametri">Parameters array</param>
		/// <returns>Operation Result</returns>
		protected SIOConst.SIOStatusMessage ReadField(Array pParametri)
		{
			SIOConst.SIOStatusMessage lResult = SIOConst.SIOStatusMessage.OK;
			int lIndex, lOffset, lRepetition, lRowOffset;
			char lReplica;
			WinImage.SIOCharType lFieldAttribute = WinImage.SIOCharType.SIO_NORMAL;
			bool lSetAttribute = true;
			bool lFieldContentRetrieve = true;

			//Recupero informazioni campo in oggetto
			string lFieldName = Utils.BAToString((byte[])pParametri.GetValue(4), new bool[0]); 
			
			// The field is looked up by name in parameter 4. An unknown name returns CNO and
			// changes nothing.
			SispacField lField = ((SispacField)_sispacLayout.GetField(lFieldName));
			if(lField == null)
			{
				return SIOConst.SIOStatusMessage.CNO;
			}
			try
			{
				lIndex = int.Parse(Utils.BAToString((byte[])pParametri.GetValue(6), new bool[0]));
			}
			catch(Exception)
			{
				// An index that does not parse is treated as 0, which means the field's own row.
				lIndex = 0;
			}
			if(_sispacLayout.Ripetizioni > 1)
			{
				// The sign of the scroll position selects the direction. Positive counts
				// repetitions upward from the field's row, negative counts downward.
				lRepetition = _sispacLayout.PosizioneScroll();
			}
			else
			{
				lRepetition = 1;
			}

			if(lRepetition > 0)
			{
				lReplica = 'A';
			}
			else
			{
				lRepetition *= -1;
				lReplica = 'I';
			}
			// Valid indexes run from 0 to the repetition count inclusive.
			if(lIndex < 0 || lIndex > lRepetition)
			{
				return SIOConst.SIOStatusMessage.DIMERR;
			}
			else
			{
				if(lIndex == 0)
				{
					lOffset = lField.Riga;
				}
				else
				{
					if(lReplica == 'A')
					{
						// Example: Riga 10, Numlin 4, 3 repetitions, index 1 gives 10 - (3-1)*4 =
						// 2. In the 'I' direction index 1 keeps row 10.
						lOffset = lField.Riga - ((lRepetition-lIndex) * _sispacLayout.Numlin);
					}
					else
					{
						lOffset = lField.Riga + ((lIndex-1) * _sispacLayout.Numlin);
					}
				}
			
				//Determino modifica eventuale attributo campo
				lFieldAttribute = WinImage.SIOCharType.SIO_NORMAL;
				byte[] lControllo = (byte[])pParametri.GetValue(7);
				// Control code 'I' and unknown codes leave the attribute unchanged. 'I' also
				// blocks the content read below.
				switch((char)lControllo[0])
				{
					case 'B':
					case 'H': //Nascondo campo, attributo blink
						lFieldAttribute = WinImage.SIOCharType.SIO_BLINK;
						break;
					case 'C': //Modifica dell'attributo del campo
						lFieldAttribute = (WinImage.SIOCharType)lField.Attributo;
						break;
					case 'I': //Impedimento modifica attributo campo (Vengono lasciati i valori corrente)
						lSetAttribute = false;
						break;
					case 'N':
						lFieldAttribute = WinImage.SIOCharType.SIO_NORMAL;
						break;
					case 'R':
						lFieldAttribute = WinImage.SIOCharType.SIO_REVERSE;
						break;
					default:
						lSetAttribute = false;
						break;
				}

				//Determino eventuale lettura del campo
				if((pParametri.Length == 10) && (lControllo[0] != ((byte)'I')))
				{				
					lFieldContentRetrieve = true;
				}
				else
				{
					lFieldContentRetrieve = false;
				}

				// The render and its screen image are fetched only when something is set or read.
				if(lSetAttribute || lFieldContentRetrieve)
				{
					_render = RenderFactory.GetRender(_sispacLayout);

					//Recupero il buffer da impostare o leggere
					_wi = ((SispacRender)_render).GetWinImage();

					if(lSetAttribute)
					{
						byte lAttr = (byte)lFieldAttribute;
						((SispacRender)_render).UpdateFieldAttribute(_sispacLayout, lField, _sispacLayout.Startlin + lOffset - ((SispacRender)_render).StartRow, lAttr);
						// The field keeps the new attribute, so later reads with code 'C' reapply
						// it.
						lField.Attributo = Convert.ToInt32(lFieldAttribute);
					}

					// Screen row and column are layout-relative positions minus the render's
					// visible origin.
					int lRow = _sispacLayout.Startlin + lOffset - ((SispacRender)_render).GetStartRow();
					int lCol = _sispacLayout.Startcol + lField.Colonna - ((SispacRender)_render).GetStartCol();
					
					if(lFieldContentRetrieve)
					{
						byte[] lContRead = new byte[lField.VideoFieldSize()];
						byte[] lArea = (byte[])pParametri.GetValue(8);
						// An empty area skips the read, but the area is still stored back into
						// parameter 8.
						if(lArea.Length > 0)
						{
							//Leggo il KEYBUFFER
							for(lRowOffset = 0; lRowOffset < lField.VideoFieldSize(); lRowOffset++)
							{
								lContRead[lRowOffset] = _wi.GetCharAt(lRow, lCol + lRowOffset);
							}

							//Effettuo conversioni per formati non di rappresentazione video
							byte[] lConvertedArea = SIOConversion.AcceptToCobolFormat(lField, lContRead);
							
							// Content converted to host format must fit the caller's area. A
							// longer result throws instead of truncating.
							if(lConvertedArea.Length <= lArea.Length)
							{
								lConvertedArea.CopyTo(lArea, 0);
							}
							else
							{
								throw (new Exception("La dimensione del campo " + lField.Nome + " del formato " + _sispacLayout.GetId() + " eccede quella del parametro passato da Sispac"));
							}
						}
						pParametri.SetValue(lArea, 8);
					}

					// Only the one-row rectangle of the field is invalidated before repainting.
					if(lSetAttribute) //Determino il rettangolo da aggiornare
					{
						Rectangle lRectangle = new Rectangle(lCol, lRow, lField.VideoFieldSize(), 1 );
						((SispacRender)_render).SetInvalidateArea(lRectangle);
						_render.Show(null);
					}
					_wi = null;
				}
			}
			return lResult;
		}

		/// <summary>
		/// Read Layout informations and writes PARDI fields into the parameter buffer.
		/// </summary>
		/// <param name="pParametri">Operation parameters</param>
		/// <returns>Operation result</returns>
		protected SIOConst.SIOStatusMessage ReadLayoutInfo(Array pParametri)
		{
			int lOffset = 0;

			//Tipo descrizione campo è avvalorato con la descrizione della finestra 
			byte[] lDescrId = Utils.StringToBA(_sispacLayout.GetId(), 15);
			byte[] lNLIN = Utils.IntToBA(_sispacLayout.Numlin, 2);
			byte[] lNCOL = Utils.IntToBA(_sispacLayout.Numcol, 2);
			// Start row and column go out 1-based, the inverse of ModifyLayoutInfo.
			byte[] lRLIN = Utils.IntToBA(_sispacLayout.Startlin + 1, 2);
			byte[] lRCOL = Utils.IntToBA(_sispacLayout.Startcol + 1, 2);
			byte[] lNFLD = Utils.IntToBA(_sispacLayout.Numcampi, 3);
			byte[] lNESC = Utils.IntToBA(_sispacLayout.Ripetizioni, 2);

			byte[] lResult = (byte[])pParametri.GetValue(6);

			//Descrizione layout
			lDescrId.CopyTo(lResult, lOffset);
			lOffset += 15;

			//Righe layout
			lNLIN.CopyTo(lResult, lOffset);
			lOffset += 2;

			//Colonne layout
			lNCOL.CopyTo(lResult, lOffset);
			lOffset += 2;

			//Riga layout
			lRLIN.CopyTo(lResult, lOffset);
			lOffset += 2;

			//Colonna layout
			lRCOL.CopyTo(lResult, lOffset);
			lOffset += 2;

			//Numero campi
			lNFLD.CopyTo(lResult, lOffset);
			lOffset += 3;

			//Ripetizioni
			lNESC.CopyTo(lResult, lOffset);

			//Composizione info campi
			byte[] lFieldData;
			for (int i = 0; i < _sispacLayout.Numcampi; i++)
			{
				SispacField lField = ((SispacField)_sispacLayout.GetField(i));
				lFieldData = GetSispacFieldInfoBA(lField);

				// Field n starts at 28 + n*62.
				lFieldData.CopyTo(lResult, C_PARDI_INFOFO_HEADER_LEN + (i*C_PARDI_INFOFO_FIELD_LEN));
			}

			//Aggiunta FINE paramMsg
			lResult[C_PARDI_INFOFO_HEADER_LEN + (_sispacLayout.Numcampi * C_PARDI_INFOFO_FIELD_LEN)] = ((byte)32);

			pParametri.SetValue(lResult, 6);
			return SIOConst.SIOStatusMessage.OK;
		}
		
		/// <summary>
		/// Modify Layout informations using PARDI values.
		/// </summary>
		/// <param name="pParametri">Operation parameters</param>
		/// <returns>Operation Result</returns>
		protected SIOConst.SIOStatusMessage ModifyLayoutInfo(Array pParametri)
		{
			int lTemp, lOffset = 0;
			byte[] lElementData;

			// XML layouts are not modified, yet OK is still returned.
			bool lTemplate = Utils.IsXmlLayout(_sispacLayout.GetId());

			if(!lTemplate)
			{
				byte[] lBuffer = (byte[])pParametri.GetValue(6);
				lOffset += 15;

				lElementData = Utils.BASub(lBuffer, lOffset, 2);
				lOffset += 2;
				// int.Parse throws on non-numeric text, and nothing in this method catches it.
				lTemp = int.Parse(Utils.BAToString(lElementData, new bool[0]));
				// Rows and columns can only shrink: a value is taken only if it is positive and
				// smaller than the current one.
				if(lTemp < _sispacLayout.Numlin && lTemp > 0)
				{
					_sispacLayout.Numlin = lTemp;
				}

				lElementData = Utils.BASub(lBuffer, lOffset, 2);
				lOffset += 2;
				lTemp = int.Parse(Utils.BAToString(lElementData, new bool[0]));
				if(lTemp < _sispacLayout.Numcol && lTemp > 0)
				{
					_sispacLayout.Numcol = lTemp;
				}

				lElementData = Utils.BASub(lBuffer, lOffset, 2);
				lOffset += 2;
				// Host positions are 1-based. Subtracting 1 stores them 0-based.
				_sispacLayout.Startlin = int.Parse(Utils.BAToString(lElementData, new bool[0]))-1;

				lElementData = Utils.BASub(lBuffer, lOffset, 2);
				lOffset += 2;
				_sispacLayout.Startcol = int.Parse(Utils.BAToString(lElementData, new bool[0]))-1;

				lElementData = Utils.BASub(lBuffer, lOffset, 3);
				lOffset += 3;
				_sispacLayout.Numcampi = int.Parse(Utils.BAToString(lElementData, new bool[0]));

				lElementData = Utils.BASub(lBuffer, lOffset, 2);
				lOffset += 2;
				_sispacLayout.Ripetizioni = int.Parse(Utils.BAToString(lElementData, new bool[0]));
				if(_sispacLayout.Ripetizioni > 1)
				{
					// With more than one repetition the scrollbar is started.
					_sispacLayout.StartScroll();  //Attivo la scrollbar (lasciano i valori di default)
				}

				byte[] lElement;
				SispacField lField;
				for (int i = 0; i < _sispacLayout.Numcampi; i++)
				{
					lField = ((SispacField)_sispacLayout.GetField(i));
					// The offset advances only for fields that exist in the layout.
					if(lField != null)
					{
						// The 15-byte field name is skipped; fields are matched by position, not
						// by name.
						lOffset += 15; 
					
						//Row
						lElementData = Utils.BASub(lBuffer, lOffset, 2);
						lOffset += 2;
						lField.Riga = int.Parse(Utils.BAToString(lElementData, new bool[0]))-1;
						
						//Column
						lElementData = Utils.BASub(lBuffer, lOffset, 2);
						lOffset += 2;
						lField.Colonna = int.Parse(Utils.BAToString(lElementData, new bool[0]))-1;
						
						//Length
						lElement = Utils.BASub(lBuffer, lOffset, 2);
						lOffset += 2; 
						lField.Len = Utils.BAToInt(lElement, true);
						
						//Field Close
						lElement = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1; 
						lField.Chiusura = Utils.BAToInt(lElement, true);
						
						//Field type
						lElement = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1; 
						lField.Tipo = Utils.BAToInt(lElement, true);
						
						//Field Specie
						lElement = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1; 
						lField.Specie = Utils.BAToInt(lElement, true);
						
						//Field sign
						lElement = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1; 
						lField.Segno = Utils.BAToInt(lElement, true);
						
						//Field decimal
						lElement = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1;
						lField.Decimali = Utils.BAToInt(lElement, true);
						
						//Num Fmt
						lElementData = Utils.BASub(lBuffer, lOffset, 35);
						lOffset += 35;
						lField.TabF = Utils.BAToString(lElementData, new bool[0]);
						
						//Field attribute
						lElementData = Utils.BASub(lBuffer, lOffset, 1);
						lOffset += 1;
						int lAttribute = Utils.BAToInt(lElementData, true);
						
						//Conversioni
						lField.Attributo = lField.SispacToSioAttribute(lAttribute, true);
						//Toglie la doppia dimensione del campo euro in input
						if(SIOEndCall.UnitaInputEuro()) 
						{
							if( lField.IsNumValuta() && lField.Decimali == 0)
							{
								lField.ModificaCampiValuta();
							}
							else if ( lField.IsNumValuta() && lField.Decimali > 0 )
							{
								// Decimal currency fields lose TabCol from their length here.
								// GetSispacFieldInfoBA adds it back, so the host sees the length
								// it sent.
								lField.Len = lField.Len - lField.TabCol ;
							}
						}
					}
				}
			}
			return SIOConst.SIOStatusMessage.OK;
		}

		/// <summary>
		/// Modify Input Field
		/// </summary>
		/// <param name="pParametri">Operation parameters</param>
		/// <returns>Operation result</returns>
		protected SIOConst.SIOStatusMessage ModifyField(Array pParametri)
		{
			string lFieldName = Utils.BAToString((byte[])pParametri.GetValue(4), new bool[0]); 
			SispacField lField = ((SispacField)_sispacLayout.GetField(lFieldName));
			if(lField == null)
			{
				return SIOConst.SIOStatusMessage.CNO;
			}
			byte[] lControllo = (byte[])pParametri.GetValue(7);
			// Unknown control codes leave the field unchanged and still return OK.
			switch((char)lControllo[0])
			{
				case 'N': 
					lField.Attributo = Convert.ToInt32(WinImage.SIOCharType.SIO_NORMAL);
					break;
				case 'R': 
					lField.Attributo = Convert.ToInt32(WinImage.SIOCharType.SIO_REVERSE);
					break;
				case 'H': 
					// 'H' and 'B' both map to blink.
					lField.Attributo = Convert.ToInt32(WinImage.SIOCharType.SIO_BLINK);
					break;
				case 'B': 
					lField.Attributo = Convert.ToInt32(WinImage.SIOCharType.SIO_BLINK);
					break;
				case 'A': //Editazione ALFA
					// 'A' writes "N" into TabF from position 0; 'D' writes "D" there.
					lField.TabF = Utils.StringReplaceFromXthChar(lField.TabF, "N", 0);
					break;
				case 'D': //Editazione NUMERIC
					lField.TabF = Utils.StringReplaceFromXthChar(lField.TabF, "D", 0);
					break;
			}
			
			return SIOConst.SIOStatusMessage.OK;
		}

		/// <summary>
		/// Get Sispac Field info
		/// </summary>
		/// <param name="pSispacField">Sispac Field</param>
		/// <returns>Byte array result</returns>
		private byte[] GetSispacFieldInfoBA(SispacField pSispacField)
		{
			byte[] lResult = new byte[C_PARDI_INFOFO_FIELD_LEN];
			
			// A null field gives 62 zero bytes.
			if(pSispacField != null)
			{
				int lOffset=0;

				Utils.StringToBA(pSispacField.Nome, 15).CopyTo(lResult, lOffset);
				lOffset += 15;

				Utils.IntToBA(pSispacField.Riga +1, 2).CopyTo(lResult, lOffset);
				lOffset += 2;

				Utils.IntToBA(pSispacField.Colonna +1, 2).CopyTo(lResult, lOffset);
				lOffset += 2;

				if( SIOEndCall.UnitaInputEuro() && pSispacField.IsNumValuta())
				{
					// In euro input mode a currency field reports Len + TabCol, the inverse of the
					// reduction in ModifyLayoutInfo.
					Utils.IntToBA(pSispacField.Len + pSispacField.TabCol, 2).CopyTo(lResult, lOffset);
				}
				else
				{
					Utils.IntToBA(pSispacField.Len, 2).CopyTo(lResult, lOffset);
				}
				lOffset += 2;

				int lIntChiusura = pSispacField.Chiusura;
				byte[] lChiusura = Utils.IntToBA(lIntChiusura, 1);
				lChiusura.CopyTo(lResult, lOffset);
				lOffset++;

				int lIntType = pSispacField.Tipo;
				byte[] lType = Utils.IntToBA(lIntType, 1);
				lType.CopyTo(lResult, lOffset);
				lOffset++;

				int lIntSpecie = pSispacField.Specie;
				byte[] lSpecie = Utils.IntToBA(lIntSpecie, 1);
				lSpecie.CopyTo(lResult, lOffset);
				lOffset++;

				int lIntSegno = pSispacField.Segno;
				byte[] lSegno = Utils.IntToBA(lIntSegno, 1);
				lSegno.CopyTo(lResult, lOffset);
				lOffset++;

				int lIntDecimali = pSispacField.Decimali;
				byte[] lDecimali = Utils.IntToBA(lIntDecimali, 1);
				lDecimali.CopyTo(lResult, lOffset);
				lOffset++;

				string lTabNumFmt = pSispacField.TabF;
				byte[] lTabNumFmtBA = Utils.StringToBA(lTabNumFmt);
				lTabNumFmtBA.CopyTo(lResult, lOffset);
				// The offset advances 35 bytes whatever the encoded TabF length.
				lOffset += 35;

				// The attribute is converted back to the host's code before writing.
				int lIntAttribute = pSispacField.SioToSispacAttribute(pSispacField.Attributo);
				byte[] lAttribute = Utils.IntToBA(lIntAttribute, 1);
				lAttribute.CopyTo(lResult, lOffset);
			}
			return lResult;
		}

		/// <summary>
		/// Aggiorna l'attributo del campo del layout attualmente visualizzato
		/// </summary>
		/// <param name="pField">Campo del layout</param>
		/// <param name="pAttribute">Attributo da impostare</param>
		protected void UpdateWinImageAttribute(SispacField pField, WinImage.SIOCharType pAttribute)
		{
			_render = RenderFactory.GetRender(_sispacLayout);
			byte lAttribute = Convert.ToByte(pAttribute);
			((SispacRender)_render).UpdateFieldAttribute(_sispacLayout, pField, lAttribute );
		}
		#endregion protected services

	}
}
