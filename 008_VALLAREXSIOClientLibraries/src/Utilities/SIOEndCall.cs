using System;
using System.Globalization;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>
	/// Blocco di fine chiamata (425 caratteri) che chiude ogni chiamata SIO: lavoro, intestazione,
	/// messaggio di riga 24, quattro funzioni libere con i loro codici e i dati della valuta.
	/// Le larghezze sono quelle di Costanti.SENDCALL_TYPE (SoldeBex), separate da un filler di un carattere.
	/// </summary>
	public class SIOEndCall
	{
		public const int SIZE = 425;
		public const byte END_CALL_FLAG = 0xFB;

		// posizioni nel blocco
		private const int POS_LAVORO = 1, LEN_LAVORO = 13;
		private const int POS_INTESTAZIONE = 15, LEN_INTESTAZIONE = 78;
		private const int POS_MESSAGGIO = 94, LEN_MESSAGGIO = 78;
		private const int POS_FUNZFREE = 173, LEN_FUNZFREE = 30, LEN_CODFUNZFREE = 8, STEP_FUNZFREE = 40;
		private const int POS_UNITA_CONTO = 333;
		private const int POS_UNITA_INPUT = 334;
		private const int POS_CAMBIO_LIRE_EURO = 335, LEN_CAMBIO = 12;
		private const int POS_CAMBIO_EXTRA_EURO = 347;
		private const int POS_SCARTO_CAMBIO = 359;
		private const int POS_IMPORTO_LIRE = 371, LEN_IMPORTO = 18;
		private const int POS_IMPORTO_EURO = 389;
		private const int POS_IMPORTO_EXTRA = 407;
		/// <summary>Decimali impliciti dei campi cambio (6 interi e 6 decimali).</summary>
		private const int DEC_CAMBIO = 6;

		public static byte[] Lavoro = Blank(LEN_LAVORO);
		public static byte[] Intestazione = Blank(LEN_INTESTAZIONE);
		public static byte[] Messaggio = Blank(LEN_MESSAGGIO);
		public static byte[] FunzFree1 = Blank(LEN_FUNZFREE);
		public static byte[] FunzFree2 = Blank(LEN_FUNZFREE);
		public static byte[] FunzFree3 = Blank(LEN_FUNZFREE);
		public static byte[] FunzFree4 = Blank(LEN_FUNZFREE);
		public static byte[] CodFunzFree1 = Blank(LEN_CODFUNZFREE);
		public static byte[] CodFunzFree2 = Blank(LEN_CODFUNZFREE);
		public static byte[] CodFunzFree3 = Blank(LEN_CODFUNZFREE);
		public static byte[] CodFunzFree4 = Blank(LEN_CODFUNZFREE);
		/// <summary>Unità di conto e di input: 'E' euro, 'L' lire.</summary>
		public static byte UnitaDiConto = (byte)' ';
		public static byte UnitaDiInput = (byte)' ';
		public static byte[] CambioLireEuro = Blank(LEN_CAMBIO);
		public static byte[] CambioExtraEuro = Blank(LEN_CAMBIO);
		public static byte[] ScartoCambio = Blank(LEN_CAMBIO);
		public static byte[] ImportoLire = Blank(LEN_IMPORTO);
		public static byte[] ImportoEuro = Blank(LEN_IMPORTO);
		public static byte[] ImportoExtra = Blank(LEN_IMPORTO);

		private static decimal _cambio = 0;
		private static bool _gestioneValuta = false;

		/// <summary>Legge i campi dal blocco ricevuto; un blocco più corto lascia vuoti i campi mancanti.</summary>
		public static void Parse(byte[] pEndCall)
		{
			Lavoro = Field(pEndCall, POS_LAVORO, LEN_LAVORO);
			Intestazione = Field(pEndCall, POS_INTESTAZIONE, LEN_INTESTAZIONE);
			Messaggio = Field(pEndCall, POS_MESSAGGIO, LEN_MESSAGGIO);
			FunzFree1 = Field(pEndCall, POS_FUNZFREE, LEN_FUNZFREE);
			CodFunzFree1 = Field(pEndCall, POS_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE);
			FunzFree2 = Field(pEndCall, POS_FUNZFREE + STEP_FUNZFREE, LEN_FUNZFREE);
			CodFunzFree2 = Field(pEndCall, POS_FUNZFREE + STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE);
			FunzFree3 = Field(pEndCall, POS_FUNZFREE + 2 * STEP_FUNZFREE, LEN_FUNZFREE);
			CodFunzFree3 = Field(pEndCall, POS_FUNZFREE + 2 * STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE);
			FunzFree4 = Field(pEndCall, POS_FUNZFREE + 3 * STEP_FUNZFREE, LEN_FUNZFREE);
			CodFunzFree4 = Field(pEndCall, POS_FUNZFREE + 3 * STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE);
			UnitaDiConto = Field(pEndCall, POS_UNITA_CONTO, 1)[0];
			UnitaDiInput = Field(pEndCall, POS_UNITA_INPUT, 1)[0];
			CambioLireEuro = Field(pEndCall, POS_CAMBIO_LIRE_EURO, LEN_CAMBIO);
			CambioExtraEuro = Field(pEndCall, POS_CAMBIO_EXTRA_EURO, LEN_CAMBIO);
			ScartoCambio = Field(pEndCall, POS_SCARTO_CAMBIO, LEN_CAMBIO);
			ImportoLire = Field(pEndCall, POS_IMPORTO_LIRE, LEN_IMPORTO);
			ImportoEuro = Field(pEndCall, POS_IMPORTO_EURO, LEN_IMPORTO);
			ImportoExtra = Field(pEndCall, POS_IMPORTO_EXTRA, LEN_IMPORTO);
		}

		/// <summary>
		/// Riscrive i campi correnti nel blocco e lo restituisce (425 caratteri); i campi più lunghi
		/// della loro larghezza sono troncati, i più corti completati a spazi.
		/// </summary>
		public static byte[] WriteSioEndCall(byte[] pEndCall)
		{
			byte[] block = new byte[Math.Max(SIZE, pEndCall == null ? 0 : pEndCall.Length)];
			for (int i = 0; i < block.Length; i++)
				block[i] = (byte)' ';
			if (pEndCall != null)
				Array.Copy(pEndCall, block, pEndCall.Length);
			Put(block, POS_LAVORO, LEN_LAVORO, Lavoro);
			Put(block, POS_INTESTAZIONE, LEN_INTESTAZIONE, Intestazione);
			Put(block, POS_MESSAGGIO, LEN_MESSAGGIO, Messaggio);
			Put(block, POS_FUNZFREE, LEN_FUNZFREE, FunzFree1);
			Put(block, POS_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE, CodFunzFree1);
			Put(block, POS_FUNZFREE + STEP_FUNZFREE, LEN_FUNZFREE, FunzFree2);
			Put(block, POS_FUNZFREE + STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE, CodFunzFree2);
			Put(block, POS_FUNZFREE + 2 * STEP_FUNZFREE, LEN_FUNZFREE, FunzFree3);
			Put(block, POS_FUNZFREE + 2 * STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE, CodFunzFree3);
			Put(block, POS_FUNZFREE + 3 * STEP_FUNZFREE, LEN_FUNZFREE, FunzFree4);
			Put(block, POS_FUNZFREE + 3 * STEP_FUNZFREE + LEN_FUNZFREE + 1, LEN_CODFUNZFREE, CodFunzFree4);
			block[POS_UNITA_CONTO] = UnitaDiConto;
			block[POS_UNITA_INPUT] = UnitaDiInput;
			Put(block, POS_CAMBIO_LIRE_EURO, LEN_CAMBIO, CambioLireEuro);
			Put(block, POS_CAMBIO_EXTRA_EURO, LEN_CAMBIO, CambioExtraEuro);
			Put(block, POS_SCARTO_CAMBIO, LEN_CAMBIO, ScartoCambio);
			Put(block, POS_IMPORTO_LIRE, LEN_IMPORTO, ImportoLire);
			Put(block, POS_IMPORTO_EURO, LEN_IMPORTO, ImportoEuro);
			Put(block, POS_IMPORTO_EXTRA, LEN_IMPORTO, ImportoExtra);
			return block;
		}

		/// <summary>
		/// Prepara la conversione dei campi valuta (SIO_VALUTA): legge il cambio lire/euro del blocco
		/// e attiva la gestione quando unità di conto e di input differiscono.
		/// </summary>
		public static void InitValuta()
		{
			_cambio = ParseImplied(CambioLireEuro, DEC_CAMBIO);
			_gestioneValuta = _cambio > 0 && IsUnit(UnitaDiConto) && IsUnit(UnitaDiInput) && UnitaDiConto != UnitaDiInput;
		}

		public static bool UnitaDiContoEuro()
		{
			return UnitaDiConto == (byte)'E';
		}

		public static bool UnitaInputEuro()
		{
			return UnitaDiInput == (byte)'E';
		}

		public static bool GestioneCampiValuta()
		{
			return _gestioneValuta;
		}

		/// <summary>
		/// Converte un importo (cifre, ultime due decimali se in euro) fra unità di conto e di input:
		/// '1' dal conto (COBOL) all'input (video), '2' dall'input al conto. Lunghezza invariata.
		/// </summary>
		public static void SioValuta(char pVerso, ref string pImporto)
		{
			if (!_gestioneValuta || pImporto == null)
				return;
			string digits = pImporto.Trim();
			decimal value;
			if (digits.Length == 0 || !decimal.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out value))
				return;
			byte from = pVerso == '1' ? UnitaDiConto : UnitaDiInput;
			byte to = pVerso == '1' ? UnitaDiInput : UnitaDiConto;
			decimal amount = from == (byte)'E' ? value / 100m : value;
			decimal converted = from == (byte)'E' ? amount * _cambio : amount / _cambio;
			decimal stored = to == (byte)'E' ? Math.Round(converted, 2, MidpointRounding.AwayFromZero) * 100m : Math.Round(converted, 0, MidpointRounding.AwayFromZero);
			string result = ((long)stored).ToString(CultureInfo.InvariantCulture);
			pImporto = result.Length >= pImporto.Length ? result.Substring(result.Length - pImporto.Length) : result.PadLeft(pImporto.Length, '0');
		}

		private static bool IsUnit(byte pUnit)
		{
			return pUnit == (byte)'E' || pUnit == (byte)'L';
		}

		private static decimal ParseImplied(byte[] pDigits, int pDecimals)
		{
			string s = Utils.BAToString(pDigits).Trim().Replace(',', '.');
			decimal value;
			if (!decimal.TryParse(s, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
				return 0;
			if (s.IndexOf('.') < 0)
				for (int i = 0; i < pDecimals; i++)
					value /= 10m;
			return value;
		}

		private static byte[] Blank(int pLength)
		{
			byte[] b = new byte[pLength];
			for (int i = 0; i < pLength; i++)
				b[i] = (byte)' ';
			return b;
		}

		private static byte[] Field(byte[] pBlock, int pPos, int pLength)
		{
			byte[] b = Blank(pLength);
			if (pBlock != null && pPos < pBlock.Length)
				Array.Copy(pBlock, pPos, b, 0, Math.Min(pLength, pBlock.Length - pPos));
			return b;
		}

		private static void Put(byte[] pBlock, int pPos, int pLength, byte[] pValue)
		{
			for (int i = 0; i < pLength; i++)
				pBlock[pPos + i] = (pValue != null && i < pValue.Length) ? pValue[i] : (byte)' ';
		}
	}
}
