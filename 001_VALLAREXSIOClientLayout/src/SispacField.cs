/*
 * Holds one screen field's descriptor (name, position, length, closing mode, type, species, sign,
 * decimals, key list, attribute, tooltip). It answers classification questions from those numeric
 * codes, computes storage and on-screen widths, translates attribute codes, and reshapes currency
 * fields. SispacLayout fills every property from the format bytes, translates the attribute
 * through SispacToSioAttribute and may call ModificaCampiValuta. BarcHelpLayout sets only Nome,
 * Len and the input characteristics. Read and Write do nothing.
 */
using System;
using VALLAREX.ExceptionHandlers;
using Output = VALLAREX.SIO.Client.Layout.Layout;
using Sessione = VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall;

namespace VALLAREX.SIO.Client.Layout
{
    /// <summary>
    /// Summary description for SIOFieldSispac.
    /// </summary>
    public class SispacField : IField
    {
		#region ATTRIBUTI INTERNI
		private string _nome;
		private int _riga;
		private int _colonna;
		private int _len;
		private int _chiusura;
		private int _tipo;
		private int _specie;
		/// <summary>
		/// Besides the Costanti.SEGNO values 0–2, the predicates also treat code 3 specially.
		/// </summary>
		private int _segno;
		private int _decimali;
		private string _tabF;
		/// <summary>
		/// Holds the translated code produced by SispacToSioAttribute, not the raw format byte.
		/// </summary>
		private int _attributo;
		private string _nuoveFunz;
		protected string _tooltip;
		protected int _tabCol;

		#endregion

		#region PROPRIETA'

		public string Nome
		{
			get
			{
				return _nome;
			}
			set
			{
				_nome = value;
			}
		}

		public int Riga
		{
			get
			{
				return _riga;
			}
			set
			{
				_riga = value;
			}
		}

		public int Colonna
		{
			get
			{
				return _colonna;
			}
			set
			{
				_colonna = value;
			}
		}
		
		public int Len
		{
			get
			{
				return _len;
			}
			set
			{
				_len = value;
			}
		}

		public int Chiusura
		{
			get
			{
				return _chiusura;
			}
			set
			{
				_chiusura = value;
			}
		}
		
		public int Tipo
		{
			get
			{
				return _tipo;
			}
			set
			{
				_tipo = value;
			}
		}

		public int Specie
		{
			get
			{
				return _specie;
			}
			set
			{
				_specie = value;
			}
		}

		public int Segno
		{
			get
			{
				return _segno;
			}
			set
			{
				_segno = value;
			}
		}

		public int Decimali
		{
			get
			{
				return _decimali;
			}
			set
			{
				_decimali = value;
			}
		}

		public string TabF
		{
			get
			{
				return _tabF;
			}
			set
			{
				_tabF = value;
			}
		}

		public int Attributo
		{
			get
			{
				return _attributo;
			}
			set
			{
				_attributo = value;
			}
		}

		public string NuoveFunz
		{
			get
			{
				return _nuoveFunz;
			}
			set
			{
				_nuoveFunz = value;
			}
		}

		public int TabCol
		{
			get
			{
				return _tabCol;
			}
			set
			{
				_tabCol = value;
			}
		}

		public string Tooltip
		{
			get
			{
				return _tooltip;
			}
			set
			{
				_tooltip = value;
			}
		}
		#endregion

		#region TIPI E COSTANTI
		/// <summary>
		/// Tipi di campi gestiti da SPAC
		/// </summary>
		public enum SIOFieldType
		{
			GRAFICO = 1,
			ALFANUMERICO = 2,
			ALFABETICO = 3,
			NUMERICO = 4,
			COMP3 = 5,
			NUMERICO_VALUTA = 6,
			COMP3_VALUTA = 7
		};
		#endregion

		#region METODI
		/// <summary>
		/// Costruttore
		/// </summary>
		public SispacField()
		{
		}

		public object Read()
		{
			return null;
		}
		public void Write(object pValue)
		{
		}


		/// <summary>
		/// Determina se il campo e' di tipo numerico controllando tra i possibili 
		/// tipi campo quelli numerici
		/// </summary>
		public bool IsNum()
		{
			// Type codes 4–7 count as numeric, as does any code above 3.
			return _tipo > (int)SIOFieldType.ALFABETICO;
		}
		/// <summary>
		/// Determina se il campo e' di tipo non visibile.
		/// </summary>
		/// <remarks>Corrisponde ai campi di tipo password </remarks>
		public bool IsInvisible()
		{
			return _attributo == 6;
		}

