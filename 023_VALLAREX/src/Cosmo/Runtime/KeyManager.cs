/*
 * Decides whether a licensed module may run and reads service credentials from the license
 * service. Every CheckModule overload funnels into the four-argument one. That method first
 * enables everything during an active trial, then follows the "protection" parameter, then the
 * per-module parameter, and only when neither holds a valid boolean does it ask the hardware key
 * through CheckHardwareProtection. The static constructor reads the smart server mode, trial
 * length and activation date once. The SMART/PREMIUM, real-key and trial results are cached in
 * static nullable fields after their first computation, so later calls reuse them until the
 * process ends.
 */
using System;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using Locale = VALLAREX.Cosmo.Runtime.Locale;

namespace VALLAREX.Cosmo.Runtime
{
	public class KeyManager
	{
		/// <summary>
		/// Valori possibili per lo stato del modulo nella chiave hardware.
		/// </summary>
		public enum CheckModuleResult
		{
			/// <summary>
			/// Il modulo e' abilitato.
			/// </summary>
			Enabled = 1,

			/// <summary>
			/// La chiave ha delle anomalie.
			/// </summary>
			Warning = 2,

			/// <summary>
			/// Il modulo non e' abilitato.
			/// </summary>
			Blocked = 3
		}

		/// <summary>
		/// Trial length in days, used when the "trialperiodsmart" server parameter is not a valid
		/// integer.
		/// </summary>
		private const int DEFAULT_TRIAL_PERIOD = 60;

		private static ISystemServices _systemService;

		static KeyManager()
		{
			// Everything below depends on this service, so it must be resolved before any server
			// parameter is read.
			_systemService = (ISystemServices)DynaCaller.Invoke(typeof(ISystemServices));
			SmartActivationDate = DateTime.MaxValue;
			_licenseSMART = null;
			_licensePREMIUM = null;
			_dsKeyIsReal = null;
			_dsKeyIsTrial = null;

			int _integer;
			string _activation = _systemService.GetServerParameter("Setup", "activationsmart");
			string _server = _systemService.GetServerParameter("Setup", "serversmart");
			string _trial = _systemService.GetServerParameter("Setup", "trialperiodsmart");
			if (!int.TryParse(_trial, out DSTrialPeriod))
				DSTrialPeriod = DEFAULT_TRIAL_PERIOD;
			switch (_server.ToUpper())
			{
				case "ACTIVE":
					SmartServerStatus = SmartServerType.Active;
					break;
				case "INTEGRATED":
					SmartServerStatus = SmartServerType.Integrated;
					break;
				default:
					SmartServerStatus = SmartServerType.Undefined;
					break;
			}

			// An activation date is taken only from an eight-digit numeric string read as four
			// digits of year, two of month and two of day; any other value leaves
			// SmartActivationDate at DateTime.MaxValue, which DSKeyIsTrial treats as having no
			// activation date.
			if (_activation.Length == 8 && int.TryParse(_activation, out _integer))
			{
				int _y = Int32.Parse(_activation.Substring(0, 4));
				int _m = Int32.Parse(_activation.Substring(4, 2));
				int _d = Int32.Parse(_activation.Substring(6, 2));
				SmartActivationDate = new DateTime(_y, _m, _d);
			}
		}

		public static int DSTrialPeriod;
		public static DateTime SmartActivationDate;

		private static bool? _licenseSMART = null;
		private static bool? _licensePREMIUM = null;

