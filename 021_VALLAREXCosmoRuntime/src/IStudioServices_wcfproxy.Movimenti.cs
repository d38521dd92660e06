/*
 * Forwards each operation of this partial proxy class to a remote service endpoint obtained from
 * pfGetProxy, and adds one recovery attempt per call. Every method has the same shape: ask
 * pfGetProxy with false, invoke the same-named operation with the arguments unchanged, and return
 * its result untouched. On a CommunicationException the error is traced as a warning inside a
 * TraceContext, pfGetProxy is asked again with true, and the operation is invoked a second time.
 * Only one retry is made, and no state is kept here beyond whatever pfGetProxy manages.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using VALLAREX.Cosmo.Interop;
using System.Data;
using System.Collections;
using VALLAREX.Utils.Trace;
using System.Diagnostics;



namespace VALLAREX.Cosmo.Runtime
{
	public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
	{
		/// <summary>
		/// The DataTable is returned exactly as the service hands it back; neither attempt
		/// inspects, filters or copies it. WCF's FaultException derives from
		/// CommunicationException, so a fault reported by the service also takes the retry path,
		/// not only a broken channel.
		/// </summary>
		public DataTable getDocumentiModello(DocumentoStudio pDoc, bool allTreeDocument)
		{
			try {
				// The first attempt always uses pfGetProxy(false); the true variant is used only
				// after a CommunicationException.
				var proxy = pfGetProxy(false);
				return proxy.getDocumentiModello(pDoc, allTreeDocument);
			} catch (CommunicationException e) {
				// The TraceContext is disposed only after the retry returns or throws, so the
				// second attempt runs inside the same trace scope as the logged error.
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					// Logged at Warning level because the call is still attempted again; if the
					// retry succeeds, the caller never sees the first exception.
					tc.TraceError(e, TraceEventType.Warning);

					// An exception thrown by this second attempt is not caught, because it is
					// raised inside the catch block. It therefore reaches the caller, and no
					// further retry follows.
					var proxy = pfGetProxy(true);
					return proxy.getDocumentiModello(pDoc, allTreeDocument);
				}
			}
		}
        /// <summary>
        /// The int is produced by the service from pTabella, pIdPratica and pIdAtt; nothing is
        /// computed locally. Exceptions other than CommunicationException, such as a
        /// TimeoutException, skip the retry and propagate at once.
        /// </summary>
        public int getMaxIdModelli(IdTabella pTabella, int pIdPratica, int pIdAtt)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.getMaxIdModelli(pTabella, pIdPratica, pIdAtt);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.getMaxIdModelli(pTabella, pIdPratica, pIdAtt);
				}
			}
		}

		#region -------------------------------- Service CODE ------------------------------------------------
		/// <summary>
		/// On the retry the same pModelloLavoro instance and identifiers are sent again unchanged.
		/// The bool returned comes from whichever attempt completes.
		/// </summary>
		public bool DeleteModelloLavoro(string pIdStudio, string operatorUsername, StrutturaModelloPratica.Lavoro pModelloLavoro)
		{
			try {
				var proxy = pfGetProxy(false);
				// The returned bool is passed straight through; a false result is not treated as a
				// failure and does not trigger the retry.
				return proxy.DeleteModelloLavoro(pIdStudio, operatorUsername, pModelloLavoro);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.DeleteModelloLavoro(pIdStudio, operatorUsername, pModelloLavoro);
				}
			}
		}
		/// <summary>
		/// The target is identified only by idPratica and idAttivita, together with the studio id
		/// and operator name, all forwarded as plain values.
		/// </summary>
		public bool DeleteModelloAttivita(string pIdStudio, string operatorUsername, int idPratica, int idAttivita)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.DeleteModelloAttivita(pIdStudio, operatorUsername, idPratica, idAttivita);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.DeleteModelloAttivita(pIdStudio, operatorUsername, idPratica, idAttivita);
				}
			}
		}
		#endregion ---------------------------- Service CODE ------------------------------------------------


		#region --------------------------------- Interop.IServicesStudio ----------------------------
		/// <summary>
		/// Only the numeric idTemplateId selects what the service acts on. As with the other calls,
		/// the bool result is returned without local interpretation.
		/// </summary>
		public bool TemplateDeleteAllVersions(string idstudio, string operatorUsername, int idTemplateId)
		{
			try {
				var proxy = pfGetProxy(false);
				// Only a CommunicationException from this line leads to the second call; a false
				// return is simply handed back.
				return proxy.TemplateDeleteAllVersions(idstudio, operatorUsername, idTemplateId);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TemplateDeleteAllVersions(idstudio, operatorUsername, idTemplateId);
				}
			}

			
		}

		

		#endregion --------------------------------- Interop.IServicesStudio ----------------------------

		

		



		/// <summary>
		/// Unlike most operations here, no operator name is passed; the three string identifiers
		/// are forwarded as given, including null or empty values.
		/// </summary>
		public DataTable GetOperazioneModello(string idservizio, string idapplicativo, string idadempimento)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetOperazioneModello(idservizio, idapplicativo, idadempimento);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetOperazioneModello(idservizio, idapplicativo, idadempimento);
				}
			}

		}



		
		
        /// <summary>
        /// The extra pair of braces around the try only opens an inner block scope. The retry
        /// behaviour is the same as in the other methods.
        /// </summary>
        public ThemeList GetFullTree(String pIdStudio, string operatorUsername, FiltroModelliQry pFmq)
		{
			{
				try {
					var proxy = pfGetProxy(false);
					// pFmq is forwarded by reference to the proxy call; it is not validated or
					// copied here.
					return proxy.GetFullTree(pIdStudio, operatorUsername, pFmq);
				} catch (CommunicationException e) {
					using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
						tc.TraceError(e, TraceEventType.Warning);

						var proxy = pfGetProxy(true);
						return proxy.GetFullTree(pIdStudio, operatorUsername, pFmq);
					}
				}
			}
		}

		

		


		
		
		/// <summary>
		/// No sorting is done here: pSortField is only forwarded, so the order of the returned
		/// ThemeTreeDataTable depends entirely on what the service sends back.
		/// </summary>
		public ThemeTreeDataTable GetTemiTree(String pIdStudio, FiltroModelliQry pFmq, ThemeTreeDataTable.SortFieldEnum pSortField)
		{
			{
				try {
					var proxy = pfGetProxy(false);
					return proxy.GetTemiTree(pIdStudio, pFmq, pSortField);
				} catch (CommunicationException e) {
					using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
						tc.TraceError(e, TraceEventType.Warning);

						var proxy = pfGetProxy(true);
						return proxy.GetTemiTree(pIdStudio, pFmq, pSortField);
					}
				}
			}
		}

		

		


		


		

		

		/// <summary>
		/// The qry object is passed unchanged on both attempts, so any property set by the caller
		/// applies equally to the retry.
		/// </summary>
		public TemplateOperatorList TemplateOperatorGet(String studioId, string operatorUsername, TemplateOperatorQry qry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.TemplateOperatorGet(studioId, operatorUsername, qry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TemplateOperatorGet(studioId, operatorUsername, qry);
				}
			}
		}

		

		/// <summary>
		/// The untyped ArrayList is forwarded as it is; its element types are not checked locally,
		/// so any mismatch surfaces only from the proxy call.
		/// </summary>
		public TemplateServiceCodeSetResult TemplateOperatorSet(String studioId, string operatorUsername, ArrayList list)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.TemplateOperatorSet(studioId, operatorUsername, list);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TemplateOperatorSet(studioId, operatorUsername, list);
				}
			}
		}

		

		/// <summary>
		/// This method takes the same query type as OperatorFromTemplateGetBestFit below. This one
		/// returns a TemplateOperatorResult, while the other returns a single TemplateOperator.
		/// </summary>
		public TemplateOperatorResult OperatorFromTemplateGetAll(String studioId, string operatorUsername, TemplateOperatorAvailableQry qry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.OperatorFromTemplateGetAll(studioId, operatorUsername, qry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.OperatorFromTemplateGetAll(studioId, operatorUsername, qry);
				}
			}
		}

		

		/// <summary>
		/// The single TemplateOperator comes from the service as it is; a null result is returned
		/// to the caller, not retried.
		/// </summary>
		public TemplateOperator OperatorFromTemplateGetBestFit(String studioId, string operatorUsername, TemplateOperatorAvailableQry qry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.OperatorFromTemplateGetBestFit(studioId, operatorUsername, qry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.OperatorFromTemplateGetBestFit(studioId, operatorUsername, qry);
				}
			}
		}

		

		
		#region Movimenti
		
		/// <summary>
		/// pQrys carries several queries in one ArrayList, and the ArrayList result is handed back
		/// unchanged. An empty or null list is forwarded without a local check.
		/// </summary>
		public ArrayList SearchMovimenti(string pIdStudio, String pOperatoreConnesso, ArrayList pQrys)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SearchMovimenti(pIdStudio, pOperatoreConnesso, pQrys);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SearchMovimenti(pIdStudio, pOperatoreConnesso, pQrys);
				}
			}

		}

		/// <summary>
		/// The result is exposed only as a non-generic ICollection, so callers must cast its
		/// elements themselves.
		/// </summary>
		public ICollection GetMovimenti(String pIdStudio, string pOperatoreConnesso, MovimentoQry pMovimentiQry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetMovimenti(pIdStudio, pOperatoreConnesso, pMovimentiQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetMovimenti(pIdStudio, pOperatoreConnesso, pMovimentiQry);
				}
			}
		}

		/// <summary>
		/// pMovimenti and pMovementSetParams travel together on both attempts. The ResultItem
		/// reports the service's outcome, and this method does not examine it.
		/// </summary>
		public ResultItem SetMovimenti(String pIdStudio, string pIdOperatoreConnesso, ICollection pMovimenti, MovementSetParams pMovementSetParams)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetMovimenti(pIdStudio, pIdOperatoreConnesso, pMovimenti, pMovementSetParams);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetMovimenti(pIdStudio, pIdOperatoreConnesso, pMovimenti, pMovementSetParams);
				}
			}
		}

		/// <summary>
		/// This variant takes only the studio id and the collection, with no operator or
		/// parameters. Its ResultItem comes from the same proxy and passes through unchanged.
		/// </summary>
		public ResultItem SetMovimentiCheck(String pIdStudio, ICollection pMovimenti)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetMovimentiCheck(pIdStudio, pMovimenti);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetMovimentiCheck(pIdStudio, pMovimenti);
				}
			}
		}

		/// <summary>
		/// This overload and the next share the name UpdateTime. The C# compiler picks between them
		/// from the type of the fourth argument, either the SourceEnum value or an
		/// UpdateTimeTestParams object.
		/// </summary>
		public RIMovimentoStatusUpdateTime UpdateTime (String pIdStudio, string pIdOperatoreConnesso, int pIdPratica, UpdateTimeReadParams.SourceEnum source)
		{
			try {
				var proxy = pfGetProxy(false);
                return proxy.UpdateTime(pIdStudio, pIdOperatoreConnesso, pIdPratica, source);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.UpdateTime(pIdStudio, pIdOperatoreConnesso, pIdPratica, source);
				}
			}
		}

		/// <summary>
		/// Same retry pattern as the SourceEnum overload, but the fourth argument is an
		/// UpdateTimeTestParams instance; a null pParams still binds here only if the caller casts
		/// it.
		/// </summary>
		public RIMovimentoStatusUpdateTime UpdateTime(String pIdStudio, String pIdOperatoreConnesso, int pIdPratica, UpdateTimeTestParams pParams)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.UpdateTime(pIdStudio, pIdOperatoreConnesso, pIdPratica, pParams);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.UpdateTime(pIdStudio, pIdOperatoreConnesso, pIdPratica, pParams);
				}
			}

		}

		/// <summary>
		/// pListOfAttivita is a non-generic ICollection forwarded untouched; an empty collection
		/// still produces a remote call.
		/// </summary>
		public ResultItem CloseAttivita(string pIdStudio, string pOperatorUsername, ICollection pListOfAttivita)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.CloseAttivita(pIdStudio, pOperatorUsername, pListOfAttivita);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.CloseAttivita(pIdStudio, pOperatorUsername, pListOfAttivita);
				}
			}
		}

		/// <summary>
		/// This is the only operation in the movements region that takes no studio or operator
		/// identifier, just the collection.
		/// </summary>
		public ResultItem ClosePractice(ICollection pListOfPratica)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.ClosePractice(pListOfPratica);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.ClosePractice(pListOfPratica);
				}
			}
		}


		#endregion Movimenti

		#region -------------------------- Movimenti parcellati (PFItaliaService.GetInvoicePriceList) ----------
		/// <summary>
		/// MovimentiParcellati is returned directly from the proxy, with no aggregation or
		/// conversion applied here.
		/// </summary>
		public MovimentiParcellati GetMovimentiParcellati(String pIdStudio, string pIdOperatoreConnesso, MovimentoParcellatoQry pQry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetMovimentiParcellati(pIdStudio, pIdOperatoreConnesso, pQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetMovimentiParcellati(pIdStudio, pIdOperatoreConnesso, pQry);
				}
			}
		}
		#endregion -------------------------- Movimenti parcellati (PFItaliaService.GetInvoicePriceList) ----------

		#region -------------------------- Rapportino (gestione delle ore) ----------------------

		/// <summary>
		/// The RapportinoQry is the only filter; paging or limits, if any, are applied by the
		/// service rather than in this method.
		/// </summary>
		public ICollection GetRapportini(String pIdStudio, string pOperatoreConnesso, RapportinoQry pRapportiniQry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetRapportini(pIdStudio, pOperatoreConnesso, pRapportiniQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetRapportini(pIdStudio, pOperatoreConnesso, pRapportiniQry);
				}
			}


		}

		/// <summary>
		/// This method has the same shape as GetRapportini but takes a RapportinoStatQry. Its
		/// ICollection result is passed through untyped.
		/// </summary>
		public ICollection GetRapportiniStat(String pIdStudio, string pOperatoreConnesso, RapportinoStatQry pRapportiniQry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetRapportiniStat(pIdStudio, pOperatoreConnesso, pRapportiniQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetRapportiniStat(pIdStudio, pOperatoreConnesso, pRapportiniQry);
				}
			}


		}

		/// <summary>
		/// This method reuses MovementSetParams, the same parameter type as SetMovimenti, and sends
		/// the same ICollection instance on both attempts.
		/// </summary>
		public ResultItem SetRapportini(String pIdStudio, string pOperatoreConnesso, ICollection pRapportini, MovementSetParams pMovementSetParams)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetRapportini(pIdStudio, pOperatoreConnesso, pRapportini, pMovementSetParams);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetRapportini(pIdStudio, pOperatoreConnesso, pRapportini, pMovementSetParams);
				}
			}


		}

		/// <summary>
		/// pGiorno is a long forwarded without conversion or range check; how it encodes a day is
		/// decided outside this class.
		/// </summary>
		public ICollection GetRapportiniGiorno(String pIdStudio, string pOperatoreConnesso, string pOperatore, long pGiorno)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetRapportiniGiorno(pIdStudio, pOperatoreConnesso, pOperatore, pGiorno);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetRapportiniGiorno(pIdStudio, pOperatoreConnesso, pOperatore, pGiorno);
				}
			}


		}

		/// <summary>
		/// This method mirrors GetRapportiniGiorno in its parameters, with both the connected
		/// operator and the target operator forwarded.
		/// </summary>
		public ICollection GetLavoriGiorno(String pIdStudio, string pOperatoreConnesso, string pOperatore, long pGiorno)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetLavoriGiorno(pIdStudio, pOperatoreConnesso, pOperatore, pGiorno);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetLavoriGiorno(pIdStudio, pOperatoreConnesso, pOperatore, pGiorno);
				}
			}


		}

		/// <summary>
		/// pFromDay and pToDay are forwarded as they are; nothing here checks that pFromDay does
		/// not exceed pToDay.
		/// </summary>
		public ResultItem SetRapportinoStatus(string pIdStudio, string pUsername, long pFromDay, long pToDay, RapportinoStatus pRapportinoStatus)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetRapportinoStatus(pIdStudio, pUsername, pFromDay, pToDay, pRapportinoStatus);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetRapportinoStatus(pIdStudio, pUsername, pFromDay, pToDay, pRapportinoStatus);
				}
			}
		}

		/// <summary>
		/// The RapportinoStatus value for the single day pDay is returned exactly as it was
		/// received.
		/// </summary>
		public RapportinoStatus GetRapportinoStatus(string pIdStudio, string pUsername, long pDay)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetRapportinoStatus(pIdStudio, pUsername, pDay);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetRapportinoStatus(pIdStudio, pUsername, pDay);
				}
			}
		}

		#endregion -------------------- Rapportino (gestione delle ore) ----------------------

		#region Cassa Banca

		/// <summary>
		/// pOperatore and pQry are passed through, and the ICollection result keeps its runtime
		/// element type, which is unknown to this code.
		/// </summary>
		public ICollection GetCassaBanca(string pIdStudio, string pOperatore, CassaBancaQry pQry) 
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetCassaBanca(pIdStudio, pOperatore, pQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetCassaBanca(pIdStudio, pOperatore, pQry);
				}
			}

		}

		#endregion Cassa banca


		#region fine cella

		/// <summary>
		/// The int result is the service's answer for one operator on one pIdPratica; no default is
		/// substituted when a call fails.
		/// </summary>
		public int GetOperatorInMovimenti(String pIdStudio, int pIdPratica, string pIdOperatore)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetOperatorInMovimenti(pIdStudio, pIdPratica, pIdOperatore);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetOperatorInMovimenti(pIdStudio, pIdPratica, pIdOperatore);
				}
			}

		}

		/// <summary>
		/// The TaskRelevantUpdate object is forwarded whole, and any validation of its fields
		/// happens outside this method.
		/// </summary>
		public ResultItem SetNotRelevant(string pIdStudio, string pIdOperatoreConnesso, TaskRelevantUpdate pTaskRelevantUpdate)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetNotRelevant(pIdStudio, pIdOperatoreConnesso, pTaskRelevantUpdate);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetNotRelevant(pIdStudio, pIdOperatoreConnesso, pTaskRelevantUpdate);
				}
			}
		}

		/// <summary>
		/// This method has the same structure as SetNotRelevant, but carries a TaskStatusUpdate.
		/// The ResultItem is not inspected.
		/// </summary>
		public ResultItem SetTaskStatus(string pIdStudio, string pIdOperatoreConnesso, TaskStatusUpdate pTaskStatus)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.SetTaskStatus(pIdStudio, pIdOperatoreConnesso, pTaskStatus);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.SetTaskStatus(pIdStudio, pIdOperatoreConnesso, pTaskStatus);
				}
			}
		}
		#endregion fine cella

		#region TransferMovement
		/// <summary>
		/// This method accepts the TransferMovementQryList type that TransferMovementListPrepare
		/// returns, so a prepared list can be passed straight in. The result list comes back
		/// unchanged.
		/// </summary>
		public TransferMovementResultList TransferMovement(string pIdStudio, string pIdOperatore, TransferMovementQryList pQueryList)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.TransferMovement(pIdStudio, pIdOperatore, pQueryList);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TransferMovement(pIdStudio, pIdOperatore, pQueryList);
				}
			}
		}

		/// <summary>
		/// The ArrayList result is returned as it is; callers must know its element type, because
		/// no typing is applied here.
		/// </summary>
		public ArrayList TransferGetMovement(string pIdStudio, string pIdOperatore, TransferMovementPresentationQry pQuery)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.TransferGetMovement(pIdStudio, pIdOperatore, pQuery);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TransferGetMovement(pIdStudio, pIdOperatore, pQuery);
				}
			}
		}

		/// <summary>
		/// The parameter is named pOperatorId here rather than pIdOperatore, but it takes the same
		/// position and is forwarded the same way.
		/// </summary>
		public TransferMovementQryList TransferMovementListPrepare(string pIdStudio, string pOperatorId, TransferMovementPrepareQry pQuery)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.TransferMovementListPrepare(pIdStudio, pOperatorId, pQuery);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.TransferMovementListPrepare(pIdStudio, pOperatorId, pQuery);
				}
			}
		}
		#endregion -------------------------- TransferMovement ----------------------


		#region Movement exclude window
		/// <summary>
		/// qry is passed on both attempts, and the ArrayList result is returned without filtering.
		/// </summary>
		public ArrayList MovementExcludeGet(string pIdStudio, string pOperatorId, MovementExcludeQry qry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.MovementExcludeGet(pIdStudio, pOperatorId, qry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.MovementExcludeGet(pIdStudio, pOperatorId, qry);
				}
			}
		}

		#endregion Movement exclude window

		#region -------------------------------- Parcellazione SostitutoAcconti ------------------------

		/// <summary>
		/// The return type is written fully qualified as VALLAREX.Cosmo.Interop.SoggettiFatturanti;
		/// the object itself is handed back unchanged.
		/// </summary>
		public VALLAREX.Cosmo.Interop.SoggettiFatturanti GetInvoiceIssuerSA(string pIdStudio, String pOperatoreConnesso, SoggettoFatturanteSAQry pQry)
		{
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetInvoiceIssuerSA(pIdStudio, pOperatoreConnesso, pQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetInvoiceIssuerSA(pIdStudio, pOperatoreConnesso, pQry);
				}
			}
		}

		#endregion -------------------------------- Parcellazione SostitutoAcconti ------------------------

		/// <summary>
		/// Ottiene il listino prezzi nel formato definito dal sistema esterno per il soggetto fatturante in <paramref name="pQry"/>.
		/// </summary>
		public string GetInvoiceIssuerPriceList(string pIdStudio, InvoiceIssuerPriceListQry pQry)
		{
			// The string is returned exactly as the service produces it; this method neither
			// parses nor validates its format.
			try {
				var proxy = pfGetProxy(false);
				return proxy.GetInvoiceIssuerPriceList(pIdStudio, pQry);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.GetInvoiceIssuerPriceList(pIdStudio, pQry);
				}
			}
		}

		#region Export







		/// <summary>
		/// Esporta i movimenti di parcellazione
		/// </summary>
		public BillingReportExtractResult BillingReportExtract(
			string studioid,
			string operatorUsername,
			BillingReportExtractQuery qry,
			BillingReportExtractParam par)
		{
			// Both qry and par are forwarded together on each attempt, and the
			// BillingReportExtractResult is passed back to the caller untouched.
			try {
				var proxy = pfGetProxy(false);
				return proxy.BillingReportExtract(studioid, operatorUsername, qry, par);
			} catch (CommunicationException e) {
				using (var tc = new VALLAREX.Utils.Trace.TraceContext()) {
					tc.TraceError(e, TraceEventType.Warning);

					var proxy = pfGetProxy(true);
					return proxy.BillingReportExtract(studioid, operatorUsername, qry, par);
				}
			}
		}

		#endregion Export

	}
}