		public bool IsNumValuta()
		{
			return _tipo == (int)SIOFieldType.NUMERICO_VALUTA || _tipo == (int)SIOFieldType.COMP3_VALUTA;
		}

		public bool IsNumComp3()
		{
			return _tipo == (int)SIOFieldType.COMP3 || _tipo == (int)SIOFieldType.COMP3_VALUTA;
		}

		public bool IsSegno()
		{
			// Any sign code other than 0 counts, including 3.
			return !(_segno == (int)Costanti.SEGNO.NOS);
		}

		public bool IsNumValutaSegnoNonVisibile()
		{
			// True only for type 6 with sign 3; type 7 is excluded because it is also COMP3.
			if (IsNumValuta())
				if (_segno == 3 && !IsNumComp3())
					return true;
			return false;
		}

		public bool IsSegnoVisibile()
		{
			// Sign 3 is signed according to IsSegno but is not shown.
			return (_segno != (int)Costanti.SEGNO.NOS && _segno != 3);
		}

		public bool IsSegnoDestra()
		{
			return (_segno == (int)Costanti.SEGNO.SDX);
		}

		public bool IsNumPunti()
		{
			// Species 2 means thousands points only on numeric fields; on non-numeric fields
			// IsNoInput reads the same value.
			return (IsNum() && _specie == (int)Costanti.SPECIE.PUN);
		}

		public bool IsNumCarattere()
		{
			return (IsNum() && _specie == (int)Costanti.SPECIE.NCA);
		}

		public bool IsAlfaNumerico()
		{
			return _tipo == (int)SIOFieldType.ALFANUMERICO;
		}

		public bool IsAlfaBetico()
		{
			return _tipo == (int)SIOFieldType.ALFABETICO;
		}

		public bool IsNumData()
		{
			return (IsNum() && (_specie == 3 || _specie == 4 || _specie == 5));
		}

		public bool IsNumBarre()
		{
			return (IsNum() && _specie == 4);
		}

		public bool IsNumNoBarre()
		{
			return (IsNum() && _specie == 5);
		}

		public bool IsAlfaNumericoEditato()
		{
			if (_tipo < (int)SIOFieldType.NUMERICO)
				if (_specie == 3)
					return true;
			return false;
		}

		/// <summary>
		/// Calcola la lunghezza originale del campo tenendo in considerazione la presenza
		/// di campi virgola mobile
		/// </summary>
		public int CobolSize()
		{
			// Packed sizing: Len 7 gives 4 bytes and Len 8 gives 5. Type 7 takes this branch
			// before the euro check.
			if (IsNumComp3())
				return _len / 2 + 1;
			if (Sessione.UnitaInputEuro() && _tipo == (int)SIOFieldType.NUMERICO_VALUTA)
				return _len + 1;
			else
				return _len;
		}

		/// <summary>
		/// Calcola la lunghezza a video del campo tenendo in considerazione la presenza
		/// di campi virgola mobile
		/// </summary>
		public int VideoFieldSize()
		{
			// Example: Len 8, Decimali 2, species 2, visible sign. The 6 integer digits divide by
			// 3, so 8+2-1 gives 9; the sign gives 10; the decimal separator gives 11.
			int size = Len;

			if (IsNum())
			{
				if (IsNumPunti())
				{
					if ((size - Decimali) % 3 == 0)
						size = size + (size - Decimali) / 3 - 1;
					else
						size = size + (size - Decimali) / 3;
				}

				if (Specie == 3)
					size += 1;
				if (Specie == 4)
					size += 2;
				if (IsSegnoVisibile())
					size += 1;
				// Species 4 gets no decimal separator.
				if (Decimali > 0 && Specie != 4)
					size += 1;
			}

			return size;
		}

		public bool IsNoInput()
		{
			return (!IsNum() && _specie == (int)Costanti.SPECIE.NOI);
		}

		public bool IsAcceptField()
		{
			// Non sono campi di input quelli utilizzati esclusivamente dalle
			// MF di selezione/browsing, perja' intercettate dalla call.
			if (_tabF.StartsWith("D") || IsSelezioneAccpocor() || IsInputAccpocor())
				return false;

			if (TestKeyListAllN(_tabF))
				return false;

			return true;
		}

