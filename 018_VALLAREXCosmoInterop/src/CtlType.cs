/*
 * Control kinds for interop parameters; the members are lower-case, so ToString returns exactly
 * helpcliente, combo, date or textbox.
 */
using System.ServiceModel ;
using VALLAREX.Utils.Trace ;
using VALLAREX.Utils ;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	#region WCF support 
	/// <summary>
	/// Tipi di controllo dei parametri di interop
	/// </summary>
	public enum CtlType
	{
		helpcliente,
		combo,
		date,
		textbox
	}
	#endregion 
}
