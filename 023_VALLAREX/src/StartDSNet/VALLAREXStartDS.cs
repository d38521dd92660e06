/*
 * Starts the launcher: Main hands the arguments to PrivateProgram.Main and turns any escaping
 * exception into a message box and exit code -1. ExecOptions parses KEY=VALUE arguments into
 * public fields, matching keys case-insensitively but keeping each value's original case.
 * ToCommandLine writes the fields back in the same form so the options can be passed to another
 * run. Unknown arguments are ignored and keys not given keep the field defaults. CheckSelfUpdate
 * is derived, reading false whenever ForcexecInTempFolder is set, and that derived value is the
 * one forwarded.
 */
using System;
using System.Windows.Forms;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;
using System.Drawing.Imaging;
using System.ServiceModel;
using System.Diagnostics.Contracts;

namespace VALLAREX.StartDSNet
{
    public class Program
    {

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment. When
        /// PrivateProgram.Main returns normally, its value becomes the process exit code.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                return PrivateProgram.Main(args);
            }

            catch (Exception exc)
            {
                // The full exception text, stack trace included, is shown before the process exits
                // with -1.
                MessageBox.Show(exc.ToString(), "Direzione Studio");
                return -1;
            }
        }

    }// end class Program

    /// <summary>
    /// Holds launcher options; GetExecOptions builds it from arguments and ToCommandLine turns it
    /// back into arguments.
    /// </summary>
    internal class ExecOptions
    {

        /// <summary>
        /// Each argument is uppercased and trimmed only to test its key; the value is cut from the
        /// original argument and trimmed, so values such as AppToRun and CustomerCode keep their
        /// case. A key with nothing after the equals sign, such as DOCONFIGONLY=, is skipped and
        /// the field keeps its default. When a key appears more than once, the last occurrence
        /// wins.
        /// </summary>
        static internal ExecOptions GetExecOptions(string[] pargs)
        {
            using (TraceContext context = new TraceContext())
            {
                ExecOptions _out = new ExecOptions();

                foreach (string strParam in pargs)
                {
                    // lancia l'app dopo l'installazione? Default = true
                    string strParamUpper = strParam.ToUpper().Trim();
                    context.TraceMessage("processing lparam=" + strParam);
                    // This key and LAUNCHAFTERCHECKONSTART are each tested on their own, apart
                    // from the else-if chain that starts at DOCONFIGONLY; within that chain at
                    // most one key matches per argument.
                    if (strParamUpper.StartsWith("LAUNCHAPPAFTERUPDATE="))
                    {
                        if (strParamUpper.Length > "LAUNCHAPPAFTERUPDATE=".Length)
                        {
                            string strYesNo = strParam.Substring("LAUNCHAPPAFTERUPDATE=".Length).Trim();
                            // Any value except FALSE enables this option, e.g.
                            // LAUNCHAPPAFTERUPDATE=no gives true because NO is not FALSE.
                            _out.LaunchAppAfterUpdate = strYesNo.ToUpper() != "FALSE";
                        }
                    }

                    // lancia l'app dopo la configurazione al boot? Default = false
                    if (strParamUpper.StartsWith("LAUNCHAFTERCHECKONSTART="))
                    {
                        if (strParamUpper.Length > "LAUNCHAFTERCHECKONSTART=".Length)
                        {
                            string strYesNo = strParam.Substring("LAUNCHAFTERCHECKONSTART=".Length).Trim();
                            _out.LaunchAfterCheckOnStart = strYesNo.ToUpper() != "FALSE";
                        }
                    }

                    // effettua solo la configurazione? Default = false
                    if (strParamUpper.StartsWith("DOCONFIGONLY="))
                    {
                        if (strParamUpper.Length > "DOCONFIGONLY=".Length)
                        {
                            string strYesNo = strParam.Substring("DOCONFIGONLY=".Length).Trim();
                            // This key and several below are enabled only by TRUE, so a value such
                            // as yes leaves them false.
                            _out.DoConfigOnly = strYesNo.ToUpper() == "TRUE";
                        }
                    }
                    else
                        // programma lanciato dopo l'avvio
                        if (strParamUpper.StartsWith("APPTORUN="))
                        {
                            if (strParamUpper.Length > "APPTORUN=".Length)
                            {
                                string strParamApp = strParam.Substring("APPTORUN=".Length).Trim();
                                // If the value is empty after trimming, AppToRun is left as it
                                // was, which is null unless an earlier APPTORUN set it.
                                if (!string.IsNullOrEmpty(strParamApp))
                                    _out.AppToRun = strParamApp;
                            }
                        }
                        else
                            // parametri del programma lanciato dopo l'avvio. Default = ""
                            if (strParamUpper.StartsWith("APPPARAM="))
                            {
                                if (strParamUpper.Length > "APPPARAM=".Length)
                                {
                                    string strParamApp = strParam.Substring("APPPARAM=".Length).Trim();
                                    // Unlike APPTORUN, the value is stored even when trimming
                                    // leaves it empty.
                                    _out.AppParams = strParamApp;
                                }
                            }
                            else
                                // eseque self update? Default = true
                                if (strParamUpper.StartsWith("CHECKSELFUPDATE="))
                                {
                                    if (strParamUpper.Length > "CHECKSELFUPDATE=".Length)
                                    {
                                        string strYesNo = strParam.Substring("CHECKSELFUPDATE=".Length).Trim();
                                        // Sets only the stored flag; the CheckSelfUpdate getter
                                        // still reads false while ForcexecInTempFolder is true.
                                        _out.CheckSelfUpdate = strYesNo.ToUpper() != "FALSE";
                                    }
                                }
                                else
                                    // forza eseguisce in temp folder default false
                                    if (strParamUpper.StartsWith("FORCEEXECINTEMPFOLDER="))
                                    {
                                        if (strParamUpper.Length > "FORCEEXECINTEMPFOLDER=".Length)
                                        {
                                            string strYesNo = strParam.Substring("FORCEEXECINTEMPFOLDER=".Length).Trim();
                                            _out.ForcexecInTempFolder = strYesNo.ToUpper() != "FALSE";
                                        }
                                    }
                                    else
                                        // salta controllo OS? Default = false
                                        if (strParamUpper.StartsWith("SKIPOSCHECK="))
                                        {
                                            if (strParamUpper.Length > "SKIPOSCHECK=".Length)
                                            {
                                                string strYesNo = strParam.Substring("SKIPOSCHECK=".Length).Trim();
                                                _out.SkipOSCheck = strYesNo.ToUpper() == "TRUE";
                                            }
                                        }
                                        else
                                            // forza l'avvio del debugger? Default = false
                                            if (strParamUpper.StartsWith("LAUNCHDEBUGGERONSTART="))
                                            {
                                                if (strParamUpper.Length > "LAUNCHDEBUGGERONSTART=".Length)
                                                {
                                                    string strYesNo = strParam.Substring("LAUNCHDEBUGGERONSTART=".Length).Trim();
                                                    _out.LaunchDebuggerOnStart = strYesNo.ToUpper() == "TRUE";
                                                }
                                            }
                                            else
                                                // Default = false
                                                if (strParamUpper.StartsWith("ALWAYSSHOWCLIENTCONFIG="))
                                                {
                                                    if (strParamUpper.Length > "ALWAYSSHOWCLIENTCONFIG=".Length)
                                                    {
                                                        string strYesNo = strParam.Substring("ALWAYSSHOWCLIENTCONFIG=".Length).Trim();
                                                        _out.AlwaysShowClientConfig = strYesNo.ToUpper() == "TRUE";
                                                    }
                                                }
                                                else
                                                    if (strParamUpper.StartsWith("CREATEDESKTOPSHORTCUT="))
                                                    {
                                                        if (strParamUpper.Length > "CREATEDESKTOPSHORTCUT=".Length)
                                                        {
                                                            string strYesNo = strParam.Substring("CREATEDESKTOPSHORTCUT=".Length).Trim();
                                                            _out.CreateDeskTopShortCut = strYesNo.ToUpper() == "TRUE";
                                                        }
                                                    }
                                                else
                                                // Default = true
                                                if (strParamUpper.StartsWith("CREATEMENUSHORTCUT="))
                                                {
                                                    if (strParamUpper.Length > "CREATEMENUSHORTCUT=".Length)
                                                    {
                                                        string strYesNo = strParam.Substring("CREATEMENUSHORTCUT=".Length).Trim();
                                                        // Although the field defaults to true, an explicit
                                                        // value other than TRUE turns it off.
                                                        _out.CreateMenuShortCut = strYesNo.ToUpper() == "TRUE";
                                                    }
                                                }
                                                else
                                                if (strParamUpper.StartsWith("CUSTOMERCODE="))
                                                {
                                                    if (strParamUpper.Length > "CUSTOMERCODE=".Length)
                                                    {
                                                        string strCode = strParam.Substring("CUSTOMERCODE=".Length).Trim();
                                                        _out.CustomerCode = strCode;
                                                    }
                                                }
                                                else
                                                    // Default = false
                                                    if (strParamUpper.StartsWith("ALLOWCONFIGBROWSING="))
                                                    {
                                                        if (strParamUpper.Length > "ALLOWCONFIGBROWSING=".Length)
                                                        {
                                                            string strYesNo = strParam.Substring("ALLOWCONFIGBROWSING=".Length).Trim();
                                                            _out.AllowConfigBrowsing = strYesNo.ToUpper() == "TRUE";
                                                        }
                                                    }
                                                    else if (strParamUpper.StartsWith("BROKERLOCATION=") && strParamUpper.Length > "BROKERLOCATION=".Length)
                                                    {
                                                        string strLocation = strParam.Substring("BROKERLOCATION=".Length).Trim();
                                                        try
                                                        {
                                                            _out.BrokerBrowserLocation = (BrokerBrowserLocationStartDS)Enum.Parse(typeof(BrokerBrowserLocationStartDS), strLocation);
                                                        }
                                                        catch (Exception)
                                                        { }
                                                    }
                                                    else if (strParamUpper.StartsWith("BROWSERFILTER=") && strParamUpper.Length > "BROWSERFILTER=".Length)
                                                    {
                                                        string strLocation = strParam.Substring("BROWSERFILTER=".Length).Trim();
                                                        _out.BrowserFilter = strLocation;
                                                    }


                }

                return _out;
            }
        }

        #region fields
        /// <summary>
        /// Defaults apply to any key not given; CreateMenuShortCut, LaunchAppAfterUpdate and the
        /// self-update flag start as true, and everything else starts false, null or empty.
        /// </summary>
        public bool CreateDeskTopShortCut;
        public bool CreateMenuShortCut = true;
        public bool AlwaysShowClientConfig;
        public string CustomerCode;
        public bool AllowConfigBrowsing;
        public BrokerBrowserLocationStartDS BrokerBrowserLocation;
        public string BrowserFilter = "";
        public bool DoConfigOnly;
        public bool LaunchAppAfterUpdate = true;
        public bool LaunchAfterCheckOnStart;
        public string AppToRun;
        public string AppParams = "";
        public bool ForcexecInTempFolder;
        public bool SkipOSCheck;
        public bool LaunchDebuggerOnStart;
        /// <summary>
        /// Backing value for CheckSelfUpdate; read it through the property so the temp-folder
        /// override applies.
        /// </summary>
        private bool m_CheckSelfUpdate = true;
        #endregion

        #region properties

        public bool CheckSelfUpdate
        {
            get
            {
                // Forcing execution in the temp folder suppresses the self-update check, whatever
                // was parsed or set.
                return ForcexecInTempFolder ? false : m_CheckSelfUpdate;
            }
            set
            {
                m_CheckSelfUpdate = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the full argument list, including the options that ToCommandLine can drop.
        /// </summary>
        public override string ToString()
        {
            return this.ToCommandLine(false);
        }
        /// <summary>
        /// Every entry begins with a space, so the result starts with one. APPTORUN and APPPARAM
        /// are wrapped in quotes so that values with spaces stay one argument; a null AppToRun is
        /// written as an empty value, which the parser then skips. With the flag true,
        /// ALWAYSSHOWCLIENTCONFIG, ALLOWCONFIGBROWSING, BROKERLOCATION and BROWSERFILTER are left
        /// out, so the receiving run falls back to their defaults.
        /// </summary>
        internal string ToCommandLine(bool pRemovethatMustNotBeForwarded)
        {
            using (TraceContext context = new TraceContext())
            {
                string strCommandLine = "";
                strCommandLine += " LAUNCHAPPAFTERUPDATE="+ (LaunchAppAfterUpdate ? "TRUE" : "FALSE") ;
                strCommandLine += " LAUNCHAFTERCHECKONSTART=" + (LaunchAfterCheckOnStart ? "TRUE" : "FALSE");
                strCommandLine += " \"APPTORUN=" + AppToRun + "\"";
                strCommandLine += " \"APPPARAM=" + AppParams + "\"";
                // Writes the derived property, so whenever ForcexecInTempFolder is set this is
                // FALSE.
                strCommandLine += " CHECKSELFUPDATE=" + (CheckSelfUpdate ? "TRUE" : "FALSE");
                strCommandLine += " FORCEEXECINTEMPFOLDER=" + (ForcexecInTempFolder ? "TRUE" : "FALSE");
                strCommandLine += " SKIPOSCHECK=" + (SkipOSCheck ? "TRUE" : "FALSE");
                strCommandLine += " LAUNCHDEBUGGERONSTART=" + (LaunchDebuggerOnStart ? "TRUE" : "FALSE");
                strCommandLine += " DOCONFIGONLY=" + (DoConfigOnly ? "TRUE" : "FALSE");
                strCommandLine += " CREATEDESKTOPSHORTCUT=" + (CreateDeskTopShortCut ? "TRUE" : "FALSE");
                strCommandLine += " CREATEMENUSHORTCUT=" + (CreateMenuShortCut ? "TRUE" : "FALSE");
                if (!pRemovethatMustNotBeForwarded)
                    strCommandLine += " ALWAYSSHOWCLIENTCONFIG=" + (this.AlwaysShowClientConfig ? "TRUE" : "FALSE");
                strCommandLine += " CUSTOMERCODE=" + CustomerCode;
                if (!pRemovethatMustNotBeForwarded)
                {
                    // The bool and enum values are written in their ToString form, e.g. True. The
                    // parser uppercases before comparing, so True reads back as enabled, and the
                    // enum name keeps its exact case for the case-sensitive parse.
                    strCommandLine += " ALLOWCONFIGBROWSING=" + AllowConfigBrowsing;
                    strCommandLine += " BROKERLOCATION=" + this.BrokerBrowserLocation;
                    strCommandLine += " BROWSERFILTER=" + this.BrowserFilter;
                }
                return strCommandLine;
            }
        }
    }

}
