/*
 * Enums for configuration checks, configuration reuse and broadcast channels.
 * CheckConfigurationResult and ChannelTopic are flag sets, so one value can report several items
 * at once; for example, ShowMsgBox | SotwareUpdate is 4 + 8 = 12.
 * ConfigurationSyncronizationOptions also uses power-of-two values but has no [Flags], so a
 * combined value prints as a plain number.
 */
using System;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// OK is 0, so a result equals OK only when no error bit is set; both encoding errors together
	/// give 3.
	/// </summary>
	[Flags]
	public enum CheckConfigurationResult 
	{ 
		OK=0, 
		ConfigEncodingError=1 << 0, 
		OSEncodingError=1 << 1  
	};

	/// <summary>
	/// Lista di parametri di configurazione di destinazione ovvero come vengono riutilizzati
	/// i dati forniti oltre alla sezione corrente (canale di origine)  
	/// </summary>
	public enum ConfigurationSyncronizationOptions 
	{ 
		/// <summary>
		/// I parametri sono riutilizzati solo nella sezione corrente
		/// </summary>
		None=0, 
		/// <summary>
		/// I parametri sono mantenuti ove utilizzati in sezione MASTER e SELPLUGGED
		/// </summary>
		MasterSelPlugged=1, 
		/// <summary>
		/// I parametri sono mantenuti ove utilizzati anche in OSRAINTEGRATION
		/// </summary>
		MasterInJALDARELIntegration=1 << 1 
	};

	/// <summary>
	/// Lista di flag per comunicare la sezione cui indirizzare un messaggio broadcast
	/// </summary>
	[Flags]
	public enum ChannelTopic
	{
		/// <summary>
		/// No channel
		/// </summary>
		None = 0,
		/// <summary>
		/// Used by First Integration
		/// </summary>
		IntegrationStepOne=1,
		/// <summary>
		/// Used by Akun-tap integration
		/// </summary>
		AnagIntegration=1 << 1,
		/// <summary>
		/// Open a message box in the client
		/// </summary>
		ShowMsgBox=1 << 2,
		/// <summary>
		/// For software update/tracker
		/// </summary>
		SotwareUpdate = 1 << 3
	};
}
