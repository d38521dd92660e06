/*
 * Decides whether licensed modules are enabled by combining a trial window, per-user configuration
 * overrides and a hardware-key check made through ILicenseServices. The static constructor reads
 * the SMART server mode, trial length and activation date from server setup parameters.
 * DSKeyIsReal and DSKeyIsTrial derive from these and cache their answers for the life of the
 * process. The CheckModule overloads supply a default product type or accounting code, and all end
 * in the four-argument overload. That overload tries the trial, then the global "protection"
 * override, then the per-module override, and finally CheckHardwareProtection. SmartDesktop and
 * LoadServiceAccount use the same services for edition detection and service credentials.
 */
using System;

using VALLAREX.Cosmo.Interop;
using VALLAREX.Configuration;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// Classe per la gestione della chiave software/hardware e dello stato SMART/dalla chiave
    /// </summary>
    public class KeyManager
    {
        /// <summary>
        /// SMART server mode parsed from the "serversmart" setup parameter; only Integrated lets a
        /// trial count down in DSKeyIsTrial.
        /// </summary>
        public enum SmartServerType
        {
            Undefined,
            Active,
            Integrated
        }

        /// <summary>
        /// Explicit values start at 1, so a default CheckModuleResult of 0 matches none of the
        /// named results.
        /// </summary>
        public enum CheckModuleResult
        {
            Enabled = 1,
            Warning = 2,
            Blocked = 3
        }
        
        /// <summary>
        /// Trial length in days, used when "trialperiodsmart" is missing or not an integer.
        /// </summary>
        private const int DEFAULT_TRIAL_PERIOD = 60;
        /// <summary>
        /// Module codes passed to CheckModule. Some differ from their constant names, e.g.
        /// MODULE_DS_RAPATT holds "DS-REPATT" and MODULE_DS_SOSPESI holds "DS-SOSPES", so pass the
        /// constant rather than retyping the code.
        /// </summary>
        public const string MODULE_COMMANAGER = "COMPAS";
        public const string MODULE_DS_GESPRA = "DS-GESPRA";
        public const string MODULE_DS_PIANIF = "DS-PIANIF";
        public const string MODULE_DS_AGENDA = "DS-AGENDA";
        public const string MODULE_DS_CONGES = "DS-CONGES";
        public const string MODULE_DS_RAPATT = "DS-REPATT";
        public const string MODULE_DS_CONTRA = "DS-CONTRA";
        public const string MODULE_DS_SOSPESI = "DS-SOSPES";
        public const string MODULE_DS_ANARED = "DS-ANARED";
        public const string MODULE_DS_STATOAVANZ = "DS-STATAV";
        public const string MODULE_DS_BOZPAR = "DS-BOZPAR";
        public const string MODULE_GP_FISSOC = "GP-FISSOC";

        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// this service is ready when the constructor reads setup parameters.
        /// </summary>
        private static ISystemServices _systemService = (ISystemServices)VALLAREX.Cosmo.Runtime.DynaCaller.Invoke(typeof(ISystemServices));
        /// <summary>
        /// Set once by the static constructor, either parsed or defaulted to DEFAULT_TRIAL_PERIOD.
        /// </summary>
        public static int DSTrialPeriod = 0;
        /// <summary>
        /// MaxValue means no valid activation date was configured, and DSKeyIsTrial treats that as
        /// no trial.
        /// </summary>
        public static DateTime SmartActivationDate = DateTime.MaxValue;
        /// <summary>
        /// Lazily computed answers: null means not computed yet. Once set they are kept for the
        /// process lifetime, except that DSKeyIsReal can be assigned directly.
        /// </summary>
        private static bool? _licenseSMART = null;
        private static bool? _licensePREMIUM = null;
        private static bool? _dsKeyIsReal = null;
        /// <summary>
        /// -1 means no trial applies, 0 means the trial has run out, and a positive number is the
        /// count of days left.
        /// </summary>
        private static int? _dsKeyIsTrial = null;

        /// <summary>
        /// Assigned only by the static constructor.
        /// </summary>
        public static SmartServerType SmartServerStatus;

        /// <summary>
        /// Indica se la licenza è smart o premium 
        /// </summary>
        public static bool SmartDesktop
        {
            get
            {
                string pMessage = string.Empty;

                // The forced flags are read from the server on every access and are never cached.
                // forcedsmart is tested first, so it wins when both are "TRUE".
                string forcedsmart = _systemService.GetServerParameter("setup", "forcedsmart");
                if (forcedsmart.ToUpper() == "TRUE")
                {
                    return true;
                }

                string forcedpremium = _systemService.GetServerParameter("setup", "forcedpremium");
                if (forcedpremium.ToUpper() == "TRUE")
                {
                    return false;
                }


                try
                {
                    // The DS-SMART check runs only once. Any result other than Blocked, including
                    // Warning, counts as a SMART licence.
                    if (!_licenseSMART.HasValue)
                    {
                     
                        // This overload defaults to the CSE product type and the accounting code
                        // of the current product behaviour.
                        CheckModuleResult result = CheckModule("DS-SMART", ref pMessage);
                        if (result != CheckModuleResult.Blocked)
                        {
                            _licenseSMART = true;
                        }
                        else
                        {
                            _licenseSMART = false;
                        }
                    }
                }
                catch
                {
                    // A failing check is cached as not SMART, so later accesses do not retry it
                    // and go on to the premium test.
                    _licenseSMART = false;
                }

                // A SMART licence ends the decision here.
                if (_licenseSMART == true)
                {
                    return (bool)_licenseSMART;
                }

                try
                {
                    if (!_licensePREMIUM.HasValue)
                    {
                        // The DS-CONTRA module stands for a premium licence; as with DS-SMART, a
                        // Warning still counts as owned.
                        if (CheckModule(MODULE_DS_CONTRA, ref pMessage) != CheckModuleResult.Blocked)
                        {
                            _licensePREMIUM = true;
                        }
                        else
                        {
                            _licensePREMIUM = false;
                        }
                    }
                }
                catch
                {
                    
                }

                // An exception in the premium check is swallowed and leaves _licensePREMIUM null,
                // so the next access tries it again.
                if (_licensePREMIUM == true)
                {
                    // Premium means not a SMART desktop, so this branch always returns false.
                    return (!(bool)_licensePREMIUM);
                }

                // With neither module available the desktop falls back to SMART. The cache is set
                // to true, so later accesses return at the SMART test without repeating the
                // premium check.
                _licenseSMART = true;

                return (bool)_licenseSMART;

            }
        }

        /// <summary>
        /// Indica il tipo STP se Standalone or client/server
        /// </summary>
        public static bool SmartSetup
        {
            get
            {

                // Any exception while reading or upper-casing "setupsmart" is swallowed and gives
                // false; only the text TRUE, in any letter case, gives true.
                try
                {
                    string activationsmart = _systemService.GetServerParameter("setup", "setupsmart");
                    if (activationsmart.ToUpper() == "TRUE")
                    {
                        return true;
                    }

                }
                catch { }

                return false;
            }
        }



        /// <summary>
        /// Runs once, before the first use of KeyManager, and loads the trial length, server mode
        /// and activation date from the "Setup" section.
        /// </summary>
        static KeyManager()
        {
            string pMessage = string.Empty;

            string data = _systemService.GetServerParameter("Setup", "activationsmart");
            string serversmart = _systemService.GetServerParameter("Setup", "serversmart");
            string sTrialPeriod = _systemService.GetServerParameter("Setup", "trialperiodsmart");

            // TryParse writes 0 into DSTrialPeriod when it fails, so the default has to be
            // assigned afterwards.
            if (!int.TryParse(sTrialPeriod, out DSTrialPeriod))
            {
                DSTrialPeriod = DEFAULT_TRIAL_PERIOD;
            }

            // Matching is case-insensitive through ToUpper; any other value, such as a
            // misspelling, leaves the mode Undefined.
            switch (serversmart.ToUpper())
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



            int dtCheck;
            int year;
            int month;
            int day;

            // The activation value must be exactly eight characters that parse as an integer.
            // Characters 0-3 give the year, 4-5 the month and 6-7 the day. Any other length or
            // non-numeric text leaves SmartActivationDate at MaxValue.
            if ((data.Length == 8) && int.TryParse(data, out dtCheck))
            {
                year = int.Parse(data.Substring(0, 4));
                month = int.Parse(data.Substring(4, 2));
                day = int.Parse(data.Substring(6, 2));
                SmartActivationDate = new DateTime(year, month, day);
            }

        }

        /// <summary>
        /// Ritorna un oggetto SistInfoCode a seconda del prodotto con cui si sta lavorando
        /// </summary>
        /// <param name="productConfig">Behaviour del prodotto del prodotto</param>
        /// <returns></returns>
        public static VALLAREX.Cosmo.Interop.SistInfoCode GetSistInfoCode(string productConfig)
        {
            // Takes the same product strings as CustomComponentsProvider.GetSistInfoCode but maps
            // them to different SistInfoCode members. The CheckModule overloads here call this
            // version.
            if (productConfig == "CENTRIC")
                return VALLAREX.Cosmo.Interop.SistInfoCode.A;
            else if (productConfig == "BPSTUDIO" 
                || productConfig == "BPOINT")
                return VALLAREX.Cosmo.Interop.SistInfoCode.D_EG_SCAD_ANN;
            else
                throw new System.ApplicationException("Invalid Product config: '" + productConfig + "'");
        }


        /// <summary>
        /// Checks if a module has been acquired by the dealer
        /// </summary>
        /// <param name="licenseProductType">Tipo prodotto</param>
        /// <param name="sModule">module code</param>
        /// <param name="pMessage">Message to display if blocked</param>
        /// <returns>Enabled if enabled, Blocked if blocked</returns>
        public static CheckModuleResult CheckModule(VALLAREX.Cosmo.Interop.LicenseProductType licenseProductType, string sModule, ref string pMessage)
        {
            using (TraceContext trace = new TraceContext())
            {
                try
                {
                    // Resolves the accounting code from ConfigManager.ProductBehaviour. An unknown
                    // behaviour throws from GetSistInfoCode and is traced and rethrown.
                    return CheckModule(licenseProductType, sModule, GetSistInfoCode(ConfigManager.ProductBehaviour), ref pMessage);
                }
                catch (System.Exception ex)
                {
                    trace.TraceError(ex);
                    // A bare throw rethrows after tracing and keeps the original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Payroll module check: always enabled
        /// </summary>
        /// <returns>Enabled</returns>
        public static CheckModuleResult CheckModulePaghe(ref string sMessage)
        {
            // Always Enabled; sMessage is left exactly as the caller passed it.
            return CheckModuleResult.Enabled;
        }

        /// <summary>
        /// Billing module check: always enabled
        /// </summary>
        /// <returns>Enabled</returns>
        public static CheckModuleResult CheckModuleParcellazione(ref string sMessage)
        {
            // Always Enabled; sMessage is not touched.
            return CheckModuleResult.Enabled;
        }
       
        public static CheckModuleResult CheckModule(string sModule, ref string pMessage)
        {
            using (TraceContext trace = new TraceContext())
            {
                try
                {
                    // Defaults the product type to CSE and derives the accounting code from the
                    // product behaviour; SmartDesktop relies on this overload.
                    return CheckModule(VALLAREX.Cosmo.Interop.LicenseProductType.CSE, sModule, GetSistInfoCode(ConfigManager.ProductBehaviour), ref pMessage);
                }
                catch (System.Exception ex)
                {
                    trace.TraceError(ex);
                    throw;
                }
            }
        }

        public static CheckModuleResult CheckModule(string sModule, VALLAREX.Cosmo.Interop.SistInfoCode pSistInfo, ref string pMessage)
        {
            using (TraceContext trace = new TraceContext())
            {
                try
                {
                    // For callers that already know the accounting code; only the product type is
                    // defaulted to CSE.
                    return CheckModule(VALLAREX.Cosmo.Interop.LicenseProductType.CSE, sModule, pSistInfo, ref pMessage);
                }
                catch (System.Exception ex)
                {
                    trace.TraceError(ex);
                    throw;
                }
            }
        }



        public static int DSKeyIsTrial
        {
            get
            {
                // Computed once and cached, so the remaining days do not decrease while the
                // process keeps running.
                if (!_dsKeyIsTrial.HasValue)
                {
                    // A real key means no trial. Reading DSKeyIsReal may itself run a hardware
                    // check on first use.
                    if (DSKeyIsReal)
                    {
                        _dsKeyIsTrial = -1;
                    }
                    else
                    {
                        if (SmartServerStatus == SmartServerType.Integrated)
                        {
                            if (SmartActivationDate != DateTime.MaxValue)
                            {

                                // Remaining days are the trial length minus whole elapsed days,
                                // and the cast truncates toward zero. With a 60-day period and
                                // activation 10.7 days ago, elapsed is 10 and days is 50.
                                int days = DSTrialPeriod - (int)DateTime.Now.Subtract(SmartActivationDate).TotalDays;

                                // Activation on the same day gives days equal to the period, e.g.
                                // 60, which the open range test below excludes; this separate case
                                // handles it.
                                if (days == DSTrialPeriod)
                                {
                                    _dsKeyIsTrial = DSTrialPeriod;
                                }
                                if (days > 0 && days < DSTrialPeriod)
                                {
                                    _dsKeyIsTrial = days;
                                }
                                // At or past the end of the period, e.g. 70 days after activation
                                // gives -10, the trial reports 0, meaning expired.
                                if (days <= 0)
                                {
                                    _dsKeyIsTrial = 0;
                                }
                                // An activation date after now gives negative elapsed days. For
                                // example, 5 days ahead yields 65 with a 60-day period, and that
                                // counts as no trial.
                                if (days > DSTrialPeriod)
                                {
                                    _dsKeyIsTrial = -1;
                                }

                            }
                            else
                            {
                                // Integrated mode without a configured activation date runs no
                                // trial.
                                _dsKeyIsTrial = -1;
                            }
                        }
                        else
                        {
                            // Active and Undefined server modes never run a trial.
                            _dsKeyIsTrial = -1;
                        }
                    }
                }
                return (int)_dsKeyIsTrial;
            }
        }

        public static bool DSKeyIsReal
        {
            get
            {
                string pMessage = string.Empty;
                // Checks DS-GESPRA directly on the hardware key with fixed CSE and D_EG_SCAD_ANN
                // arguments, bypassing the trial and configuration overrides. Enabled and Warning
                // both count as a real key.
                if (!_dsKeyIsReal.HasValue)
                {
                    CheckModuleResult result = KeyManager.CheckHardwareProtection(VALLAREX.Cosmo.Interop.LicenseProductType.CSE, MODULE_DS_GESPRA, VALLAREX.Cosmo.Interop.SistInfoCode.D_EG_SCAD_ANN, ref pMessage);
                    _dsKeyIsReal = !(result == CheckModuleResult.Blocked);
                }
                return ((bool)_dsKeyIsReal);
            }
            set
            {
                // Assigning replaces the cached answer, but DSKeyIsTrial keeps any value it has
                // already derived from the earlier one.
                _dsKeyIsReal = value;
            }
        }


        /// <summary>
        /// Checks if a module has been acquired by the dealer
        /// </summary>
        /// <param name="licenseProductType">Tipo prodotto</param>
        /// <param name="sModule">module code</param>
        /// <param name="pSistInfo">Codice settore del programma</param>
        /// <param name="pMessage">Message to display if blocked</param>
        /// <returns>Enabled if enabled, Warning if expired, Blocked if blocked</returns>
        public static CheckModuleResult CheckModule(VALLAREX.Cosmo.Interop.LicenseProductType licenseProductType, string sModule, VALLAREX.Cosmo.Interop.SistInfoCode pSistInfo, ref string pMessage)
        {
            using (TraceContext trace = new TraceContext())
            {
                try
                {
                    // Override states: -1 means no usable setting, 0 forced off, 1 forced on.
                    int tempNoProtect = -1, tempMod = -1;
                    string tempParameterAllModules = string.Empty;
                    string tempParameterModule = string.Empty;
                    // The message is cleared up front, so an Enabled result always returns an
                    // empty message.
                    pMessage = string.Empty;

                    trace.TraceMessage(string.Format("licenseProductType = '{0}'", licenseProductType));
                    trace.TraceMessage(string.Format("sModule = '{0}'", sModule));

                    // TRIAL
                    if (DSKeyIsTrial != -1 && DSKeyIsTrial > 0)
                    {
                        // While a trial is running every module is enabled, whatever its code.
                        // Outside a trial DSKeyIsTrial is -1 or 0, so the greater-than-zero test
                        // alone decides.
                        return CheckModuleResult.Enabled;
                    }

                    // Reads the global "protection" setting and the setting named after the
                    // module, both user-level under Client/Settings of the current product
                    // configuration, with an empty default.
                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Settings", "protection", "", VALLAREXConfigStorage.PARAMETER_TYPE.PT_USER, ref tempParameterAllModules);
                    trace.TraceMessage(string.Format("tempParameterAllModules = '{0}'", tempParameterAllModules));
                    VALLAREXConfigStorage.GetParameter(VALLAREX.Cosmo.Runtime.ConfigManager.ProductConfig, "Client", "Settings", sModule, "", VALLAREXConfigStorage.PARAMETER_TYPE.PT_USER, ref tempParameterModule);
                    trace.TraceMessage(string.Format("tempParameterModule = '{0}'", tempParameterModule));
                    if (!string.IsNullOrEmpty(tempParameterAllModules))
                    {
                        try
                        {
                            // bool.Parse accepts "true" or "false" in any letter case, with
                            // surrounding whitespace; other text throws and is caught as no
                            // override.
                            if (!bool.Parse(tempParameterAllModules))
                                tempNoProtect = 0;
                            if (bool.Parse(tempParameterAllModules))
                                tempNoProtect = 1;
                        }
                        catch
                        {
                            tempNoProtect = -1;
                        }
                    }
                    if (!string.IsNullOrEmpty(tempParameterModule))
                    {
                        try
                        {
                            // Same parsing as the global setting, applied to the per-module value.
                            if (!bool.Parse(tempParameterModule))
                                tempMod = 0;
                            if (bool.Parse(tempParameterModule))
                                tempMod = 1;
                        }
                        catch
                        {
                            tempMod = -1;
                        }
                    }
                    // The global setting wins over the module setting: "false" blocks every module
                    // with the standard message, and "true" enables every module.
                    if (tempNoProtect == 0)
                    {
                        pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
                        return CheckModuleResult.Blocked;
                    }
                    if (tempNoProtect == 1)
                    {
                        return CheckModuleResult.Enabled;
                    }
                    // Next the per-module setting decides; e.g. DS-AGENDA set to "false" blocks
                    // only that module.
                    if (tempMod == 0)
                    {
                        pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
                        return CheckModuleResult.Blocked;
                    }
                    if (tempMod == 1)
                    {
                        return CheckModuleResult.Enabled;
                    }

                    // With no trial and no usable override, the decision goes to the hardware key.
                    CheckModuleResult resToReturn = CheckHardwareProtection(licenseProductType, sModule, pSistInfo, ref pMessage);

                    return resToReturn;
                }
                catch (System.Exception ex)
                {
                    trace.TraceError(ex);
                    throw;
                }
            }
        }

        private static CheckModuleResult CheckHardwareProtection(VALLAREX.Cosmo.Interop.LicenseProductType licenseProductType, string sModule, VALLAREX.Cosmo.Interop.SistInfoCode pSistInfo, ref string pMessage)
        {
            // CheckHardwareProtection
            //   to check if module is enabled (connected with hardware)

            ILicenseServices licenseServices = (ILicenseServices)VALLAREX.Cosmo.Runtime.DynaCaller.Invoke(typeof(ILicenseServices));
            // Filled by ReadModuleInformationByName through ref; its _licenseStatus holds the
            // result code examined below.
            LicenseAccount licenseAccount = new LicenseAccount();
            try
            {
                // The accounting code is translated by ReadSistInfoCode before the lookup, and
                // LI_CAUZIONE_DA_RICEVERE is passed as an int.
                licenseServices.ReadModuleInformationByName(licenseProductType, ref licenseAccount, licenseServices.ReadSistInfoCode(pSistInfo), sModule, (int)LicenseInformativa.LI_CAUZIONE_DA_RICEVERE);
            }
            catch (System.Exception ex)
            {
                // Any failure in the lookup becomes Blocked, with the exception text appended to
                // the message, instead of propagating.
                pMessage = Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICADISPMODULO + ":" + sModule + " (" + ex.Message + ")";
                return CheckModuleResult.Blocked;
            }

            // Only the protection-OK code enables. An expired-data code yields Warning, which
            // SmartDesktop and DSKeyIsReal treat as not blocked.
            if (licenseAccount._licenseStatus.HardwareKeyErrCode == (int)LicenseCheckRetCode.CL_PROTECTION_OK)
            {
                return CheckModuleResult.Enabled;
            }
            else if (licenseAccount._licenseStatus.HardwareKeyErrCode == (int)LicenseCheckRetCode.CL_ERROR_DATA_EXPIRATION)
            {
                pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICAMODULO, sModule);
                return CheckModuleResult.Warning;
            }
            else if (licenseAccount._licenseStatus.HardwareKeyErrCode == (int)LicenseCheckRetCode.CL_LICENSE_NOT_FOUND)
            {
                // A licence-not-found code is blocked with its own message.
                pMessage = string.Format(Locale.WKICOSMORUNTIME_MSG_VERIFICAMODULO110, sModule);
                return CheckModuleResult.Blocked;
            }
            else
            {
                // Any other code is blocked, and the key's error description fills the second
                // format placeholder.
                pMessage = string.Format(Locale.WKICOSMORUNTIME_MSG_VERIFICABILITAZIONEMODULO, sModule, licenseAccount._licenseStatus.HardwareKeyErrDesc);
                return CheckModuleResult.Blocked;
            }
        }

        #region

        /// <summary>
        /// Function to load the service account information
        /// </summary>
        /// <param name="pServiceAccount">Valid service account structure</param>
        /// <param name="pService">service code</param>
        /// <param name="pMessage">Message to display if not loaded</param>
        /// <returns>true or false</returns>
        public static bool LoadServiceAccount(ref ServiceAccount pServiceAccount, string pService, ref string pMessage)
        {
            using (TraceContext trace = new TraceContext())
            {
                try
                {

                    ILicenseServices licenseServices = (ILicenseServices)VALLAREX.Cosmo.Runtime.DynaCaller.Invoke(typeof(ILicenseServices));
                    // Both reads share this one licenseAccount, and its status is examined only
                    // after the second read.
                    LicenseAccount licenseAccount = new LicenseAccount();
                    try
                    {
                        // The login comes from the LI_CODCLI entry and the password from the
                        // LI_DITTARAGSOC entry of the service record.
                        pServiceAccount.login = licenseServices.ReadServiceInformationByName(LicenseProductType.CSE, ref licenseAccount, pService, (int)LicenseInformativa.LI_CODCLI);
                        pServiceAccount.password = licenseServices.ReadServiceInformationByName(LicenseProductType.CSE, ref licenseAccount, pService, (int)LicenseInformativa.LI_DITTARAGSOC);
                    }
                    catch (System.Exception ex)
                    {
                        // A failing read returns false with the exception text instead of
                        // throwing. If only the second read failed, pServiceAccount already holds
                        // the login.
                        pMessage = Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICADISPSERVIZIO + ": " + pService + " (" + ex.Message + ")";
                        return false; ;
                    }

                    string error = licenseAccount._licenseStatus.HardwareKeyErrDesc;

                    // A protection-OK status means the credentials are usable.
                    if (licenseAccount._licenseStatus.HardwareKeyErrCode == (int)LicenseCheckRetCode.CL_PROTECTION_OK)
                    {
                        return true;
                    }
                    else if (licenseAccount._licenseStatus.HardwareKeyErrCode == -111)
                    {
                        // For a code of -111 the message combines the key's own error description,
                        // the service code and the user-not-enabled text.
                        pMessage = error + " (" + pService + ")\n\n" + Locale.WKICOSMORUNTIME_GLOB_UTENTENONABILITATO;
                        return false;
                    }
                    else
                    {
                        // Any other code gives the generic service-check message without the key's
                        // description.
                        pMessage = string.Format(Locale.WKICOSMORUNTIME_GLOB_IMPVERIFICASERVIZIO, pService);
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    // Only failures outside the two guarded reads, such as resolving the service
                    // through DynaCaller, reach here; they are traced and rethrown.
                    trace.TraceError(ex);
                    throw;
                }
            }
        }
#endregion
    }
}
