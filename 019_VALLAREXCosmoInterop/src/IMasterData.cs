using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia che deve implementare un oggetto Mastedata per la gestione dei metodi di ricerca e l'identificazione 
    /// mediante SubjectTypeAndCode
    /// </summary>
    public interface IMasterData
    {
        /// <summary>
        /// Proprietà composta da SubjectType+////+SubjectTypeCode
        /// </summary>
        string SubjectTypeAndCode { get; set; }

        /// <summary>
        /// Codice mnemonico
        /// </summary>
        string MnemonicCode { get; set; }

        /// <summary>
        /// Denominazione
        /// </summary>
        string Denominazione { get; set; }

        /// <summary>
        /// Denominazione 2
        /// </summary>
        string Denominazione2 { get; set; }
        
        /// <summary>
        /// Cognome (Solo per IP)
        /// </summary>
        string Surname { get; set; }

        /// <summary>
        /// Nome (solo per IP)
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// CF
        /// </summary>
        string FiscalCode { get; set; }

        /// <summary>
        /// Vat
        /// </summary>
        string Vat { get; set; }

        /// <summary>
        /// Dettaglio del tipo di soggetto
        /// </summary>
        string SubjectTypeDetail { get; set; }

        /// <summary>
        /// Tipo di soggetto : Cliente / Gruppo
        /// </summary>
        string SubjectType { get; set; }

        /// <summary>
        /// Chiave del master data collegato 
        /// </summary>
        string LinkedMasterDataSubjectTypeAndCode { get; set; }

        /// <summary>
        /// Data di inizio validitá del master data
        /// </summary>
        Nullable<DateTime> DataInizioValidita { get; set; }

        /// <summary>
        /// Data di fine validitá del master data
        /// </summary>
        Nullable<DateTime> DataFineValidita { get; set; }
    }
}
