/*
 * Forwards the practice-related IStudioServices operations to a remote WCF service through the
 * proxy returned by pfGetProxy, passing every argument and every result through unchanged. Each
 * method first calls the operation on pfGetProxy(false). If that call throws a
 * CommunicationException, the method writes the exception to a TraceContext at Warning level and
 * repeats the same call once on pfGetProxy(true). Any other exception type, and any exception
 * thrown by the repeated call, reaches the caller unchanged. The methods here keep no state of
 * their own beyond what pfGetProxy holds, so they can be called in any order.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.Diagnostics;
using System.Data;
using System.Collections.Generic;

using VALLAREX.Cosmo.Interop;
using Attivita = VALLAREX.Cosmo.Interop.Struttura.Attivita;
using Lavoro = VALLAREX.Cosmo.Interop.Struttura.Lavoro;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Runtime
{
	public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
	{
		
		#region IStudioServices Members

		/// <summary>
		/// Takes no arguments, so the catch block only has to repeat the parameterless call on the
		/// proxy from pfGetProxy(true) and return that ArrayList instead.
		/// </summary>
		public ArrayList GetTipoRicorrenza()
		{
			try
			{
				// The first attempt always passes false to pfGetProxy; the argument becomes true
				// only inside the catch block, and every method below follows the same pattern.
				return this.pfGetProxy(false).GetTipoRicorrenza();
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					// Logged as a Warning rather than an Error because the call still gets a
					// second attempt on the next line.
					_tc.TraceError(_exc, TraceEventType.Warning);
					// The return sits inside the using block, so the TraceContext is disposed
					// after the retry returns or throws. An exception from this call is not caught
					// again and goes straight to the caller.
					return this.pfGetProxy(true).GetTipoRicorrenza();
				}
			}
		}

		/// <summary>
		/// pCodice reaches both attempts as the same value, and whatever the service returns for it
		/// is handed back without being read.
		/// </summary>
		public ArrayList GetTipoCarica(string pCodice)
		{

			try
			{
				return this.pfGetProxy(false).GetTipoCarica(pCodice);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetTipoCarica(pCodice);
				}

			}
		}

		/// <summary>
		/// Returns the DataTable the service builds for pIdStudio exactly as received; this wrapper
		/// reads none of its rows or columns.
		/// </summary>
		public DataTable GetNrPratichePerOperatore(string pIdStudio)
		{
			try
			{
				return this.pfGetProxy(false).GetNrPratichePerOperatore(pIdStudio);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetNrPratichePerOperatore(pIdStudio);
				}

			}

		}

		/// <summary>
		/// pDate is a long, not a DateTime. The wrapper sends the number as given, so any
		/// conversion between dates and numbers happens outside this method.
		/// </summary>
		public void SetDataRicalcoloPratica(int pidPratica, long pDate)
		{

			try
			{
				this.pfGetProxy(false).SetDataRicalcoloPratica(pidPratica, pDate);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					// With no result to return, the catch path ends after this call. If it
					// succeeds, the only trace of the first failure is the warning written just
					// above.
					this.pfGetProxy(true).SetDataRicalcoloPratica(pidPratica, pDate);
				}

			}
		}

		/// <summary>
		/// pAll and pFiltroPratiche are forwarded together; how they combine to select practices is
		/// decided by the service, not here.
		/// </summary>
		public DataTable GetPraticheDaRinnovare(string pIdStudio, ArrayList pClienti, FiltroPraticheQry pFiltroPratiche, bool pAll)
		{

			try
			{
				return this.pfGetProxy(false).GetPraticheDaRinnovare(pIdStudio, pClienti, pFiltroPratiche, pAll);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetPraticheDaRinnovare(pIdStudio, pClienti, pFiltroPratiche, pAll);
				}

			}
		}

		/// <summary>
		/// pStudio and pUsername are both strings, so swapping them would still compile; both calls
		/// must keep the same order.
		/// </summary>
		public ResultItemRenewal GeneraRinnovoPratica(string pStudio, string pUsername, RenewalObj pRenewalObj)
		{
			try
			{
				return this.pfGetProxy(false).GeneraRinnovoPratica(pStudio, pUsername, pRenewalObj);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GeneraRinnovoPratica(pStudio, pUsername, pRenewalObj);
				}

			}


		}

		/// <summary>
		/// pPraticeIdList is an untyped ArrayList, and nothing here checks what its elements are
		/// before the proxy receives them.
		/// </summary>
		public PracticeData GetPracticeData(string pStudio, string idoperatore, ArrayList pPraticeIdList)
		{
			try
			{
				return this.pfGetProxy(false).GetPracticeData(pStudio, idoperatore, pPraticeIdList);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetPracticeData(pStudio, idoperatore, pPraticeIdList);
				}

			}
		}

		/// <summary>
		/// pIdModello and pPrestazione go unchanged to both attempts, and the ArrayList returned is
		/// the one the service sends back.
		/// </summary>
		public ArrayList UpdatePraticheSpot(string pIdStudio,int pIdModello,string pPrestazione)
		{
			try
			{
                return this.pfGetProxy(false).UpdatePraticheSpot(pIdStudio, pIdModello, pPrestazione);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).UpdatePraticheSpot(pIdStudio, pIdModello, pPrestazione);
				}

			}
		}

		/// <summary>
		/// The result is typed only as ICollection, so callers must already know which element type
		/// the service puts in it.
		/// </summary>
		public  ICollection GetMovimentiParcelleEmesse(string pIdStudio, string pOperatoreConnesso, MovimentoContrattoQry pQry)
		{
			try
			{
				return this.pfGetProxy(false).GetMovimentiParcelleEmesse(pIdStudio, pOperatoreConnesso, pQry);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetMovimentiParcelleEmesse(pIdStudio, pOperatoreConnesso, pQry);
				}

			}
		}

		/// <summary>
		/// pPratica is typed as the interface IGeneraMovimentiPraticaChiusura; the object behind it
		/// is what both attempts receive, together with pUsername.
		/// </summary>
		public ICollection GeneraMovimentiPraticaChiusura(IGeneraMovimentiPraticaChiusura pPratica, string pUsername)
		{
            try
            {
                return this.pfGetProxy(false).GeneraMovimentiPraticaChiusura(pPratica, pUsername);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).GeneraMovimentiPraticaChiusura(pPratica, pUsername);
                }

            }
		}

		/// <summary>
		/// practiceId is checked against newIISubjectTypeAndCode and newTcrUsername by the service;
		/// this wrapper returns its ResultItemList as is.
		/// </summary>
		public ResultItemList PracticeCheckChangeInvoiceIssuerOrCro(string idstudio, string operatorUsername, int practiceId, string newIISubjectTypeAndCode, string newTcrUsername)
		{
			try
			{
				return this.pfGetProxy(false).PracticeCheckChangeInvoiceIssuerOrCro(idstudio, operatorUsername, practiceId, newIISubjectTypeAndCode, newTcrUsername);
			}
			catch (CommunicationException _exc)
			{
				using (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).PracticeCheckChangeInvoiceIssuerOrCro(idstudio, operatorUsername, practiceId, newIISubjectTypeAndCode, newTcrUsername);
				}
			}
		}

		/// <summary>
		/// Ten arguments are forwarded by position, and the catch block repeats the identical list,
		/// so adding or reordering a parameter means changing both calls.
		/// </summary>
		public RetNuovaPratica GeneraPratica(string StudioID, string UserName, Pratica pPraticaTo, int IdPraticaFrom, EnumInsPratica pTipoGen, bool AlsoDoc, bool AlsoScad, DataTable dtAnnidate, ArrayList pTemplateList, RenewalObj pRenewalObj)
		{
			try
			{
				// AlsoDoc and AlsoScad are both bool, so a swap between them would compile
				// silently; keep this call and the retry below in the same order.
				return this.pfGetProxy(false).GeneraPratica(StudioID, UserName, pPraticaTo, IdPraticaFrom,pTipoGen, AlsoDoc, AlsoScad, dtAnnidate, pTemplateList, pRenewalObj);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GeneraPratica(StudioID, UserName, pPraticaTo, IdPraticaFrom, pTipoGen, AlsoDoc, AlsoScad, dtAnnidate, pTemplateList, pRenewalObj);
				}

			}
		}

		/// <summary>
		/// pQry is not read here, so a null query object is passed on for the service to handle.
		/// </summary>
		public ArrayList GetOperatoriPratica(string pStudio, OperatoriPraticaQry pQry)
		{
			try
			{
				return this.pfGetProxy(false).GetOperatoriPratica(pStudio, pQry);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetOperatoriPratica(pStudio, pQry);
				}

			}
		}
		
		/// <summary>
		/// Returns the ArrayList for a single client id; GetAdempimentiClienteEx below covers a
		/// list of clients.
		/// </summary>
		public ArrayList GetAdempimentiCliente(string pIdStudio, string pIdCliente)
		{
			try
			{
				return this.pfGetProxy(false).GetAdempimentiCliente(pIdStudio, pIdCliente);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetAdempimentiCliente(pIdStudio, pIdCliente);
				}

			}
		}
		
        /// <summary>
        /// Takes a list of client ids plus iiSubjectTypeAndCode and returns a Hashtable instead of
        /// an ArrayList; its keys and values are whatever the service puts in it.
        /// </summary>
        public Hashtable GetAdempimentiClienteEx(string pIdStudio, string iiSubjectTypeAndCode, System.Collections.ArrayList pIdCliente)
		{
			try
			{
                return this.pfGetProxy(false).GetAdempimentiClienteEx(pIdStudio, iiSubjectTypeAndCode, pIdCliente);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetAdempimentiClienteEx(pIdStudio, iiSubjectTypeAndCode, pIdCliente);
				}

			}
		}
		
		/// <summary>
		/// Attivita is the alias declared in the using directives for
		/// VALLAREX.Cosmo.Interop.Struttura.Attivita. The int returned by the service is passed
		/// back unchanged.
		/// </summary>
		public int InsertAttivita(string pIdStudio, Attivita pAttivita)
		{
			try
			{
				return this.pfGetProxy(false).InsertAttivita(pIdStudio, pAttivita);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).InsertAttivita(pIdStudio, pAttivita);
				}
			}

		}

		/// <summary>
		/// Lavoro is likewise the alias for VALLAREX.Cosmo.Interop.Struttura.Lavoro, and the int
		/// from the service is returned as is.
		/// </summary>
		public int InsertLavoro(string pIdStudio, Lavoro pLavoro)
		{
			try
			{
				return this.pfGetProxy(false).InsertLavoro(pIdStudio, pLavoro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).InsertLavoro(pIdStudio, pLavoro);
				}

			}
		}


		/// <summary>
		/// pDf and pNrilevante travel with pIdPratica and pIdAtt to both attempts. A false result
		/// from the service is returned as a value, not treated as a failure, so no retry follows
		/// it.
		/// </summary>
		public bool UpdateStatoAttivita(int pIdPratica, int pIdAtt, DateTime pDf, bool pNrilevante)
		{

			try
			{
				return this.pfGetProxy(false).UpdateStatoAttivita(pIdPratica, pIdAtt, pDf, pNrilevante);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateStatoAttivita(pIdPratica, pIdAtt, pDf, pNrilevante);
				}
			}
		}


		/// <summary>
		/// Only a CommunicationException triggers the second call; a normal false from the service
		/// is returned at once.
		/// </summary>
		public bool UpdateSequenzaAttivita(int pIdPratica, int pIdAtt, int pSeq)
		{
			try
			{
				return this.pfGetProxy(false).UpdateSequenzaAttivita(pIdPratica, pIdAtt, pSeq);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateSequenzaAttivita(pIdPratica, pIdAtt, pSeq);
				}

			}
		}


		/// <summary>
		/// Same shape as UpdateSequenzaAttivita with pIdLav added between pIdAtt and pSeq; all four
		/// ints must stay in this order on both calls.
		/// </summary>
		public bool UpdateSequenzaLavoro(int pIdPratica, int pIdAtt, int pIdLav, int pSeq)
		{

			try
			{
				return this.pfGetProxy(false).UpdateSequenzaLavoro(pIdPratica, pIdAtt, pIdLav, pSeq);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateSequenzaLavoro(pIdPratica, pIdAtt, pIdLav, pSeq);
				}

			}
		}

		/// <summary>
		/// Parameterless like GetTipoRicorrenza, but returns a DataTable.
		/// </summary>
		public DataTable GetUIC()
		{
			try
			{
				return this.pfGetProxy(false).GetUIC();
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetUIC();
				}

			}
		}
        #region Activity Task Type
        /// <summary>
        /// The ActivityTaskType operations all take idstudio and operatorUsername first, then the
        /// values for the row they touch.
        /// </summary>
        public DataTable ActivityTaskTypeGet(string idstudio, string operatorUsername)
		{
            try
            {
                return this.pfGetProxy(false).ActivityTaskTypeGet(idstudio, operatorUsername);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).ActivityTaskTypeGet(idstudio, operatorUsername);
                }
            }
		}

        /// <summary>
        /// The int from the service is returned without being checked, so callers interpret its
        /// meaning.
        /// </summary>
        public int ActivityTaskTypeInsert(string idstudio, string operatorUsername, string codice, string descrizione)
		{
            try
            {
                return this.pfGetProxy(false).ActivityTaskTypeInsert(idstudio, operatorUsername, codice, descrizione);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).ActivityTaskTypeInsert(idstudio, operatorUsername, codice, descrizione);
                }
            }
		}

        /// <summary>
        /// oldcodice and codice are separate strings of the same type, so their order matters on
        /// both the first call and the retry.
        /// </summary>
        public int ActivityTaskTypeUpdate(string idstudio, string operatorUsername, string oldcodice, string codice, string descrizione)
		{
            try
            {
                return this.pfGetProxy(false).ActivityTaskTypeUpdate(idstudio, operatorUsername, oldcodice, codice, descrizione);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).ActivityTaskTypeUpdate(idstudio, operatorUsername, oldcodice, codice, descrizione);
                }
            }
		}

        /// <summary>
        /// Only codice identifies the row to delete; the result is the service's int, passed back
        /// unchanged.
        /// </summary>
        public int ActivityTaskTypeDelete(string idstudio, string operatorUsername, string codice)
		{
            try
            {
                return this.pfGetProxy(false).ActivityTaskTypeDelete(idstudio, operatorUsername, codice);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).ActivityTaskTypeDelete(idstudio, operatorUsername, codice);
                }
            }
		}

        #endregion

		/// <summary>
		/// Sends one OperatorePraticheRigoContratto per call; OperatorPracticeInsertAll below sends
		/// a whole collection.
		/// </summary>
		public int OperatorePraticaInsert(string pIdStudio, OperatorePraticheRigoContratto pOperatore)
		{
			try
			{
				return this.pfGetProxy(false).OperatorePraticaInsert(pIdStudio, pOperatore);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).OperatorePraticaInsert(pIdStudio, pOperatore);
				}
			}

		}

        /// <summary>
        /// The whole collection goes in one call, so when a CommunicationException triggers the
        /// retry, the full pArrayOperatori is sent again, not just part of it.
        /// </summary>
        public void OperatorPracticeInsertAll(string pIdStudio, ICollection pArrayOperatori)
        {
            try
            {
                this.pfGetProxy(false).OperatorPracticeInsertAll(pIdStudio, pArrayOperatori);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    this.pfGetProxy(true).OperatorPracticeInsertAll(pIdStudio, pArrayOperatori);
                }
            }
        }

		/// <summary>
		/// Unlike GetOperatoriPratica, this takes no studio id separately; everything needed
		/// travels inside pOperatore, and the result is a DataTable.
		/// </summary>
		public DataTable GetOperatoriPratiche(OperatoriPraticaQry pOperatore)
		{
			try
			{
				return this.pfGetProxy(false).GetOperatoriPratiche(pOperatore);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetOperatoriPratiche(pOperatore);
				}
			}
		}

		/// <summary>
		/// idPratica comes first here while idStudio comes second, the reverse of most methods in
		/// this file; keep that order on both calls.
		/// </summary>
		public bool DeleteOperatoriPratica(int idPratica, string idStudio, string username)
		{
			try
			{
				return this.pfGetProxy(false).DeleteOperatoriPratica(idPratica, idStudio, username);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).DeleteOperatoriPratica(idPratica, idStudio, username);
				}
			}
		}
		
		/// <summary>
		/// Returns the service's bool for the triple of idPratica, idStudio and username; a false
		/// answer is a normal result, not an error.
		/// </summary>
		public bool CheckIsRespPratica(int idPratica, string idStudio, string username)
		{
			try
			{
				return this.pfGetProxy(false).CheckIsRespPratica(idPratica, idStudio, username);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).CheckIsRespPratica(idPratica, idStudio, username);
				}
			}
		}

		/// <summary>
		/// The int returned is the service's answer for pIdPratica and pIdAtt; this wrapper applies
		/// no bounds to it.
		/// </summary>
		public int GetLavoriAperti(int pIdPratica, int pIdAtt)
		{
			try
			{
				return this.pfGetProxy(false).GetLavoriAperti(pIdPratica, pIdAtt);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetLavoriAperti(pIdPratica, pIdAtt);
				}
			}

		}

		/// <summary>
		/// pOperatore is sent along with pIdStudio and pIdPratica; the DataTable from the service
		/// is returned without filtering here.
		/// </summary>
		public DataTable GetOperAttivitaLavoro(string pIdStudio, int pIdPratica, string pOperatore)
		{
            try
            {
                return this.pfGetProxy(false).GetOperAttivitaLavoro(pIdStudio, pIdPratica, pOperatore);
            }
            catch (CommunicationException _exc)
            {
                using (TraceContext _tc = new TraceContext())
                {
                    _tc.TraceError(_exc, TraceEventType.Warning);
                    return this.pfGetProxy(true).GetOperAttivitaLavoro(pIdStudio, pIdPratica, pOperatore);
                }

            }
		}

		/// <summary>
		/// GetFiltri, InsertFiltro, UpdateFiltro and DeleteFiltro each take a single Filtro and
		/// share the same try-then-retry shape.
		/// </summary>
		public DataTable GetFiltri(Filtro pFiltro)
		{
			try
			{
				return this.pfGetProxy(false).GetFiltri(pFiltro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetFiltri(pFiltro);
				}

			}
		}


		/// <summary>
		/// The bool result is passed back as is; the wrapper does not treat false as a reason to
		/// retry.
		/// </summary>
		public bool InsertFiltro(Filtro pFiltro)
		{
			try
			{
				return this.pfGetProxy(false).InsertFiltro(pFiltro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).InsertFiltro(pFiltro);
				}
			}
		}

		public bool UpdateFiltro(Filtro pFiltro)
		{
			try
			{
				return this.pfGetProxy(false).UpdateFiltro(pFiltro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateFiltro(pFiltro);
				}
			}
		}

		public bool DeleteFiltro(Filtro pFiltro)
		{
			try
			{
				return this.pfGetProxy(false).DeleteFiltro(pFiltro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).DeleteFiltro(pFiltro);
				}
			}
		}

		/// <summary>
		/// pCosto and pRicavo are float and are forwarded without rounding or range checks.
		/// </summary>
		public bool UpdateDatiEconomiciOperatore(Pratica pPratica, string pUsername, float pCosto, float pRicavo)
		{
			try
			{
				return this.pfGetProxy(false).UpdateDatiEconomiciOperatore(pPratica, pUsername, pCosto, pRicavo);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).UpdateDatiEconomiciOperatore(pPratica, pUsername, pCosto, pRicavo);
				}

			}
		}

		/// <summary>
		/// Se tutti i parametri di ricerca sono a 0, torna i dati economici di tutta la pratica
		/// </summary>
		public DataTable GetDatiEconomici(string pIdStudio, int pidPratica, int pidAttivita, int pidLavoro)
		{
			// The wildcard rule in the summary above is applied by the service; this wrapper
			// forwards 0 like any other id.
			try
			{
				return this.pfGetProxy(false).GetDatiEconomici(pIdStudio, pidPratica, pidAttivita, pidLavoro);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).GetDatiEconomici(pIdStudio, pidPratica, pidAttivita, pidLavoro);
				}

			}
		}


		#region Archivio pratiche paginato
		/// <summary>
		/// torna la dataview per la pagina indicata tramite i filtri specificati e l'id operatore
		/// </summary>
		public DataTable NEWGotoPratichePaged(int pPage, int pRecordxPage, string pIdStudio,string idoperatore, FiltroPraticheQry pFiltroPratiche)
		{

			// pPage and pRecordxPage are passed exactly as given; this wrapper does not check them
			// for zero or negative values.
			try
			{
				return this.pfGetProxy(false).NEWGotoPratichePaged(pPage, pRecordxPage, pIdStudio,idoperatore,pFiltroPratiche);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).NEWGotoPratichePaged(pPage, pRecordxPage, pIdStudio, idoperatore, pFiltroPratiche);
				}

			}
		}
		/// <summary>
		/// Torna un datatable con gli Id delle pratiche estratte tramite i filtri specificati
		/// </summary>
		public DataTable NEWPratichePagedGetIds(string pIdStudio,string idoperatore, FiltroPraticheQry pFiltroPratiche)
		{
			// Takes the same studio, operator and filter as NEWGotoPratichePaged but no page
			// arguments.
			try
			{
				return this.pfGetProxy(false).NEWPratichePagedGetIds(pIdStudio, idoperatore, pFiltroPratiche);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).NEWPratichePagedGetIds(pIdStudio, idoperatore, pFiltroPratiche);
				}

			}
		}
		/// <summary>
		/// torna il numero di pagine
		/// </summary>
		public int NEWGetNrPratichePaged(int pPage,int pRecordxPage, string pStudio,FiltroPraticheQry pFiltroPratiche)
		{
			// pStudio here takes the place of pIdStudio in the other paged calls, and no operator
			// id is sent with this request.
			try
			{
				return this.pfGetProxy(false).NEWGetNrPratichePaged(pPage, pRecordxPage, pStudio, pFiltroPratiche);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).NEWGetNrPratichePaged(pPage, pRecordxPage, pStudio, pFiltroPratiche);
				}

			}
		}
		/// <summary>
		/// torna la pagina l'offset per pagina di un record secondo i parametri predisposti
		/// </summary>
		public int NEWGetPageFromRecord(Pratica pRecord, int pRecordxPage, string pStudio, FiltroPraticheQry pFiltroPratiche)
		{
			// pRecord is a whole Pratica object rather than an id; both attempts send the same
			// instance, along with the page size and filter.
			try
			{
				return this.pfGetProxy(false).NEWGetPageFromRecord(pRecord, pRecordxPage, pStudio, pFiltroPratiche);
			}
			catch (CommunicationException _exc)
			{
				using  (TraceContext _tc = new TraceContext())
				{
					_tc.TraceError(_exc, TraceEventType.Warning);
					return this.pfGetProxy(true).NEWGetPageFromRecord(pRecord, pRecordxPage, pStudio, pFiltroPratiche);
				}

			}
		}
		#endregion


		#endregion

		
	}

}
