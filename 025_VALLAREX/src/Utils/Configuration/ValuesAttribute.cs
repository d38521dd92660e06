/*
 * Two attributes that each hold a single string. It is set through the constructor and can be
 * changed through a property.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
    public sealed class ValuesAttribute : Attribute
    {
        private string _sValues;

        public ValuesAttribute(string values)
        {
            _sValues = values;
        }

        public string Values
        {
            get { return _sValues; }
            set { _sValues = value; }
        }
    }

    public sealed class ValuePeekerAttribute : Attribute
    {
        private string _sValuePeeker;

        public ValuePeekerAttribute(string valuePeeker)
        {
            _sValuePeeker = valuePeeker;
        }

        public string ValuePeeker
        {
            get { return _sValuePeeker; }
            set { _sValuePeeker = value; }
        }
    }
}
