using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia che descrive le proprietà minime per la selezione dei movimenti utilizzati per il caricamento delle informazioni per la fatturazione
    /// </summary>
    public interface IMovimentoQryForBilling
    {
        /// <summary>
        /// Lista dei clienti facenti riferimento ai movimenti
        /// </summary>
        ArrayList CustomerSubjectTypeAndCodeList { get; }

        /// <summary>
        /// Tipo di movimento,Historical, Effective o None
        /// </summary>
        Movimento.EntityReferenceEnum EntityReference { get; }
    }
}
