/*
 * Defines the result of a diagnostic check and the providers that assemble sets of checks. Each
 * provider's constructor fills an inherited Hashtable, keyed by diagnostic code, with plain or
 * fixable diagnostic objects. The studio provider reads a configuration flag to decide whether
 * five master-data checks and the practice check are built as fixable. DiagnosticsProviderBase
 * exposes the table and walks it: FixAll runs each fixable entry, applies its fix when the check
 * returns ToFix, and collects the fix results by code. Every method traces exceptions through
 * TraceContext and rethrows them.
 */
using System;
using System.Collections;

using VALLAREX.Configuration;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class DiagnosticsResult
    {
        /// <summary>
        /// The defaults describe a clean outcome, status Fixed with an empty, non-null list, so a
        /// result built with the parameterless constructor needs no fix.
        /// </summary>
        string message;
        DiagnosticsStatus status = DiagnosticsStatus.Fixed;
        ArrayList listToFix = new ArrayList();

        public DiagnosticsResult() { }

        /// <summary>
        /// The list is stored by reference as given and may be null here. ToString reads its Count
        /// and throws NullReferenceException on a null list, so a result that will be traced or
        /// fixed should carry a non-null list.
        /// </summary>
        public DiagnosticsResult(
            DiagnosticsStatus status,
            string message,
            ArrayList results )
        {
            this.status = status;
            this.message = message;
            this.listToFix = results;
        }

        public DiagnosticsStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public ArrayList ListToFix
        {
            get { return listToFix; }
            set { listToFix = value; }
        }

        /// <summary>
        /// Example: status ToFix, two entries and message "x" format as DiagnosticsResult: Status =
        /// 'ToFix'- listToFix.Count = '2' - Message: 'x'.
        /// </summary>
        public override string ToString()
        {
            return String.Format("DiagnosticsResult: Status = '{0}'- listToFix.Count = '{1}' - Message: '{2}'",
                Status, listToFix.Count, Message);
        }
    }

    [Serializable]
    public abstract class DiagnosticsProviderBase : IDiagnosticsProvider
    {
        /// <summary>
        /// Keyed by diagnostic code, and each value is expected to implement IDiagnosticsObject.
        /// Subclasses fill it in their constructors. Hashtable.Add rejects a repeated key with
        /// ArgumentException, so each code appears at most once per provider.
        /// </summary>
        protected Hashtable diagnosticsList = new Hashtable();

        #region public methods
        /// <summary>
        /// Returns the provider's own table rather than a copy, so a caller that adds or removes
        /// entries changes what RunAll and FixAll later walk. Failures while logging the entries
        /// are traced and swallowed by the inner try, so a throwing ToString cannot stop the table
        /// from being returned.
        /// </summary>
        public Hashtable GetDiagnosticsList()
        {
            Hashtable result;

            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // Log diagnostics List
                    try
                    {
                        tc.TraceMessage("*** Log diagnosticsList");
                        foreach (DictionaryEntry de in diagnosticsList)
                        {
                            tc.TraceMessage(de.Value.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        tc.TraceError(ex);
                    }

                    result = diagnosticsList;
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the table in Hashtable order, which is not insertion order. It traces each
        /// diagnostic and adds its code to resultList with a null value. A value that is not an
        /// IDiagnosticsObject aborts the walk with an ApplicationException naming its key.
        /// </summary>
        public bool RunAll(out Hashtable resultList)
        {
            bool result;

            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    bool ret = false;
                    resultList = new Hashtable();

                    foreach (DictionaryEntry de in diagnosticsList)
                    {
                        IDiagnosticsObject iDiagnosticsObject = de.Value as IDiagnosticsObject;
                        if (iDiagnosticsObject == null)
                            throw new ApplicationException(String.Format("Invalid dictionaryEntry '{0}' (expected type = IDiagnosticsObject)", de.Key));
                        
                        tc.TraceMessage(iDiagnosticsObject.ToString());

                        resultList.Add(iDiagnosticsObject.Code, null);
                    }

                    result = ret;
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Only entries that also implement IFixableObject are checked; plain diagnostics are
        /// traced and skipped. For each fixable entry whose check returns ToFix, its ListToFix goes
        /// to Fix, and the fix result is stored under that diagnostic's code, so resultList holds
        /// only the fixed codes. Returns true if at least one fix ran, and false if none did,
        /// including for an empty table.
        /// </summary>
        public bool FixAll(out Hashtable resultList)
        {
            bool result;

            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    bool ret = false;
                    resultList = new Hashtable();

                    foreach (DictionaryEntry de in diagnosticsList)
                    {
                        IDiagnosticsObject iDiagnosticsObject = de.Value as IDiagnosticsObject;
                        if (iDiagnosticsObject == null)
                            throw new ApplicationException(String.Format("Invalid dictionaryEntry '{0}' (expected type = IDiagnostics)", de.Key));

                        tc.TraceMessage(String.Format("{0}", iDiagnosticsObject.ToString()));
                        if (iDiagnosticsObject is IFixableObject)
                        {
                            DiagnosticsResult diagnosticsResult = iDiagnosticsObject.Run(null);
                            tc.TraceMessage(String.Format("{0}", diagnosticsResult.ToString()));

                            if (diagnosticsResult.Status == DiagnosticsStatus.ToFix)
                            {
                                // A ToFix result with a null list stops the whole walk with an
                                // ApplicationException. Fixes already applied to entries visited
                                // earlier stay applied.
                                if (diagnosticsResult.ListToFix == null)
                                    throw new ApplicationException("diagnosticsResult.Status = 'ToFix' but ListToFix is null");

                                DiagnosticsResult diagnosticsResultAfterFix = ((IFixableObject)iDiagnosticsObject).Fix(null, diagnosticsResult.ListToFix);
                                tc.TraceMessage(String.Format("{0}", diagnosticsResult.ToString()));
                                resultList.Add(iDiagnosticsObject.Code, diagnosticsResultAfterFix);
                                ret = true;
                            }
                        }
                    }

                    result = ret;
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }

            return result;
        }
        #endregion
    }

    [Serializable]
    public class StudioDiagnosticsProvider : DiagnosticsProviderBase
    {
        /// <summary>
        /// Reads the fixdiagnostics parameter from configuration. Boolean.Parse accepts true or
        /// false in any letter case and ignores surrounding white space. Anything it rejects,
        /// including a null value, is caught and treated as true, so fixes stay enabled unless the
        /// value parses as false. Errors from the configuration read itself are traced and
        /// rethrown.
        /// </summary>
        bool EnableFixDiagnostics()
        {
            using (TraceContext tc = new TraceContext())
            {
                bool retResult = true;

                try
                {
                    string parameterValue = null;

                    VALLAREXConfigStorage.GetParameter(
                        SystemParameters.PRODUCT_CONFIG,
                        "Server",
                        "settings",
                        "fixdiagnostics",
                        "true",
                        VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                        ref parameterValue);

                    try
                    {
                        retResult = Boolean.Parse(parameterValue);
                    }
                    catch
                    {
                        retResult = true;
                    }
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
                return retResult;
            }
        }


        /// <summary>
        /// Builds the studio table. Four checks are always plain studioMasterData objects. The next
        /// five are fixable only when EnableFixDiagnostics returns true and otherwise are plain
        /// objects under the same codes. The practice check gets category studioPractice. Example:
        /// with fixdiagnostics set to false, all ten entries are plain DiagnosticsObject instances
        /// and FixAll fixes nothing.
        /// </summary>
        public StudioDiagnosticsProvider(string studioId)
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    DiagnosticsCategoryEnum category = DiagnosticsCategoryEnum.studioMasterData;

                    // Aggiunta del controllo anagrafico: in caso di CustomerAnag inserita senza legale rappresentante - mostra con un diagnostics       
                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_INVALIDLEGALREPRESENTATIVE,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_INVALIDLEGALREPRESENTATIVE, studioId, category));
                    
                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANANAG,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CLEANANAG, studioId, category));

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSWITHEMPTYINITDATES,
                        new DiagnosticsObject(
                        DiagnosticsObject.diagnostics_code_CUSTOMERSWITHEMPTYINITDATES, studioId, category));

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES,
                        new DiagnosticsObject(
                        DiagnosticsObject.diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES, studioId, category));

                    // Fixable only if correct configuration parameter set (F04094)
                    if (EnableFixDiagnostics())
                    {
                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANCUSTOMER,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_CLEANCUSTOMER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_EMPTYINITDATES,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_EMPTYINITDATES, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER, studioId, category));
                    }
                    else
                    {
                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANCUSTOMER,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CLEANCUSTOMER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_EMPTYINITDATES,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_EMPTYINITDATES, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER, studioId, category));

                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER, studioId, category));
                    }

                    // Category is reassigned here so that only the practice entry is
                    // studioPractice. The configuration is read a second time at this point,
                    // separately from the read above.
                    category = DiagnosticsCategoryEnum.studioPractice;
                    if (EnableFixDiagnostics())
                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_PRACTICEINVOICEISSUERCHANGED,
                            new DiagnosticsFixableObject(
                            DiagnosticsObject.diagnostics_code_PRACTICEINVOICEISSUERCHANGED, studioId, category));
                    else
                        diagnosticsList.Add(DiagnosticsObject.diagnostics_code_PRACTICEINVOICEISSUERCHANGED,
                            new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_PRACTICEINVOICEISSUERCHANGED, studioId, category));
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
    }

    [Serializable]
    public class ConversionsDiagnosticsProvider : DiagnosticsProviderBase
    {
        /// <summary>
        /// Registers a single fixable EMPTYINITDATES check in category conversion with an empty
        /// studio ID. The code constants reached through DiagnosticsFixableObject are the inherited
        /// DiagnosticsObject constants.
        /// </summary>
        public ConversionsDiagnosticsProvider()
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    string studioId = String.Empty;
                    DiagnosticsCategoryEnum category = DiagnosticsCategoryEnum.conversion;

                    diagnosticsList.Add(DiagnosticsFixableObject.diagnostics_code_EMPTYINITDATES,
                        new DiagnosticsFixableObject(
                            DiagnosticsFixableObject.diagnostics_code_EMPTYINITDATES, studioId, category));
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
    }

    [Serializable]
    public class GeneralStatisticsDiagnosticsProvider : DiagnosticsProviderBase
    {
        /// <summary>
        /// Registers the same EMPTYINITDATES code as a plain, non-fixable check in category
        /// generalStatistic, so FixAll on this provider fixes nothing.
        /// </summary>
        public GeneralStatisticsDiagnosticsProvider()
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    string studioId = String.Empty;
                    DiagnosticsCategoryEnum category = DiagnosticsCategoryEnum.generalStatistic;

                    diagnosticsList.Add(DiagnosticsFixableObject.diagnostics_code_EMPTYINITDATES,
                        new DiagnosticsObject(
                            DiagnosticsFixableObject.diagnostics_code_EMPTYINITDATES,
                            studioId,
                            category));
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
    }

    [Serializable]
    public class StudioStatisticsDiagnosticsProvider : DiagnosticsProviderBase
    {
        /// <summary>
        /// Registers four plain studioStatistic checks for the given studio. None is fixable, so
        /// FixAll on this provider returns false with an empty result table.
        /// </summary>
        public StudioStatisticsDiagnosticsProvider(string studioId)
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    DiagnosticsCategoryEnum category = DiagnosticsCategoryEnum.studioStatistic;

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANCUSTOMER,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CLEANCUSTOMER, studioId, category));

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CLEANINVOICEISSUER, studioId, category));

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_CUSTOMERSWITHEMPTYINITDATES,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_CUSTOMERSWITHEMPTYINITDATES, studioId, category));

                    diagnosticsList.Add(DiagnosticsObject.diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES,
                        new DiagnosticsObject(
                            DiagnosticsObject.diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES, studioId, category));
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
    }
}
