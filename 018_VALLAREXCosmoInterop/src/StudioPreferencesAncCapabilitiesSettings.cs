/*
 * Holds three studio switches as public bools and copies them from
 * WKStudioPreferencesAncCapabilitiesSettings through a static factory; ToString prints all three.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Preferenze sullo studio e capacita associate
    /// </summary>
    [System.SerializableAttribute()]
    public class StudioPreferencesAncCapabilitiesSettings
    {
        /// <remarks/>
        public bool GestioneCassaEnabled;

        /// <remarks/>
        public bool AllowCustomerEdit;
        
        /// <remarks/>
        public bool CanCreateInvoiceIssuer;

        public override string ToString()
        {
            // base.ToString() is object's and gives the full type name, so the output reads like
            // "VALLAREX.Cosmo.Interop.StudioPreferencesAncCapabilitiesSettings
            // GestioneCassaEnabled=True AllowCustomerEdit=False CanCreateInvoiceIssuer=False".
            return base.ToString()
                 + " GestioneCassaEnabled=" + GestioneCassaEnabled
                 + " AllowCustomerEdit=" + AllowCustomerEdit
                 + " CanCreateInvoiceIssuer=" + CanCreateInvoiceIssuer;
        }

        public static StudioPreferencesAncCapabilitiesSettings FromWKStudioPreferencesAncCapabilitiesSettings(VALLAREX.Cosmo.Interop.Plugins.DataManager.WKStudioPreferencesAncCapabilitiesSettings wkStudioPreferencesAndCapabilities)
        {
            // Copies the three flags one by one into a new instance. A null argument throws
            // NullReferenceException at the first read, and a flag added to either class has to be
            // copied here too.
            StudioPreferencesAncCapabilitiesSettings retSettings = new StudioPreferencesAncCapabilitiesSettings();
            retSettings.AllowCustomerEdit = wkStudioPreferencesAndCapabilities.AllowCustomerEdit;
            retSettings.CanCreateInvoiceIssuer = wkStudioPreferencesAndCapabilities.CanCreateInvoiceIssuer;
            retSettings.GestioneCassaEnabled = wkStudioPreferencesAndCapabilities.GestioneCassaEnabled;            
            return retSettings;
        }
    }
}
