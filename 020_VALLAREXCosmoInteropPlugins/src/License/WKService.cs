/*
 * Field container for one licensed service: name, status, dates as strings, login, password, group
 * and a WKModule array that starts null.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    public class WKService
    {
        public string ServizioField;
        public string StatolicenzaField;
        public string DataiscrizioneservizioField;
        public string DatascadenzaservizioField;
        public string DatasospensioneservizioField;
        public string LoginField;
        public string PasswordField;
        public string GrupposerviziField;
        public WKModule[] ListamoduliField;
    }
}
