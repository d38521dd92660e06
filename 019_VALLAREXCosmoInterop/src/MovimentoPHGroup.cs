using System;
using System.Collections;
using VALLAREX.DataAccess.Interop;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Serve per la MovimentoQryBase come input per la Update.
    /// I risolutori delle date sono utilizzati per il filtro.
    /// </summary>
    [Serializable]
    public class MovimentoPHGroup : MovimentoPlaceHolder, VALLAREX.Cosmo.Interop.IExtendedProps
    {
        #region IExtendedProps

        /// <summary>
        /// Keys may be GroupByFieldEnum values; ToMovimentoEx reads only those.
        /// </summary>
        public Hashtable ExtendedProperties { get { return _extProps; } }

        #endregion

        /// <summary>
        /// Builds a placeholder movement that carries only the Id and the group-by values it knows
        /// how to map.
        /// </summary>
        public MovimentoEx ToMovimentoEx()
        {
            MovimentoEx m = new MovimentoEx();
            m.PlaceHolder = true;
            m.Id = Id;

            // Enumerating a Hashtable yields DictionaryEntry items, not keys, so the keys are
            // enumerated here for the enum test to match.
            foreach (object o in _extProps.Keys)
            {
                if (o is MovimentoQryBase.GroupByFieldEnum)
                {
                    MovimentoQryBase.GroupByFieldEnum k = (MovimentoQryBase.GroupByFieldEnum)o;
                    switch (k)
                    {
                        case MovimentoQryBase.GroupByFieldEnum.customerId:
                            // The cast throws if the value stored under customerId is not a
                            // string.
                            m.ClienteId = (string)_extProps[k];
                            break;
                    }
                }
            }
            return m;
        }

        private Hashtable _extProps = new Hashtable();
    }
}