		/// <summary>
		/// Server parameters "forcedsmart" and "forcedpremium" win over any key, checked in that
		/// order, and they are re-read on every call. Otherwise a usable DS-SMART module means true
		/// and a usable contract module means false. With neither, _licenseSMART is cached as true,
		/// so later calls return true at the SMART step without checking PREMIUM again.
		/// </summary>
		public static bool SmartDesktop
		{
			get
			{
				string msg = string.Empty;

				// verifica che il server forzi la configurazione SMART
				string _forceDSsmart = _systemService.GetServerParameter("setup", "forcedsmart");
				if (_forceDSsmart.ToUpper() == "TRUE")
					return true;

				// verifica che il server forzi la configurazione PREMIUM
				string _forceDSpremium = _systemService.GetServerParameter("setup", "forcedpremium");
				if (_forceDSpremium.ToUpper() == "TRUE")
					return false;

				// verifica se c'e' la chiave SMART
				try
				{
					// Only a Blocked result counts as absent; a Warning still counts as licensed.
					if (!_licenseSMART.HasValue)
					{
						if (KeyManager.CheckModule("DS-SMART", ref msg) != CheckModuleResult.Blocked)
							_licenseSMART = true;
						else
							_licenseSMART = false;
					}
				}
				catch
				{
					_licenseSMART = false;
				}
				if (_licenseSMART == true && _licenseSMART != null)
					return (bool)_licenseSMART;

				// verifica se c'e' la chiave PREMIUM
				try
				{
					if (!_licensePREMIUM.HasValue)
					{
						if (KeyManager.CheckModule(MODULE_DS_CONTRA, ref msg) != CheckModuleResult.Blocked)
							_licensePREMIUM = true;
						else
							_licensePREMIUM = false;
					}
				}
				catch
				{
				}
				if (_licensePREMIUM == true && _licensePREMIUM != null)
					return !(bool)_licensePREMIUM;

				// non ci sono chiavi e quindi non si tiene conto della configurazione SMART
				_licenseSMART = true;

				return (bool)_licenseSMART;
			}
		}

		public static bool SmartSetup
		{
			get
			{
				try
				{
					string _setupDSsmart = _systemService.GetServerParameter("setup", "setupsmart");
					if (_setupDSsmart.ToUpper() == "TRUE")
						return true;
				}
				catch
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Nome modulo Component Manager
		/// </summary>
		public const string MODULE_COMMANAGER = "COMPAS";
		/// <summary>
		/// Nome modulo Gestione Presenze
		/// </summary>
		public const string MODULE_DS_GESPRA = "DS-GESPRA";
		/// <summary>
		/// Nome modulo Pianificazione Vigili
		/// </summary>
		public const string MODULE_DS_PIANIF = "DS-PIANIF";
		/// <summary>
		/// Nome modulo Agenda Servizi
		/// </summary>
		public const string MODULE_DS_AGENDA = "DS-AGENDA";
		/// <summary>
		/// Nome modulo Gestione Congedi e Corsi
		/// </summary>
		public const string MODULE_DS_CONGES = "DS-CONGES";
		/// <summary>
		/// Nome modulo Reperibilita' e Rapporti di Servizio
		/// </summary>
		public const string MODULE_DS_RAPATT = "DS-REPATT";
		/// <summary>
		/// Nome modulo Contratti e Straordinario
		/// </summary>
		public const string MODULE_DS_CONTRA = "DS-CONTRA";
		/// <summary>
		/// Nome modulo Sospensione Dipendenti
		/// </summary>
		public const string MODULE_DS_SOSPESI = "DS-SOSPES";
		/// <summary>
		/// Nome modulo Anarede
		/// </summary>
		public const string MODULE_DS_ANARED = "DS-ANARED";
		/// <summary>
		/// Nome modulo Stato di Avanzamento
		/// </summary>
		public const string MODULE_DS_STATOAVANZ = "DS-STATAV";
		/// <summary>
		/// Module name for DS-BOZPAR, passed as sModule like the other constants.
		/// </summary>
		public const string MODULE_DS_BOZPAR = "DS-BOZPAR";
		/// <summary>
		/// Nome modulo Family Social
		/// </summary>
		public const string MODULE_GP_FISSOC = "GP-FISSOC";

		/// <summary>
		/// Maps the product configuration to a SistInfoCode with a case-sensitive match: "CENTRIC"
		/// gives CENTRIC, "BPOINT" or "BPSTUDIO" give SISTE, and any other value, null included,
		/// throws.
		/// </summary>
		public static SistInfoCode GetSistInfoCode(string productConfig)
		{
			if (productConfig == "CENTRIC")
				return SistInfoCode.CENTRIC;
			else if (productConfig == "BPOINT" || productConfig == "BPSTUDIO")
				return SistInfoCode.SISTE;
			throw new ApplicationException("Invalid Product config: '" + productConfig + "'");
		}

		public static CheckModuleResult CheckModule(LicenseProductType licenseProductType, string sModule, ref string pMessage)
		{
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					return CheckModule(licenseProductType, sModule, GetSistInfoCode(ConfigManager.ProductBehaviour), ref pMessage);
				}
				catch (Exception ex)
				{
					lTraceContext.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Always returns Enabled and never touches sMessage.
		/// </summary>
		public static CheckModuleResult CheckModulePaghe(ref string sMessage)
		{
			return CheckModuleResult.Enabled;
		}

		public static CheckModuleResult CheckModuleParcellazione(ref string sMessage)
		{
			return CheckModuleResult.Enabled;
		}

		/// <summary>
		/// Uses the BPOINTDS product type and derives the SistInfoCode from
		/// ConfigManager.ProductBehaviour, so an unknown behaviour string throws from
		/// GetSistInfoCode and is traced and rethrown here.
		/// </summary>
		public static CheckModuleResult CheckModule(string sModule, ref string pMessage)
		{
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					return CheckModule(LicenseProductType.BPOINTDS, sModule, GetSistInfoCode(ConfigManager.ProductBehaviour), ref pMessage);
				}
				catch (Exception ex)
				{
					lTraceContext.TraceError(ex);
					throw;
				}
			}
		}

		public static CheckModuleResult CheckModule(string sModule, SistInfoCode pSistInfo, ref string pMessage)
		{
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					return CheckModule(LicenseProductType.BPOINTDS, sModule, pSistInfo, ref pMessage);
				}
				catch (Exception ex)
				{
					lTraceContext.TraceError(ex);
					throw;
				}
			}
		}

