/*
 * Describes one operator account as mutable data: a user id, a password and change-password flag,
 * a disabled flag, a last access time, links to a studio, a site and a client, an access profile
 * id and description, an associated Persona, function codes, and the ClassificazioneDocumento
 * entries it may view. The only computed member, UserIDForARKM, joins IDStudio and BPUserID each
 * time it is read, so it follows any later change to either. DTUltimoAccesso stores ticks as the
 * document classes do. The array properties hand out the stored arrays themselves, not copies.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKOperatore
    {
        /// <summary>
        /// Built on every read and has no backing field. For example, IDStudio "S1" and BPUserID
        /// "u7" give "S1_u7". If both are null, string concatenation treats them as empty and the
        /// result is just "_". Being get-only, it cannot be assigned.
        /// </summary>
        public string UserIDForARKM { get => this.IDStudio + "_" + this.BPUserID; }

        private ClassificazioneDocumento[] permessiVisioneClassificatoriField;

        /// <remarks/>
        public ClassificazioneDocumento[] permessiVisioneClassificatori
        {
            get
            {
                // Returns the stored array, not a copy, so a caller that edits its elements
                // changes this operator's permissions; it is null until set.
                return this.permessiVisioneClassificatoriField;
            }
            set
            {
                this.permessiVisioneClassificatoriField = value;
            }
        }

        private Persona personaAssociataField;

        /// <remarks/>
        public Persona PersonaAssociata
        {
            get
            {
                return this.personaAssociataField;
            }
            set
            {
                this.personaAssociataField = value;
            }
        }

        private string[] codFunzioniField;

        /// <remarks/>
        public string[] CodFunzioni
        {
            get
            {
                // Behaves like permessiVisioneClassificatori: the caller shares the stored array.
                return this.codFunzioniField;
            }
            set
            {
                this.codFunzioniField = value;
            }
        }

        private bool disabilitatoField;

        /// <remarks/>
        public bool Disabilitato
        {
            get
            {
                return this.disabilitatoField;
            }
            set
            {
                this.disabilitatoField = value;
            }
        }

        /// <summary>
        /// Backing field of BPUserID despite the different name; UserIDForARKM reads it through
        /// that property.
        /// </summary>
        private string userIDField;

        /// <remarks/>
        public string BPUserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }


        private string pwdField;

        /// <remarks/>
        public string Pwd
        {
            get
            {
                return this.pwdField;
            }
            set
            {
                this.pwdField = value;
            }
        }

        private bool cambioPwdField;

        /// <remarks/>
        public bool CambioPwd
        {
            get
            {
                return this.cambioPwdField;
            }
            set
            {
                this.cambioPwdField = value;
            }
        }

        private long dTUltimoAccessoField;

        /// <remarks/>
        public DateTime DTUltimoAccesso
        {
            get
            {
                // Ticks are rebuilt with Kind Unspecified, and an operator never given a value
                // reads as DateTime.MinValue.
                return new System.DateTime(this.dTUltimoAccessoField);
            }
            set
            {
                this.dTUltimoAccessoField = value.Ticks;
            }
        }

        private string matricolaField;

        /// <remarks/>
        public string Matricola
        {
            get
            {
                return this.matricolaField;
            }
            set
            {
                this.matricolaField = value;
            }
        }

        private string inclEsclClassifDocField;

        /// <remarks/>
        public string InclEsclClassifDoc
        {
            // InclEsclClassifDoc and InclEsclClienti are plain strings; this class neither parses
            // them nor checks them against permessiVisioneClassificatori or IDCliente.
            get
            {
                return this.inclEsclClassifDocField;
            }
            set
            {
                this.inclEsclClassifDocField = value;
            }
        }

        private string inclEsclClientiField;

        /// <remarks/>
        public string InclEsclClienti
        {
            get
            {
                return this.inclEsclClientiField;
            }
            set
            {
                this.inclEsclClientiField = value;
            }
        }
        
        private string iDStudioField;

        /// <remarks/>
        public string IDStudio
        {
            get
            {
                // Changing IDStudio also changes what UserIDForARKM returns on its next read.
                return this.iDStudioField;
            }
            set
            {
                this.iDStudioField = value;
            }
        }

        private string iDSedeField;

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

        private string iDClienteField;

        /// <remarks/>
        public string IDCliente
        {
            get
            {
                return this.iDClienteField;
            }
            set
            {
                this.iDClienteField = value;
            }
        }

        private int iDProfiloAccessoField;

        /// <remarks/>
        public int IDProfiloAccesso
        {
            get
            {
                // A plain int id, 0 when unset; DescrProfiloAccesso is stored separately and is
                // not derived from it.
                return this.iDProfiloAccessoField;
            }
            set
            {
                this.iDProfiloAccessoField = value;
            }
        }
      
        private string descrProfiloAccessoField;

        public string DescrProfiloAccesso
        {
            get
            {
                return this.descrProfiloAccessoField;
            }
            set
            {
                this.descrProfiloAccessoField = value;
            }
        }
    }
}
