/*
 * Bundles three public filter fields: an untyped InstanceFilter, a string WizardFilter and an
 * ArrayList TablesToRead.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class DataFilter
    {
        /// <remarks/>
        public object InstanceFilter;

        /// <remarks/>
        public string WizardFilter;

        /// <remarks/>
        public ArrayList TablesToRead;
    }
}
