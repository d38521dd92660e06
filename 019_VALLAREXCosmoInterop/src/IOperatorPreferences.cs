/*
 * Preferences kept per operator. An object is identified by the read-only PreferenceKey and the
 * settable PreferenceCod. It saves its settings as an XML string with ToXml and restores them with
 * FillFromXml, and it reports IsEmpty when none of its fields holds a value. OperatorUsername is
 * part of the contract, so the object carries its own user and can be passed around without a
 * business object to ask for the identity.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IOperatorPreferences
    {
        /// <summary>
        /// Chiave valore chiave utilizzata da OperatorPreferences
        /// </summary>
        string PreferenceKey { get; }

        /// <summary>
        /// Chiave per permettere valori assieme al %Username% di un operatore per ottenere l'identificazione preferenza.
        /// Esempio : RPMovListOperatorPreferences, il key per il RAI per il proprio username
        /// è RPMovListOperatorPreferences_RAI, dove RAI viene messo automaticamente da OperatorPreferences
        /// </summary>
        string PreferenceCod { get; set; }

        /// <summary>
        /// PreferenceSpec is read-only like PreferenceKey; PreferenceCod is the only identifying
        /// value that can be set through this interface.
        /// </summary>
        string PreferenceSpec { get; }

        /// <summary>
        /// Inizializza i parametri da un documento in formato xml
        /// </summary>
        /// <param name="xml">documento xml</param>
        void FillFromXml(string xml);

        /// <summary>
        /// Crea un xml reppresentante i parametri dell'oggetto
        /// </summary>
        /// <returns>stringa rappresentante il documento Xml parametro</returns>
        string ToXml();

        /// <summary>
        /// Semplice istruzione per valutare se i valori di tutti i campi dell'oggetto interessato
        /// hanno valore null
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Username dell'operatore
        /// Ho preferito mettere questo metodo in uno dei contracts perché pensare sempre ad un Business per ottenereBussines
        /// e poter accedere all'identity mi sembarava un controsenso.
        /// Oltretutto con l'introduzione di questo metodo OperatorPreferences può essere trasportabile anche senza un riferimento ad un Business
        /// </summary>
        string OperatorUsername { get; }
    }
}
