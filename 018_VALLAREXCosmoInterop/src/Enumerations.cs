using System;

namespace VALLAREX.Cosmo.Interop 
{
    /// <summary>
    /// Tipologia cliente
    /// </summary>
	[Serializable()]
	public enum WdCustomerType
	{
        /// <summary>
        /// Nessuna informazione
        /// </summary>
        None=0,
        /// <summary>
        /// Persona fisica
        /// </summary>
		PhysicalPerson=1,
        /// <summary>
        /// persona giuridica
        /// </summary>
		LegalPerson=2
	}

    /// <summary>
    /// Tipologia riferimento
    /// </summary>
	[Serializable()]
	public enum WdAddressType
	{
        /// <summary>
        /// Residenza anagrafica
        /// </summary>
        ResidenzaAnagrafica,
        /// <summary>
        /// Sede legale
        /// </summary>
        SedeLegale,
        /// <summary>
        /// Recapito fiscale
        /// </summary>
        DomicilioFiscale,
        /// <summary>
        /// Indirizzo operativo
        /// </summary>
        SedeOperativa,
        /// <summary>
        /// Altro indirizzo
        /// </summary>
        Altro,
        /// <summary>
        /// non impostato
        /// </summary>
        None
	}

    /// <summary>
    /// Tipologia di contatto elettronico
    /// </summary>
	[Serializable()]
	public enum WdEContactType
	{
        /// <summary>
        /// Numero di telefono fisso
        /// </summary>
		Phone,
        /// <summary>
		/// Numero di telefax
        /// </summary>
		TeleFax,
        /// <summary>
        /// Numero di telefono mobile
        /// </summary>
		Mobile,
        /// <summary>
        /// Indirizzo di posta elettronica
        /// </summary>
		EMail,
        /// <summary>
        /// Nome utenza Skype
        /// </summary>
		Skype,
        /// <summary>
        /// Codice di raggiungimento ICQ
        /// </summary>
		Icq,
        /// <summary>
        /// Indirizzo di posta elettronica certificata
        /// </summary>
		Pec,
        /// <summary>
        /// Altro riferimento
        /// </summary>
		Other,
        /// <summary>
        /// Non impistato
        /// </summary>
		None
	}

    /// <summary>
    /// Livello di dettaglio da dover restituire in getSistemeInfo
    /// </summary>
    public enum SistInfoCode
    {
        /// <summary>
        /// Informazioni su Siste
        /// </summary>
        SISTE,
        /// <summary>
        /// Informazioni sul prodotto PAGHE dello stesuio
        /// </summary>
        PAGHE,
        /// <summary>
        /// Informazioni sul prodotto centric dello studio
        /// </summary>
        CENTRIC
    }
}
