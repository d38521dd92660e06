/*
 * Serializable holder for IdRaggruppamento, Codice and Livello, matching
 * RaggruppamentoPrestazioniSA except for Descrizione. The ints forward to NullableInt wrappers,
 * and Codice is a plain string field.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class RaggruppamentoPrestazioniSAQry
    {
        #region PROPERTIES
        public int? IdRaggruppamento
        {
            get
            {
                return _idraggruppamento.Get();
            }
            set
            {
                _idraggruppamento.Set(value);
            }
        }

        public String Codice
        {
            get
            {
                return _codice;
            }
            set
            {
                _codice = value;
            }
        }

        public int? Livello
        {
            get
            {
                return _livello.Get();
            }
            set
            {
                _livello.Set(value);
            }
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Each wrapper is a separate instance, so setting Livello never changes IdRaggruppamento.
        /// </summary>
        private NullableInt _idraggruppamento = new NullableInt();
        private string _codice;
        private NullableInt _livello = new NullableInt();

        #endregion
    }

}
