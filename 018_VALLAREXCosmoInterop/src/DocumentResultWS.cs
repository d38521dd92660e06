/*
 * Extends ARKRispostaWS with the identifiers of one document: IDStudio, IDSede,
 * IDAnagraficaDocunento and VersioneDocunento, each a plain get/set over a private field.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [System.SerializableAttribute()]
    public class DocumentResultWS : ARKRispostaWS
    {

        private string iDStudioField;

        private string iDSedeField;

        /// <summary>
        /// The property names keep the spelling Docunento. Code that matches them by name,
        /// including serializers that use property names, must use that spelling rather than the
        /// IdAnagraficaDocumento of ARKNuovaVersioneRequest.
        /// </summary>
        private int iDAnagraficaDocunentoField;

        private int versioneDocunentoField;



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
        public int IDAnagraficaDocunento
        {
            get
            {
                return this.iDAnagraficaDocunentoField;
            }
            set
            {
                this.iDAnagraficaDocunentoField = value;
            }
        }

        /// <remarks/>
        public int VersioneDocunento
        {
            get
            {
                // An int that is 0 until the response is filled, so a 0 cannot be told apart from
                // "not set".
                return this.versioneDocunentoField;
            }
            set
            {
                this.versioneDocunentoField = value;
            }
        }
    }
}
