#region Using
using System;

using VALLAREX.ExceptionHandlers;

using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;
#endregion

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Visualizza i campi ricevuti su un layout XML.
	/// </summary>
	public class ShowSispacXmlFields : ShowFields
	{
	
		public ShowSispacXmlFields() : base()
		{
			
		}

		/// <summary>
		/// Passa il controllo dell'applicazione della consolle, con tutte le sue risorse.
		/// </summary>
		public ShowSispacXmlFields(IRender pRender, ILayout pLayout)
		{
			this._render = pRender;
			this._layout = pLayout;
		}


		/// <summary>
		/// Invia i campi al rendering
		/// </summary>
		/// <param name="pParametri"></param>
		public new IOperationResult Show(System.Array pParametri)
		{
			return this.DisplayCampi(pParametri);
		}


		/// <summary>
		/// Visualizza stringa a vision
		/// 
		/// </summary>
		/// <param name="pParametri"></param>
		protected IOperationResult DisplayStringa(System.Array pParametri)
		{
			byte[] buffer = null;
			byte[] buffer_old;

			// The layout id is read from slot 4 and the field values from slot 5 onward; the last
			// slot is never read as a field.
			string layoutId = Utils.BAToString((byte[])pParametri.GetValue(4));
			int iFieldIndex = ((SispacLayout)this._layout).GetFieldIndex(layoutId);
			buffer_old = (byte[])pParametri.GetValue(2);

			for (int i = 5; i < pParametri.Length - 1; i++)
			{
				SispacField sp = (SispacField)((SispacLayout)this._layout).GetField(iFieldIndex);
				byte[] byteField = (byte[])pParametri.GetValue(i);
				// A first byte of 254 ends the update; the fields after it keep their previous
				// content.
				if(byteField[0].ToString().Equals("254"))
					break;
				
				buffer = SIOConversion.CobolToDisplayFormat(sp, byteField);
							
				for (int j = 0; j < buffer.Length; j ++)
				{
					// Each converted field is copied into the screen buffer starting at the
					// field's column, overwriting that many bytes.
					buffer_old[sp.Colonna + j] = buffer[j];
				}
				iFieldIndex++;                
			}
				
			// The updated buffer goes back into slot 2, so the caller sees the result through the
			// same array.
			pParametri.SetValue(buffer_old, 2);
			return this.b;
		}

		/// <summary>
		/// Visualizza un array di campi a vision
		/// </summary>
		/// <param name="pParametri">
		/// 0) Operation/Codice operativo, 
		/// 1) Operation/AreaTrasferimento/Progressivo, 
		/// 2) Buffer Vision, 
		/// 3) Operation/AreaTrasferimento/LayoutId, 
		/// 4) Operation/AreaTrasferimento/FirstFieldId
		/// 5-n) Byte array per formattazione
		///</param>
		protected IOperationResult DisplayCampi(System.Array pParametri)
		{

			string firstId = Utils.BAToString((byte[])pParametri.GetValue(3));
			string layoutId = Utils.BAToString((byte[])pParametri.GetValue(4));
			int iFieldIndex;

			// When the first field id equals the layout id, output begins at the layout's first
			// field.
			if(firstId.Equals(layoutId))
				iFieldIndex = 0;
			else
				iFieldIndex = ((SispacLayout)this._layout).GetFieldIndex(layoutId);

			byte[] byteField, byteOutput;
			string dataType;
			int skipFields;
			int cobDataPos = 0;
			int cobDataSz;
			SispacField sf = null;
			byte[] cobData = null;

			// Each element's first byte selects the action: 254 skips fields, 253 clears them, 252
			// fills a group of fields, and any other value prints one field.
			for (int i = 5; i < pParametri.Length - 1; i++)
			{
				byteField = (byte[])pParametri.GetValue(i);
				dataType = byteField[0].ToString();

				try
				{


				if (dataType.Equals("254"))
				{
					// skip campi...senza scriverli!
					skipFields = byteField[1];
					// The count in byte 1 advances the field index; the skipped fields are left
					// untouched on screen.
					iFieldIndex += skipFields;
					continue;
				}

				if (dataType.Equals("253"))
				{
					// clear campi
					skipFields = byteField[1];
					for (int j = 0; j < skipFields; j++)
					{
                        
                        ((SispacRender)this._render).ClearField(_layout, (SispacField)this._layout.GetField(iFieldIndex));
                        iFieldIndex++;
                        
					}
					continue;
				}



				// Campo indicizzato
				if (dataType.Equals("252"))
				{

					skipFields = byteField[1];
					// prendo il prossimo elemento che è il dato da mostrare
					i++;
					byteField = (byte[])pParametri.GetValue(i);
					byteOutput = null;
					cobDataPos = 0;
					for (int j = 0; j < skipFields; j++)
					{
						try
						{
							sf = (SispacField)this._layout.GetField(iFieldIndex);
						}
						catch (Exception ex)
						{
							throw new SilentException("Errore stampa campo di gruppo nel formato " + this._layout.GetId() + "\n", ex);
						}

						if(sf != null)
						{
							cobDataSz = sf.CobolSize();

							try
							{
								// Group data is laid out field after field: each field takes
								// CobolSize bytes, starting where the previous field ended.
								cobData = Utils.BASub(byteField, cobDataPos, cobDataSz) ;	
							}
							catch (Exception ex)
							{
								throw new SilentException("Errore stampa campo di gruppo nel formato " + this._layout.GetId() + "\n", ex);	
							}
					
							try
							{
								byteOutput = SIOConversion.CobolToDisplayFormat((SispacField)this._layout.GetField(iFieldIndex), cobData);
							}
							catch (Exception ex)
							{
								throw new SilentException("Errore stampa campo di gruppo nel formato " + this._layout.GetId() + "\n", ex);
							}

							((SispacXmlRender)this._render).PrintField(this._layout, (IField)sf, byteOutput);

							// The offset starts again at zero for each 252 group, so every group
							// reads its own data array from the beginning.
							cobDataPos += cobDataSz;
						}

						iFieldIndex++;
                        
					}
					continue;
				}

				byteOutput = SIOConversion.CobolToDisplayFormat((SispacField)this._layout.GetField(iFieldIndex), byteField);
				this._render.PrintField(this._layout, this._layout.GetField(iFieldIndex), byteOutput);

				}
				catch
				{
					//Abbiamo rilevato un campo in stato non valido, probabilmente derivato dall'uso di session interrogate
					//che crea dei campi con id "fakeField_«nName»".
				}
                // The index also advances after a failed print, keeping later fields lined up with
                // their data.
                iFieldIndex++;
			}// for i
			return this.b;
		}// DisplayCampi

		public IOperationResult Scroll(SispacLayout pLayout, SIOConst.ComandiScroll pComando)
		{
            this.b = new OperationResult();
			return this.b;
		}
      
		protected void RicalcolaCoordinate(SispacLayout pLayout, int pAlgeb)
		{
		}


		protected void RenderScroll(SispacMainRender pRender, int pLin, int pCol, int pLarg, int pAlt, int pLinee, int pComando)
		{
		}

	}// classe
}// namespace
