/*
 * Describes a fixed-width, five-column list, presumably of bookings. Initialize cuts the five
 * column titles out of a raw byte header at fixed offsets and builds a descriptor string of
 * 1-based starts and widths. AggiungiColonne then reads that descriptor against a header string
 * and widens each column so that it does not split a word. Fields can be fetched only by index,
 * and the caption is the help title.
 */
using System;
using System.Collections;
using VALLAREX.SIO.Client.Layout;
using Helpers = VALLAREX.SIO.Client.Libraries.Utilities.Utils;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Descrizione di riepilogo per BarcHelpEcpLayout.
	/// </summary>
	public class BarcHelpEcpLayout : SispacLayout
	{
		protected const int DIM_STR_RET_TIT = 600;
		protected const int DIM_STR_RET     = 90;
		protected const int NUM_COL         = 5;

		/// <summary>
		/// The offsets are zero-based and each column starts where the previous one ends: 0+10=10,
		/// 10+37=47, 47+12=59, 59+10=69, and 69+9=78 is the full line width.
		/// </summary>
		public const int CODICE_OFFSET    = 0;
		public const int NOME_OFFSET      = 10;
		public const int DATA_OFFSET      = 47;
		public const int ORA_OFFSET       = 59;
		public const int OPERATORE_OFFSET = 69;

		public const int CODICE_LEN    = 10;
		public const int NOME_LEN      = 37;
		public const int DATA_LEN      = 12;
		public const int ORA_LEN       = 10;
		public const int OPERATORE_LEN = 9;

		protected int      _lunghezzaCodice;
		protected int      _dimensioneBuffer;
		protected string   _campoPartenza;
		protected string   _campoDiOffset;
		protected string   _funz01;
		protected string   _funz02;
		protected string   _funz03;
		protected string   _funz04;
		protected string   _funz05;
		protected string   _ordinamento;
		protected string   _prenotazioneHelp;
		protected string   _codice;
		protected string   _nome;
		protected string   _data;
		protected string   _ora;
		protected string   _operatore;
		protected ArrayList _titoliColonne = new ArrayList();
		protected string   _titoloHelp = "Elenco prenotazioni";

		public BarcHelpEcpLayout()
		{
		}

		public BarcHelpEcpLayout(string pProject, string pId, string pVersion) : base(pProject,pId,pVersion,null) {}

		public void Initialize(byte[] pFormat)
		{
			_numcampi = NUM_COL;
			// The fixed columns, one 11-character entry each as AggiungiColonne reads them.
			_campoDiOffset = String.Format("{0:00}{1:00}0      {2:00}{3:00}0      {4:00}{5:00}0      {6:00}{7:00}0      {8:00}{9:00}0      ",
				CODICE_OFFSET+1, CODICE_LEN, NOME_OFFSET+1, NOME_LEN, DATA_OFFSET+1, DATA_LEN, ORA_OFFSET+1, ORA_LEN, OPERATORE_OFFSET+1, OPERATORE_LEN);

			// src must hold at least 78 characters, or Substring throws
			// ArgumentOutOfRangeException.
			string src = Helpers.BAToStringRaw(pFormat);

			_codice = src.Substring(CODICE_OFFSET,CODICE_LEN);
			// Each title is kept both in its own string field and as a field entry whose Nome is
			// the title text and whose Len is the fixed width.
			_fields[0] = new SispacField();
			((SispacField)_fields[0]).Nome = src.Substring(CODICE_OFFSET,CODICE_LEN);
			((SispacField)_fields[0]).Len = CODICE_LEN;
			_nome = src.Substring(NOME_OFFSET,NOME_LEN);
			_fields[1] = new SispacField();
			((SispacField)_fields[1]).Nome = src.Substring(NOME_OFFSET,NOME_LEN);
			((SispacField)_fields[1]).Len = NOME_LEN;
			_data = src.Substring(DATA_OFFSET,DATA_LEN);
			_fields[2] = new SispacField();
			((SispacField)_fields[2]).Nome = src.Substring(DATA_OFFSET,DATA_LEN);
			((SispacField)_fields[2]).Len = DATA_LEN;
			_ora = src.Substring(ORA_OFFSET,ORA_LEN);
			_fields[3] = new SispacField();
			((SispacField)_fields[3]).Nome = src.Substring(ORA_OFFSET,ORA_LEN);
			((SispacField)_fields[3]).Len = ORA_LEN;
			_operatore = src.Substring(OPERATORE_OFFSET,OPERATORE_LEN);
			_fields[4] = new SispacField();
			((SispacField)_fields[4]).Nome = src.Substring(OPERATORE_OFFSET,OPERATORE_LEN);
			((SispacField)_fields[4]).Len = OPERATORE_LEN;
		}
		/// <summary>
		/// Needs Initialize to have run, because it reads _numcampi and _campoDiOffset. For each
		/// column the start moves left until the character before it is a space or the start
		/// reaches 0, and every step adds one to the width. The width then grows right until the
		/// character at its end is a space or the string ends.
		/// </summary>
		public void AggiungiColonne(string StringaColonne)
		{

			int offset;
			int drow;
			bool trovato;

			for (int i = 0; i < _numcampi; i++)
			{
				// Entries are 11 characters apart. For i=1 the entry "1137..." gives offset
				// 11-1=10 and width 37; the trailing "0" and spaces are not read.
				int condOff = i * 11;
				offset = Int32.Parse(_campoDiOffset.Substring(condOff,2))-1;
				drow   = Int32.Parse(_campoDiOffset.Substring(condOff+2,2));

				if (StringaColonne.Substring(offset,1)==" ")
					trovato = true;
				else
					trovato = false;

				while ((!trovato) && (offset > 0))
				{
					if (StringaColonne.Substring(offset-1,1) == " ")
						trovato = true;
					else
					{
						offset--;
						drow++;
					}
					if (offset == 0)
						trovato = true;
				}

				// Tests the last character of the current span before extending it to the right.
				if (StringaColonne.Substring(offset+drow-1,1) == " ")
					trovato = true;
				else
					trovato = false;

				while ((!trovato) && (offset + drow < StringaColonne.Length))
				{
					if (StringaColonne.Substring(offset+drow,1) == " ")
						trovato = true;
					else
					{
						drow++;
					}
					if (offset == 0)
						trovato = true;
				}
				// Replaces the entry built by Initialize with the widened span taken from the
				// header text.
				_fields[i] = new SispacField();
				((SispacField)_fields[i]).Nome = StringaColonne.Substring(offset,drow);
				((SispacField)_fields[i]).Len  = drow;

			}
		}

		/// <summary>
		/// Lookup by name is not supported: this always returns null.
		/// </summary>
		public override IField GetField(string pName)
		{
			SispacField res = null;
			return res;
		}

		public override IField GetField(int pIndex)
		{
			return _fields[pIndex];
		}

		/// <summary>
		/// Always -1, in keeping with the name lookup above.
		/// </summary>
		public override int GetFieldIndex(string pName)
		{
			return -1;
		}

		public string CampoDiOffset
		{
			get{return _campoDiOffset;}
		}
		public int LunghezzaCodice
		{
			get{return _lunghezzaCodice;}
		}

		public string TitoloHelp
		{
			get{return _titoloHelp;}
			set{_titoloHelp = value;}
		}

		public string Funz01
		{
			get{return _funz01;}
		}
		public string Funz02
		{
			get{return _funz02;}
		}
		public string Funz03
		{
			get{return _funz03;}
		}
		public string Funz04
		{
			get{return _funz04;}
		}
		public string Funz05
		{
			get{return _funz05;}
		}

		public string PrenotazioneHelp
		{
			get{return _prenotazioneHelp;}
		}

		public string Ordinamento
		{
			get{return _ordinamento;}
		}

		/// <summary>
		/// Returns TitoloHelp, "Elenco prenotazioni" unless it is set, so setting the title changes
		/// the caption.
		/// </summary>
		public override string GetCaption()
		{
			return _titoloHelp;
		}
	}
}
