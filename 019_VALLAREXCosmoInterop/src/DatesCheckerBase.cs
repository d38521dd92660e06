using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classe di package con la logica per ottenere i parametri di un controllo di stato su un prodotto.
    /// </summary>
    [Serializable()]
    public abstract class DatesCheckerBase
    {

        /// <summary>
        /// Risultato del controllo delle date di attivazione
        /// </summary>
        protected DatesCheckResultListBase dateCheckResultList;

        /// <summary>
        /// ID del cliente per il quale effettuare il controllo.
        /// </summary>
        protected string studioId = String.Empty;



        /// <summary>
        /// Esegue il check sulle date di attivazione e scadenza manutenzione
        /// </summary>
        /// <returns></returns>
        public abstract DatesCheckResultListBase Run();
    }
}
