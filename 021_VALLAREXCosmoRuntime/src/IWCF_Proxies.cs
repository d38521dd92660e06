/*
 * Wraps three remote service contracts so that callers get a plain implementation of each
 * interface, with every operation forwarded to a channel obtained from
 * ChannelCache.SmartCreateChannel. Each wrapper stores its connection settings once in its
 * constructor and hands the same five values to a private pfGetProxy on every call. Every
 * operation first calls pfGetProxy(false). If that attempt throws a CommunicationException, it
 * traces the exception as a warning inside a TraceContext and repeats the identical call once on
 * pfGetProxy(true), which passes true as pDiscardCurrentInstance. Exceptions of any other type,
 * and any failure of the second attempt, propagate to the caller unchanged.
 */
using VALLAREX.Utils.Trace;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Net.NetworkInformation;


namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// Implements IStormServices by delegation only: no method inspects or changes arguments or
    /// results, so behaviour visible to callers is exactly the remote service's, plus one retry on
    /// communication failure.
    /// </summary>
    public class IStormServices_wcfproxy : VALLAREX.Cosmo.Interop.IStormServices
    {
        /// <summary>
        /// The five fields are assigned only in the constructor and never changed afterwards, so
        /// every channel this instance requests is built from the same server, port, base address,
        /// security settings and callback object.
        /// </summary>
        string mServer;
        string mport;
        string mwcfbaseaddress;
        SecurityParameters mwcfSecurityParameters;
        /// <summary>
        /// Kept as a plain object and passed straight through to SmartCreateChannel; nothing in
        /// this class reads or calls it.
        /// </summary>
        object mCallBack;

        /// <summary>
        /// No argument is validated here; a null or malformed value is stored as given and only
        /// reaches SmartCreateChannel when the first operation is called.
        /// </summary>
        public IStormServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }
        /// <summary>
        /// Single point where a channel is obtained, so changing how channels are built or chosen
        /// affects every operation of this class. The caller decides through
        /// pDiscardCurrentInstance whether the current instance may be reused (false) or must be
        /// discarded (true); what reuse means is decided inside ChannelCache.
        /// </summary>
        private VALLAREX.Cosmo.Interop.IStormServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IStormServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

        /// <summary>
        /// Shows the pattern every operation below repeats. For example, if the first Ping throws
        /// EndpointNotFoundException (a subclass of CommunicationException), a warning is traced
        /// and Ping runs again on pfGetProxy(true); if that also throws, the exception leaves Ping.
        /// A TimeoutException is not a CommunicationException, so it is not retried.
        /// </summary>
        public string Ping(string pIn)
        {
            try
            {
                // The first attempt passes false, so a channel that ChannelCache already holds may
                // be reused.
                return pfGetProxy(false).Ping(pIn);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    // Traced at Warning level because the failure may still be recovered by the
                    // retry below; if the retry fails, its exception reaches the caller without
                    // further tracing here.
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).Ping(pIn);
                }

            }
        }

        /// <summary>
        /// For a void operation the retry's only effect is to repeat the call; once the second call
        /// completes, the first exception is dropped and the caller never sees it.
        /// </summary>
        public void ModuleEnabled(bool StormStudio, bool StormPaghe)
        {
            try
            {
                pfGetProxy(false).ModuleEnabled(StormStudio, StormPaghe);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    pfGetProxy(true).ModuleEnabled(StormStudio, StormPaghe);
                }

            }
        }

        /// <summary>
        /// FaultException derives from CommunicationException, so a fault returned by the service
        /// triggers the same retry as a broken connection, and the server is asked a second time
        /// with the same studio and Altrodoc.
        /// </summary>
        public System.Data.DataTable GetAnni(string studio, bool Altrodoc)
        {
            try
            {
                return pfGetProxy(false).GetAnni(studio, Altrodoc);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetAnni(studio, Altrodoc);
                }

            }
        }
        /// <summary>
        /// The three string arguments are forwarded unchanged on both attempts; an empty or null
        /// value is passed as is, and any rejection comes from the service.
        /// </summary>
        public System.Data.DataTable GetAnagraficheStorm(string studio, string anno, string ope)
        {
            try
            {
                return pfGetProxy(false).GetAnagraficheStorm(studio, anno, ope);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetAnagraficheStorm(studio, anno, ope);
                }

            }
        }
        /// <summary>
        /// Takes no arguments, so the retry is an identical request. The DataTable returned is
        /// whichever attempt succeeded.
        /// </summary>
        public System.Data.DataTable GetCatalogo()
        {
            try
            {
                return pfGetProxy(false).GetCatalogo();
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetCatalogo();
                }
            }
        }
        /// <summary>
        /// The seven arguments are forwarded in the same order on both attempts; the order must
        /// match the interface declaration, because anno is the only int and the six strings could
        /// be swapped without any type error.
        /// </summary>
        public System.Data.DataTable GetInfoDic(string tipoaz, string codice, int anno, string idgruppo,
            string idmodello, string idsottomodello, string studio)
        {
            try
            {
                return pfGetProxy(false).GetInfoDic(tipoaz, codice, anno, idgruppo, idmodello, idsottomodello, studio);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetInfoDic(tipoaz, codice, anno, idgruppo, idmodello, idsottomodello, studio);
                }
            }
        }

        /// <summary>
        /// Returns the service's count as is; a failed call never turns into 0 or -1, because
        /// exceptions are rethrown rather than mapped to a value.
        /// </summary>
        public int NumSubDocumenti(string pIdDic)
        {
            try
            {
                return pfGetProxy(false).NumSubDocumenti(pIdDic);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).NumSubDocumenti(pIdDic);
                }
            }
        }
        /// <summary>
        /// Same retry path as NumSubDocumenti with the same pIdDic, so both calls reach the service
        /// with an identical key.
        /// </summary>
        public System.Data.DataTable GetSubDocumenti(string pIdDic)
        {
            try
            {
                return pfGetProxy(false).GetSubDocumenti(pIdDic);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetSubDocumenti(pIdDic);
                }
            }
        }

        /// <summary>
        /// The retry sends the same InfoStorm object again. Nothing here checks whether the first
        /// attempt already reached the server before the CommunicationException was raised.
        /// </summary>
        public bool UpdateDBStorm(VALLAREX.Cosmo.Interop.CStorm InfoStorm)
        {
            try
            {
                return pfGetProxy(false).UpdateDBStorm(InfoStorm);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).UpdateDBStorm(InfoStorm);
                }
            }
        }

        /// <summary>
        /// The bool comes only from the service. A communication failure on both attempts surfaces
        /// as an exception and never as false.
        /// </summary>
        public bool CheckOpen()
        {
            try
            {
                return pfGetProxy(false).CheckOpen();
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).CheckOpen();
                }
            }
        }

        /// <summary>
        /// Like UpdateDBStorm, the deletion request is sent a second time with the same InfoStorm
        /// when the first attempt throws a CommunicationException.
        /// </summary>
        public bool DelDichiarazioni(VALLAREX.Cosmo.Interop.CStorm InfoStorm)
        {
            try
            {
                return pfGetProxy(false).DelDichiarazioni(InfoStorm);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).DelDichiarazioni(InfoStorm);
                }
            }
        }

        /// <summary>
        /// The string result, including null or empty, is returned exactly as the service produced
        /// it.
        /// </summary>
        public string GetVisualizzatore(string pIdTipoImg)
        {
            try
            {
                return pfGetProxy(false).GetVisualizzatore(pIdTipoImg);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetVisualizzatore(pIdTipoImg);
                }
            }
        }

        /// <summary>
        /// nometabella is passed through unchanged; this wrapper adds no checks on the table name.
        /// </summary>
        public System.Data.DataTable GetTabella(string nometabella)
        {
            try
            {
                return pfGetProxy(false).GetTabella(nometabella);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetTabella(nometabella);
                }
            }
        }

        /// <summary>
        /// Argument order here is anno, studio, ope, unlike GetAnagraficheStorm (studio, anno,
        /// ope); both attempts keep this order.
        /// </summary>
        public System.Data.DataTable GetAnagFromAltroDoc(string anno, string studio, string ope)
        {
            try
            {
                return pfGetProxy(false).GetAnagFromAltroDoc(anno, studio, ope);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetAnagFromAltroDoc(anno, studio, ope);
                }
            }
        }

        /// <summary>
        /// Follows the common pattern; ptipo and pcodice are forwarded on both attempts without
        /// change.
        /// </summary>
        public System.Data.DataTable GetDicFromAltroDoc(string anno, string ptipo, string pcodice)
        {
            try
            {
                return pfGetProxy(false).GetDicFromAltroDoc(anno, ptipo, pcodice);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetDicFromAltroDoc(anno, ptipo, pcodice);
                }
            }
        }

        /// <summary>
        /// Returns the path string produced by the service; no path handling happens in this
        /// wrapper.
        /// </summary>
        public string GetArchRootPathForStreamInterface(string pArcSis)
        {
            try
            {
                return pfGetProxy(false).GetArchRootPathForStreamInterface(pArcSis);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetArchRootPathForStreamInterface(pArcSis);
                }
            }
        }

        /// <summary>
        /// The same idDic is sent on the retry, so a second delete request reaches the service
        /// whenever the first attempt ends in a CommunicationException.
        /// </summary>
        public bool EliminaDichiarazione(int idDic)
        {
            try
            {
                return pfGetProxy(false).EliminaDichiarazione(idDic);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).EliminaDichiarazione(idDic);
                }
            }
        }

        /// <summary>
        /// Forwards _infoStorm on both attempts; the object is not copied or reset between them.
        /// </summary>
        public bool UpdateDichiarazione(VALLAREX.Cosmo.Interop.CStorm _infoStorm)
        {
            try
            {
                return pfGetProxy(false).UpdateDichiarazione(_infoStorm);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).UpdateDichiarazione(_infoStorm);
                }
            }
        }

        /// <summary>
        /// On retry the same six values are sent again, so the service may receive the insert twice
        /// if the first request arrived before the connection failed.
        /// </summary>
        public bool InsertCatalogo(string cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod)
        {
            try
            {
                return pfGetProxy(false).InsertCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).InsertCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
                }
            }
        }

        /// <summary>
        /// No arguments; both attempts are the same request.
        /// </summary>
        public System.Data.DataTable GetCatalogoUtente()
        {
            try
            {
                return pfGetProxy(false).GetCatalogoUtente();

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetCatalogoUtente();
                }
            }
        }

        /// <summary>
        /// The int result is returned exactly as the service produced it. cgrp is an int here,
        /// while InsertCatalogo takes it as a string.
        /// </summary>
        public int DeleteCatalogo(int cgrp, string desgrp, string cmod, string dmod, string csmod, string dsmod)
        {
            try
            {
                return pfGetProxy(false).DeleteCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).DeleteCatalogo(cgrp, desgrp, cmod, dmod, csmod, dsmod);
                }
            }
        }

        /// <summary>
        /// Same pattern as GetCatalogo, with no arguments.
        /// </summary>
        public System.Data.DataTable GetSupporti()
        {
            try
            {
                return pfGetProxy(false).GetSupporti();

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetSupporti();
                }
            }
        }

        /// <summary>
        /// RecParam is passed by ref on both attempts, so the second call starts from whatever
        /// value RecParam holds after the first call threw. On success the caller sees RecParam as
        /// left by the attempt that returned.
        /// </summary>
        public bool GetTab_AsParametri(ref VALLAREX.Cosmo.Interop.CAsParam RecParam)
        {
            try
            {
                return pfGetProxy(false).GetTab_AsParametri(ref RecParam);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GetTab_AsParametri(ref RecParam);
                }
            }
        }

        /// <summary>
        /// Unlike GetTab_AsParametri, RecParam is passed by value, so any change made by the
        /// service is not written back to the caller's variable.
        /// </summary>
        public bool GesTab_AsParametri(VALLAREX.Cosmo.Interop.CAsParam RecParam)
        {
            try
            {
                return pfGetProxy(false).GesTab_AsParametri(RecParam);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GesTab_AsParametri(RecParam);
                }
            }
        }

        /// <summary>
        /// tipoope is forwarded as given; this wrapper does not check its range.
        /// </summary>
        public bool GesTab_AsTipiConfig(VALLAREX.Cosmo.Interop.CAsParam RecParam, int tipoope)
        {
            try
            {
                return pfGetProxy(false).GesTab_AsTipiConfig(RecParam, tipoope);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).GesTab_AsTipiConfig(RecParam, tipoope);
                }
            }
        }

        /// <summary>
        /// The last IStormServices operation; it follows the same single-retry rule as all the
        /// others.
        /// </summary>
        public string AssignModello(string idsottomod)
        {

            try
            {
                return pfGetProxy(false).AssignModello(idsottomod);

            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).AssignModello(idsottomod);
                }
            }
        }
    } // public class IStormServices_wcfproxy
    
    
    /// <summary>
    /// Implements IWKIStream1 with the same stored settings and retry rule as
    /// IStormServices_wcfproxy. Each call first casts the channel to IWKIStreamDownload1 or
    /// IWKIStreamUpload1 to choose which interface's member is invoked.
    /// </summary>
    public class IWKIStream1_wcfproxy : VALLAREX.Cosmo.Interop.IWKIStream1
    {
        string mServer;
        string mport;
        string mwcfbaseaddress;
        SecurityParameters mwcfSecurityParameters;
        object mCallBack;

        /// <summary>
        /// Stores the settings exactly as the IStormServices wrapper does; nothing is checked or
        /// connected until an operation runs.
        /// </summary>
        public IWKIStream1_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }
        /// <summary>
        /// The channel is requested typed as IWKIStream1; the members below reach it through casts
        /// to the download and upload interfaces.
        /// </summary>
        private VALLAREX.Cosmo.Interop.IWKIStream1 pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IWKIStream1>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }

        /// <summary>
        /// The cast to IWKIStreamDownload1 selects that interface's Ping. If the returned channel
        /// does not implement it, an InvalidCastException is raised; it is not a
        /// CommunicationException, so it is neither traced nor retried.
        /// </summary>
        public string Ping(string pIn)
        {
            try
            {
                return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(false)).Ping(pIn);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(true)).Ping(pIn);
                }

            }
        }

        /// <summary>
        /// The request object is reused as is on the retry, so a download is restarted from the
        /// same StreamRequest rather than from any partial progress.
        /// </summary>
        public VALLAREX.Cosmo.Interop.StreamResponse1 GetStream(VALLAREX.Cosmo.Interop.StreamRequest1 StreamRequest)
        {
            try
            {
                return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(false)).GetStream(StreamRequest);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(true)).GetStream(StreamRequest);
                }

            }

        }

        /// <summary>
        /// Retrying resends the same NextChunkRequest1, so the caller gets the response for that
        /// request from whichever attempt succeeds.
        /// </summary>
        public VALLAREX.Cosmo.Interop.NextChunkResponse1 GetNextchunk(VALLAREX.Cosmo.Interop.NextChunkRequest1 NextChunkRequest1)
        {
            try
            {
                return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(false)).GetNextchunk(NextChunkRequest1);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return ((VALLAREX.Cosmo.Interop.IWKIStreamDownload1)pfGetProxy(true)).GetNextchunk(NextChunkRequest1);
                }

            }

        }

        /// <summary>
        /// Casts to IWKIStreamUpload1, not the download interface. The same StreamUpToDateRequest1
        /// is sent on both attempts.
        /// </summary>
        public VALLAREX.Cosmo.Interop.DataCheckResponse1 GetDataInfo(VALLAREX.Cosmo.Interop.StreamUpToDateRequest1 StreamUpToDateReqeust1)
        {
            try
            {
                return ((VALLAREX.Cosmo.Interop.IWKIStreamUpload1)pfGetProxy(false)).GetDataInfo(StreamUpToDateReqeust1);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return ((VALLAREX.Cosmo.Interop.IWKIStreamUpload1)pfGetProxy(true)).GetDataInfo(StreamUpToDateReqeust1);
                }

            }

        }

        /// <summary>
        /// The same StreamToServerContent1 instance is sent again on retry. If its content is
        /// consumed by the first attempt, the second attempt sees it in whatever state the first
        /// left it.
        /// </summary>
        public void SendStream(VALLAREX.Cosmo.Interop.StreamToServerContent1 StreamToServerContent1)
        {
            try
            {
                ((VALLAREX.Cosmo.Interop.IWKIStreamUpload1)pfGetProxy(false)).SendStream(StreamToServerContent1);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    ((VALLAREX.Cosmo.Interop.IWKIStreamUpload1)pfGetProxy(true)).SendStream(StreamToServerContent1);
                }

            }
        }

    } // public class IWKIStream1_wcfproxy : VALLAREX.Cosmo.Interop.IWKIStream1

    /// <summary>
    /// Third wrapper, for IDebugInterface, built with the same stored settings, pfGetProxy and
    /// single retry as the two classes above.
    /// </summary>
    public class IDebugInterface_wcfproxy : VALLAREX.Cosmo.Interop.IDebugInterface
    {
        string mServer;
        string mport;
        string mwcfbaseaddress;
        SecurityParameters mwcfSecurityParameters;
        object mCallBack;

        /// <summary>
        /// Stores the settings for later channel requests. The callback object, like the others, is
        /// only forwarded to SmartCreateChannel.
        /// </summary>
        public IDebugInterface_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }

        /// <summary>
        /// Same role as the other pfGetProxy methods, typed for IDebugInterface.
        /// </summary>
        private VALLAREX.Cosmo.Interop.IDebugInterface pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IDebugInterface>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }


        /// <summary>
        /// The language requires ping and pingInterval to be assigned on every normal return. On
        /// the catch path the retry call assigns them, and if it throws, the method exits by
        /// exception with no assignment needed.
        /// </summary>
        public void PingInfo(out bool ping, out int pingInterval)
        {
            try
            {
                pfGetProxy(false).PingInfo(out ping, out pingInterval);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    pfGetProxy(true).PingInfo(out ping, out pingInterval);
                }
            }
        }


        /// <summary>
        /// The same pIn array is passed on both attempts, together with pReplaySize and
        /// pDelayInSeconds unchanged. The byte array returned is the one from whichever attempt
        /// succeeds.
        /// </summary>
        public byte[] SpeedTest(byte[] pIn, int pReplaySize, int pDelayInSeconds)
        {
            try
            {
                return pfGetProxy(false).SpeedTest(pIn, pReplaySize, pDelayInSeconds);
            }
            catch (CommunicationException ex)
            {
                using (TraceContext lTrace = new TraceContext())
                {
                    lTrace.TraceError(ex, System.Diagnostics.TraceEventType.Warning);
                    // provo a rifare la richiesta, ma stavolta creando una connessione ex-novo
                    return pfGetProxy(true).SpeedTest(pIn, pReplaySize, pDelayInSeconds);
                }

            }
        }

    }

}
