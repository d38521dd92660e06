using System;
using System.IO;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using Sessione = VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall;

namespace VALLAREX.SIO.Client.Layout
{
    /// <summary>
    /// Il formato Sispac e' standard in formato .frm
    /// </summary>
    public class SispacLayout : Layout
    {
		#region DICHIARAZIONI DI COSTANTE

		public const int MAX_FIELD_NUM = 381;
		public const int DIMNOME = 16;
		public const int NUM_NUOVE_FUNZ = 19;
		#endregion
  
		#region ATTRIBUTI INTERNI
		protected int _numlin;
		protected int _numcol;
		protected int _startlin;
		protected int _startcol;
		protected int _numcampi;	// Numero di campi sul formato a seconda delle ripetizioni
		protected int _ripetizioni;	// Numero di ripetizioni del formato, serve per gestire i formati a scroll
		/// <summary>
		/// Fixed size. A field count above MAX_FIELD_NUM in the form data overflows this array.
		/// </summary>
		protected IField[] _fields = new IField[MAX_FIELD_NUM];

		/// <summary>
		/// Immagine del formato, utilizzato da alcune applicazioni non piattaforma SPAC per la costruzione del contenuto video
		/// Vengono anche estratti il numero di campi, il numero di riche e di colonne, etc.
		/// </summary>
		protected byte[] _videoImage = null;

		/// <summary>
		/// Il formato di chiusura esplicito puo' non esserci
		/// </summary>
		protected bool _closeFormat = true;

		/// <summary>
		/// Variabile in cui memorizzare la posizione di scroll del 
		/// formato ripetitivo
		/// </summary>
		protected int _contaScroll;

		/// <summary>
		/// Variabile in cui memorizzare il senso di scroll del formato
		/// ripetitivo
		/// </summary>
		protected char _sensoScroll;
		#endregion
		
		#region PROPRIETA'
		public int Numlin
		{
			get
			{
				return _numlin;
			}
			set
			{
				_numlin = value;
			}
		}

		public int Numcol
		{
			get
			{
				return _numcol;
			}
			set
			{
				_numcol = value;
			}
		}

		public int Startlin
		{
			get
			{
				return _startlin;
			}
			set
			{
				_startlin = value;
			}
		}

		public int Startcol
		{
			get
			{
				return _startcol;
			}
			set
			{
				_startcol = value;
			}
		}

		public int Numcampi
		{
			get
			{
				return _numcampi;
			}
			set
			{
				_numcampi = value;
			}
		}

		public int Ripetizioni
		{
			get
			{
				return _ripetizioni;
			}
			set
			{
				_ripetizioni = value;
			}
		}

		public byte[] VideoImage
		{
			get
			{
				return _videoImage;
			}
		}

		public IField[] Fields
		{
			get
			{
				return _fields;
			}
			set
			{
				_fields = value;
			}
		}

		public int ContaScroll
		{
			get
			{
				return _contaScroll;
			}
			set
			{
				_contaScroll = value;
			}
		}

		public char SensoScroll
		{
			get
			{
				return _sensoScroll;
			}
			set
			{
				_sensoScroll = value;
			}
		}

		public bool CloseFormat
		{
			get
			{
				return _closeFormat;
			}
			set
			{
				_closeFormat = value;
			}
		}
		#endregion

		#region COSTRUTTORI

		/// <summary>
		/// Costruttore vuoto
		/// </summary>
		public SispacLayout()
		{

		}

		/// <summary>
		/// Costruttore che setta solo il nome del cliente, del
		/// formato e della versione
		/// </summary>
		public SispacLayout(string pProject, string pId, string pVersion)
			: base(pProject, pId, pVersion)
		{

		}