		public bool IsSelezioneAccpocor()
		{
			// Sono accettabili solo i campi di selezione di Accpocor.
			if (_chiusura == 4
				|| _chiusura == 5)
				return true;

			return false;
		}

		public bool IsInputAccpocor()
		{
			// Sono accettabili solo i campi di selezione di Accpocor.
			if (_tabF.StartsWith("-") || _tabF.StartsWith("+") || _tabF.StartsWith("<"))
				return true;

			return false;
		}

		public bool TestKeyListAllN(string pKeyList)
		{
			int keyLen = pKeyList.Length;
			try
			{
				// Test sui primi 35 caratteri ('N' in tutti e 35)?
				// Il resto della keylist non serve.
				for (int i = 0; i < 35; i++)
				{
					// A list shorter than 35 characters makes Substring throw; the catch shows a
					// message box, and the method then returns true.
					if (!pKeyList.Substring(i,1).Equals("N"))
						return false;
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Errore");
			}
			return true;
		}

		public int SispacToSioAttribute(int pSispacAttr, bool pZeroBased)
		{
			// Zero-based input is shifted first, so raw 0 becomes 1 and maps to 0, and raw 1
			// becomes 2 and maps to 8.
			if (pZeroBased)
				pSispacAttr += 1;

			if (pSispacAttr == 1)
				pSispacAttr = 0;
			else if (pSispacAttr == 2)
				pSispacAttr = 8;
			else if (pSispacAttr == 3)
				pSispacAttr = 1;
			else if (pSispacAttr == 4)
				pSispacAttr = 8;
			else if (pSispacAttr == 5)
				pSispacAttr = 64;
			else if (pSispacAttr == 6)
				pSispacAttr = 6;
			else if (pSispacAttr == 9)
				pSispacAttr = 8;
			else
				pSispacAttr = 0;
			return pSispacAttr;
		}

		public int SioToSispacAttribute(int pSioAttr)
		{
			// Not an exact inverse of SispacToSioAttribute: Sispac 3 maps to 1, which maps back to
			// 2.
			if (pSioAttr == 0)
				pSioAttr = 0;
			else if (pSioAttr == 8)
				pSioAttr = 1;
			else if (pSioAttr == 1)
				pSioAttr = 2;
			else if (pSioAttr == 64)
				pSioAttr = 4;
			else if (pSioAttr == 6)
				pSioAttr = 5;
			else
				pSioAttr = 0;
			return pSioAttr;
		}

		public void ModificaCampiValuta()
		{
			if (Decimali == 0)
			{
				if (Specie == 2)
				{
					int Len_edt, res1, qres1, qres;
					// Example: Len 8 has 2 separators, so Len_edt is 10; 9/4 gives 2 with
					// remainder 1, so Len becomes 1+6=7. For Len 7, Len_edt is 9; 8/4 gives 2 with
					// remainder 0, so Len becomes 6.
					Len_edt = Len + NumeroPuntiSeparatori(Len);
					res1 = (Len_edt - 1) / 4;
					qres1 = (Len_edt - 1) % 4;
					if (qres1 == 0)
						Len = res1 * 3;	
					else
					{
						qres = (Len_edt - 1) - (res1 * 4);
						Len = qres + (res1 * 3);
					}
					_tabCol += 1;
				}
				else
					Len -= 1;

				// Integer currency fields become 2-decimal fields; species other than 1 or 2 is
				// forced to 1.
				Decimali = 2;

				if (Specie != 1)
					if (Specie != 2)
						Specie = 1;
				return;
			}

			// Fields that already have decimals drop from type 6 or 7 to 4 or 5 and get 5
			// decimals.
			Tipo -= 2;
			Decimali = 5;
			if (Specie != 1)
				if (Specie != 2)
					Specie = 1;
		}

		/// <summary>
		/// Calcola il numero di punti separatori delle migliaia relativi a nCar caratteri
		/// </summary>
		private int NumeroPuntiSeparatori(int nCar)
		{
			// Counts the thousands points for nCar digits: 7 gives 2, 6 gives 1, and 2 gives 0.
			int pun_sep = (nCar / 3);
			if (pun_sep > 0 && nCar % 3 == 0)
				--pun_sep;
			return pun_sep;
		}

		#endregion
    }
}
