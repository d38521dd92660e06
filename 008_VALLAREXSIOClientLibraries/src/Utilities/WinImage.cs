using System;
using System.Collections;
using System.Drawing;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>
	/// Immagine video a caratteri (80x24 nel terminale): per ogni cella un byte carattere e un byte
	/// attributo, riga per riga. I 4 bit bassi dell'attributo sono l'attributo carattere (1 reverse,
	/// 8 evidenziato), 0x10 e 0x20 il tipo di campo, 0x40 i caratteri grafici di cornice, 0x80 la
	/// fine di un campo.
	/// </summary>
	public class WinImage
	{
		public enum SIOCharType { SIO_NORMAL = 0, SIO_REVERSE = 1, SIO_BLINK = 2 }

		public const int ATTR_CHAR_MASK = 0x0F;
		public const int ATTR_FIELD_MASK = 0x30;
		public const int ATTR_GRAPHICS = 0x40;
		public const int ATTR_FIELD_END = 0x80;

		private byte[] _image;
		private Size _size;
		private ArrayList _sioLabelArray = new ArrayList();

		public WinImage(int pCols, int pRows)
		{
			_size = new Size(pCols, pRows);
			_image = new byte[pCols * pRows * 2];
			for (int i = 0; i < _image.Length; i += 2)
				_image[i] = 32;
		}

		/// <summary>Larghezza (colonne) e altezza (righe).</summary>
		public Size WinImageSize
		{
			get { return _size; }
		}

		/// <summary>Le label create dall'ultimo disegno.</summary>
		public ArrayList SIOLabelArray
		{
			get { return _sioLabelArray; }
		}

		public void RemoveAllSIOLabel()
		{
			_sioLabelArray.Clear();
		}

		/// <summary>Posizione nel buffer della cella (riga e colonna da 0).</summary>
		public int ArrayPos(int pCol, int pRow)
		{
			return (pRow * _size.Width + pCol) * 2;
		}

		private bool Inside(int pRow, int pCol)
		{
			return pRow >= 0 && pRow < _size.Height && pCol >= 0 && pCol < _size.Width;
		}

		/// <summary>Fuori dall'immagine restituisce 0.</summary>
		public byte GetCharAt(int pRow, int pCol)
		{
			return Inside(pRow, pCol) ? _image[ArrayPos(pCol, pRow)] : (byte)0;
		}

		/// <summary>Fuori dall'immagine restituisce -1.</summary>
		public int GetAttributeAt(int pRow, int pCol)
		{
			return Inside(pRow, pCol) ? _image[ArrayPos(pCol, pRow) + 1] : -1;
		}

		public void SetCharAt(int pRow, int pCol, byte pChar)
		{
			if (Inside(pRow, pCol))
				_image[ArrayPos(pCol, pRow)] = pChar;
		}

		public void SetAttributeAt(int pRow, int pCol, byte pAttribute)
		{
			if (Inside(pRow, pCol))
				_image[ArrayPos(pCol, pRow) + 1] = pAttribute;
		}

		/// <summary>I caratteri di pLength celle da (riga, colonna), senza attributi.</summary>
		public byte[] GetCharsAt(int pRow, int pCol, int pLength)
		{
			byte[] chars = new byte[pLength];
			for (int i = 0; i < pLength; i++)
				chars[i] = GetCharAt(pRow, pCol + i);
			return chars;
		}

		/// <summary>Scrive il testo da (riga, colonna) con l'attributo dato, troncando a fine riga.</summary>
		public void SetCharsAt(int pRow, int pCol, string pText, int pAttribute)
		{
			byte[] chars = Utils.StringToBA(pText);
			for (int i = 0; i < chars.Length && pCol + i < _size.Width; i++)
			{
				SetCharAt(pRow, pCol + i, chars[i]);
				SetAttributeAt(pRow, pCol + i, (byte)pAttribute);
			}
		}

		/// <summary>Il buffer stesso (carattere, attributo per cella), non una copia.</summary>
		public byte[] GetVideoImage()
		{
			return _image;
		}

		public void SetVideoImage(byte[] pImage)
		{
			Array.Copy(pImage, _image, Math.Min(pImage.Length, _image.Length));
		}

		public byte[] GetSubWinImage(int pOffset, int pLength)
		{
			byte[] sub = new byte[pLength];
			Array.Copy(_image, pOffset, sub, 0, pLength);
			return sub;
		}

		public void SetSubWinImage(byte[] pImage, int pOffset, int pLength)
		{
			Array.Copy(pImage, 0, _image, pOffset, Math.Min(pLength, _image.Length - pOffset));
		}

		/// <summary>
		/// Copia l'immagine di un formato (pNumRow righe di pNumCol celle per ogni ripetizione) da
		/// (pStartRow, pStartCol); un'immagine di una sola ripetizione si ripete. Quel che esce dallo
		/// schermo è tagliato.
		/// </summary>
		public void WinUpdate(byte[] pImage, int pStartRow, int pStartCol, int pNumRow, int pNumCol, int pIteraz)
		{
			int rowBytes = pNumCol * 2;
			if (rowBytes == 0 || pImage == null)
				return;
			int imageRows = pImage.Length / rowBytes;
			if (imageRows == 0)
				return;
			for (int r = 0; r < pNumRow * pIteraz; r++)
			{
				int src = (r % imageRows) * rowBytes;
				for (int c = 0; c < pNumCol; c++)
				{
					int row = pStartRow + r, col = pStartCol + c;
					if (!Inside(row, col))
						continue;
					_image[ArrayPos(col, row)] = pImage[src + c * 2];
					_image[ArrayPos(col, row) + 1] = pImage[src + c * 2 + 1];
				}
			}
		}

		public static bool AttributeCharSimilar(int pAttribute1, int pAttribute2)
		{
			return (pAttribute1 & ATTR_CHAR_MASK) == (pAttribute2 & ATTR_CHAR_MASK);
		}

		public static bool AttributeFieldSimilar(int pAttribute1, int pAttribute2)
		{
			return (pAttribute1 & ATTR_FIELD_MASK) == (pAttribute2 & ATTR_FIELD_MASK);
		}

		/// <summary>-1 (nessuna label) non è un campo.</summary>
		public static bool AttributeIsField(int pAttribute)
		{
			return pAttribute >= 0 && (pAttribute & ATTR_FIELD_MASK) != 0;
		}

		/// <summary>Caratteri di cornice: attributo grafico e lettere da 'A' a 'K'.</summary>
		public static bool AttributeIsGraphics(int pAttribute, char pChar)
		{
			return pAttribute >= 0 && (pAttribute & ATTR_GRAPHICS) != 0 && pChar >= 'A' && pChar <= 'K';
		}
	}
}
