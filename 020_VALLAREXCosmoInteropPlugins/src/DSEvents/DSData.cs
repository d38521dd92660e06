/*
 * Serializable pair of an untyped payload and a DataTypeEnum tag that describes it. Receivers use
 * the tag to interpret Data, and nothing here checks that the two agree.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.DSEvents
{
    [System.Serializable]
    public class DSData
    {
        private object m_Data;
        private DataTypeEnum m_DataType;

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

        public DataTypeEnum DataType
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
