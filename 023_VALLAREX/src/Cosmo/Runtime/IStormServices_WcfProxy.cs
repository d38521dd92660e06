/*
 * Relays IStormServices operations to a remote service through a WCF channel that
 * ChannelCache.SmartCreateChannel supplies from the connection values stored at construction.
 * Every method has the same shape: call on the channel asked for with the discard flag false,
 * catch only CommunicationException, trace it at Warning level, then repeat the call once with
 * identical arguments and the flag true. The retry has no try of its own, so a second failure
 * propagates, and the first exception survives only in the trace. Because arguments are resent, an
 * operation that reached the service before the first failure can run there twice.
 */
namespace VALLAREX.Cosmo.Runtime
{
	using System;
	using System.ServiceModel;
	using System.Data;
	using Trace = VALLAREX.Utils.Trace;

	using VALLAREX.Cosmo.Interop;

	/// <summary>
	/// Summary description for IStormServicesProxy.
	/// </summary>
	public class IStormServices_wcfproxy : IStormServices
	{
		#region Private DATA MEMBERS
		/// <summary>
		/// Server, port and base address are kept as strings and handed to ChannelCache untouched;
		/// nothing in this class parses or checks them.
		/// </summary>
		private string mServer;
		private string mport;
		private string mwcfbaseaddress;

		/// <summary>
		/// Security parameters and callback object are forwarded with every channel request and
		/// never read here.
		/// </summary>
		private SecurityParameters mwcfSecurityParameters;
		private object mCallBack;

		#endregion

		/// <summary>
		/// Stores the arguments as given, nulls included; no channel is requested until a method
		/// first calls pfGetProxy.
		/// </summary>
		public IStormServices_wcfproxy(
			string pServer,
			string pport,
			string pwcfbaseaddress,

			SecurityParameters pSecurityParameters,
			object pCallBack)
		{
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress = pwcfbaseaddress;

			mwcfSecurityParameters = pSecurityParameters;
			mCallBack = pCallBack;
		}



		/// <summary>
		/// The generic argument fixes which contract the channel serves; the flag is the only value
		/// that differs between a first attempt and its retry.
		/// </summary>
		private IStormServices pfGetProxy(bool pDiscardCurrentInstance)
		{
			return ChannelCache.SmartCreateChannel<IStormServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
		}


