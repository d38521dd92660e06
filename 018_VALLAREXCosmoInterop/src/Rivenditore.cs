/*
 * Holds one Rivenditore record: an ID, a Denominazione, an Email and the IDStudi array of linked
 * studio ids, each a plain get/set. ARKStudio points back to it through RivenditoreEntity.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class Rivenditore 
    {
        
        private string idField;

        private string denominazioneField;

        private string emailField;

        private string[] iDStudiField;

        /// <remarks/>
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string Denominazione
        {
            get
            {
                return this.denominazioneField;
            }
            set
            {
                this.denominazioneField = value;
            }
        }

        /// <remarks/>
        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public string[] IDStudi
        {
            get
            {
                // Returns the stored array, not a copy, so changing its elements changes this
                // record; nothing keeps it in step with ARKStudio.RivenditoreEntity.
                return this.iDStudiField;
            }
            set
            {
                this.iDStudiField = value;
            }
        }
    }
}
