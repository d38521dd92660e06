/*
 * Attribute carrying one boolean flag, given in the constructor and changeable through
 * IsConfigurable; no AttributeUsage restricts where it can be applied.
 */
using System;

namespace VALLAREX.Utils.Configuration
{
    public sealed class IsConfigurableAttribute : Attribute
    {
        private bool _bIsConfigurable;
        //constructor
        public IsConfigurableAttribute(bool isConfigurable)
        {
            _bIsConfigurable = isConfigurable;
        }

        //properties
        public bool IsConfigurable
        {
            get { return _bIsConfigurable; }
            set { _bIsConfigurable = value; }
        }
    }
}
