/*
 * Wraps the IAnagServices contract so that each call runs on a channel from
 * ChannelCache.SmartCreateChannel, built from the server, port, base address, security parameters
 * and callback object fixed at construction. Every member follows one pattern. It calls the remote
 * operation on the channel from pfGetProxy(false). If that throws
 * System.ServiceModel.CommunicationException, it logs the exception as a warning through a
 * TraceContext and repeats the same call once on the channel from pfGetProxy(true). The class
 * holds no state beyond the five constructor values, so members can be called in any order.
 * Exceptions of other types, and any exception thrown by the retry, reach the caller unchanged.
 */
using System.Collections;
using System.Data;

namespace VALLAREX.Cosmo.Runtime
{
	#region IAnagServices
	/// <summary>
	/// Implements VALLAREX.Cosmo.Interop.IAnagServices itself, so callers can use it wherever that
	/// interface is expected without seeing the forwarding or the single retry.
	/// </summary>
	public class IAnagServices_wcfproxy : VALLAREX.Cosmo.Interop.IAnagServices
	{
		#region Attributi
		/// <summary>
		/// Server name, port and base address are stored as given and passed unchanged to
		/// SmartCreateChannel on every call; nothing in this class checks them for null or format.
		/// </summary>
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;
		/// <summary>
		/// Security settings are sent with each channel request; the private fields have no setters
		/// here, so other settings need a new proxy instance.
		/// </summary>
		private VALLAREX.Cosmo.Runtime.SecurityParameters mwcfSecurityParameters;
		/// <summary>
		/// Kept as a plain object and handed to SmartCreateChannel as is; this class never inspects
		/// or invokes it.
		/// </summary>
		private object mCallBack;
		#endregion

		/// <summary>
		/// Only stores the arguments and does not call pfGetProxy, so constructing the proxy does
		/// not contact the server.
		/// </summary>
		public IAnagServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, VALLAREX.Cosmo.Runtime.SecurityParameters pSecurityParameters, object pCallBack)
		{
			this.mServer = pServer;
			this.mport = pport;
			this.mwcfbaseaddress = pwcfbaseaddress;
			this.mwcfSecurityParameters = pSecurityParameters;
			this.mCallBack = pCallBack;
		}

		/// <summary>
		/// Ogni metodo della classe chiama questo per ottenere un riferimento al proxy.
		/// </summary>
		/// <param name="pDiscardCurrentInstance">Se true, forza la creazione di un nuovo canale. Serve nel caso in cui il precedente canale originasse un errore, per riprovare il comando creando un nuovo canale.</param>
		/// <returns>Restituisce l'interfaccia del client/server.</returns>
		private VALLAREX.Cosmo.Interop.IAnagServices pfGetProxy(bool pDiscardCurrentInstance)
		{
			// All five constructor values go into every request. The flag is the only argument
			// that changes: false on the first attempt, true on the retry after a
			// CommunicationException.
			return VALLAREX.Cosmo.Runtime.ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IAnagServices>(this.mServer, this.mport, this.mwcfbaseaddress, this.mwcfSecurityParameters, this.mCallBack, pDiscardCurrentInstance);
		}

		#region IAnagServices Members

