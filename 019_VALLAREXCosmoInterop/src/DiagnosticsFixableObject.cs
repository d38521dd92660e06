/*
 * Adds a repair step to a diagnostic check. RunAndFix first runs the check through the inherited
 * Run with the caller's check delegate. Only a ToFix status leads on to Fix, which hands the
 * studio ID and that result's ListToFix to the caller's fix delegate and returns whatever the fix
 * delegate reports. Any other status returns the check result unchanged. Both methods trace and
 * rethrow every exception.
 */
using System;
using System.Collections;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class DiagnosticsFixableObject : DiagnosticsObject, IFixableObject
    {
        ArrayList anagrListToFix = new ArrayList();
        
        #region public methods
        public DiagnosticsFixableObject(
            string code, 
            string studioId,
            DiagnosticsCategoryEnum category)
            : base(code, studioId, category)
        {
        }
 
        /// <summary>
        /// The list is passed to the delegate as given. A null delegate raises an
        /// ApplicationException naming the diagnostic code, which is traced and rethrown like any
        /// failure inside the delegate.
        /// </summary>
        public DiagnosticsResult Fix( FixDelegateWithStudioId DFixableObject, ArrayList anagrListToFix )
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    FixDelegateWithStudioId fixableObject = DFixableObject;
                    if (fixableObject == null)
                        throw new ApplicationException(String.Format("FixMethod is null for diagnostics '{0}'", Code));

                    return fixableObject(StudioId, anagrListToFix);
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }

        public ArrayList AnagrListToFix
        {
            get { return anagrListToFix; }
        }

        public override string ToString()
        {
            return String.Format("DiagnosticsFixableObject: '{0}' - '{1}'",
                Code, Description);
        }

        public DiagnosticsResult RunAndFix( DiagnosticsDelegateWithStudioId DDelegateWithStudioId, FixDelegateWithStudioId FDelegateWithStudioId )
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    DiagnosticsResult res = Run( DDelegateWithStudioId );

                    tc.TraceMessage(String.Format("{0}", res.ToString()));                    
                    // Example: a check returning ToFix with three entries sends those three to the
                    // fix delegate, and the method returns the fix result; a Fixed result is
                    // returned as is.
                    if (res.Status == DiagnosticsStatus.ToFix)
                    {
                        if (res.ListToFix == null)
                            throw new ApplicationException("diagnosticsResult.Status = 'ToFix' but ListToFix is null");

                        DiagnosticsResult diagnosticsResultAfterFix = Fix(FDelegateWithStudioId, res.ListToFix);
                        tc.TraceMessage(String.Format("{0}", diagnosticsResultAfterFix.ToString()));
                        return diagnosticsResultAfterFix;
                    }
                    return res;
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }
        #endregion
    }
}
