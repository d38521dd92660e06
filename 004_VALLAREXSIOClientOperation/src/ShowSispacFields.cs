/*
 * Writes field data from a host message onto a SispacLayout through its renderer and manages the
 * scrolling of repeated field blocks. Show first handles three special scroll parameters and then,
 * when the layout repeats, scrolls the map by one step. It then either copies a raw string
 * straight into the window image (DisplayStringa) or prints the fields one after another
 * (DisplayCampi). Scroll keeps the shared state on the layout, ContaScroll and SensoScroll ('A' or
 * 'I'), and shifts field rows with RicalcolaCoordinate. RenderScroll moves whole line blocks
 * inside the window image.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for ShowSispacFields.
	/// </summary>
	public class ShowSispacFields: ShowFields
	{

		public ShowSispacFields():base()
		{
		}

		/// <summary>
		/// The parameterless constructor does not set _render and _layout; this one does.
		/// </summary>
		public ShowSispacFields(IRender pRender, ILayout pLayout):base()
		{
			_render = pRender;
			_layout = pLayout;
		}

		public IOperationResult Show(Array pParametri)
		{
            
            // The layout must be a SispacLayout. Scroll handling is skipped unless Ripetizioni is
            // above 1, yet each special case still returns early.
            SispacLayout slyt = (SispacLayout)_layout;
			//Parametro speciale di azzeramento scroll
			if ( this.CasoAzzeraScroll(pParametri) )
			{
				// Azzeramento Scroll
                if ( slyt.Ripetizioni > 1 ){
                   this.Scroll((SispacLayout)this._layout, SIOConst.ComandiScroll.CHIUSURA);
                }
				return _result;
			}

			//Parametro speciale di Set Scroll Avanti
			if ( this.CasoSetScrollAvanti(pParametri) )
			{
				// Set Scroll Avanti
                if (slyt.Ripetizioni > 1)
                {
                    this.Scroll((SispacLayout)this._layout, SIOConst.ComandiScroll.SETAVANTI);
                }
				return _result;
			}

			//Parametro speciale di Set Scroll Indietro
			if ( this.CasoSetScrollIndietro(pParametri) )
			{
				// Set Scroll Indietro
                if (slyt.Ripetizioni > 1)
                {
                    this.Scroll((SispacLayout)this._layout, SIOConst.ComandiScroll.SETINDIETRO);
                }
				return _result;
			}

			// Scroll della mappa
            if (!this.CasoDisplayStringa(pParametri))
            {
                if (slyt.Ripetizioni > 1)
                {
                    this.Scroll((SispacLayout)this._layout, SIOConst.ComandiScroll.EXECUTE);
                }
			}

			// DisplayStringa changes the parameter array in place, so only _result is returned.
			if ( this.CasoDisplayStringa(pParametri) )
			{
				// Scrittura di una stringa direttamente sul video
				DisplayStringa(pParametri);
				return _result;
			}
			

			//Scrittura normale dei campi
			return DisplayCampi(pParametri);
		}

		/// <summary>
		/// Converts consecutive fields, starting at the field named in parameter 4, to display
		/// format. Their bytes are copied into the window image held in parameter slot 2 at each
		/// field's Colonna offset, and the array is then stored back in slot 2. Elements 5 to
		/// Length-2 are read, and the first one starting with byte 254 ends the loop.
		/// </summary>
		protected IOperationResult DisplayStringa(Array pParametri)
		{
			byte[] displayBytes = null;
			byte[] tmpWinImageBytes = null;

			string firstFieldName = Utils.BAToString((byte[]) pParametri.GetValue(4));
			SispacField tmpField;
			byte[] tmpByteArray;
			int fieldIndex = _layout.GetFieldIndex(firstFieldName);

			tmpWinImageBytes = (byte[]) pParametri.GetValue(2);

			//Scrittura vera e propria dei campi		
			for (int i=5; i<pParametri.Length-1;i++)
			{
                tmpField = (SispacField)_layout.GetField(fieldIndex);
				
				tmpByteArray = (byte[])pParametri.GetValue(i);

				if (tmpByteArray[0].ToString().Equals("254") )
				{
					break;
				}

				displayBytes = SIOConversion.CobolToDisplayFormat(tmpField, tmpByteArray);
				for (int j = 0; j < displayBytes.Length; j++)
				{
					tmpWinImageBytes[tmpField.Colonna + j] = displayBytes[j];
				}
				fieldIndex++;
			}

			pParametri.SetValue(tmpWinImageBytes, 2);

			return _result;
		}

		protected IOperationResult DisplayCampi(Array pParametri)
		{
            string tmpText = Utils.BAToString((byte[])pParametri.GetValue(3));
			string firstFieldName = Utils.BAToString((byte[]) pParametri.GetValue(4));
            SispacField tmpField=null;
			int fieldIndex;

			// When parameter 3 equals the first field name, writing starts from field 0 instead of
			// from that field's index.
			if (tmpText.Equals(firstFieldName) )
			{
			     fieldIndex = 0;
			}
			else
			{
			     fieldIndex = _layout.GetFieldIndex(firstFieldName);
			}
			
			//Scrittura vera e propria dei campi		
            for (int i = 5; i < pParametri.Length - 1; i++)
            {
                byte[] tmpOldByteArray=null;
                byte[] tmpWinImageBytes = null;
                byte[] tmpByteArray = (byte[])pParametri.GetValue(i);
				string tmpString = Utils.BAToString(tmpByteArray);
				if ( tmpByteArray[0].ToString().Equals("254") )
				{
					// Spazi
					int spaces = (int)tmpByteArray[1];
					// Skips that many fields without writing; for example, a count of 3 moves from
					// field 7 to field 10.
					fieldIndex += spaces;
				}
				else if ( tmpByteArray[0].ToString().Equals("253") )
				{
					// ClearField
					int campi = tmpByteArray[1];
					tmpField = null;
					for (int j=0; j<campi; j++)
					{
					    try{
						     // A failing lookup is swallowed, so clearing moves on to the next
						     // index.
						     tmpField = (SispacField)((SispacLayout)_layout).GetField(fieldIndex);
						}catch( Exception ){}
						
						if ( tmpField != null )
						{
							((SispacRender)_render).ClearField(_layout, tmpField);
						}
						fieldIndex++;
					}
				}
				else if ( tmpByteArray[0].ToString().Equals("252") )
				{
					// Multi field
					int campi = tmpByteArray[1];
					
					// The packed data sits in the following element, which this branch consumes so
					// that the outer loop skips it.
					i += 1;
					tmpByteArray = (byte[])pParametri.GetValue(i);
                    int offset = 0;
					
					tmpField = null;
					tmpOldByteArray = null;
                    tmpWinImageBytes = null;
                    
					for (int j=0; j< campi; j++)
					{
						try
						{
							tmpField = (SispacField)this._layout.GetField(fieldIndex);
						}
						catch( Exception ){}

						if ( tmpField != null )
						{
							// Each field takes CobolSize bytes from the packed block in order;
							// with sizes 5 and 3 the slices are bytes 0-4 and 5-7.
							int tmpLen1 = tmpField.CobolSize();
							
							try
							{
								tmpOldByteArray = Utils.BASub(tmpByteArray,offset,tmpLen1);
							}
							catch( Exception ){}
							
							try
							{
								tmpWinImageBytes = SIOConversion.CobolToDisplayFormat((SispacField)_layout.GetField(fieldIndex), tmpOldByteArray);
							}
							catch( Exception ){}
							
							_render.PrintField(_layout, tmpField, tmpWinImageBytes);
							offset += tmpLen1;
						}
						fieldIndex++;
					}
					
				}
				else
                {

                    int tmpLen = ((SispacField)_layout.GetField(fieldIndex)).Len;
                    int tmpLen2 = tmpByteArray.Length;

                    // Applies only on XML layouts: a TextBox whose data arrives longer than the
                    // field's Len is cut to Len bytes starting at TabCol. Example: Len 4, TabCol 2
                    // and 10 input bytes keep bytes 2 to 5.
                    if (tmpLen != tmpLen2 && Utils.IsXmlLayout(_layout.GetId()))
                    {
                        SispacField tmpFieldAdapt = (SispacField)_layout.GetField(fieldIndex);
                        Control CampoAdapt = (Control)(((SispacXmlLayout)_layout).ControlsHashtable[(object)tmpFieldAdapt.Nome]);
                        
                        if ((CampoAdapt is System.Windows.Forms.TextBox) && tmpLen < tmpLen2)
                        {
                            byte[] tmpByteArrayAdapt = new byte[tmpLen];
                            for (int h = tmpFieldAdapt.TabCol; h < tmpLen+tmpFieldAdapt.TabCol; h++)
                            {
                                tmpByteArrayAdapt[h - tmpFieldAdapt.TabCol] = tmpByteArray[h];
                            }
                            tmpByteArray = tmpByteArrayAdapt;
                        }
                    }

                    tmpWinImageBytes = SIOConversion.CobolToDisplayFormat((SispacField)_layout.GetField(fieldIndex), tmpByteArray);
					_render.PrintField( _layout, _layout.GetField(fieldIndex), tmpWinImageBytes );
					fieldIndex++;
				}
			}
			return _result;
		}

		/// <summary>
		/// START and GET only delegate to the layout. The other commands update ContaScroll and
		/// SensoScroll and shift field rows by whole blocks of Numlin lines.
		/// </summary>
		public IOperationResult Scroll(SispacLayout pLayout, SIOConst.ComandiScroll pComando)
		{
			_result = new OperationResult();

			switch((int)pComando)
			{
				case (int)SIOConst.ComandiScroll.START:
					
					pLayout.StartScroll();
					
					break;

				case (int)SIOConst.ComandiScroll.GET:
					
					_result.Result = pLayout.PosizioneScroll();
					
					break;

				// Undoes the scroll: rows move back by ContaScroll-1 blocks, so Numlin 3 and
				// ContaScroll 4 subtract 9 from each Riga. For 'I', a second call applies the
				// opposite offset. The state then returns to 'A' with a count of 0.
				case (int)SIOConst.ComandiScroll.CHIUSURA:
					
					// Pagine Scorrevoli non scrollate!!!
					if ( pLayout.ContaScroll > 0 )
					{
						// ripositionamento abbasso
						RicalcolaCoordinate(pLayout, (pLayout.ContaScroll - 1)*-1);

						if ( pLayout.SensoScroll.Equals('I'))
						{
							// ripositionamento indietro
							RicalcolaCoordinate(pLayout, pLayout.ContaScroll - 1);
						}

						pLayout.SensoScroll = 'A';
						pLayout.ContaScroll = 0;
					}
					break;
				// Acts only when the direction flips from 'I' to 'A', moving rows forward by
				// ContaScroll-1 blocks. SETINDIETRO below mirrors it with a negative offset.
				case (int)SIOConst.ComandiScroll.SETAVANTI:

					// parametro speciale per azzeramento scroll
					if ( pLayout.SensoScroll.Equals('I') )
					{
						pLayout.SensoScroll = 'A';
						if ( pLayout.ContaScroll > 0 )
						{
							RicalcolaCoordinate(pLayout, pLayout.ContaScroll - 1);
						}
					}
					break;

				case (int)SIOConst.ComandiScroll.SETINDIETRO:

					// parametro speciale per azzeramento scroll
					if ( pLayout.SensoScroll.Equals('A') )
					{
						pLayout.SensoScroll = 'I';
						if ( pLayout.ContaScroll > 0 )
						{
							RicalcolaCoordinate(pLayout, (pLayout.ContaScroll - 1)*-1);
						}
					}
					break;

				// Forward: the first step only counts, and later steps shift rows by one block
				// until ContaScroll reaches Ripetizioni; from then on the area is redrawn with
				// RenderScroll command 0. Backward: the count grows up to Ripetizioni, and
				// RenderScroll command 1 runs on every step.
				default:
					
					if ( pLayout.SensoScroll.Equals('A') )
					{
						// Scroll Avanti
						if ( pLayout.ContaScroll < pLayout.Ripetizioni )
						{
							if ( pLayout.ContaScroll > 0 )
							{
								RicalcolaCoordinate(pLayout, 1);	
							}
							pLayout.ContaScroll = (pLayout.ContaScroll + 1);
						}
						else
						{
							// The scroll area spans all repetitions, so 4 repetitions of 3 lines
							// give a height of 12.
							int altezza = (pLayout.Ripetizioni * pLayout.Numlin);

							//Occorre cancellare indicatore di scroll avanti 
							//se tutte le ripetizioni sono visualizzate
							RenderScroll((SispacMainRender)this._render, pLayout.Startlin, pLayout.Startcol, pLayout.Numcol, altezza, pLayout.Numlin, 0);
						}
					}
					else
					{
						// Scroll Indietro
						if ( pLayout.ContaScroll < pLayout.Ripetizioni )
						{
							pLayout.ContaScroll = (pLayout.ContaScroll + 1);
						}

						int altezza = (pLayout.Ripetizioni * pLayout.Numlin);

						//Occorre cancellare indicatore di scroll indietro 
						//se tutte le ripetizioni sono visualizzate
						RenderScroll((SispacMainRender)this._render, pLayout.Startlin, pLayout.Startcol, pLayout.Numcol, altezza, pLayout.Numlin, 1);
					}
					// Only the default branch redraws the layout.
					this._render.Show( pLayout ) ;
					
					break;
			}

			
			return _result;
		}

		/// <summary>
		/// Adds pAlgeb blocks of Numlin lines to the Riga of every field. Once ContaScroll exceeds
		/// Ripetizioni, it instead subtracts Ripetizioni from each Riga and ignores pAlgeb.
		/// </summary>
		protected void RicalcolaCoordinate(SispacLayout pLayout, int pAlgeb )
		{
			if ( pLayout.ContaScroll > pLayout.Ripetizioni )
			{
				for (int i=0; i<pLayout.Numcampi; i++)
				{
					((SispacField)pLayout.GetField(i)).Riga = (((SispacField)pLayout.GetField(i)).Riga - pLayout.Ripetizioni);
				}
				return;
			}

			pAlgeb = pLayout.Numlin * pAlgeb;
			for (int i=0; i<pLayout.Numcampi; i++)
			{
				((SispacField)pLayout.GetField(i)).Riga = (((SispacField)pLayout.GetField(i)).Riga + pAlgeb);
			}
		}

		/// <summary>
		/// Shifts pAlt-pLinee lines of a pLarg-wide area by pLinee lines inside the window image,
		/// at two bytes per screen cell, and writes blanked copies into the lines left behind.
		/// Command 1 moves lines down, so it walks from the bottom row up to avoid overwriting
		/// lines not yet copied. Any other command moves lines up and walks top-down. Example: pAlt
		/// 12, pLinee 3 and command 1 copy rows 8 down to 0 into rows 11 down to 3.
		/// </summary>
		protected void RenderScroll(SispacMainRender pRender, int pLin, int pCol, int pLarg, int pAlt, int pLinee, int pComando)
		{
			WinImage winImage = ((SispacRender)pRender).GetWinImage();

			if ( pComando == 1 )
			{
				for (int i=pAlt-pLinee-1; i>=0; i--)
				{
					byte[] one = winImage.GetSubWinImage((2 * winImage.WinImageSize.Width * (pLin + i)) + pCol*2, pLarg*2);
					byte[] two = new byte[one.Length];
					one.CopyTo(two, 0);
					for (int j=0; j<two.Length; j++)
					{
						// In the blanked copy, each cell whose odd byte is not 64 becomes byte 32
						// followed by 0; cells whose odd byte is 64 are kept.
						if ( j % 2 == 0 || one[j] != 64)
						{
							if ( j % 2 != 0)
							{
								two[j - 1] = 32;
								two[j] = 0x00;
							}
						}
					}
					
					winImage.SetSubWinImage(two, ( pLin + i)*160 + pCol*2 , pLarg*2);  				
					winImage.SetSubWinImage(one, (2*winImage.WinImageSize.Width * ( pLin + i + pLinee)) + pCol*2, pLarg*2);  				
				}
			}
			else
			{
				for (int i=0; i<pAlt-pLinee; i++)
				{
					// Reads the line pLinee lines below, writes it pLinee lines higher, and blanks
					// the source line.
					byte[] one = winImage.GetSubWinImage(( pLin + i + pLinee) * 160 + pCol*2 , pLarg*2);
					byte[] two = new byte[one.Length];
					one.CopyTo(two, 0);
					for (int j=0; j<two.Length; j++)
					{
						if ( j % 2 == 0 || one[j] != 64)
						{
							if ( j % 2 != 0)
							{
								two[j - 1] = 32;
								two[j] = 0x00;
							}
						}
					}
					winImage.SetSubWinImage(two, ( pLin + i + pLinee) * 160 + pCol*2 , pLarg*2);  				
					winImage.SetSubWinImage(one,  ( pLin + i) * 160 + pCol*2 , pLarg*2);  				
				}
			}
		}
	}
}
