/*
 * Parses a fixed-width text record describing a help list window: its title, an 80-character
 * column heading line, code length, buffer size, per-column offset descriptors, five 30-character
 * function strings, a sort flag and an optional input field descriptor. Initialize must run first.
 * It reads the header slices, then calls AggiungiColonne, which relies on _numcampi and
 * _campoDiOffset already being set. AggiungiColonne cuts each column name out of the heading line
 * and fills _fields and _columnAlignment with matching indexes. Initialize returns early, leaving
 * everything read after that point unset, when either size check fails.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Layout
{
    /// <summary>
    /// Il formato BarcHelp e' standard in formato .frm
    /// </summary>
    public class BarcHelpLayout : SispacLayout
    {
		/// <summary>
		/// Expected value of the 4-digit header at position 0, and also the position where the
		/// optional input field block starts.
		/// </summary>
		protected const int DIM_STR_RET_TIT = 600;
		/// <summary>
		/// Must equal the 2-digit buffer size read at 175; it is also the length of the start-field
		/// slice taken at 346.
		/// </summary>
		protected const int DIM_STR_RET	= 90;

		#region ATTRIBUTI INTERNI
		protected string _titoloHelp;

		protected int _lunghezzaCodice;

		protected int _dimensioneBuffer;

		protected string _campoPartenza;

		protected string _campoDiOffset;

		protected string _funz01;

		protected string _funz02;

		protected string _funz03;

		protected string _funz04;

		protected string _funz05;

		protected string _ordinamento;

		protected string _prenotazioneHelp;

		/// <summary>
		/// One HorizontalAlignment per column, at the same index as the column's entry in _fields;
		/// it is replaced by a new list on every Initialize call.
		/// </summary>
		protected ArrayList _columnAlignment;

		/// <summary>
		/// Dati di input del formato
		/// </summary>
		protected SispacField _input = new SispacField();
		#endregion

		#region PROPRIETA'

		public SispacField Input
		{
			get
			{
				return _input;
			}
		}
		#endregion

		#region COSTRUTTORE
		public BarcHelpLayout(string pProject, string pId, string pVersion)
			: base(pProject, pId, pVersion, null)
		{
		}
		#endregion

		#region METODI

		/// <summary>
		/// Positions are character indexes into the string made from pFormat, which must hold at
		/// least 587 characters. Each numeric slice goes through Int32.Parse, which throws on
		/// blanks or other non-digit text.
		/// </summary>
		public void Initialize(byte[] pFormat)
		{
			_columnAlignment = new ArrayList();
			string stringaColonne;
			int dimensioneStrutturaTitoli;

			string formato = Utils.BAToStringRaw(pFormat);
			dimensioneStrutturaTitoli = Int32.Parse(formato.Substring(0, 4));
			if (dimensioneStrutturaTitoli != DIM_STR_RET_TIT)
				return;
			formato.Substring(4, 8);
			_titoloHelp = formato.Substring(12, 80);
			stringaColonne = formato.Substring(92, 80);
			_prenotazioneHelp = formato.Substring(172, 1);
			_lunghezzaCodice = Int32.Parse(formato.Substring(173, 2));
			_dimensioneBuffer = Int32.Parse(formato.Substring(175, 2));
			if ( DIM_STR_RET != _dimensioneBuffer)
				return;
			// Column count at 179–180; it must not exceed the 381 slots of _fields, and it fixes
			// how many 11-character descriptors are read from 181.
			_numcampi = Int32.Parse(formato.Substring(179, 2));
			_campoPartenza = formato.Substring(346, DIM_STR_RET);
			// Each descriptor holds a 2-digit 1-based start, a 2-digit length and an alignment
			// flag in its fifth character.
			_campoDiOffset = formato.Substring(181, 11*_numcampi);

			// Aggiungo le colonne
			this.AggiungiColonne(stringaColonne);

			// Five 30-character slices back to back, covering 436–585, followed by the single sort
			// character at 586.
			_funz01 = formato.Substring(436, 30);
			_funz02 = formato.Substring(466, 30);
			_funz03 = formato.Substring(496, 30);
			_funz04 = formato.Substring(526, 30);
			_funz05 = formato.Substring(556, 30);
			_ordinamento = formato.Substring(586, 1);
			// The input descriptor is read only when the record runs past 600 characters;
			// otherwise _input keeps its default zero values.
			if (formato.Length > DIM_STR_RET_TIT)
			{
				//Caratteristiche del campo di ingresso (opzionale)
				int offsetProgressivoArray = DIM_STR_RET_TIT;
				// Reading layout from 600: length (2 chars), then type, species, sign and decimals
				// at 602–605 (1 char each), then 2 more characters at 606.
				int lunghezzaInformazione = 2;
				string campoLunghezza = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				offsetProgressivoArray += lunghezzaInformazione;
				lunghezzaInformazione = 1;
				string campoTipo = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				offsetProgressivoArray += lunghezzaInformazione;
				string campoSpecie = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				offsetProgressivoArray += lunghezzaInformazione;
				string campoSegno = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				offsetProgressivoArray += lunghezzaInformazione;
				string campoDecimali = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				offsetProgressivoArray += lunghezzaInformazione;
				lunghezzaInformazione = 2;
				string campoSpare = formato.Substring(offsetProgressivoArray, lunghezzaInformazione);
				_input.Len = Int32.Parse(campoLunghezza);
				_input.Tipo = Int32.Parse(campoTipo);
				_input.Specie = Int32.Parse(campoSpecie);
				_input.Segno = Int32.Parse(campoSegno);
				_input.Decimali = Int32.Parse(campoDecimali);
			}
		}

		public void AggiungiColonne(string StringaColonne)
		{
			int posizione, lunghezzaColonna;
			bool colonnaTrovata;
			HorizontalAlignment allineamento;
			int posizioneArray;

			for ( int i = 0; i < _numcampi; i++)
			{
				// Ricavo i dati per il formato corrente
				posizioneArray = i * 11;						// CAMPO_OFFSET_SIZE
				// Converts the 1-based start to a 0-based index into the heading line.
				posizione = (Int32.Parse(_campoDiOffset.Substring(posizioneArray + 0, 2)) - 1);

				lunghezzaColonna = Int32.Parse(_campoDiOffset.Substring(posizioneArray + 2, 2));
				// The descriptor length is kept as the field Len; the widened length below is used
				// only to cut the name.
				int i_len_col = lunghezzaColonna;
				
				// Andata
				if (StringaColonne.Substring(posizione, 1) == " ")
					colonnaTrovata = true;
				else
					colonnaTrovata = false;
				// Walks left until the character before the start is a space, or index 0 is
				// reached. Example: in "  Codice  Descr" a descriptor start of 04 (index 3, 'o')
				// moves left to 'C' at index 2, then stops at the space at index 1.
				while (!colonnaTrovata && posizione > 0)
				{
					if (StringaColonne.Substring(posizione - 1, 1) == " ")
					{
						posizione--;
						colonnaTrovata = true;
					}
					else
					{
						posizione--;
						lunghezzaColonna++;
					}
					if (posizione == 0)
						colonnaTrovata = true;
				}

				// Ritorno
				if (StringaColonne.Substring(posizione + lunghezzaColonna - 1, 1) == " ")
					colonnaTrovata = true;
				else
					colonnaTrovata = false;
				// Extends the length until the character just past the column is a space or the
				// string ends. In the same example the length grows from 3 to 7, so Substring(1,
				// 7) trims to "Codice".
				while (!colonnaTrovata && posizione + lunghezzaColonna < StringaColonne.Length)
				{
					if (StringaColonne.Substring(posizione + lunghezzaColonna, 1) == " ")
					{
						colonnaTrovata = true;
					}
					else
					{
						lunghezzaColonna++;
					}
					if (posizione == 0)
						colonnaTrovata = true;
				}

				// A '0' flag gives Left; otherwise column index 1 is Left and every other column
				// is Right.
				if (_campoDiOffset.Substring(posizioneArray + 4, 1) == "0")
					allineamento = HorizontalAlignment.Left;
				else if (i == 1) // CAMPO_DESCRIZIONE
					allineamento = HorizontalAlignment.Left;
				else
					allineamento = HorizontalAlignment.Right;
				_columnAlignment.Add(allineamento);
				// Overwrites slots 0 to _numcampi-1 with new fields that carry only Nome and Len.
				_fields[i] = new SispacField();
				((SispacField)_fields[i]).Nome = StringaColonne.Substring(posizione, lunghezzaColonna).Trim();
				((SispacField)_fields[i]).Len = i_len_col;
			}
		}

		/// <summary>
		/// Ritorna una struttura di tipo campo contenente informazioni relative al campo di nome
		/// pName se presente nel formato chiamato. Altrimenti ritorna un ogetto vuoto.
		/// </summary>
		public override IField GetField(string pName)
		{
			// Returns null for every name.
			SispacField campo = null;
			return campo;
		}

		/// <summary>
		/// Ritorna una struttura di tipo campo contenente informazioni relative al campo di nome
		/// pName se presente nel formato chiamato. Altrimenti ritorna un ogetto vuoto.
		/// </summary>
		public override IField GetField(int pIndex)
		{
			// No check is made: an unfilled slot returns null, and an index of 381 or more throws
			// IndexOutOfRangeException.
			return _fields[pIndex];
		}

		public override int GetFieldIndex(string pName)
		{
			// Returns -1 for every name.
			return -1;
		}
		#endregion

		#region PROPRIETA'

		public string CampoDiOffset
		{
			get
			{
				return _campoDiOffset;
			}
		}

		public int LunghezzaCodice
		{
			get
			{
				return _lunghezzaCodice;
			}
		}

		public string TitoloHelp
		{
			get
			{
				return _titoloHelp;
			}
			set
			{
				_titoloHelp = value;
			}
		}

		public string Funz01
		{
			get
			{
				return _funz01;
			}
		}

		public string Funz02
		{
			get
			{
				return _funz02;
			}
		}

		public string Funz03
		{
			get
			{
				return _funz03;
			}
		}

		public string Funz04
		{
			get
			{
				return _funz04;
			}
		}

		public string Funz05
		{
			get
			{
				return _funz05;
			}
		}

		public string PrenotazioneHelp
		{
			get
			{
				return _prenotazioneHelp;
			}
		}

		public string Ordinamento
		{
			get
			{
				return _ordinamento;
			}
		}
		#endregion

		/// <summary>
		/// The title is the raw 80-character slice, trailing padding included.
		/// </summary>
		public override string GetCaption()
		{
			return _titoloHelp;
		}
    
		/// <summary>
		/// Returns the live list that Initialize filled, in column order.
		/// </summary>
		public ArrayList GetAlignment()
		{
			return _columnAlignment;
		}
	}
}
