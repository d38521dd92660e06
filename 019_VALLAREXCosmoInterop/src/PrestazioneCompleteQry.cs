/*
 * Query variant of PrestazioneQry that adds a set of flags choosing which groups of data to load
 * alongside the base filter criteria. The flags are combined bitwise and kept in one field.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class PrestazioneCompleteQry : PrestazioneQry
    {
        #region Inner Enum
        [Flags]
        public enum DataToQueryEnum
        {
            /// <summary>
            /// Values are powers of two so they combine: basedefinition | calcValues gives 3, and
            /// none (0) selects nothing.
            /// </summary>
            none = 0,
            /// <summary>
            /// Valori di base delle servCodeLista 
            /// </summary>
            basedefinition = 1,
            /// <summary>
            /// Valori calcolati del listino (con gli offered service)
            /// </summary>
            calcValues = 2,
            completeCustomer = 4,
            completeOperator = 8
        }
        #endregion Inner Enum

        #region Fields
        private DataToQueryEnum _dataToQuery;

        #endregion Fields

        #region Constructor
        public PrestazioneCompleteQry()
        {
        }
        #endregion Constructor

        #region Public methods
        public DataToQueryEnum DataToQuery
        {
            get { return _dataToQuery; }
            set { _dataToQuery = value; }
        }
        #endregion Public methods
    }
}
