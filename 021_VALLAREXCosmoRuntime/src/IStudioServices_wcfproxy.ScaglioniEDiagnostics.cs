/*
 * Implements IStudioServices, IARKManagerDirezioneStudio and IDiagnosticsServices by forwarding
 * each call to the channel returned by pfGetProxy. Each member makes one attempt with
 * pfGetProxy(false). A System.ServiceModel.CommunicationException is logged as a warning through a
 * TraceContext, and the identical call is retried once with pfGetProxy(true). Members in the
 * IARKManagerDirezioneStudio and IDiagnosticsServices regions cast the channel to that interface
 * before calling, while the scaglione members call it directly. The retry's result or exception
 * goes straight to the caller, and exceptions of other types are not caught, so they skip the
 * retry.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Runtime
{
	#region IStudioServices_wcfproxy
	public partial class IStudioServices_wcfproxy : VALLAREX.Cosmo.Interop.IStudioServices, VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio, VALLAREX.Cosmo.Interop.IDiagnosticsServices
	{
		#region IRigoScaglioneServices Members
		/// <summary>
		/// Sends the same RigoScaglione instance on both attempts and returns the ResultItem of the
		/// attempt that ran last.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem UpdateRigoScaglione(VALLAREX.Cosmo.Interop.RigoScaglione rs)
		{
			try
			{
				// Example: the first call throws CommunicationException, the warning is traced,
				// pfGetProxy(true) supplies the channel for the second call, and that call's
				// ResultItem is returned. A second failure propagates to the caller.
				return this.pfGetProxy(false).UpdateRigoScaglione(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					// Logging comes before the retry so the original failure stays recorded even
					// when the retry throws, and the TraceContext is disposed only after the retry
					// finishes.
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateRigoScaglione(rs);
				}
			}
		}

		/// <summary>
		/// Same argument type and same retry as UpdateRigoScaglione; only the remote operation
		/// invoked differs.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem UpdateRigoScaglioneProgressivoLivello(VALLAREX.Cosmo.Interop.RigoScaglione rs)
		{
			try
			{
				return this.pfGetProxy(false).UpdateRigoScaglioneProgressivoLivello(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateRigoScaglioneProgressivoLivello(rs);
				}
			}
		}

		/// <summary>
		/// The query object is forwarded as is; the returned ArrayList is neither copied nor
		/// checked for null here.
		/// </summary>
		public System.Collections.ArrayList GetRigoScaglione(VALLAREX.Cosmo.Interop.RigoScaglioneQry pQry)
		{
			try
			{
				return this.pfGetProxy(false).GetRigoScaglione(pQry);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetRigoScaglione(pQry);
				}
			}
		}

		/// <summary>
		/// Parameterless method, although its declaration is split across lines; the retry
		/// therefore repeats exactly the same request.
		/// </summary>
		public System.Collections.ArrayList GetUnitaMisura
															()
		{
			try
			{
				return this.pfGetProxy(false).GetUnitaMisura();
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetUnitaMisura();
				}
			}
		}

		/// <summary>
		/// Like GetUnitaMisura, it takes no arguments and returns the service's ArrayList from
		/// whichever attempt completes.
		/// </summary>
		public System.Collections.ArrayList GetTipoTariffa()
		{
			try
			{
				return this.pfGetProxy(false).GetTipoTariffa();
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetTipoTariffa();
				}
			}
		}
		#endregion

		#region IRigoScaglioneSAServices Members
		/// <summary>
		/// Query-based read that follows the same one-retry rule; the ArrayList comes back
		/// unmodified.
		/// </summary>
		public System.Collections.ArrayList GetPersonalizzazioneScaglioniOperatoreSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneOperatoreQry pQry)
		{
			try
			{
				return this.pfGetProxy(false).GetPersonalizzazioneScaglioniOperatoreSA(pQry);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetPersonalizzazioneScaglioniOperatoreSA(pQry);
				}
			}
		}

		/// <summary>
		/// Insert, update and delete each pass the same RigoPersonalizzazioneScaglioneOperatore
		/// reference to both attempts and return the ResultItem from the last attempt.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem InsertPersonalizzazioneScaglioniOperatoreSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneOperatore rs)
		{
			try
			{
				return this.pfGetProxy(false).InsertPersonalizzazioneScaglioniOperatoreSA(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).InsertPersonalizzazioneScaglioniOperatoreSA(rs);
				}
			}
		}

		/// <summary>
		/// Differs from the insert above only in the remote operation called; the wrapper adds no
		/// checks on the row.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem UpdatePersonalizzazioneScaglioniOperatoreSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneOperatore rs)
		{
			try
			{
				return this.pfGetProxy(false).UpdatePersonalizzazioneScaglioniOperatoreSA(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).UpdatePersonalizzazioneScaglioniOperatoreSA(rs);
				}
			}
		}

		/// <summary>
		/// Delete uses the same retry as insert and update, so a CommunicationException on the
		/// first attempt leads to a second delete request.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem DeletePersonalizzazioneScaglioniOperatoreSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneOperatore rs)
		{
			try
			{
				return this.pfGetProxy(false).DeletePersonalizzazioneScaglioniOperatoreSA(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).DeletePersonalizzazioneScaglioniOperatoreSA(rs);
				}
			}
		}

		/// <summary>
		/// Reads through RigoPersonalizzazioneScaglioneClienteQry with the same single retry as the
		/// operator query above.
		/// </summary>
		public System.Collections.ArrayList GetPersonalizzazioneScaglioniClienteSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneClienteQry pQry)
		{
			try
			{
				return this.pfGetProxy(false).GetPersonalizzazioneScaglioniClienteSA(pQry);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetPersonalizzazioneScaglioniClienteSA(pQry);
				}
			}
		}

		/// <summary>
		/// Returns the ResultItem from the remote insert; a failure that is not a
		/// CommunicationException is not retried.
		/// </summary>
		public VALLAREX.Cosmo.Interop.ResultItem InsertPersonalizzazioneScaglioniClienteSA(VALLAREX.Cosmo.Interop.RigoPersonalizzazioneScaglioneCliente rs)
		{
			try
			{
				return this.pfGetProxy(false).InsertPersonalizzazioneScaglioniClienteSA(rs);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).InsertPersonalizzazioneScaglioniClienteSA(rs);
				}
			}
		}
		#endregion

		#region IARKManagerDirezioneStudio Members

		/// <summary>
		/// The channel is cast to IARKManagerDirezioneStudio before the call. If it does not
		/// implement that interface, the resulting InvalidCastException is not a
		/// CommunicationException, so it is neither traced nor retried.
		/// </summary>
		public void ArchiviaDocumentoDS(int pDocID, string pIDCliente)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(false)).ArchiviaDocumentoDS(pDocID, pIDCliente);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					// The retry casts the channel from pfGetProxy(true) again instead of reusing
					// the first reference, because that call can return a different object.
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(true)).ArchiviaDocumentoDS(pDocID, pIDCliente);
				}
			}
		}

		/// <summary>
		/// Same cast-then-call pattern with the same two arguments; it is void, so success means
		/// returning without throwing.
		/// </summary>
		public void StoricizzaDocumentoDS(int pDocID, string pIDCliente)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(false)).StoricizzaDocumentoDS(pDocID, pIDCliente);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(true)).StoricizzaDocumentoDS(pDocID, pIDCliente);
				}
			}
		}

		/// <summary>
		/// Issues one remote call carrying both arguments, with the same cast and single retry as
		/// the two methods above.
		/// </summary>
		public void ArchiviaeStoricizzaDocumentoDS(int pDocID, string pIDCliente)
		{
			try
			{
				((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(false)).ArchiviaeStoricizzaDocumentoDS(pDocID, pIDCliente);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					((VALLAREX.Cosmo.Interop.IARKManagerDirezioneStudio)this.pfGetProxy(true)).ArchiviaeStoricizzaDocumentoDS(pDocID, pIDCliente);
				}
			}
		}


		#endregion

		#region IDiagnosticsServices Members

		/// <summary>
		/// Diagnostics members cast the channel to IDiagnosticsServices. The IDiagnosticsProvider
		/// returned by the remote side is handed back without wrapping.
		/// </summary>
		public VALLAREX.Cosmo.Interop.IDiagnosticsProvider GetStudioDiagnosticsProvider(string studioId)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).GetStudioDiagnosticsProvider(studioId);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).GetStudioDiagnosticsProvider(studioId);
				}
			}
		}

		/// <summary>
		/// Parameterless, so the retry repeats the identical request on the channel from
		/// pfGetProxy(true).
		/// </summary>
		public VALLAREX.Cosmo.Interop.IDiagnosticsProvider GetConversionsDiagnosticsProvider()
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).GetConversionsDiagnosticsProvider();
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).GetConversionsDiagnosticsProvider();
				}
			}
		}

		/// <summary>
		/// Forwards the studio id unchanged on both attempts; there is no null or empty check here.
		/// </summary>
		public VALLAREX.Cosmo.Interop.IDiagnosticsProvider GetStudioStatisticsDiagnosticsProvider(string studioId)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).GetStudioStatisticsDiagnosticsProvider(studioId);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).GetStudioStatisticsDiagnosticsProvider(studioId);
				}
			}
		}

		/// <summary>
		/// Parameterless counterpart of the studio statistics call, with the same cast and retry.
		/// </summary>
		public VALLAREX.Cosmo.Interop.IDiagnosticsProvider GetGeneralStatisticsDiagnosticsProvider()
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).GetGeneralStatisticsDiagnosticsProvider();
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).GetGeneralStatisticsDiagnosticsProvider();
				}
			}
		}

		/// <summary>
		/// The diagnostics object reference is sent on both attempts, and the DiagnosticsResult is
		/// returned as received.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DiagnosticsResult RunDiagnostics(VALLAREX.Cosmo.Interop.IDiagnosticsObject diagnosticsObject)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).RunDiagnostics(diagnosticsObject);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).RunDiagnostics(diagnosticsObject);
				}
			}
		}

		/// <summary>
		/// The nullable category is forwarded unchanged, so null reaches the remote operation as
		/// null rather than being replaced with a default category.
		/// </summary>
		public System.Collections.Hashtable RunAllDiagnostics(VALLAREX.Cosmo.Interop.IDiagnosticsProvider diagnosticsProvider, Nullable<VALLAREX.Cosmo.Interop.DiagnosticsCategoryEnum> category)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).RunAllDiagnostics(diagnosticsProvider, category);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).RunAllDiagnostics(diagnosticsProvider, category);
				}
			}
		}

		/// <summary>
		/// The object and the ArrayList of entries to fix go to both attempts as the same
		/// references; the list is not copied or filtered here.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DiagnosticsResult FixDiagnostics(VALLAREX.Cosmo.Interop.IDiagnosticsObject diagnosticsFixableObject, System.Collections.ArrayList anagrListToFix)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).FixDiagnostics(diagnosticsFixableObject, anagrListToFix);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).FixDiagnostics(diagnosticsFixableObject, anagrListToFix);
				}
			}
		}

		/// <summary>
		/// Takes a single IFixableObject, unlike FixDiagnostics, which takes an IDiagnosticsObject
		/// plus a list; the retry rule is the same.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DiagnosticsResult RunAndFixDiagnostics(VALLAREX.Cosmo.Interop.IFixableObject diagnosticsFixableObject)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).RunAndFixDiagnostics(diagnosticsFixableObject);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).RunAndFixDiagnostics(diagnosticsFixableObject);
				}
			}
		}

		/// <summary>
		/// Returns the Hashtable from the remote side directly; an empty or null table is not
		/// treated specially.
		/// </summary>
		public System.Collections.Hashtable GetDiagnosticsListFromDiagnosticsProvider(VALLAREX.Cosmo.Interop.IDiagnosticsProvider diagnosticsProvider)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).GetDiagnosticsListFromDiagnosticsProvider(diagnosticsProvider);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).GetDiagnosticsListFromDiagnosticsProvider(diagnosticsProvider);
				}
			}
		}

		/// <summary>
		/// Arguments go out in the order customerId, studioId, matching the signature. Both are
		/// strings, so swapping them here would still compile.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DatesCheckResultListBase CheckCustomerInitDate(string customerId, string studioId)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).CheckCustomerInitDate(customerId, studioId);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).CheckCustomerInitDate(customerId, studioId);
				}
			}
		}

		/// <summary>
		/// Same argument order and retry as CheckCustomerInitDate; the DatesCheckResultListBase
		/// comes back unmodified.
		/// </summary>
		public VALLAREX.Cosmo.Interop.DatesCheckResultListBase CheckInvoiceIssuerInitDate(string customerId, string studioId)
		{
			try
			{
				return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(false)).CheckInvoiceIssuerInitDate(customerId, studioId);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return ((VALLAREX.Cosmo.Interop.IDiagnosticsServices)this.pfGetProxy(true)).CheckInvoiceIssuerInitDate(customerId, studioId);
				}
			}
		}
		#endregion
	}
	#endregion
}
