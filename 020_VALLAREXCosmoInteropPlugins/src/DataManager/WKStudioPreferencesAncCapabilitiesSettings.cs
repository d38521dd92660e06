/*
 * Serializable set of per-studio capability flags that all start false. ToString prints each flag
 * as name=value for tracing.
 */
namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
	/// <summary>
	/// Summary description for WKStudioPreferencesAncCapabilitiesSettings.
	/// </summary>
	[System.Serializable]
	public class WKStudioPreferencesAncCapabilitiesSettings
	{
		#region ========== Public members ==========
		public bool GestioneCassaEnabled		= false;
		public bool AllowCustomerEdit;

		public bool CanCreateInvoiceIssuer			= false;
		#endregion

		#region ========== Public methods ==========
		/// <summary>
		/// debugging purporse method
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// With defaults this yields "GestioneCassaEnabled=False AllowCustomerEdit=False
			// CanCreateInvoiceIssuer=False".
			return "GestioneCassaEnabled=" + this.GestioneCassaEnabled +
				" AllowCustomerEdit=" + this.AllowCustomerEdit +
				" CanCreateInvoiceIssuer=" + this.CanCreateInvoiceIssuer;
		}
		#endregion
	}
}