		/// <summary>
		/// Returns the string from whichever attempt succeeds; if the retry works, the caller never
		/// sees the first exception.
		/// </summary>
		public string Ping(string pIn)
		{
			try
			{
				return pfGetProxy(false).Ping(pIn);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).Ping(pIn);
				}
			}
		}
		
		/// <summary>
		/// Has no result, so the caller learns of a failure only when the retry throws as well.
		/// </summary>
		public void ModuleEnabled(Boolean StormStudio, Boolean StormPaghe)
		{
			try
			{
				pfGetProxy(false).ModuleEnabled(StormStudio, StormPaghe);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);
		
					// retry after discarding channel
					pfGetProxy(true).ModuleEnabled(StormStudio, StormPaghe);
				}
			}
		}
		

		/// <summary>
		/// The DataTable is returned as the service sends it, with no check here for null or for an
		/// empty table.
		/// </summary>
		public DataTable GetAnni(string studio, Boolean Altrodoc)
		{
			try
			{
				return pfGetProxy(false).GetAnni(studio, Altrodoc);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetAnni(studio, Altrodoc);
				}
			}
		}
		

		/// <summary>
		/// All three strings go to the service as given, including null or empty values.
		/// </summary>
		public DataTable GetAnagraficheStorm(string studio, string anno, string ope)
		{
			try
			{
				return pfGetProxy(false).GetAnagraficheStorm(studio, anno, ope);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetAnagraficheStorm(studio, anno, ope);
				}
			}
		}

		/// <summary>
		/// Takes no arguments, so the retry repeats exactly the first request.
		/// </summary>
		public DataTable GetCatalogo()
		{
			try
			{
				return pfGetProxy(false).GetCatalogo();
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetCatalogo();
				}
			}
		}

		/// <summary>
		/// anno is an Int32 here, while GetAnagraficheStorm, GetAnagFromAltroDoc and
		/// GetDicFromAltroDoc take the year as a string; nothing here converts between the two
		/// forms.
		/// </summary>
		public DataTable GetInfoDic(string tipoaz, string codice, Int32 anno, string idgruppo, string idmodello, string idsottomodello, string studio)
		{
			try
			{
				return pfGetProxy(false).GetInfoDic(tipoaz, codice, anno, idgruppo, idmodello, idsottomodello, studio);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetInfoDic(tipoaz, codice, anno, idgruppo, idmodello, idsottomodello, studio);
				}
			}
		}
		
		/// <summary>
		/// The count comes only from the service; this proxy produces no default such as zero when
		/// a call fails, it throws instead.
		/// </summary>
		public Int32 NumSubDocumenti(string pIdDic)
		{
			try
			{
				return pfGetProxy(false).NumSubDocumenti(pIdDic);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).NumSubDocumenti(pIdDic);
				}
			}
		}
		
		/// <summary>
		/// Takes the same pIdDic string as NumSubDocumenti and returns the rows, not a count.
		/// </summary>
		public DataTable GetSubDocumenti(string pIdDic)
		{
			try
			{
				return pfGetProxy(false).GetSubDocumenti(pIdDic);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetSubDocumenti(pIdDic);
				}
			}
		}
		
		/// <summary>
		/// Both attempts receive the same InfoStorm reference.
		/// </summary>
		public Boolean UpdateDBStorm(CStorm InfoStorm)
		{
			try
			{
				return pfGetProxy(false).UpdateDBStorm(InfoStorm);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).UpdateDBStorm(InfoStorm);
				}
			}
		}
		

		
		/// <summary>
		/// Any Boolean answer comes from the service; a communication failure on both attempts
		/// surfaces as an exception, not as false.
		/// </summary>
		public Boolean CheckOpen()
		{
			try
			{
				return pfGetProxy(false).CheckOpen();
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).CheckOpen();
				}
			}
		}
		
		/// <summary>
		/// A delete whose first attempt reached the service before the connection failed is sent a
		/// second time by the retry.
		/// </summary>
		public Boolean DelDichiarazioni(CStorm InfoStorm)
		{
			try
			{
				return pfGetProxy(false).DelDichiarazioni(InfoStorm);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).DelDichiarazioni(InfoStorm);
				}
			}
		}
		
		/// <summary>
		/// pIdTipoImg is forwarded unchanged, and the returned string is whatever the service
		/// sends.
		/// </summary>
		public string GetVisualizzatore(string pIdTipoImg)
		{
			try
			{
				return pfGetProxy(false).GetVisualizzatore(pIdTipoImg);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetVisualizzatore(pIdTipoImg);
				}
			}
		}
		

		/// <summary>
		/// The table name is passed through as given; this proxy limits neither which names are
		/// allowed nor their form.
		/// </summary>
		public DataTable GetTabella(string nometabella)
		{
			try
			{
				return pfGetProxy(false).GetTabella(nometabella);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetTabella(nometabella);
				}
			}
		}
		

		/// <summary>
		/// Parameter order here is anno, studio, ope, unlike GetAnagraficheStorm, which takes
		/// studio first; callers must match each signature.
		/// </summary>
		public DataTable GetAnagFromAltroDoc(string anno, string studio, string ope)
		{
			try
			{
				return pfGetProxy(false).GetAnagFromAltroDoc(anno, studio, ope);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetAnagFromAltroDoc(anno, studio, ope);
				}
			}
		}

		/// <summary>
		/// anno is a string in this signature, passed through without conversion.
		/// </summary>
		public DataTable GetDicFromAltroDoc(string anno, string ptipo, string pcodice)
		{
			try
			{
				return pfGetProxy(false).GetDicFromAltroDoc(anno, ptipo, pcodice);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetDicFromAltroDoc(anno, ptipo, pcodice);
				}
			}
		}

		/// <summary>
		/// The path string is returned as received; this class neither checks nor combines it.
		/// </summary>
		public String GetArchRootPathForStreamInterface(string pArcSis)
		{
			try
			{
				return pfGetProxy(false).GetArchRootPathForStreamInterface(pArcSis);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetArchRootPathForStreamInterface(pArcSis);
				}
			}
		}

		
		/// <summary>
		/// Takes a numeric id, whereas DelDichiarazioni takes a whole CStorm; each is forwarded to
		/// its own service operation.
		/// </summary>
		public Boolean EliminaDichiarazione(Int32 idDic)
		{
			try
			{
				return pfGetProxy(false).EliminaDichiarazione(idDic);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).EliminaDichiarazione(idDic);
				}
			}
		}
		

		/// <summary>
		/// Same retry shape as the other writes; the same _infoStorm reference goes to both
		/// attempts.
		/// </summary>
		public Boolean UpdateDichiarazione(CStorm _infoStorm)
		{
			try
			{
				return pfGetProxy(false).UpdateDichiarazione(_infoStorm);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).UpdateDichiarazione(_infoStorm);
				}
			}
		}
		

		
		/// <summary>
		/// cgrp is a string here, while DeleteCatalogo takes it as an Int32; the two calls do not
		/// share a signature.
		/// </summary>
		public Boolean InsertCatalogo(string cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod)
		{
			try
			{
				return pfGetProxy(false).InsertCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).InsertCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
				}
			}
		}
		

		/// <summary>
		/// Takes no arguments, so the retry repeats exactly the first request.
		/// </summary>
		public DataTable GetCatalogoUtente()
		{
			try
			{
				return pfGetProxy(false).GetCatalogoUtente();
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetCatalogoUtente();
				}
			}
		}
		

		
		/// <summary>
		/// Returns the service's Int32 result unchanged.
		/// </summary>
		public Int32 DeleteCatalogo(Int32 cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod)
		{
			try
			{
				return pfGetProxy(false).DeleteCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).DeleteCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
				}
			}
		}
		
		
		/// <summary>
		/// Takes no arguments and returns the table as sent by the service.
		/// </summary>
		public DataTable GetSupporti()
		{
			try
			{
				return pfGetProxy(false).GetSupporti();
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetSupporti();
				}
			}
		}
		

		/// <summary>
		/// RecParam is passed by ref to both attempts, so after a successful call it holds what the
		/// proxy channel assigned to it.
		/// </summary>
		public Boolean GetTab_AsParametri(ref CAsParam RecParam)
		{
			try
			{
				return pfGetProxy(false).GetTab_AsParametri(ref RecParam);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GetTab_AsParametri(ref RecParam);
				}
			}
		}
		

		
		/// <summary>
		/// Same RecParam type as GetTab_AsParametri but passed by value, so changes made by the
		/// service do not flow back to the caller here.
		/// </summary>
		public Boolean GesTab_AsParametri(CAsParam RecParam)
		{
			try
			{
				return pfGetProxy(false).GesTab_AsParametri(RecParam);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GesTab_AsParametri(RecParam);
				}
			}
		}
		

		
		/// <summary>
		/// tipoope is forwarded as an Int32; this proxy gives none of its values a meaning.
		/// </summary>
		public Boolean GesTab_AsTipiConfig(CAsParam RecParam, Int32 tipoope)
		{
			try
			{
				return pfGetProxy(false).GesTab_AsTipiConfig(RecParam, tipoope);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).GesTab_AsTipiConfig(RecParam, tipoope);
				}
			}
		}
		

		/// <summary>
		/// idsottomod goes through unchanged; the returned string comes from the service.
		/// </summary>
		public string AssignModello(string idsottomod)
		{
			try
			{
				return pfGetProxy(false).AssignModello(idsottomod);
			}
			catch(CommunicationException pException)
			{
				using (Trace.TraceContext lTrace = new Trace.TraceContext())
				{
					lTrace.TraceError(pException, System.Diagnostics.TraceEventType.Warning);

					// retry after discarding channel
					return pfGetProxy(true).AssignModello(idsottomod);
				}
			}
		}
		

	}
}
