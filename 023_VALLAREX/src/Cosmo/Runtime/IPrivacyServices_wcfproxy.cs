/*
 * Forwards every privacy-service operation to a remote service channel obtained through
 * ChannelCache, and adds a single retry around each call. The constructor stores the server, port,
 * base address, security parameters and callback object. pfGetProxy passes these values unchanged
 * to ChannelCache.SmartCreateChannel on every call, so each operation fetches its channel at call
 * time rather than holding one. Each interface method first calls with the discard flag false. If
 * that raises a CommunicationException, it logs the exception as a warning and repeats the
 * identical call on a channel requested with the flag true. A second failure, or any other
 * exception type, reaches the caller unchanged.
 */
#region Imports

using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop;

#endregion

namespace VALLAREX.Cosmo.Runtime
{
    /// <summary>
    /// Holds no channel of its own. Its only state is the five constructor values, which are read
    /// but never reassigned, so one instance can serve any number of calls.
    /// </summary>
    public class IPrivacyServices_wcfproxy : VALLAREX.Cosmo.Interop.IPrivacyServices
    {
		#region Fields
        /// <summary>
        /// Server name, port and base address go to the channel cache as separate strings and are
        /// neither validated nor combined here.
        /// </summary>
        private string mServer;
        private string mport;
        private string mwcfbaseaddress;
        /// <summary>
        /// Security settings sent along with every channel request; whatever the constructor
        /// received, including null, is stored as given.
        /// </summary>
        private SecurityParameters mwcfSecurityParameters;
        /// <summary>
        /// Typed as object so any callback instance can be handed to the channel cache; this class
        /// never invokes it itself.
        /// </summary>
        private object mCallBack;
		#endregion

		#region ctor

        /// <summary>
        /// Only copies its arguments. No channel is requested until an operation first calls
        /// pfGetProxy, so any problem with these settings can only appear at that point, not during
        /// construction.
        /// </summary>
        public IPrivacyServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress,
            SecurityParameters pSecurityParameters, object pCallBack)
        {
            mServer = pServer;
            mport = pport;
            mwcfbaseaddress = pwcfbaseaddress;
            mwcfSecurityParameters = pSecurityParameters;
            mCallBack = pCallBack;
        }

		#endregion	
        
		#region internal functions
        /// <summary>
        /// Every operation goes through here, with false on the first attempt and true on the retry
        /// after a CommunicationException. The flag reaches SmartCreateChannel unchanged, and the
        /// generic argument fixes the channel type to IPrivacyServices.
        /// </summary>
        private VALLAREX.Cosmo.Interop.IPrivacyServices pfGetProxy(bool pDiscardCurrentInstance)
        {
            return ChannelCache.SmartCreateChannel<VALLAREX.Cosmo.Interop.IPrivacyServices>(mServer,
                mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack, pDiscardCurrentInstance);
        }
		#endregion

		#region IPrivacyServices Members

        public string Ping(string pIn)
        {
            try
            {
                // First attempt, on the channel obtained with the discard flag false; any result
                // is returned directly with no tracing.
                return pfGetProxy(false).Ping(pIn);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // The trace context encloses both the log entry and the retry, so it is disposed
                // even when the retry throws.
                using (TraceContext lTraceContext = new TraceContext())
                {
                    // Logged at Warning level because the call is about to be attempted again; the
                    // caught exception is not rethrown.
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    // The single retry is not wrapped in another try, so a second
                    // CommunicationException propagates to the caller, and the first failure is
                    // only visible in the trace.
                    return pfGetProxy(true).Ping(pIn);
                }
            }
        }

