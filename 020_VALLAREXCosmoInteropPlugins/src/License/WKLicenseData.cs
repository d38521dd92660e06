/*
 * Serializable license record made of public string fields, four integer counts, arrays of
 * WKModule and WKService entries, and a Mode value. All date fields are strings, so any parsing or
 * format check is left to whoever reads them.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    [System.Serializable]
    public class WKLicenseData
    {
        public string RagsocField;
        public string CodfiscField;
        public string PivaField;
        public string IndinstallazioneField;
        public string StatoclienteField;
        public string DataattivazioneclienteField;
        public string DatadisattivazioneclienteField;
        public string DatasospensioneclienteField;
        public string RivenditorevenditaField;
        public string EmailrivenditorevenditaField;
        public string TelrivenditorevenditaField;
        public string FaxrivenditorevenditaField;
        public string IndrivenditorevenditaField;
        public string RivenditoreassistenzaField;
        public string EmailrivenditoreassistenzaField;
        public string TelrivenditoreassistenzaField;
        public string FaxrivenditoreassistenzaField;
        public string IndrivenditoreassistenzaField;
        public string StatolicenzaField;
        public string DatattivazionelicenzaField;
        public string DatadisattivazionelicenzaField;
        public string DatasospensionelicenzaField;
        public string LicenzaprincipaleField;
        public string RagsocstudioprincipaleField;
        public string IndstudioprincipaleField;
        /// <summary>
        /// These counts default to 0 when not filled.
        /// </summary>
        public int NumeropostilavoroField;
        public int NumerocedoliniField;
        public int NumerostamperemoteField;
        public int NumeroaziendecondiviseField;
        public string IdclienteField;
        public string CodicesapField;
        /// <summary>
        /// Both arrays start null, not empty, so readers must check before iterating.
        /// </summary>
        public WKModule[] ListamoduliField; 
        public WKService[] ListaserviziField;
        /// <summary>
        /// Starts at 0 and changes only through the Mode property.
        /// </summary>
        private int mode = 0;
        public int Mode
        {
            get { return mode; }
            set { mode = value; } 
        }
    } 
}
