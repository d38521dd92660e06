/*
 * Patches bytes in place in a binary layout stream, which must be seekable and writable. The
 * 6-byte header holds the column count at byte 1, the zero-based start row and column at bytes 2
 * and 3, and the field count at byte 4. After it come 61-byte field records numbered from 1, then
 * a grid of 2-byte cells (character, attribute) stored row by row. CorrectLayout applies a fixed
 * header patch for a known layout id.
 */
using System.IO;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Summary description for SispacLayoutCorrector.
	/// </summary>
	public class SispacLayoutCorrector
	{
		private const byte HEADER_DIM = 6;
		private const byte FIELD_DIM = 61;
		private const byte CHAR_DIM = 2;
		private const byte COLS_POS = 1;
		private const byte FIELDS_POS = 4;
		private const byte CAPTION_LEFT = 72;
		private const byte CAPTION_RIGHT = 71;
		private const byte CN = 78;
		private const byte CS = 83;
		private const byte NORMAL_ATTRIBUTE = 0x00;
		private const byte CHAR_GRAPHICS = 0x40;
		private const byte TABF_OFFSET = 24;
		private const byte STARTROW_POS = 2;
		private const byte STARTCOL_POS = 3;
		private const byte ROW_OFFSET = 16;
		private const byte COL_OFFSET = 17;
		private const byte DIM_OFFSET = 18;
		private const byte TIPO_OFFSET = 20;
		private const byte TIPO_ALFANUMERICO = 2;

		/// <summary>
		/// Only "blinea24.fo" is changed, to start row 24 and column 1. Any other id leaves the
		/// stream untouched.
		/// </summary>
		public static void CorrectLayout(string pLayoutID, ref Stream pStream)
		{
			switch (pLayoutID)
			{
				case "blinea24.fo":
					CorrectLayoutHeader(ref pStream,24,1);
					break;
			}
		}

		/// <summary>
		/// The cells start after the header and all field records. With 3 fields and 80 columns,
		/// row 2, column 5 is at 6+3*61 + 4*2 + 1*80*2 = 357, and its attribute is at 358.
		/// </summary>
		public static void CorrectCharValue(ref Stream pStream, int pRow, int pCol, byte pModifiedChar)
		{
			pStream.Seek(COLS_POS, SeekOrigin.Begin);
			int fCols = pStream.ReadByte();
			
			pStream.Seek(FIELDS_POS, SeekOrigin.Begin);
			int fFields = pStream.ReadByte();

			int fFieldStartPos = HEADER_DIM + fFields * FIELD_DIM;
			pStream.Seek(fFieldStartPos+(pCol-1)*CHAR_DIM+(pRow-1)*fCols*CHAR_DIM,SeekOrigin.Begin);
			pStream.WriteByte(pModifiedChar);
		}

		public static void CorrectCharAttribute(ref Stream pStream, int pRow, int pCol, byte pModifiedAttribute)
		{
			pStream.Seek(COLS_POS, SeekOrigin.Begin);
			int fCols = pStream.ReadByte();
			
			pStream.Seek(FIELDS_POS, SeekOrigin.Begin);
			int fFields = pStream.ReadByte();

			int fFieldStartPos = HEADER_DIM + fFields * FIELD_DIM;
			pStream.Seek(fFieldStartPos+(pCol-1)*CHAR_DIM+(pRow-1)*fCols*CHAR_DIM+1,SeekOrigin.Begin);
			pStream.WriteByte(pModifiedAttribute);
		}

		/// <summary>
		/// Field n's record starts at 6+(n-1)*61, so for field 2 the bytes go to 67+24=91 onward.
		/// The stream is left at the start of that area.
		/// </summary>
		public static void CorrectFieldTabF(ref Stream pStream, int pNumCampo, byte[] pTabF)
		{

			for (int i = 0; i < pTabF.Length; i++)
			{
				pStream.Seek(HEADER_DIM + (pNumCampo-1)*FIELD_DIM + TABF_OFFSET + i,SeekOrigin.Begin);
				pStream.WriteByte(pTabF[i]);
			}
			pStream.Seek(HEADER_DIM + (pNumCampo-1)*FIELD_DIM + TABF_OFFSET,SeekOrigin.Begin);
		}


		/// <summary>
		/// Writes one byte at offset 59 within the record and leaves the position on it.
		/// </summary>
		public static void CorrectFieldNuoveFunzionalita(ref Stream pStream, int pNumCampo, byte pNewFunz)
		{
			pStream.Seek(HEADER_DIM + (pNumCampo - 1) * FIELD_DIM + 59, SeekOrigin.Begin);
			pStream.WriteByte(pNewFunz);
			pStream.Seek(HEADER_DIM + (pNumCampo - 1) * FIELD_DIM + 59, SeekOrigin.Begin);
		}



		/// <summary>
		/// The inputs are 1-based and are stored 0-based; a value of 0 wraps to 255 in the byte
		/// cast.
		/// </summary>
		public static void CorrectLayoutHeader(ref Stream pStream, byte pStartRow, byte pStartCol)
		{
			pStream.Seek(STARTROW_POS,SeekOrigin.Begin);
			pStream.WriteByte((byte)(pStartRow-1));
			pStream.Seek(STARTCOL_POS,SeekOrigin.Begin);
			pStream.WriteByte((byte)(pStartCol-1));
		}

		public static void CorrectFieldTipo(ref Stream pStream, int pNumCampo, byte pTipo)
		{
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(TIPO_OFFSET),SeekOrigin.Begin);
			pStream.WriteByte(pTipo);
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(TIPO_OFFSET),SeekOrigin.Begin);
		}

		public static void CorrectFieldDim(ref Stream pStream, int pNumCampo, byte pDim)
		{
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(DIM_OFFSET),SeekOrigin.Begin);
			pStream.WriteByte(pDim);
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(DIM_OFFSET),SeekOrigin.Begin);
		}

		/// <summary>
		/// The row and column are written as given, with no 0-based adjustment, and the position is
		/// left after the column byte.
		/// </summary>
		public static void CorrectFieldPosition(ref Stream pStream, int pNumCampo, byte pRow, byte pCol)
		{
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(ROW_OFFSET),SeekOrigin.Begin);
			pStream.WriteByte(pRow);
			pStream.Seek(HEADER_DIM+(pNumCampo-1)*FIELD_DIM+(COL_OFFSET),SeekOrigin.Begin);
			pStream.WriteByte(pCol);
		}
	}
}
