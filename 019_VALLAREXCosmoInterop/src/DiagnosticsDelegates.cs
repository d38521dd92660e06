/*
 * Delegate shapes for running a diagnostic for one studio and for fixing a given ArrayList of
 * records in that studio. IDiagnosticsObject.Run takes the first shape.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  public delegate DiagnosticsResult DiagnosticsDelegateWithStudioId(string studioId);

  public delegate DiagnosticsResult FixDelegateWithStudioId(string studioId, ArrayList anagrListToFix);
}