		private static int? _dsKeyIsTrial = null;
		/// <summary>
		/// Days of trial left, or -1 when there is no trial: a real key, a server mode other than
		/// Integrated, or no activation date. It is computed once and cached, so later changes to
		/// DSKeyIsReal do not affect it.
		/// </summary>
		public static int DSKeyIsTrial
		{
			get
			{
				if (_dsKeyIsTrial == null)
				{
					if (DSKeyIsReal)
						_dsKeyIsTrial = -1;
					else if (SmartServerStatus == SmartServerType.Integrated)
					{
						if (SmartActivationDate != DateTime.MaxValue)
						{
							// The cast truncates toward zero. With DSTrialPeriod 60, an activation
							// ten days ago gives 60 - 10 = 50; half a day ago gives 60 - 0 = 60;
							// one day in the future gives 60 - (-1) = 61, which is above the
							// period and yields -1.
							int _days = DSTrialPeriod - (int)DateTime.Now.Subtract(SmartActivationDate).TotalDays;
							if (_days == DSTrialPeriod)
								_dsKeyIsTrial = DSTrialPeriod;
							if (_days > 0 && _days < DSTrialPeriod)
								_dsKeyIsTrial = _days;
							if (_days <= 0)
								_dsKeyIsTrial = 0;
							if (_days > DSTrialPeriod)
								_dsKeyIsTrial = -1;
						}
						else
							_dsKeyIsTrial = -1;
					}
					else
						_dsKeyIsTrial = -1;
				}
				return (int)_dsKeyIsTrial;

			}
		}

