namespace VALLAREX.Cosmo.Interop
{
	using System;
	using System.Collections.Generic;

    /// <summary>
    /// interfaccia comune delle classi che implementano la scrittura del file
    /// </summary>
    public interface ITravasoParcellazioneWriteFile : ITravasoParcellazioneData
    {
        /// <summary>
        /// Restituisce il numero e l'anno della bozza a cui appartiene la riga.
        /// </summary>
        /// <param name="pRow">riga da analizzare</param>
        /// <returns>Un AnnoNr del numero di bozza e anno</returns>
        AnnoNr GetDraftNumber(RigoParcellazioneFields pRow);

		/// <summary>
        /// restituisce tipo e codice del cliente e la data per la ricerca dei dati anagrafici.
        /// </summary>
        /// <param name="pRow">pRow riga con cui effetuare il controllo</param>
        /// <param name="pSubjectTypeandCode">tipo e codice del cliente</param>
		/// <param name="pDate">data per la ricerca corretta dei dati anagrafici</param>
        void GetCustomer(RigoParcellazioneFields pRow, out string pSubjectTypeandCode, out DateTime pDate);

		/// <summary>
        /// restituisce tipo e codice dell'emittente fattura e la data per la ricerca dei dati anagrafici.
        /// </summary>
        /// <param name="pRow">riga con cui effetuare il controllo</param>
        /// <param name="pSubjectTypeandCode">tipo e codice dell'emittente fattura</param>
		/// <param name="pDate">data per la ricerca corretta dei dati anagrafici</param>
        void GetInvoiceIssuer(RigoParcellazioneFields pRow, out string pSubjectTypeandCode, out DateTime pDate);

        /// <summary>
        /// lista di tult le bozze caricate ad ogni coppia di chiave id_bozza/dataBozza associa una classe DraftSpesa, DraftDeposito...con cui effettuare la ricerca delle righe da inserire
        /// </summary>
        Dictionary<string, IBozzaBase> DraftList { get; }
    }
}