		public bool GetClienteInPratica(string pIdStudio, string pIdCliente, string pResp)
		{
			// Example: the first call throws CommunicationException, the warning is traced, and
			// the call runs again on pfGetProxy(true). That second call's boolean is returned, or
			// its exception propagates.
			try
			{
				return this.pfGetProxy(false).GetClienteInPratica(pIdStudio, pIdCliente, pResp);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				// The retry sits inside the using block, so the TraceContext is disposed only
				// after the retry returns or throws.
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					// Tracing runs before the retry, so the first failure is recorded even if the
					// second attempt also fails.
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetClienteInPratica(pIdStudio, pIdCliente, pResp);
				}
			}
		}

		/// <summary>
		/// The int id is forwarded without any range check, and the same single retry applies.
		/// </summary>
		public bool ClearContrattoRinnovato(int pIdContratto)
		{
			try
			{
				return this.pfGetProxy(false).ClearContrattoRinnovato(pIdContratto);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).ClearContrattoRinnovato(pIdContratto);
				}
			}
		}

        
        /// <summary>
        /// Both ids are passed in the order old, new on both attempts; the boolean comes straight
        /// from whichever attempt completed.
        /// </summary>
        public bool UpdateIdCliente(int pOldId, int pNewId)
        {
            try
            {
                return this.pfGetProxy(false).UpdateIdCliente(pOldId, pNewId);
            }
            catch (System.ServiceModel.CommunicationException ce)
            {
                using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
                {
                    tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
                    return this.pfGetProxy(true).UpdateIdCliente(pOldId, pNewId);
                }
            }
        }

		/// <summary>
		/// Returns the DataTable from the remote call directly; a null result is passed back as is
		/// and nothing here reads the table.
		/// </summary>
		public System.Data.DataTable GetClienteBL(int pCodiceAnagrafica, string pIdStudio)
		{
			try
			{
				return this.pfGetProxy(false).GetClienteBL(pCodiceAnagrafica, pIdStudio);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetClienteBL(pCodiceAnagrafica, pIdStudio);
				}
			}
		}

		/// <summary>
		/// Void operation: success is signalled only by returning without an exception, from either
		/// the first attempt or the retry.
		/// </summary>
		public void SetResponsabileRigoContratto(string pIdStudio, int pIdContratto, int pIdAdempimento, string pUsernameResp)
		{
			try
			{
				this.pfGetProxy(false).SetResponsabileRigoContratto(pIdStudio, pIdContratto, pIdAdempimento, pUsernameResp);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					this.pfGetProxy(true).SetResponsabileRigoContratto(pIdStudio, pIdContratto, pIdAdempimento, pUsernameResp);
				}
			}
		}

		/// <summary>
		/// The string result is returned directly from the attempt that succeeds; null is not
		/// replaced with a default.
		/// </summary>
		public string GetCodiceAnagExternal(string pStudioId, int pId)
		{
			try
			{
				return this.pfGetProxy(false).GetCodiceAnagExternal(pStudioId, pId);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetCodiceAnagExternal(pStudioId, pId);
				}
			}
		}

		/// <summary>
		/// The int result has no fallback value: if both attempts fail, the caller gets the
		/// exception rather than a sentinel number.
		/// </summary>
		public int GetIdAnagExternal(string pStudioId, string pCodice)
		{
			try
			{
				return this.pfGetProxy(false).GetIdAnagExternal(pStudioId, pCodice);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetIdAnagExternal(pStudioId, pCodice);
				}
			}
		}

		/// <summary>
		/// The three strings are forwarded untouched on both attempts, and the boolean result is
		/// returned without interpretation.
		/// </summary>
		public bool UpdateOperatoreExternal(string pStudioId, string pUsername, string pCodiceExternal)
		{
			try
			{
				return this.pfGetProxy(false).UpdateOperatoreExternal(pStudioId, pUsername, pCodiceExternal);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateOperatoreExternal(pStudioId, pUsername, pCodiceExternal);
				}
			}
		}

		/// <summary>
		/// Same one-retry rule; the string from the remote operation is returned as received.
		/// </summary>
		public string GetCodiceOperatoreExternal(string pStudioId, string pUsername)
		{
			try
			{
				return this.pfGetProxy(false).GetCodiceOperatoreExternal(pStudioId, pUsername);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetCodiceOperatoreExternal(pStudioId, pUsername);
				}
			}
		}

		/// <summary>
		/// Forwards the studio id and external code in that order; the retry uses the identical
		/// arguments.
		/// </summary>
		public string GetUsernameFromCodExternal(string pStudioId, string pCodiceExternal)
		{
			try
			{
				return this.pfGetProxy(false).GetUsernameFromCodExternal(pStudioId, pCodiceExternal);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetUsernameFromCodExternal(pStudioId, pCodiceExternal);
				}
			}
		}

		/// <summary>
		/// Void call: an exception from the first attempt is retried only when it is a
		/// CommunicationException.
		/// </summary>
		public void UpdateClienteExternal(string pStudioId, int pId, string pCodiceExternal)
		{
			try
			{
				this.pfGetProxy(false).UpdateClienteExternal(pStudioId, pId, pCodiceExternal);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					this.pfGetProxy(true).UpdateClienteExternal(pStudioId, pId, pCodiceExternal);
				}
			}
		}

		/// <summary>
		/// All four strings, including pAltIndex, are forwarded without validation, so empty or
		/// null values are not filtered here.
		/// </summary>
		public System.Data.DataTable GetCosmoNetCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex)
		{
			try
			{
				return this.pfGetProxy(false).GetCosmoNetCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).GetCosmoNetCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
				}
			}
		}

		/// <summary>
		/// Update and Insert below share this parameter list and retry pattern; each is void and
		/// reports failure only by throwing.
		/// </summary>
		public void UpdateCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex)
		{
			try
			{
				this.pfGetProxy(false).UpdateCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					this.pfGetProxy(true).UpdateCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
				}
			}
		}

		public void InsertCausaliAltIndex(string pIdStudio, string pCodiceTematica, string pCodiceCausale, string pAltIndex)
		{
			try
			{
				this.pfGetProxy(false).InsertCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					this.pfGetProxy(true).InsertCausaliAltIndex(pIdStudio, pCodiceTematica, pCodiceCausale, pAltIndex);
				}
			}
		}

		/// <summary>
		/// The caller's ArrayList is passed by reference on both attempts, so the retry sends the
		/// same list object; the Hashtable result is returned without copying.
		/// </summary>
		public System.Collections.Hashtable SetAbbinamentiCodExt(string pIdStudio, string pUserName, System.Collections.ArrayList pCodExt)
		{
			try
			{
				return this.pfGetProxy(false).SetAbbinamentiCodExt(pIdStudio, pUserName, pCodExt);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).SetAbbinamentiCodExt(pIdStudio, pUserName, pCodExt);
				}
			}
		}

		#endregion

		#region MovimentiAnagenti Members

		/// <summary>
		/// Sits in a separate region but uses the same channel source and retry; the input list
		/// reference goes to both attempts.
		/// </summary>
		public System.Collections.ArrayList CheckSetMovimenti(string pStudioId, System.Collections.ArrayList pAl)
		{
			try
			{
				return this.pfGetProxy(false).CheckSetMovimenti(pStudioId, pAl);
			}
			catch (System.ServiceModel.CommunicationException ce)
			{
				using (VALLAREX.Utils.Trace.TraceContext tracer = new VALLAREX.Utils.Trace.TraceContext())
				{
					tracer.TraceError(ce, System.Diagnostics.TraceEventType.Warning);
					return this.pfGetProxy(true).CheckSetMovimenti(pStudioId, pAl);
				}
			}
		}

		#endregion

	}
	#endregion
}