		/// <summary>
		/// Costruttore che setta le stesse della variabile senza nome i
		/// vari attributi infatti "rigira" la chiamata
		/// </summary>
		public SispacLayout(string pProject, string pId, string pVersion, Stream pStream)
			: base(pProject, pId, pVersion, pStream)
		{
			// Without a stream only the identifiers are set and every field slot is left null.
			if (pStream == null)
				return;
			// The cast throws unless the caller passes a MemoryStream.
			MemoryStream ms = (MemoryStream)pStream;
			byte[] ba = Utils.StreamToByteArr(ms);
			int i = 0;
			for (i = 0; i < ba.Length; i++)
			{
				int tmp = ba[i];
				// Folds byte value 255 down to 0. Every other byte value is left unchanged.
				tmp = tmp % 255;
				ba[i] = (byte)tmp;
			}
			// The header takes the first six bytes: lines, columns, start line, start column,
			// field count and repetitions.
			_numlin = Convert.ToInt32(ba[0]);
			_numcol = Convert.ToInt32(ba[1]);
			_startlin = Convert.ToInt32(ba[2]);
			_startcol = Convert.ToInt32(ba[3]);
			_numcampi = Convert.ToInt32(ba[4]);
			_ripetizioni = Convert.ToInt32(ba[5]);
			// Forms that repeat start their scroll position at zero, scrolling forward.
			if (_ripetizioni > 1)
			{
				_contaScroll = 0;
				_sensoScroll = 'A';
			}
			int j = 0;
			// Each field record is 16 + 8 + 35 + 1 + 1 + 19 = 80 bytes long, and the first record
			// starts right after the 6-byte header.
			int k = 6;
			for (j = 0; j < _numcampi; j++)
			{
				SispacField f = new SispacField();
				f.Nome = Utils.BAToString(Utils.BASub(ba, k, DIMNOME));
				k += DIMNOME;
				f.Riga = ba[k++];
				f.Colonna = ba[k++];
				f.Len = ba[k++];
				f.Chiusura = ba[k++];
				f.Tipo = ba[k++];
				f.Specie  = ba[k++];
				f.Segno = ba[k++];
				f.Decimali = ba[k++];
				f.TabF = Utils.BAToString(Utils.BASub(ba, k, 35));
				k += 35;
				// The one-byte value read here is always replaced by the tooltip step below.
				String nuoveFunz = Utils.BAToString(Utils.BASub(ba, k++, 1));
				f.NuoveFunz = nuoveFunz;
				int attributo = Convert.ToInt32(ba[k++]);
				attributo = f.SispacToSioAttribute(attributo, true);
				f.Attributo = attributo;
				string tooltip = Utils.BAToString(Utils.BASub(ba, k, NUM_NUOVE_FUNZ));
				k += NUM_NUOVE_FUNZ;
				// An empty tooltip, or one starting with '*', clears NuoveFunz.
				if (!tooltip.Equals("") && (tooltip[0] != '*'))
					f.NuoveFunz = tooltip;
				else
					f.NuoveFunz = "";

				// With euro input, currency fields are reshaped. Otherwise a currency field that
				// has decimals becomes the plain numeric type (COMP3 type for COMP3 currency
				// fields).
				if (Sessione.UnitaInputEuro())
				{
					if (f.IsNumValuta())
						f.ModificaCampiValuta();
				}
				else if (f.IsNumValuta() && f.Decimali > 0)
				{
					f.Tipo -= 2;
					if (f.Specie == (int)Costanti.SPECIE.NOC)
						f.Specie = (int)Costanti.SPECIE.CVR;
				}

				_fields[j] = f;
			}
			// controllo se tutti gli identificatori dei formati vanno senza offset
			// in alcuni casi il _numlin è maggiore di 32 ed il formato contiene
			// l'immagine del video partendo dalla riga 2, bisogna scalare
			if (_numlin >= 32)
				_numlin -= 32;
			// The screen image stores two bytes per cell and follows the last field record.
			_videoImage = Utils.BASub(ba, k, _numlin * _numcol * 2);
		}
		#endregion

	   #region METODI

		#region GET FIELD
		/// <summary>
		/// Ritorna il formato campo. 
		/// Viene effettuata ricerca per nome.
		/// </summary>
		public override IField GetField(string pName)
		{
			// Tolgo eventuali spazi finali
			if (pName.Contains(" "))
			{
				int countSpaces = pName.IndexOf(" ");
				pName = pName.Substring(0, countSpaces).Trim();
			}

			SispacField f = null;
			for (int i = 0; i < _numcampi; i++)
			{
				f = (SispacField)_fields[i];
				// Throws if a slot within the field count is null.
				if (f == null)
					throw new Exception("Formato: " + this.GetId() 
						+ " - Lista campi del formato non valida, indice: " + i );
				if (f.Nome.Equals(pName))
					return f;
			}
			throw new Exception("Formato: " + this.GetId() 
				+ " - campo non trovato: " + pName );
		}

		/// <summary>
		/// Ritorna il formato campo localizzandolo su base indice
		/// </summary>
		public override IField GetField(int pIndex)
		{
			// An index outside the 381-slot array throws IndexOutOfRangeException rather than the
			// exception below.
			if (_fields[pIndex] != null)
				return _fields[pIndex];
			throw new Exception("Formato: " + this.GetId()
					+ " - Campo referenziato non valido, indice: " 
					+ pIndex + "\n");
		}

		/// <summary>
		/// Ritorna una struttura di tipo campo contenente informazioni relative 
		/// al campo di nome pName se presente nel formato chiamato. Altrimenti 
		/// ritorna un ogetto vuoto.
		/// </summary>
		public override int GetFieldIndex(string pName)
		{
			SispacField f = null;
			for (int i = 0; i < _numcampi; i++)
			{
				f = (SispacField)_fields[i];
				// Unlike GetField, a null slot here throws NullReferenceException.
				if (f.Nome.Equals(pName))
					return i;
			}
			ExceptionDispatcher.Handle(new Exception("Campo " + pName 
				+ " non trovato nel layout " + this.GetId().ToString()));
			// Returns -1 after the dispatcher has handled the error.
			return -1;
		}
		#endregion

		public override string GetCaption()
		{
			return "";
		}

		public void StartScroll()
		{
			_contaScroll = 0;
			_sensoScroll = 'A';
		}

		public int PosizioneScroll()
		{
			// Direction 'A' gives a positive offset and 'I' a negative one. Any other direction
			// gives 0.
			int scroll = 0;

			if (_sensoScroll.Equals('A'))
				scroll = _contaScroll;
			else if (_sensoScroll.Equals('I'))
				scroll = _contaScroll * (-1);

			return scroll;
		}

    #endregion
    }
}
