/*
 * Wraps a single ARKSede in its Sede property; the getter returns the stored instance, which is
 * null until assigned.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKSedeWS
    {
        
        private ARKSede sedeField;


        /// <remarks/>
        public ARKSede Sede
        {
            get
            {
                return this.sedeField;
            }
            set
            {
                this.sedeField = value;
            }
        }
    }
}
