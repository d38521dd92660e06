/*
 * Writes blocks of screen data into the main render's window image from a byte table. Each block
 * holds a 2-digit column, a 2-digit line and a 4-digit cell count, followed by twice that many
 * bytes of data. Each block is copied into the image at that position, and that area is marked for
 * redraw. With more than five parameters, slot 4 is stored in SIOEndCall.Lavoro and the table
 * comes from slot 5; otherwise the table is slot 4. The buffers are static, so all instances share
 * them.
 */
using System;

using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	public class GestVideoImage : Operation {
		
		#region Costanti
		protected const int PARAM_LAVORO = 4;
		protected const int PARAM_TABLE = 5;
		#endregion

		protected IOperationResult _result;
		
		protected static byte[] _info;
		protected static byte[] _table;
		protected static Array _parametri;

		public GestVideoImage() {
			this._layout = new SispacLayout(_project, "SispacRender", "", null);
			this._render = RenderFactory.GetRender(_layout);
			// Starting buffer, which is replaced by one sized to each block as blocks are read.
			_info = new byte[7680];
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			
			_parametri = (Array) pMessage.GetParameter("pParameter").Value;
			if (_parametri.Length > 5) {
				byte[] lav = (byte[]) _parametri.GetValue(PARAM_LAVORO);
				_table = (byte[]) _parametri.GetValue(PARAM_TABLE);
				SIOEndCall.Lavoro = lav;
			} else {
				_table = (byte[]) _parametri.GetValue(4);
			}

			string asciiCharacter;
			string dim = string.Empty;
			// When another render is current, GetRender is called again with the stored layout;
			// drawing still goes through this._render.
			if (RenderFactory.GetCurrentRender() != RenderFactory.GetMainRender()) {
				RenderFactory.GetRender(_layout);
			}
			short coordinate_state = 0;
			int dimension;
			int line = 0;
			int pos = 0;
			for (int k = 0; k < _table.Length; k++) {
				asciiCharacter = ((char)_table[k]).ToString();
				if (coordinate_state == 2) {
					pos = Int32.Parse(dim);
					dim = asciiCharacter;
					coordinate_state++;
} else if (coordinate_state == 4) {
					line = Int32.Parse(dim);
					dim = asciiCharacter;
					coordinate_state++;
				} else if (coordinate_state == 8) {
					dimension = Int32.Parse(dim);
					// Each cell takes two bytes, so the count is doubled to give the number of
					// bytes to copy.
					dimension *= 2;
					dim = string.Empty;
					coordinate_state = 0;
					_info = new byte[dimension];
					for (int j = 0; j < dimension; j++) {
						_info[j] = _table[k++];
					}
	
					( ((SispacRender) ((SispacMainRender) this._render)).GetWinImage()).SetSubWinImage(_info, ((SispacRender) ((SispacMainRender) this._render)).GetWinImage().ArrayPos(pos, line), _info.Length);
					((SispacMainRender) this._render).SetInvalidateArea(pos, line, (_info.Length / 2));

					// The copy loop has already moved past the block, so k is stepped back once to
					// undo the for loop's increment.
					k--;
				}
				else {
					dim += asciiCharacter;
					coordinate_state++;
				}
			}//fine estrazione dati riga
			
			// Pending window messages are processed so the changed areas are redrawn before
			// returning.
			System.Windows.Forms.Application.DoEvents();
			
			return new OperationResult();
		}
	}
}
