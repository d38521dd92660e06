/*
 * Serializable holder that pairs an untyped payload with a type tag, where both are plain object
 * values.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.DSEvents
{
    [System.Serializable]
    public class DSBillingData
    {
        private object m_Data;
        /// <summary>
        /// The tag is typed as object, unlike in DSData, so any value can be stored here and
        /// receivers must interpret it themselves.
        /// </summary>
        private object m_DataType;

        public object Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }

        public object DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }
    }
}
