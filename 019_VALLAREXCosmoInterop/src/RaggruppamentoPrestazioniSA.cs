/*
 * Serializable record of two nullable ints, wrapped in NullableInt, and two strings kept in plain
 * fields. RaggruppamentoPrestazioniSAQry repeats every property except Descrizione.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class RaggruppamentoPrestazioniSA
    {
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

        /// <summary>
        /// Declared as String, which is the same type as string, so it behaves like the other
        /// string properties.
        /// </summary>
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

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        /// <summary>
        /// Both wrappers are created inline, so Get works on a newly constructed object. The two
        /// strings start null.
        /// </summary>
        private NullableInt _idraggruppamento = new NullableInt();
        private string _codice;
        private NullableInt _livello = new NullableInt();
        private string _descrizione;
    }
}
