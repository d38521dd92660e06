/*
 * Holds one site record as mutable data: an IDStudio and IDSede pair, an alias, a name, an
 * operating address, phone, fax, email and web site, and an EMailPubblic flag with its
 * MsgEMailPubblic text. ARKSedeWS and ARKStudioWS each carry an instance in their Sede property.
 * Every property is a plain get/set over a private field with no checks.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKSede
    {

        /// <summary>
        /// IDStudio and IDSede are kept as separate strings. The same pair of names appears on
        /// Anagrafica, ARKOperatore and DocumentResultWS, and this class does not combine them into
        /// one key.
        /// </summary>
        private string iDStudioField;

        private string iDSedeField;

        private string codAliasField;

        private string denominazioneField;

        /// <summary>
        /// The operating address is a single free-form string, unlike Anagrafica, which keeps
        /// Indir, Loc, CAP, Prov and NumCivico apart.
        /// </summary>
        private string indirSedeOperativaField;

        private string telField;

        private string faxField;

        private string eMailField;

        private string sitoWebField;

        /// <summary>
        /// Defaults to false. MsgEMailPubblic is stored whether or not the flag is set, and nothing
        /// here ties the two together.
        /// </summary>
        private bool eMailPubblicField;

        private string msgEMailPubblicField;

        /// <remarks/>
        public string IDStudio
        {
            get
            {
                return this.iDStudioField;
            }
            set
            {
                this.iDStudioField = value;
            }
        }

        /// <remarks/>
        public string IDSede
        {
            get
            {
                return this.iDSedeField;
            }
            set
            {
                this.iDSedeField = value;
            }
        }

        /// <remarks/>
        public string CodAlias
        {
            get
            {
                return this.codAliasField;
            }
            set
            {
                this.codAliasField = value;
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
        public string IndirSedeOperativa
        {
            get
            {
                return this.indirSedeOperativaField;
            }
            set
            {
                this.indirSedeOperativaField = value;
            }
        }

        /// <remarks/>
        public string Tel
        {
            get
            {
                return this.telField;
            }
            set
            {
                this.telField = value;
            }
        }

        /// <remarks/>
        public string Fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
            }
        }

        /// <remarks/>
        public string EMail
        {
            get
            {
                return this.eMailField;
            }
            set
            {
                this.eMailField = value;
            }
        }

        /// <remarks/>
        public string SitoWeb
        {
            get
            {
                return this.sitoWebField;
            }
            set
            {
                this.sitoWebField = value;
            }
        }

        /// <remarks/>
        public bool EMailPubblic
        {
            get
            {
                // ARKStudio has the same flag-and-message pair; this class holds the site's own
                // copy and does not read the studio's.
                return this.eMailPubblicField;
            }
            set
            {
                this.eMailPubblicField = value;
            }
        }

        /// <remarks/>
        public string MsgEMailPubblic
        {
            get
            {
                return this.msgEMailPubblicField;
            }
            set
            {
                this.msgEMailPubblicField = value;
            }
        }
    }
}