        /// <summary>
        /// Same retry pattern as Ping; the same ParamHT instance is sent again on the retry.
        /// </summary>
        public System.Data.DataTable GetPrivacyTable(string pCodTab, string Type, string pDataTableName, System.Collections.Hashtable ParamHT)
        {
            try
            {
                return pfGetProxy(false).GetPrivacyTable(pCodTab, Type, pDataTableName, ParamHT);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetPrivacyTable(pCodTab, Type, pDataTableName, ParamHT);
                }
            }
        }

        /// <summary>
        /// Both arrays are forwarded as given. This layer does not compare their lengths or check
        /// them for null before either attempt.
        /// </summary>
        public void InsertOrUpdatePrivacySubjectRoleAssignements(string ptxtDescRuoText, string pRuolo, int[] p_id_ruolo_soggetto, bool[] pIsAssigned, string pIdStudio)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdatePrivacySubjectRoleAssignements(ptxtDescRuoText, pRuolo, p_id_ruolo_soggetto, pIsAssigned, pIdStudio);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    // For void operations the retry is the whole recovery: if it returns normally,
                    // the caller cannot tell that the first attempt failed.
                    pfGetProxy(true).InsertOrUpdatePrivacySubjectRoleAssignements(ptxtDescRuoText, pRuolo, p_id_ruolo_soggetto, pIsAssigned, pIdStudio);
                }
            }
        }

        /// <summary>
        /// Single-assignment counterpart of the array overload, with the extra
        /// pIsSinglePersonAssignement flag passed straight through on both attempts.
        /// </summary>
        public void InsertOrUpdatePrivacySubjectRoleAssignement(string ptxtDescRuoText, string pRuolo, int p_id_ruolo_soggetto, bool pIsAssigned, bool pIsSinglePersonAssignement, string pIdStudio)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdatePrivacySubjectRoleAssignement(ptxtDescRuoText, pRuolo, p_id_ruolo_soggetto, pIsAssigned, pIsSinglePersonAssignement, pIdStudio);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).InsertOrUpdatePrivacySubjectRoleAssignement(ptxtDescRuoText, pRuolo, p_id_ruolo_soggetto, pIsAssigned, pIsSinglePersonAssignement, pIdStudio);
                }
            }
        }

        /// <summary>
        /// Overload without the parameter table. Each GetPrivacyTable overload keeps its own
        /// try/catch and calls the same-shaped method on the channel, so neither delegates to the
        /// other here.
        /// </summary>
        public DataTable GetPrivacyTable(string pCodTab, string Type, string pDataTableName)
        {
            try
            {
                return pfGetProxy(false).GetPrivacyTable(pCodTab, Type, pDataTableName);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).GetPrivacyTable(pCodTab, Type, pDataTableName);
                }
            }
        }

        /// <summary>
        /// Only a CommunicationException triggers the retry; a false return value is passed back
        /// as-is with no second attempt.
        /// </summary>
        public bool InsertUpdateDeleteDataPrivacy(string pSql)
        {
            try
            {
                return pfGetProxy(false).InsertUpdateDeleteDataPrivacy(pSql);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).InsertUpdateDeleteDataPrivacy(pSql);
                }
            }
        }

        /// <summary>
        /// ParamHT and TypeHT are both reused unchanged for the retry; the pairing of their keys is
        /// left entirely to the remote side.
        /// </summary>
        public bool InsertUpdateDeleteDataPrivacy(string pCodeSql, Hashtable ParamHT, Hashtable TypeHT)
        {
            try
            {
                return pfGetProxy(false).InsertUpdateDeleteDataPrivacy(pCodeSql, ParamHT, TypeHT);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).InsertUpdateDeleteDataPrivacy(pCodeSql, ParamHT, TypeHT);
                }
            }
        }

        /// <summary>
        /// pNextVal is passed by ref to both attempts. The value the caller sees after a normal
        /// return is the one left by whichever call completed.
        /// </summary>
        public bool InsertUpdateDeleteDataPrivacy(string pSql, string pSequence, ref int pNextVal)
        {
            try
            {
                return pfGetProxy(false).InsertUpdateDeleteDataPrivacy(pSql, pSequence, ref pNextVal);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    // Retry with the same ref variable; if this call also throws, the exception
                    // propagates and the caller should not rely on pNextVal.
                    return pfGetProxy(true).InsertUpdateDeleteDataPrivacy(pSql, pSequence, ref pNextVal);
                }
            }
        }

        /// <summary>
        /// pTypeOp and pTableName are forwarded as plain strings and are not checked here; the two
        /// hashtables go along unchanged on both attempts.
        /// </summary>
        public bool InsertDataPrivacy(string pTypeOp, string pTableName, Hashtable ParamHT, Hashtable TypeHT)
        {
            try
            {
                return pfGetProxy(false).InsertDataPrivacy(pTypeOp, pTableName, ParamHT, TypeHT);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).InsertDataPrivacy(pTypeOp, pTableName, ParamHT, TypeHT);
                }
            }
        }

        /// <summary>
        /// Six arguments, four of them hashtables, are forwarded in one order. The retry call must
        /// keep exactly the same order, or the second attempt would send keys where values belong.
        /// </summary>
        public bool UpdateDeleteDataPrivacy(string pTypeOp, string pTableName, Hashtable ParamHT, Hashtable TypeHT, Hashtable KeyHT, Hashtable TypeKeyHT)
        {
            try
            {
                return pfGetProxy(false).UpdateDeleteDataPrivacy(pTypeOp, pTableName, ParamHT, TypeHT, KeyHT, TypeKeyHT);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).UpdateDeleteDataPrivacy(pTypeOp, pTableName, ParamHT, TypeHT, KeyHT, TypeKeyHT);
                }
            }
        }

        /// <summary>
        /// A null or empty DataTable from the service is returned unchanged; only exceptions are
        /// handled in this layer.
        /// </summary>
        public DataTable SelectDataPrivacy(string pTypeOp, string pTableName, Hashtable ParamHT, Hashtable KeyHT)
        {
            try
            {
                return pfGetProxy(false).SelectDataPrivacy(pTypeOp, pTableName, ParamHT, KeyHT);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).SelectDataPrivacy(pTypeOp, pTableName, ParamHT, KeyHT);
                }
            }
        }

        /// <summary>
        /// The same request object is sent on both attempts, and the response comes from whichever
        /// attempt succeeded.
        /// </summary>
        public LoadOrganigrammaPrivacyResponse LoadOrganigrammaPrivacy(LoadOrganigrammaPrivacyRequest pLoadOrganigrammaPrivacyRequest)
        {
            try
            {
                return pfGetProxy(false).LoadOrganigrammaPrivacy(pLoadOrganigrammaPrivacyRequest);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    return pfGetProxy(true).LoadOrganigrammaPrivacy(pLoadOrganigrammaPrivacyRequest);
                }
            }
        }

        /// <summary>
        /// The request is persisted through the channel with no return value, so success is
        /// signalled only by the absence of an exception after at most two attempts.
        /// </summary>
        public void PersistOrganigrammaPrivacy(PersistOrganigrammaPrivacyRequest pPersistOrganigrammaPrivacyRequest)
        {
            try
            {
                pfGetProxy(false).PersistOrganigrammaPrivacy(pPersistOrganigrammaPrivacyRequest);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).PersistOrganigrammaPrivacy(pPersistOrganigrammaPrivacyRequest);
                }
            }
        }

        /// <summary>
        /// Thirteen arguments are passed by position in the same order on both attempts. Adding or
        /// reordering a parameter means updating the signature and both calls together, or the
        /// retry would send different data from the first attempt.
        /// </summary>
        public void InsertOrUpdatePersonaTitolare(string pIDStudio, string Me_EdBoxCogn_Text, string Me_EdBoxNome_Text, DateTime Me_CalCmbNasc_Value, string Me_EdBoxLocNasc_Text, string Me_cmbSes_Text, string Me_EdBoxInd_Text, string Me_EdBoxLoc_Text, string Me_EdBoxCodFiscTit_Text, string Me_EdBoxTelTit_Text, string Me_EdBoxCell_Text, string Me_EdBoxFaxTit_Text, string Me_EdBoxEmailTit_Text)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdatePersonaTitolare(pIDStudio, Me_EdBoxCogn_Text, Me_EdBoxNome_Text, Me_CalCmbNasc_Value, Me_EdBoxLocNasc_Text, Me_cmbSes_Text, Me_EdBoxInd_Text, Me_EdBoxLoc_Text, Me_EdBoxCodFiscTit_Text, Me_EdBoxTelTit_Text, Me_EdBoxCell_Text, Me_EdBoxFaxTit_Text, Me_EdBoxEmailTit_Text);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).InsertOrUpdatePersonaTitolare(pIDStudio, Me_EdBoxCogn_Text, Me_EdBoxNome_Text, Me_CalCmbNasc_Value, Me_EdBoxLocNasc_Text, Me_cmbSes_Text, Me_EdBoxInd_Text, Me_EdBoxLoc_Text, Me_EdBoxCodFiscTit_Text, Me_EdBoxTelTit_Text, Me_EdBoxCell_Text, Me_EdBoxFaxTit_Text, Me_EdBoxEmailTit_Text);
                }
            }
        }

        /// <summary>
        /// Mirrors InsertOrUpdatePersonaTitolare argument for argument, with the birth date passed
        /// as a DateTime value rather than a string on both attempts.
        /// </summary>
        public void InsertOrUpdatePersonaResponsabile(string pIDStudio, string Me_EdBoxCognResp_Text, string Me_EdBoxNomeResp_Text, DateTime Me_CalDatNascResp_Value, string Me_EdBoxLuoNascResp_Text, string Me_cmbSesResp_Text, string Me_EdBoxIndResp_Text, string Me_EdBoxLocResp_Text, string Me_EdBoxCodFisResp_Text, string Me_EdBoxTelResp_Text, string Me_EdBoxCelResp_Text, string Me_EdBoxFaxResp_Text, string Me_EdBoxEmailResp_Text)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdatePersonaResponsabile(pIDStudio, Me_EdBoxCognResp_Text, Me_EdBoxNomeResp_Text, Me_CalDatNascResp_Value, Me_EdBoxLuoNascResp_Text, Me_cmbSesResp_Text, Me_EdBoxIndResp_Text, Me_EdBoxLocResp_Text, Me_EdBoxCodFisResp_Text, Me_EdBoxTelResp_Text, Me_EdBoxCelResp_Text, Me_EdBoxFaxResp_Text, Me_EdBoxEmailResp_Text);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).InsertOrUpdatePersonaResponsabile(pIDStudio, Me_EdBoxCognResp_Text, Me_EdBoxNomeResp_Text, Me_CalDatNascResp_Value, Me_EdBoxLuoNascResp_Text, Me_cmbSesResp_Text, Me_EdBoxIndResp_Text, Me_EdBoxLocResp_Text, Me_EdBoxCodFisResp_Text, Me_EdBoxTelResp_Text, Me_EdBoxCelResp_Text, Me_EdBoxFaxResp_Text, Me_EdBoxEmailResp_Text);
                }
            }
        }

        /// <summary>
        /// pIDTipoEnte travels alongside pIDStudio ahead of the free-text fields; all eleven values
        /// are forwarded unchanged to the channel.
        /// </summary>
        public void InsertOrUpdateEnteResponsabile(string pIDStudio, string pIDTipoEnte, string Me_EdBoxDenEnteResp_Text, string Me_EdBoxPivaEnteResp_Text, string Me_EdBoxSedLegEnteResp_Text, string Me_EdBoxSedOpeEnteResp_Text, string Me_EdBoxCodFiscEnteResp_Text, string Me_EdBoxTelEnteResp_Text, string Me_EdBoxFaxEnteResp_Text, string Me_EbBoxEmailEnteResp_Text, string Me_EdBoxWebEnteResp_Text)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdateEnteResponsabile(pIDStudio, pIDTipoEnte, Me_EdBoxDenEnteResp_Text, Me_EdBoxPivaEnteResp_Text, Me_EdBoxSedLegEnteResp_Text, Me_EdBoxSedOpeEnteResp_Text, Me_EdBoxCodFiscEnteResp_Text, Me_EdBoxTelEnteResp_Text, Me_EdBoxFaxEnteResp_Text, Me_EbBoxEmailEnteResp_Text, Me_EdBoxWebEnteResp_Text);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).InsertOrUpdateEnteResponsabile(pIDStudio, pIDTipoEnte, Me_EdBoxDenEnteResp_Text, Me_EdBoxPivaEnteResp_Text, Me_EdBoxSedLegEnteResp_Text, Me_EdBoxSedOpeEnteResp_Text, Me_EdBoxCodFiscEnteResp_Text, Me_EdBoxTelEnteResp_Text, Me_EdBoxFaxEnteResp_Text, Me_EbBoxEmailEnteResp_Text, Me_EdBoxWebEnteResp_Text);
                }
            }
        }

        /// <summary>
        /// Same shape as InsertOrUpdateEnteResponsabile. Any change to one method's parameter list
        /// has to be repeated in both of its calls and in the interface it implements.
        /// </summary>
        public void InsertOrUpdateEnteTitolare(string pIDStudio, string pTipoEnte, string Me_EdBoxDen_Text, string Me_EdBoxPiva_Text, string Me_EdBoxLeg_Text, string Me_EdBoxOpe_Text, string Me_EdBoxCodFis_Text, string Me_EdBoxTel_Text, string Me_EdBoxFax_Text, string Me_EdBoxEmail_Text, string Me_EdBoxWeb_Text)
        {
            try
            {
                pfGetProxy(false).InsertOrUpdateEnteTitolare(pIDStudio, pTipoEnte, Me_EdBoxDen_Text, Me_EdBoxPiva_Text, Me_EdBoxLeg_Text, Me_EdBoxOpe_Text, Me_EdBoxCodFis_Text, Me_EdBoxTel_Text, Me_EdBoxFax_Text, Me_EdBoxEmail_Text, Me_EdBoxWeb_Text);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                using (TraceContext lTraceContext = new TraceContext())
                {
                    lTraceContext.TraceError(ex, TraceEventType.Warning);
                    pfGetProxy(true).InsertOrUpdateEnteTitolare(pIDStudio, pTipoEnte, Me_EdBoxDen_Text, Me_EdBoxPiva_Text, Me_EdBoxLeg_Text, Me_EdBoxOpe_Text, Me_EdBoxCodFis_Text, Me_EdBoxTel_Text, Me_EdBoxFax_Text, Me_EdBoxEmail_Text, Me_EdBoxWeb_Text);
                }
            }
        }

		#endregion
    }
}
