/*
 * Pairs one ARKStudio with one ARKSede in a single object. The two references are set
 * independently, and nothing checks that the site's IDStudio matches the studio's.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKStudioWS
    {

        private ARKStudio studioField;

        private ARKSede sedeField;

        /// <remarks/>
        public ARKStudio Studio
        {
            get
            {
                return this.studioField;
            }
            set
            {
                this.studioField = value;
            }
        }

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
