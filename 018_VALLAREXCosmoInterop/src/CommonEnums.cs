/*
 * Enums shared across the interop layer: access profiles, client access mode, check types, query
 * date bounds, message destinations, record types, source applications and event message priority.
 * Except for DestinationType, their values follow declaration order starting at 0, so inserting a
 * member renumbers every member after it.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Profili di accesso
	/// </summary>
	public enum ARKcodiceProfiloAccesso
	{
		STORM_SuperUser,
		STORM_Manager,
		STORMCUSTOMER_Superuser,
		STORMCUSTOMER_User
	};

	/// <summary>
	/// Modalità di accesso dal client
	/// </summary>
	public enum AccessModeFromClient
	{
		FileShare,
		Service
	};

	/// <summary>
	/// Tipi di verifica
	/// </summary>
	public enum CheckType
	{
		None,
		Config,
		Internet,
		AccessPath,
		SendingFile,
		Server,
		Antivirus,
		Connect,
		RemoteMK,
		Registry,
		Soldebex
	};

	/// <summary>
	/// Tipo di data per le interrogazioni
	/// </summary>
	public enum DateQueryType
	{
		start,
		end
	};

	/// <summary>
	/// Canali di destinazione di un messaggio
	/// </summary>
	[Flags]
	public enum DestinationType
	{
		/// <summary>
		/// Bit flags that combine: SMS | Mail is 1 + 4 = 5, and All is 1 + 2 + 4 = 7.
		/// </summary>
		None = 0,
		SMS = 1,
		FAX = 1 << 1,
		Mail = 1 << 2,
		All = SMS | FAX | Mail
	};

	/// <summary>
	/// Tipi di anagrafica
	/// </summary>
	public enum EnumAnagrafiche
	{
		Cliente,
		Titolare,
		Contribuente,
		Destinatario,
		Fornitore,
		NonDefinito
	};

	/// <summary>
	/// Applicativo di origine
	/// </summary>
	public enum EnumApplicativoOrigine
	{
		NonDefinito,
		Arca,
		BPoint,
		Teseo,
		TuttoTel,
		Bilancio,
		TuttoModelli,
		SuiteGallevex,
		Giotto
	};

	/// <summary>
	/// Tipo di messaggio dei servizi eventi
	/// </summary>
	public enum EventServicesMessageType
	{
		Normal,
		Urgent
	};
}
