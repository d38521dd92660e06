/*
 * Carries one named, typed parameter value for a where clause. The constructor fixes Name and
 * SmartDbType, and only Value can be replaced later. The type is marked Serializable, so it can be
 * binary-serialized together with its value, provided that value is serializable too.
 */
namespace VALLAREX.DataAccess.Interop {
    using System;
    using VALLAREX.DataAccess.Core;

    [Serializable]
    public class SmartWhereClauseParam {
        private object m_Value;
        private string m_Name;
        private SmartDbType m_SmartdbType;

        public string Name {
            get {
                return m_Name;
            }
        }
        public object Value {
            get {
                return m_Value;
            }
            set {
                m_Value = value;
            }
        }
        public SmartDbType SmartDbType {
            get {
                return m_SmartdbType;
            }
        }
        public SmartWhereClauseParam(string p_name,object p_value,SmartDbType p_SmartdbType) {
            this.m_Value = p_value;
            this.m_Name = p_name;
            this.m_SmartdbType = p_SmartdbType;
        }
    }
}
