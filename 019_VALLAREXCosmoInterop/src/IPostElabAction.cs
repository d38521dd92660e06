/*
 * Follow-up action for the movements grouped under one Key. It holds their items, an Elab flag and
 * a result text. It records either a result per row through SetResultCheck or one outcome for all
 * through SetResultGlobal.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Azione post-operazione su movimenti da effettuare per consentire la corretta rielaborazione degli stessi
    /// </summary>
    public interface IPostElabAction
    {
        /// <summary>
        /// Key per ordinamento e raggruppamento
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Tutti gli elementi appartenenti al movimento (quindi ad una key)
        /// </summary>
        System.Collections.ICollection Item { get; set; }

        /// <summary>
        /// Testo a cui viene associato l'esito delle operazione di rielaborazione
        /// </summary>
        string ResultText { get; set; }
        bool Elab { get; set; }
        /// <summary>
        /// DraftRowId is nullable, so a row can be reported without a draft row id, identified by
        /// ExternalId and key.
        /// </summary>
        void SetResultCheck(string ExternalId, Nullable<int> DraftRowId, string pKey, PostElabActionList.ResultEnum pResult);
        void SetResultGlobal(PostElabActionList.ResultEnum pResult);
    }
}
