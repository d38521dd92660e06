/*
 * Attribute holding a single string, passed to the constructor and readable or replaceable through
 * ValuePeeker; it adds no other behavior.
 */
using System;


namespace VALLAREX.Utils.Configuration
{
    public sealed class ValuePeekerAttribute : Attribute
    {
        private string _sValuePeeker;
        //constructor
        public ValuePeekerAttribute(string valuePeeker)
        {
            _sValuePeeker = valuePeeker;
        }

        //properties
        public string ValuePeeker
        {
            get { return _sValuePeeker; }
            set { _sValuePeeker = value; }
        }
    }
}
