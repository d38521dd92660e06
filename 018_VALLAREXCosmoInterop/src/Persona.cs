/*
 * Holds one person's contact data as mutable strings: Nome, Cognome and CodiceFiscale, an address
 * split into Indir, CAP, Loc and Prov, three phones and two emails. ARKOperatore links one through
 * PersonaAssociata. Each property is a one-line get/set over its field with no checks.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class Persona
    {

        /// <summary>
        /// All twelve fields are strings that start null, and none is derived from another; for
        /// example, setting Cognome does not change any combined name.
        /// </summary>
        private string nomeField;

        private string cognomeField;

        private string codiceFiscaleField;

        private string indirField;

        private string cAPField;

        private string locField;

        private string provField;

        /// <summary>
        /// TelUfficio, TelMobile and TelAbitazione are separate numbers, and nothing picks a
        /// preferred one.
        /// </summary>
        private string telUfficioField;
      
        private string telMobileField;

        private string telAbitazioneField;

        /// <summary>
        /// EMailUfficio and EMailPrivata are stored independently, unlike Anagrafica, which has a
        /// single EMail.
        /// </summary>
        private string eMailUfficioField;

        private string eMailPrivataField;

        public string Nome
        {
            get { return (this.nomeField); }
            set { this.nomeField = value; }
        }

        
        public string Cognome
        {
            get { return (this.cognomeField); }
            set { this.cognomeField = value; }
        }



        public string CodiceFiscale
        {
            get { return (this.codiceFiscaleField); }
            set { this.codiceFiscaleField = value; }
        }

        
        public string Indir
        {
            get { return (this.indirField); }
            set { this.indirField = value; }
        }

        
        /// <summary>
        /// CAP is a string, so leading zeros survive.
        /// </summary>
        public string CAP
        {
            get { return (this.cAPField); }
            set { this.cAPField = value; }
        }

        
        public string Loc
        {
            get { return (this.locField); }
            set { this.locField = value; }
        }

        
        public string Prov
        {
            get { return (this.provField); }
            set { this.provField = value; }
        }

        
        public string TelUfficio
        {
            get { return (this.telUfficioField); }
            set { this.telUfficioField = value; }
        }

        
        public string TelMobile
        {
            get { return (this.telMobileField); }
            set { this.telMobileField = value; }
        }

        
        public string TelAbitazione
        {
            get { return (this.telAbitazioneField); }
            set { this.telAbitazioneField = value; }
        }

        
        public string EMailUfficio
        {
            get { return (this.eMailUfficioField); }
            set { this.eMailUfficioField = value; }
        }

        public string EMailPrivata
        {
            get { return (this.eMailPrivataField); }
            set { this.eMailPrivataField = value; }
        }
    }
}
