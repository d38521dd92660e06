using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Utilizzato insieme al servizio <code>OperationIntf.GetOperatorDataEconomicsGetOrUpdateFull</code>, rappresenta i dati 
    /// economici associati a un operatore e ad una pratica.
    /// </summary>
    [Serializable()]
    public class DatiEconomiciOperatorePraticaFull
    {
        /// <summary>
        /// Username is stored but Find never reads it; the lookup depends only on DatiPratica and
        /// DatiOperatoreList.
        /// </summary>
        public string Username;
        int _practiceId;
        public DatiEconomiciOperatoreList DatiOperatoreList = null;
        public DatiEconomiciOperatorePratica DatiPratica = null;

        public DatiEconomiciOperatorePraticaFull()
        {
        }

        public DatiEconomiciOperatorePraticaFull(int pPracticeId)
        {
            this.PracticeId = pPracticeId;
        }

        public int PracticeId
        {
            get { return _practiceId; }
            set { _practiceId = value; }
        }

        /// <summary>
        /// Restituisce i dati economici della Pratica, se presenti; altrimenti quelli
        /// dell'Operatore validi alla data specificata.
        /// </summary>
        /// <param name="pUsername">Operatore</param>
        /// <param name="pDate">Data attuale ( = DateTime.Today)</param>
        public DatiEconomiciOperatoreBase Find(string pUsername, DateTime pDate) {
            // Practice-level data always wins over the operator's dated list, even when pDate
            // falls outside it. If both are null the result is null; pUsername plays no part in
            // the choice.
            DatiEconomiciOperatoreBase ret = null;
            // Operatore per la specifica Pratica, se non esiste restituisce quelli generici dell'operatore.
            if ( DatiPratica != null ) {
                ret = DatiPratica;
            }
            else if ( DatiOperatoreList != null ) {
                // The date is only used here, so an operator whose data has no entry valid on
                // pDate also yields null.
                ret = DatiOperatoreList.Find(pDate);
            }
            return ret;
        }
    }
}
