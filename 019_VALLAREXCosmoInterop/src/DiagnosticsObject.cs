/*
 * Holds the catalogue of diagnostic codes, each paired with a display description, and a
 * serializable diagnostic that binds one code to a studio ID and a category. The description is
 * resolved from the code once, in the constructor, so only catalogued codes can produce an object.
 * Run performs the check by calling a caller-supplied delegate with the stored studio ID and
 * returns its result. Each public operation runs inside a TraceContext that logs any exception
 * before rethrowing it with its original stack.
 */
using System;

using VALLAREX.Utils;
using VALLAREX.Configuration;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class DiagnosticsObject : IDiagnosticsObject
    {
        #region diagnosticsCost
        /// <summary>
        /// Each code constant is the string used both as a key in the providers' tables and as a
        /// switch label in GetDiagnosticsDescriptionFromCode. A new code needs a case there as
        /// well, or constructing an object with it throws.
        /// </summary>
        public const string diagnostics_code_CLEANANAG = "CLEANANAG";
        public const string diagnostics_descr_CLEANANAG = "Visualizzazione anagrafiche";

        public const string diagnostics_code_CLEANCUSTOMER = "CLEANCUSTOMER";
        public const string diagnostics_descr_CLEANCUSTOMER = "Selezione e cancellazione clienti multipli";

        public const string diagnostics_code_CLEANINVOICEISSUER = "CLEANINVOICEISSUER";
        public const string diagnostics_descr_CLEANINVOICEISSUER = "Selezione e cancellazione soggetti fatturanti multipli";

        public const string diagnostics_code_EMPTYINITDATES = "EMPTYINITDATES";
        public const string diagnostics_descr_EMPTYINITDATES = "Verifica Anagrafiche con data inizio validità nulla";

        public const string diagnostics_code_INVALIDLEGALREPRESENTATIVE = "INVALIDLEGALREPRESENTATIVE";
        public const string diagnostics_descr_INVALIDLEGALREPRESENTATIVE = "Legale rappresentante non valido";

        public const string diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES = "INVOICEISSUERSWITHEMPTYINITDATES";
        public const string diagnostics_descr_INVOICEISSUERSWITHEMPTYINITDATES = "Soggetti fatturanti con data inizio validità nulla";

        public const string diagnostics_code_CUSTOMERSWITHEMPTYINITDATES = "CUSTOMERSWITHEMPTYINITDATES";
        public const string diagnostics_descr_CUSTOMERSWITHEMPTYINITDATES = "Clienti con data inizio validità nulla";

        public const string diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER = "CUSTOMERSWITHOUTINVOICEISSUER";
        public const string diagnostics_descr_CUSTOMERSWITHOUTINVOICEISSUER = "Clienti con tabelle soggetti fatturanti non allineate";

        public const string diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER = "CUSTOMERSMASTERDATASTARTDATEDIFFERENT";
        public const string diagnostics_descr_CUSTOMERSMASTERDATASTARTDATEDIFFER = "Clienti con data inizio validità successiva a anagrafica";

        public const string diagnostics_code_MDINTERVALOVERLAPS = "MDINTERVALOVERAPS";
        public const string diagnostics_descr_MDINTERVALOVERLAPS = "Anagrafiche con inntervalli di validità sovrapposti";

        public const string diagnostics_code_PRACTICEINVOICEISSUERCHANGED = "PRACTICEINVOICEISSUERCHANGED";
        public const string diagnostics_descr_PRACTICEINVOICEISSUERCHANGED = "Pratiche con soggetto fatturante modificato";

        #endregion

        DiagnosticsCategoryEnum _category;
        string _studioId = String.Empty;
        /// <summary>
        /// Code and description are set together in the constructor and have no setters, so the
        /// description always matches the code.
        /// </summary>
        string _code = String.Empty;
        string _description = String.Empty;

        #region public methods
        /// <summary>
        /// Throws ApplicationException for a code not handled by GetDiagnosticsDescriptionFromCode,
        /// so no instance exists with an unknown code. The studio ID may be empty, as the
        /// conversion and general statistics providers pass String.Empty.
        /// </summary>
        public DiagnosticsObject(
            string code, 
            string studioId,
            DiagnosticsCategoryEnum category)
        {
            _studioId = studioId;
            _code = code;
            _description = GetDiagnosticsDescriptionFromCode( _code );
            this._category = category;
        
        }

        public string Code
        {
            get { return _code; }
        }

        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// The only mutable identity field. Run reads it at call time, so changing it sends later
        /// checks to another studio.
        /// </summary>
        public string StudioId
        {
            get { return _studioId; }
            set { _studioId = value; }
        }

        public DiagnosticsCategoryEnum Category
        {
            get { return _category; }
        }

        /// <summary>
        /// The delegate receives StudioId, and its DiagnosticsResult is returned untouched. A null
        /// delegate is reported as an ApplicationException carrying the code. That exception, or
        /// any exception from the delegate, is traced and then rethrown with a bare throw, so
        /// callers see the original stack.
        /// </summary>
        public DiagnosticsResult Run( DiagnosticsDelegateWithStudioId DDelegateWithStudioId )
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    DiagnosticsDelegateWithStudioId delegateWithStudioId = DDelegateWithStudioId;
                    if (delegateWithStudioId == null)
                        throw new ApplicationException(String.Format("DiagnosticsMethod is null for diagnostics '{0}'", Code));

                    return delegateWithStudioId( StudioId );
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
        
        public override string ToString()
        {
            return String.Format("DiagnosticsObject: '{0}' - '{1}'",
                Code, Description);
        }
        #endregion

        /// <summary>
        /// Matching is exact and case-sensitive. "CLEANANAG" returns its description, while
        /// "cleananag", an unknown code or null falls to the default branch and throws
        /// ApplicationException after tracing.
        /// </summary>
        public static string GetDiagnosticsDescriptionFromCode( string diagnosticsCode )
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    switch (diagnosticsCode)
                    {
                        case diagnostics_code_CLEANANAG: return diagnostics_descr_CLEANANAG;

                        case diagnostics_code_EMPTYINITDATES: return diagnostics_descr_EMPTYINITDATES;
                       
                        case diagnostics_code_CLEANCUSTOMER: return diagnostics_descr_CLEANCUSTOMER;

                        case diagnostics_code_CLEANINVOICEISSUER: return diagnostics_descr_CLEANINVOICEISSUER;

                        case diagnostics_code_INVALIDLEGALREPRESENTATIVE: return diagnostics_descr_INVALIDLEGALREPRESENTATIVE;

                        case diagnostics_code_INVOICEISSUERSWITHEMPTYINITDATES: return diagnostics_descr_INVOICEISSUERSWITHEMPTYINITDATES;
                       
                        case diagnostics_code_CUSTOMERSWITHEMPTYINITDATES: return diagnostics_descr_CUSTOMERSWITHEMPTYINITDATES;

                        case diagnostics_code_CUSTOMERSWITHOUTINVOICEISSUER: return diagnostics_descr_CUSTOMERSWITHOUTINVOICEISSUER;
                       
                        case diagnostics_code_PRACTICEINVOICEISSUERCHANGED: return diagnostics_descr_PRACTICEINVOICEISSUERCHANGED;

                        case diagnostics_code_CUSTOMERSMASTERDATASTARTDATEDIFFER: return diagnostics_descr_CUSTOMERSMASTERDATASTARTDATEDIFFER;

                        case diagnostics_code_MDINTERVALOVERLAPS: return diagnostics_descr_MDINTERVALOVERLAPS;

                        default:
                            throw new ApplicationException(String.Format("Invalid diagnosticsCode: '{0}'", diagnosticsCode));
                    }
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
