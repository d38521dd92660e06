/*
 * Forwards each call in this part of the class to the object returned by pfGetProxy(false),
 * passing every argument through unchanged and returning that object's result as it comes back.
 * When the first call throws a CommunicationException, the method traces the exception at Warning
 * level inside a TraceContext and makes the same call once more on the object returned by
 * pfGetProxy(true). The second attempt has no handler, so any failure there reaches the caller.
 * Exceptions of any other type from the first attempt skip both the trace and the retry. The
 * methods keep no state of their own, and none needs another to be called first.
 */
using System.ServiceModel;
using System.Collections;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	public partial class IStudioServices_wcfproxy : IStudioServices, IARKManagerDirezioneStudio, IDiagnosticsServices
	{

		#region IStudioServices Members

		/// <summary>
		/// Every method below follows this pattern: one attempt and at most one retry, with no
		/// fallback value. The caller therefore gets either a service result or an exception, never
		/// a substituted default.
		/// </summary>
		public BozzaElab GetDraftWithMovements(string pIdStudio, string pIdOperatoreConnesso, int pBozzaId, BozzaMovQryEx pBozzaMovQry)
		{
			try
			{
				// First attempt. The false argument to pfGetProxy is the only thing that differs
				// from the retry further down.
				return pfGetProxy(false).GetDraftWithMovements(pIdStudio, pIdOperatoreConnesso, pBozzaId, pBozzaMovQry);
			}
			catch (CommunicationException cex)
			{
				// The retry runs inside the using block, so the TraceContext stays open during the
				// second call. It is disposed whether that call returns or throws.
				using (TraceContext tc = new TraceContext())
				{
					// Traced as a Warning because a retry follows at once. The caught exception is
					// not rethrown, so if the retry succeeds the caller never sees it.
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					// Retry with identical arguments. It has no catch of its own, so a second
					// CommunicationException propagates to the caller, and only the first failure
					// is traced here.
					return pfGetProxy(true).GetDraftWithMovements(pIdStudio, pIdOperatoreConnesso, pBozzaId, pBozzaMovQry);
				}

			}
		}

		/// <summary>
		/// pResult goes to the service as an ordinary argument alongside the query. The value this
		/// method returns is the list the service sends back, not anything built locally.
		/// </summary>
		public RighiBozzaList GetDraftMovements(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryEx pBozzaMovQry, BozzaElab pResult)
		{
			try
			{
				return pfGetProxy(false).GetDraftMovements(pIdStudio, pIdOperatoreConnesso, pBozzaMovQry, pResult);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDraftMovements(pIdStudio, pIdOperatoreConnesso, pBozzaMovQry, pResult);
				}

			}
		}

		public ResultItemGenBozzaResult GeneraBozzeFromList(string pIdStudio, string pUsername, BozzaElabList pBozze)
		{
			try
			{
				// In WCF, FaultException derives from CommunicationException. A fault reported by
				// the service therefore also leads to the traced retry, not only a broken channel.
				return pfGetProxy(false).GeneraBozzeFromList(pIdStudio, pUsername, pBozze);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GeneraBozzeFromList(pIdStudio, pUsername, pBozze);
				}

			}
		}

		/// <summary>
		/// Neither pGenBozza nor pForceGeneration is checked here. Null or default values go to the
		/// service unchanged on both attempts.
		/// </summary>
		public ResultItemGenBozzaResult GeneraBozzeCompleto(
			string pIdStudio,
			string pIdOperatoreConnesso,
			BozzaSelection4Gen pGenBozza,
			bool pForceGeneration
		)
		{
			try
			{
				return pfGetProxy(false).GeneraBozzeCompleto(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GeneraBozzeCompleto(pIdStudio, pIdOperatoreConnesso, pGenBozza, pForceGeneration);
				}

			}
		}

		/// <summary>
		/// pBozze is a non-generic ArrayList whose element types are not checked in this wrapper.
		/// The same list reference is passed to both attempts.
		/// </summary>
		public ResultItem SetBozze(string pIdStudio, string pUsername, ArrayList pBozze)
		{
			try
			{
				return pfGetProxy(false).SetBozze(pIdStudio, pUsername, pBozze); ;
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).SetBozze(pIdStudio, pUsername, pBozze);
				}

			}
		}

		/// <summary>
		/// Unlike most methods in the region, this one takes no operator or user name, only the
		/// studio id and the query object.
		/// </summary>
		public Struttura GetPraticheContratto(
			string pIdStudio, PraticheContrattoQry pPraticheContrattoQry
		)
		{
			try
			{
				return pfGetProxy(false).GetPraticheContratto(pIdStudio, pPraticheContrattoQry); ;
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetPraticheContratto(pIdStudio, pPraticheContrattoQry);
				}

			}

		}

		/// <summary>
		/// No operator name is passed. An empty or null pBzCancs list is forwarded as is, and the
		/// ResultItem depends entirely on the service's answer.
		/// </summary>
		public ResultItem AnnullaBozze(string pIdStudio, ArrayList pBzCancs)
		{
			try
			{
				return pfGetProxy(false).AnnullaBozze(pIdStudio, pBzCancs);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).AnnullaBozze(pIdStudio, pBzCancs);
				}

			}
		}

		/// <summary>
		/// pBozza is sent whole on each attempt. Nothing in this wrapper reads or changes it
		/// between the first call and the retry.
		/// </summary>
		public ResultItem IncludiMovimentiBozza(string pIdStudio, string pIdOperatoreConnesso, BozzaElab pBozza)
		{
			try
			{
				return pfGetProxy(false).IncludiMovimentiBozza(pIdStudio, pIdOperatoreConnesso, pBozza);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).IncludiMovimentiBozza(pIdStudio, pIdOperatoreConnesso, pBozza);
				}

			}
		}

		/// <summary>
		/// The int pIdBozza is copied into the call, so both attempts use the value the caller
		/// passed, together with the same pIdMovCancs list.
		/// </summary>
		public ResultItem AnnullaMovimentiBozza(string pIdStudio, int pIdBozza, ArrayList pIdMovCancs)
		{
			try
			{
				return pfGetProxy(false).AnnullaMovimentiBozza(pIdStudio, pIdBozza, pIdMovCancs);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).AnnullaMovimentiBozza(pIdStudio, pIdBozza, pIdMovCancs);
				}

			}
		}

		/// <summary>
		/// pMov is an untyped ArrayList like the other list arguments. Its content is not inspected
		/// before forwarding.
		/// </summary>
		public ResultItem UpdateRigoBozza(string pIdStudio, int pIdBozza, ArrayList pMov)
		{
			try
			{
				return pfGetProxy(false).UpdateRigoBozza(pIdStudio, pIdBozza, pMov);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).UpdateRigoBozza(pIdStudio, pIdBozza, pMov);
				}

			}
		}

		/// <summary>
		/// pRowSort is forwarded as given together with the draft id list. This wrapper does no
		/// sorting or validation of its own.
		/// </summary>
		public FinalizeDraftResult FinalizeDraft(
		  string pIdStudio, string pIdOperatoreConnesso, ArrayList pDraftIdList, BillRowsSortEnum pRowSort
		)
		{
			try
			{
				return pfGetProxy(false).FinalizeDraft(pIdStudio, pIdOperatoreConnesso, pDraftIdList, pRowSort);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).FinalizeDraft(pIdStudio, pIdOperatoreConnesso, pDraftIdList, pRowSort);
				}

			}
		}

		/// <summary>
		/// Takes the same four arguments as FinalizeDraft and forwards them the same way. The two
		/// methods share nothing in this class, so either can be called without the other.
		/// </summary>
		public FinalizeDraftsGetRowsResult FinalizeDraftGetRows(
			string pIdStudio, string pIdOperatoreConnesso, ArrayList pDraftIdList, BillRowsSortEnum pRowSort
		)
		{
			try
			{
				return pfGetProxy(false).FinalizeDraftGetRows(pIdStudio, pIdOperatoreConnesso, pDraftIdList, pRowSort);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).FinalizeDraftGetRows(pIdStudio, pIdOperatoreConnesso, pDraftIdList, pRowSort);
				}

			}
		}

		/// <summary>
		/// The returned ArrayList is handed back without a copy or element check, so callers must
		/// cast its items themselves.
		/// </summary>
		public System.Collections.ArrayList GetDraftListWithMovements(string pIdStudio, string pIdOperatoreConnesso, BozzaQry pQry)
		{
			try
			{
				return pfGetProxy(false).GetDraftListWithMovements(pIdStudio, pIdOperatoreConnesso, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDraftListWithMovements(pIdStudio, pIdOperatoreConnesso, pQry);
				}

			}
		}

		/// <summary>
		/// The count comes straight from whichever attempt succeeds. With no cached or default
		/// value here, a failed retry yields an exception rather than zero.
		/// </summary>
		public int GetDraftCount(string pIdStudio, string pIdOperatoreConnesso, BozzaQry pBozzaQry)
		{
			try
			{
				return pfGetProxy(false).GetDraftCount(pIdStudio, pIdOperatoreConnesso, pBozzaQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetDraftCount(pIdStudio, pIdOperatoreConnesso, pBozzaQry);
				}

			}
		}


		/// <summary>
		/// Takes only the studio id and operator. Both are sent unchanged on the first attempt and
		/// the retry.
		/// </summary>
		public CheckParcellazioneResult CheckParcellazione(string pIdStudio, string pIdOperatoreConnesso)
		{
			try
			{
				return pfGetProxy(false).CheckParcellazione(pIdStudio, pIdOperatoreConnesso);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).CheckParcellazione(pIdStudio, pIdOperatoreConnesso);
				}

			}
		}

		/// <summary>
		/// Returns a plain ResultItem. Whether pending items exist is reported by the service
		/// inside that object, not decided here.
		/// </summary>
		public ResultItem CheckParcellazionePendingItems(string pIdStudio, string pIdOperatoreConnesso)
		{
			try
			{
				return pfGetProxy(false).CheckParcellazionePendingItems(pIdStudio, pIdOperatoreConnesso);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).CheckParcellazionePendingItems(pIdStudio, pIdOperatoreConnesso);
				}

			}
		}

		/// <summary>
		/// pQry has the same BozzaMovQryEx type used by the draft methods above and is forwarded
		/// without change.
		/// </summary>
		public ResultItemRateList GetRateContratto(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryEx pQry)
		{
			try
			{
				return pfGetProxy(false).GetRateContratto(pIdStudio, pIdOperatoreConnesso, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetRateContratto(pIdStudio, pIdOperatoreConnesso, pQry);
				}

			}
		}

		/// <summary>
		/// GetMovCons and GetMovSpesa take the same BozzaMovQryExWithEntityType query. They differ
		/// only in the service operation called and the result list type returned.
		/// </summary>
		public ResultItemMovimList GetMovCons(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryExWithEntityType pQry)
		{
			try
			{
				return pfGetProxy(false).GetMovCons(pIdStudio, pIdOperatoreConnesso, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetMovCons(pIdStudio, pIdOperatoreConnesso, pQry);
				}

			}
		}

		public ResultItemSpeseList GetMovSpesa(string pIdStudio, string pIdOperatoreConnesso, BozzaMovQryExWithEntityType pQry)
		{
			try
			{
				return pfGetProxy(false).GetMovSpesa(pIdStudio, pIdOperatoreConnesso, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetMovSpesa(pIdStudio, pIdOperatoreConnesso, pQry);
				}

			}
		}

		/// <summary>
		/// The id list is forwarded as the same ArrayList reference on both attempts. An empty list
		/// is not short-circuited here.
		/// </summary>
		public ResultItemMovimList GetMovConsRif(string pIdStudio, string pIdOperatoreConnesso, ArrayList pMovIdList)
		{
			try
			{
				return pfGetProxy(false).GetMovConsRif(pIdStudio, pIdOperatoreConnesso, pMovIdList);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetMovConsRif(pIdStudio, pIdOperatoreConnesso, pMovIdList);
				}

			}
		}

		/// <summary>
		/// Mirrors GetMovConsRif with the same arguments, calling the corresponding operation for
		/// the other kind of movement.
		/// </summary>
		public ResultItemMovimList GetMovSpesaRif(string pIdStudio, string pIdOperatoreConnesso, ArrayList pMovIdList)
		{
			try
			{
				return pfGetProxy(false).GetMovSpesaRif(pIdStudio, pIdOperatoreConnesso, pMovIdList);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetMovSpesaRif(pIdStudio, pIdOperatoreConnesso, pMovIdList);
				}

			}
		}

		/// <summary>
		/// The ArrayList result is untyped. Whatever item type the service returns must be known
		/// and cast by the caller.
		/// </summary>
		public ArrayList CheckStatoRighiBozza(string pIdStudio, CheckStatoRighiBozzaQry pQry)
		{
			try
			{
				return pfGetProxy(false).CheckStatoRighiBozza(pIdStudio, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).CheckStatoRighiBozza(pIdStudio, pQry); ;
				}

			}
		}

		/// <summary>
		/// Takes pUsername where the draft queries take an operator id. The value is simply passed
		/// through.
		/// </summary>
		public ResultItem CheckParcellazioneExp(string pIdStudio, string pUsername, CheckParcellazioneExpQry pQry)
		{
			try
			{
				return pfGetProxy(false).CheckParcellazioneExp(pIdStudio, pUsername, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).CheckParcellazioneExp(pIdStudio, pUsername, pQry);
				}

			}
		}

		/// <summary>
		/// The int returned is whatever the service reports for the update. This wrapper neither
		/// interprets it nor maps it to an error.
		/// </summary>
		public int DataIntegrationMasterDataUpdate(string pIdStudio, DataIntegrationBackgroundImport pData)
		{
			try
			{
				return pfGetProxy(false).DataIntegrationMasterDataUpdate(pIdStudio, pData);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).DataIntegrationMasterDataUpdate(pIdStudio, pData);
				}

			}
		}

		/// <summary>
		/// The same pattern as the background update above, but with a
		/// DataIntegrationBootstrapImport payload. Both methods return the service's int unchanged.
		/// </summary>
		public int DataIntegrationMasterDataUpdateBoostrap(string pIdStudio, DataIntegrationBootstrapImport pData)
		{
			try
			{
				return pfGetProxy(false).DataIntegrationMasterDataUpdateBoostrap(pIdStudio, pData);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).DataIntegrationMasterDataUpdateBoostrap(pIdStudio, pData);
				}

			}
		}

		/// <summary>
		/// Only the studio id and user name are sent. The int result is passed back without
		/// interpretation.
		/// </summary>
		public int BootStrapTest(string pIdStudio, string pUsername)
		{
			try
			{
				return pfGetProxy(false).BootStrapTest(pIdStudio, pUsername);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).BootStrapTest(pIdStudio, pUsername);
				}

			}
		}

		/// <summary>
		/// The only method here with no studio id at all. The single bool pActive is sent on both
		/// attempts.
		/// </summary>
		public int BackGroundTest(bool pActive)
		{
			try
			{
				return pfGetProxy(false).BackGroundTest(pActive);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).BackGroundTest(pActive);
				}

			}
		}

		/// <summary>
		/// The Hashtable is returned exactly as received, with no copy and no check of its keys or
		/// values.
		/// </summary>
		public System.Collections.Hashtable GetIntegrationPath(string pIdStudio)
		{
			try
			{
				return pfGetProxy(false).GetIntegrationPath(pIdStudio);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetIntegrationPath(pIdStudio);
				}

			}
		}

		/// <summary>
		/// The return type is object, so the caller has to cast whatever the service sends back.
		/// pTest is forwarded unchanged.
		/// </summary>
		public object TestIntegration(string pTest)
		{
			try
			{
				return pfGetProxy(false).TestIntegration(pTest);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).TestIntegration(pTest);
				}

			}
		}

		/// <summary>
		/// Its parameters use different names from the rest of the region, but the flow is
		/// identical. practiceIdList and param reach the retry as the same references.
		/// </summary>
		public StructureCloseResult PracticeMassiveClose(
		  string studioId,
		  string username,
		  ArrayList practiceIdList,
		  StructureCloseParams param
		)
		{
			try
			{
				return pfGetProxy(false).PracticeMassiveClose(studioId, username, practiceIdList, param);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).PracticeMassiveClose(studioId, username, practiceIdList, param);
				}
			}
		}

		/// <summary>
		/// Shares the StructureCloseParams and StructureCloseResult types with
		/// PracticeMassiveClose, but passes a list of structure close entries rather than practice
		/// ids.
		/// </summary>
		public StructureCloseResult StructureClose(
			string studioid,
			string operatorUsername,
			ArrayList listOfStructureCloseClass,
			StructureCloseParams param
		)
		{
			try
			{
				return pfGetProxy(false).StructureClose(studioid, operatorUsername, listOfStructureCloseClass, param);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).StructureClose(studioid, operatorUsername, listOfStructureCloseClass, param);
				}
			}
		}

		/// <summary>
		/// Returns the tree data as an untyped ArrayList, built by the service from pQry.
		/// </summary>
		public ArrayList TemplateReferenceTreeGet(
			string pIdStudio,
			string operatorUsername,
			TemplateReferenceTreeQry pQry
		)
		{
			try
			{
				return pfGetProxy(false).TemplateReferenceTreeGet(pIdStudio, operatorUsername, pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).TemplateReferenceTreeGet(pIdStudio, operatorUsername, pQry);
				}

			}
		}

		/// <summary>
		/// The whole templateReferenceTree is sent together with filter, and the filtered tree
		/// comes back as the return value. No filtering happens in this wrapper.
		/// </summary>
		public TemplateReferenceTree TemplateReferenceTreeFilterBy(
		  string pIdStudio,
		  string operatorUsername,
		  TemplateReferenceTree templateReferenceTree, TemplateReferenceTree.Filter filter
		)
		{
			try
			{
				return pfGetProxy(false).TemplateReferenceTreeFilterBy(pIdStudio, operatorUsername, templateReferenceTree, filter);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).TemplateReferenceTreeFilterBy(pIdStudio, operatorUsername, templateReferenceTree, filter);
				}

			}

		}

		/// <summary>
		/// list is an untyped ArrayList of update entries. The per-entry outcome comes back in the
		/// returned TemplateReferenceTreeUpdateResultList.
		/// </summary>
		public TemplateReferenceTreeUpdateResultList TemplateReferenceTreeUpdateExec(
		  string pIdStudio,
		  string operatorUsername,
		  ArrayList list
		)
		{
			try
			{
				return pfGetProxy(false).TemplateReferenceTreeUpdateExec(pIdStudio, operatorUsername, list);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).TemplateReferenceTreeUpdateExec(pIdStudio, operatorUsername, list);
				}

			}
		}

		/// <summary>
		/// Takes only the query, with no studio id or operator. The service alone decides the scope
		/// of the result.
		/// </summary>
		public System.Collections.ArrayList GetScaglioni(ScaglioniQry pQry)
		{
			try
			{
				return pfGetProxy(false).GetScaglioni(pQry);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).GetScaglioni(pQry);
				}

			}
		}

		/// <summary>
		/// This method and the Scaglione and RigoScaglione insert, update and delete methods after
		/// it each take only the entity. None passes a studio id or operator name, and each
		/// forwards the entity through the same one-retry path.
		/// </summary>
		public ResultItem InsertScaglione(Scaglione s)
		{
			try
			{
				return pfGetProxy(false).InsertScaglione(s);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).InsertScaglione(s);
				}

			}
		}

		/// <summary>
		/// Deletion is requested by passing the whole Scaglione object, not an id.
		/// </summary>
		public ResultItem DeleteScaglione(Scaglione s)
		{
			try
			{
				return pfGetProxy(false).DeleteScaglione(s);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).DeleteScaglione(s);
				}

			}
		}

		/// <summary>
		/// Any success or failure of the update is reported inside the returned ResultItem. Only
		/// communication problems raise here, and only after the retry.
		/// </summary>
		public ResultItem UpdateScaglione(Scaglione s)
		{
			try
			{
				return pfGetProxy(false).UpdateScaglione(s);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).UpdateScaglione(s);
				}

			}
		}

		/// <summary>
		/// Works the same way as InsertScaglione, applied to a single RigoScaglione row.
		/// </summary>
		public ResultItem InsertRigoScaglione(RigoScaglione rs)
		{
			try
			{
				return pfGetProxy(false).InsertRigoScaglione(rs);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).InsertRigoScaglione(rs);
				}

			}
		}

		/// <summary>
		/// The last method of the region. Like every other method here, it retries once on a
		/// CommunicationException and lets a second failure escape to the caller.
		/// </summary>
		public ResultItem DeleteRigoScaglione(RigoScaglione rs)
		{
			try
			{
				return pfGetProxy(false).DeleteRigoScaglione(rs);
			}
			catch (CommunicationException cex)
			{
				using (TraceContext tc = new TraceContext())
				{
					tc.TraceError(cex, System.Diagnostics.TraceEventType.Warning);
					return pfGetProxy(true).DeleteRigoScaglione(rs);
				}

			}
		}

		#endregion
	}
}