		private static bool? _dsKeyIsReal = null;
		/// <summary>
		/// True unless the hardware check of DS-GESPRA under SISTE returns Blocked, so a Warning
		/// still counts as a real key. The setter replaces the cached value and skips that check.
		/// </summary>
		public static bool DSKeyIsReal
		{
			get
			{
				string _message = string.Empty;

				if (_dsKeyIsReal == null)
				{
					KeyManager.CheckModuleResult _results = CheckHardwareProtection(LicenseProductType.BPOINTDS,
						MODULE_DS_GESPRA, SistInfoCode.SISTE, ref _message);
					// NOTE: in caso di "Blocked," ovvero quando non c'è protezione hardware,
					//       sia che sia nulla, sia errata, torna falso.
					_dsKeyIsReal = _results != KeyManager.CheckModuleResult.Blocked;
				}

				return (bool)_dsKeyIsReal;
			}
			set
			{
				_dsKeyIsReal = value;
			}
		}

		/// <summary>
		/// Resets pMessage first, so callers get an empty message whenever the module is enabled by
		/// trial or configuration.
		/// </summary>
		public static CheckModuleResult CheckModule(LicenseProductType licenseProductType, string sModule, SistInfoCode pSistInfo, ref string pMessage)
		{
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					int flagAllModules = -1;
					int flagSingleModule = -1;
					string tempParameterAllModules = string.Empty;
					string tempParameterModule = string.Empty;

					pMessage = string.Empty;

					lTraceContext.TraceMessage(string.Format("licenseProductType = '{0}'", licenseProductType));
					lTraceContext.TraceMessage(string.Format("sModule = '{0}'", sModule));

					// During an active trial every module is enabled without reading configuration
					// or the key.
					if (DSKeyIsTrial != -1 && DSKeyIsTrial > 0)
						return CheckModuleResult.Enabled;

					// Both values are read from the SYSTEM parameters of
					// ConfigManager.ProductConfig under Client/Settings: "protection" applies to
					// all modules, and the module's own name applies to that module only.
					VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Settings", "protection", "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref tempParameterAllModules);
					lTraceContext.TraceMessage(string.Format("tempParameterAllModules = '{0}'", tempParameterAllModules));
					VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig, "Client", "Settings", sModule, "", VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM, ref tempParameterModule);
					lTraceContext.TraceMessage(string.Format("tempParameterModule = '{0}'", tempParameterModule));

					// Each flag ends as 0 for "false", 1 for "true", or -1 when the value is empty
					// or does not parse as a boolean.
					if (!string.IsNullOrEmpty(tempParameterAllModules))
					{
						try
						{
							if (bool.Parse(tempParameterAllModules) == false)
								flagAllModules = 0;
							if (bool.Parse(tempParameterAllModules) == true)
								flagAllModules = 1;
						}
						catch
						{
							flagAllModules = -1;
						}
					}

					if (!string.IsNullOrEmpty(tempParameterModule))
					{
						try
						{
							if (bool.Parse(tempParameterModule) == false)
								flagSingleModule = 0;
							if (bool.Parse(tempParameterModule) == true)
								flagSingleModule = 1;
						}
						catch
						{
							flagSingleModule = -1;
						}
					}

					// "protection" takes precedence. False blocks every module and true enables
					// every module, whatever the module parameter says.
					if (flagAllModules == 0) // il parametro protection e' a false
					{
						pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
						return KeyManager.CheckModuleResult.Blocked;
					}
					else if (flagAllModules == 1) // il parametro protection e' true e quindi il lucchetto e' aperto
						return KeyManager.CheckModuleResult.Enabled;
					else
					{
						if (flagSingleModule == 0) // il parametro del modulo module e' false
						{
							pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
							return KeyManager.CheckModuleResult.Blocked;
						}
						else if (flagSingleModule == 1) // il parametro del modulo module e' true
							return KeyManager.CheckModuleResult.Enabled;
						else
						{
							// se si arriva a questo punto vuol dire che i parametri del cosmoClient.exe.config sono errati, allora
							// verifico la disponibilita' dell'hardware protection
							KeyManager.CheckModuleResult result = CheckHardwareProtection(licenseProductType, sModule, pSistInfo, ref pMessage);
							return result;
						}
					}
				}
				catch (Exception ex)
				{
					lTraceContext.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Turns the license service's answer for one module into a result. A thrown exception or
		/// an unlisted error code gives Blocked, code 0 gives Enabled and leaves pMessage as it
		/// was, -113 gives Warning, and -110 gives Blocked with its own message.
		/// </summary>
		private static CheckModuleResult CheckHardwareProtection(LicenseProductType licenseProductType, string sModule, SistInfoCode pSistInfo, ref string pMessage)
		{
			ILicenseServices serv = (ILicenseServices)DynaCaller.Invoke(typeof(ILicenseServices));
			LicenseAccount licenseAccount = new LicenseAccount();

			try
			{
				serv.ReadModuleInformationByName(licenseProductType, ref licenseAccount, serv.ReadSistInfoCode(pSistInfo), sModule, 1);
			}
			catch (Exception ex)
			{
				pMessage = Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICADISPMODULO + ":" + sModule + " (" + ex.Message + ")";
				return KeyManager.CheckModuleResult.Blocked;
			}

			if (licenseAccount._licenseStatus.HardwareKeyErrCode == 0)
				return KeyManager.CheckModuleResult.Enabled;

			if (licenseAccount._licenseStatus.HardwareKeyErrCode == -113)
			{
				pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
				return KeyManager.CheckModuleResult.Warning;
			}

			if (licenseAccount._licenseStatus.HardwareKeyErrCode == -110)
			{
				pMessage = string.Format(Locale.WKICOSMORUNTIME_MSG_VERIFICAMODULO110, sModule);
				return KeyManager.CheckModuleResult.Blocked;
			}

			// For any other code the key's own error description is put into the message.
			pMessage = string.Format(Locale.WKICOSMORUNTIME_MSG_VERIFICABILITAZIONEMODULO, sModule,
				licenseAccount._licenseStatus.HardwareKeyErrDesc);
			return KeyManager.CheckModuleResult.Blocked;
		}

		/// <summary>
		/// Reads the login and the password of pService into pServiceAccount with two calls that
		/// share licenseAccount, so the status checked below comes from the second call. Returns
		/// true only for error code 0. Code -111 reports the key's description plus a not-enabled
		/// note, and any other code a generic message.
		/// </summary>
		public static bool LoadServiceAccount(ref ServiceAccount pServiceAccount, string pService, ref string pMessage)
		{
			using (TraceContext lTraceContext = new TraceContext())
			{
				try
				{
					ILicenseServices serv = (ILicenseServices)DynaCaller.Invoke(typeof(ILicenseServices));
					LicenseAccount licenseAccount = new LicenseAccount();

					try
					{
						pServiceAccount.login = serv.ReadServiceInformationByName(LicenseProductType.BPOINTDS, ref licenseAccount, pService, 6);
						pServiceAccount.password = serv.ReadServiceInformationByName(LicenseProductType.BPOINTDS, ref licenseAccount, pService, 7);
					}
					catch (Exception ex)
					{
						pMessage = Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICADISPSERVIZIO + ": " + pService + " (" + ex.Message + ")";
						return false;
					}
					string _hardwareKeyErrDesc = licenseAccount._licenseStatus.HardwareKeyErrDesc;
					if (licenseAccount._licenseStatus.HardwareKeyErrCode == 0)
						return true;

					if (licenseAccount._licenseStatus.HardwareKeyErrCode == -111)
					{
						pMessage = _hardwareKeyErrDesc + " (" + pService + ")\n\n" + Locale.WKICOSMORUNTIME_GLOB_UTENTENONABILITATO;
						return false;
					}

					pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICASERVIZIO, pService);
					return false;
				}
				catch (Exception ex)
				{
					lTraceContext.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// SmartServerStatus is set once by the static constructor from the "serversmart"
		/// parameter, compared without regard to case; unknown values give Undefined.
		/// </summary>
		public enum SmartServerType { Undefined, Active, Integrated };
		public static SmartServerType SmartServerStatus;
	}
}
