/*
 * Holds one studio record as mutable data. It covers IDStudio, CodAlias, CodFatturazione,
 * Denominazione, PartitaIVA, CodiceFiscale and IndirSedeLegale, along with the web page texts and
 * logo and the password-expiry settings. It also holds four email notices, each with a flag and a
 * message, plus a LastIDAnagraficaDocumento counter, type, state, activation and deactivation
 * dates, the linked Rivenditore, and SitoWeb and Email. Most properties are plain get/set pairs.
 * The two dates keep tick counts, and DataDisattivazione uses -1 to mark "no date" so it can be
 * exposed as a nullable DateTime. Nothing here validates values or keeps RivenditoreEntity
 * consistent with Rivenditore.IDStudi.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class ARKStudio
    {
        
        private string iDStudioField;

        private string codAliasField;

        private string codFatturazioneField;

        private string denominazioneField;

        private string partitaIVAField;

        private string codiceFiscaleField;

        private string indirSedeLegaleField;

        private string webDenField;

        private string webIndirField;

        /// <summary>
        /// WebLogo is a raw byte array returned by reference, so changing its bytes through the
        /// getter alters the stored logo; the content format is not checked.
        /// </summary>
        private byte[] webLogoField;

        private string webBenvenutoField;

        /// <summary>
        /// ScadPwd, PeriodoValiditaPwd and PreavvisoScadPwd are independent: the flag is a bool
        /// defaulting to false, and the two periods are ints defaulting to 0, with no check
        /// relating them.
        /// </summary>
        private bool scadPwdField;

        private int periodoValiditaPwdField;

        private int preavvisoScadPwdField;

        /// <summary>
        /// Each email notice is a bool plus a message string: EMailPubblic, EMailAcq,
        /// EMailAvvenutaLettura and EMailMancataLettura, all false by default, each with its
        /// matching Msg property. A message can be stored while its flag is off.
        /// </summary>
        private bool eMailPubblicField;

        private string msgEMailPubblicField;

        private bool eMailAcqField;

        private string msgEMailAcqField;

        private bool eMailAvvenutaLetturaField;

        private string msgEMailAvvenutaLetturaField;

        /// <summary>
        /// GiorniMancataLettura is a plain int beside the EMailMancataLettura pair; it is 0 when
        /// unset, and no range is enforced.
        /// </summary>
        private int giorniMancataLetturaField;

        private bool eMailMancataLetturaField;

        private string msgEMailMancataLetturaField;

        /// <summary>
        /// A stored counter only: no member of this class increments or reads it, so any change to
        /// it comes from the caller.
        /// </summary>
        private int lastIDAnagraficaDocumentoField;

        private Tipologia tipoStudioField;

        private Stato statoStudioField;

        /// <summary>
        /// Tick count for DataAttivazione; it is 0 when unset, which reads back as
        /// DateTime.MinValue.
        /// </summary>
        private long dataAttivazioneField;

        /// <summary>
        /// Starts at -1, the mark for no deactivation date, so a new studio reports
        /// DataDisattivazione as null rather than DateTime.MinValue.
        /// </summary>
        private long dataDisattivazioneField = -1L;

        /// <summary>
        /// Held by reference. Rivenditore.IDStudi is a separate array, and setting this property
        /// does not add IDStudio to it.
        /// </summary>
        private Rivenditore rivenditoreEntityField;

        /// <summary>
        /// SitoWeb and Email are separate from WebIndir and from the site-level contacts in
        /// ARKSede, and nothing here copies values between them.
        /// </summary>
        private string sitoWebField;
        private string emailField;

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
        public string CodAlias
        {
            // CodAlias is stored as given; this class does not derive it from IDStudio or check it
            // for uniqueness.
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
        public string CodFatturazione
        {
            get
            {
                return this.codFatturazioneField;
            }
            set
            {
                this.codFatturazioneField = value;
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
        public string PartitaIVA
        {
            get
            {
                return this.partitaIVAField;
            }
            set
            {
                this.partitaIVAField = value;
            }
        }

        /// <remarks/>
        public string CodiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
            }
        }

        /// <remarks/>
        public string IndirSedeLegale
        {
            get
            {
                return this.indirSedeLegaleField;
            }
            set
            {
                this.indirSedeLegaleField = value;
            }
        }

        /// <remarks/>
        public string WebDen
        {
            get
            {
                return this.webDenField;
            }
            set
            {
                this.webDenField = value;
            }
        }

        /// <remarks/>
        public string WebIndir
        {
            get
            {
                return this.webIndirField;
            }
            set
            {
                this.webIndirField = value;
            }
        }

        /// <remarks/>
        public byte[] WebLogo
        {
            get
            {
                return this.webLogoField;
            }
            set
            {
                this.webLogoField = value;
            }
        }

        /// <remarks/>
        public string WebBenvenuto
        {
            get
            {
                return this.webBenvenutoField;
            }
            set
            {
                this.webBenvenutoField = value;
            }
        }

        /// <remarks/>
        public bool ScadPwd
        {
            get
            {
                return this.scadPwdField;
            }
            set
            {
                this.scadPwdField = value;
            }
        }

        /// <remarks/>
        public int PeriodoValiditaPwd
        {
            get
            {
                return this.periodoValiditaPwdField;
            }
            set
            {
                this.periodoValiditaPwdField = value;
            }
        }

        /// <remarks/>
        public int PreavvisoScadPwd
        {
            get
            {
                return this.preavvisoScadPwdField;
            }
            set
            {
                this.preavvisoScadPwdField = value;
            }
        }

        /// <remarks/>
        public bool EMailPubblic
        {
            get
            {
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

        /// <remarks/>
        public bool EMailAcq
        {
            get
            {
                return this.eMailAcqField;
            }
            set
            {
                this.eMailAcqField = value;
            }
        }

        /// <remarks/>
        public string MsgEMailAcq
        {
            get
            {
                return this.msgEMailAcqField;
            }
            set
            {
                this.msgEMailAcqField = value;
            }
        }

        /// <remarks/>
        public bool EMailAvvenutaLettura
        {
            get
            {
                return this.eMailAvvenutaLetturaField;
            }
            set
            {
                this.eMailAvvenutaLetturaField = value;
            }
        }

        /// <remarks/>
        public string MsgEMailAvvenutaLettura
        {
            get
            {
                return this.msgEMailAvvenutaLetturaField;
            }
            set
            {
                this.msgEMailAvvenutaLetturaField = value;
            }
        }

        /// <remarks/>
        public int GiorniMancataLettura
        {
            get
            {
                return this.giorniMancataLetturaField;
            }
            set
            {
                this.giorniMancataLetturaField = value;
            }
        }

        /// <remarks/>
        public bool EMailMancataLettura
        {
            get
            {
                return this.eMailMancataLetturaField;
            }
            set
            {
                this.eMailMancataLetturaField = value;
            }
        }

        /// <remarks/>
        public string MsgEMailMancataLettura
        {
            get
            {
                return this.msgEMailMancataLetturaField;
            }
            set
            {
                this.msgEMailMancataLetturaField = value;
            }
        }

        /// <remarks/>
        public int LastIDAnagraficaDocumento
        {
            get
            {
                return this.lastIDAnagraficaDocumentoField;
            }
            set
            {
                this.lastIDAnagraficaDocumentoField = value;
            }
        }

        /// <remarks/>
        public Tipologia TipoStudio
        {
            // TipoStudio and StatoStudio hold the value 0 of their enum types until set.
            get
            {
                return this.tipoStudioField;
            }
            set
            {
                this.tipoStudioField = value;
            }
        }

        /// <remarks/>
        public Stato StatoStudio
        {
            get
            {
                return this.statoStudioField;
            }
            set
            {
                this.statoStudioField = value;
            }
        }

        /// <remarks/>
        public DateTime DataAttivazione
        {
            get
            {
                // new DateTime(ticks) gives Kind Unspecified, so a UTC value set here comes back
                // with the same ticks but without its Kind.
                return new System.DateTime(this.dataAttivazioneField);
            }
            set
            {
                this.dataAttivazioneField = value.Ticks;
            }
        }

        /// <remarks/>
        public Nullable<DateTime> DataDisattivazione
        {
            get
            {
                // The sentinel test must come before the constructor, because new DateTime(-1)
                // would throw ArgumentOutOfRangeException: ticks must be 0 or more.
                if (this.dataDisattivazioneField == -1L)
                    return null;
                return new System.DateTime(this.dataDisattivazioneField);
            }
            set
            {
                // Assigning null stores -1 again, and any other value stores its Ticks. So setting
                // DateTime.MinValue stores 0 and reads back as MinValue, not null.
                if (value == null)
                    this.dataDisattivazioneField = -1L;
                else
                    this.dataDisattivazioneField = ((System.DateTime)value).Ticks;
            }
        }

        /// <remarks/>
        public Rivenditore RivenditoreEntity
        {
            get
            {
                return this.rivenditoreEntityField;
            }
            set
            {
                this.rivenditoreEntityField = value;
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
    }
}
