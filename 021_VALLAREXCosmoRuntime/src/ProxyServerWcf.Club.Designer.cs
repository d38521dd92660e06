using System;
using Cfg = VALLAREX.Configuration;
using System.Data;
using System.Data.Sql;
using System.ServiceModel;

namespace VALLAREX.Cosmo.Runtime
{
    using Utils = VALLAREX.Utils;
    using Cosmo = VALLAREX.Cosmo.Interop;

    #region Public Wcf Proxy classes (for the client)

public partial class IStudioServices_wcfproxy : Cosmo.IStudioServices
{

	public DataTable GestSospesiClienteMovRpt(string pIdStudio, Cosmo.QrySospeso pQrySospeso, string pUsername)
	{
		try
		{
			return pfGetProxy(false).GestSospesiClienteMovRpt(pIdStudio, pQrySospeso, pUsername);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GestSospesiClienteMovRpt(pIdStudio, pQrySospeso, pUsername);
			}
		}
	}
	public DataTable GestSospesiOperatoreRpt(string pIdStudio, Cosmo.QrySospeso pQrySospeso, string pUsername)
	{
		try
		{
			return pfGetProxy(false).GestSospesiOperatoreRpt(pIdStudio, pQrySospeso, pUsername);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GestSospesiOperatoreRpt(pIdStudio, pQrySospeso, pUsername);
			}
		}
	}
	public DataTable GestSospesiDataRpt(string pIdStudio, Cosmo.QrySospeso pQrySospeso, string pUsername)
	{
		try
		{
			return pfGetProxy(false).GestSospesiDataRpt(pIdStudio, pQrySospeso, pUsername);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GestSospesiDataRpt(pIdStudio, pQrySospeso, pUsername);
			}
		}
	}
	public DataTable SospesiGet(string pIdStudio, string pIdOperatoreConnesso, int IdSospeso, Cosmo.QrySospeso pQrySospeso)
	{
		try
		{
			return pfGetProxy(false).SospesiGet(pIdStudio, pIdOperatoreConnesso, IdSospeso, pQrySospeso);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SospesiGet(pIdStudio, pIdOperatoreConnesso, IdSospeso, pQrySospeso);
			}
		}
	}
	public int SospesoSet(string pIdStudio, string pIdOperatoreConnesso, Cosmo.Sospeso pSospeso)
	{
		try
		{
			return pfGetProxy(false).SospesoSet(pIdStudio, pIdOperatoreConnesso, pSospeso);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SospesoSet(pIdStudio, pIdOperatoreConnesso, pSospeso);
			}
		}
	}
	public int SetMovimentoSospeso(string pIdStudio, Cosmo.MovimentoSospeso pMovSospeso)
	{
		try
		{
			return pfGetProxy(false).SetMovimentoSospeso(pIdStudio, pMovSospeso);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SetMovimentoSospeso(pIdStudio, pMovSospeso);
			}
		}
	}
	public DataTable GetMovimentiSospeso(string pIdOperatoreConnesso, Cosmo.MovimentoSospesoQry pQryMovSospeso)
	{
		try
		{
			return pfGetProxy(false).GetMovimentiSospeso(pIdOperatoreConnesso, pQryMovSospeso);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetMovimentiSospeso(pIdOperatoreConnesso, pQryMovSospeso);
			}
		}
	}
	public System.Collections.ArrayList SospesiSet(string pIdStudio, string pIdOperatoreConnesso, System.Collections.ArrayList pSospesi)
	{
		try
		{
			return pfGetProxy(false).SospesiSet(pIdStudio, pIdOperatoreConnesso, pSospesi);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SospesiSet(pIdStudio, pIdOperatoreConnesso, pSospesi);
			}
		}
	}
	public System.Collections.ArrayList GetProgressCheckPointItem(string pIdStudio, Cosmo.ProgressCheckPointItemQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetProgressCheckPointItem(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetProgressCheckPointItem(pIdStudio, pQry);
			}
		}
	}
	public System.Collections.ArrayList GetProgressCheckPoint(string pIdStudio, Cosmo.ProgressCheckPointQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetProgressCheckPoint(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetProgressCheckPoint(pIdStudio, pQry);
			}
		}
	}

	public System.Collections.ArrayList GetProgressionReport(string pIdStudio, Cosmo.ProgressionReportQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetProgressionReport(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetProgressionReport(pIdStudio, pQry);
			}
		}
	}
	public Cosmo.ResultItem SetProgressCheckPointItem(string pIdStudio, System.Collections.ArrayList pProgressCheckPointItemList)
	{
		try
		{
			return pfGetProxy(false).SetProgressCheckPointItem(pIdStudio, pProgressCheckPointItemList);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SetProgressCheckPointItem(pIdStudio, pProgressCheckPointItemList);
			}
		}
	}
	public Cosmo.ResultItem SetProgressCheckPoint(string pIdStudio, System.Collections.ArrayList pProgressCheckPointList)
	{
		try
		{
			return pfGetProxy(false).SetProgressCheckPoint(pIdStudio, pProgressCheckPointList);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SetProgressCheckPoint(pIdStudio, pProgressCheckPointList);
			}
		}
	}
	public Cosmo.ResultItem SetProgressionReport(string pIdStudio, System.Collections.ArrayList pProgressionReportList)
	{
		try
		{
			return pfGetProxy(false).SetProgressionReport(pIdStudio, pProgressionReportList);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SetProgressionReport(pIdStudio, pProgressionReportList);
			}
		}
	}

	public Cosmo.DocumentReadBytesResult GetStudioDocumentBytes(string pIdStudio, int pIDDocument, Cosmo.IDocumentPropertyLockFields documentLock, ref string pName, ref byte[] pFileArray)
	{
		try
		{
			return pfGetProxy(false).GetStudioDocumentBytes(pIdStudio, pIDDocument, documentLock, ref pName, ref pFileArray);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetStudioDocumentBytes(pIdStudio, pIDDocument, documentLock, ref pName, ref pFileArray);
			}
		}
	}
	public Cosmo.DocumentActionResult UpdateStudioDocumentBytes(string pIdStudio, int pIdDocument, Cosmo.IDocumentFileContent pFileContent, Cosmo.IDocumentPropertyLockFields pLock)
	{
		try
		{
			return pfGetProxy(false).UpdateStudioDocumentBytes(pIdStudio, pIdDocument, pFileContent, pLock);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).UpdateStudioDocumentBytes(pIdStudio, pIdDocument, pFileContent, pLock);
			}
		}
	}
	public Cosmo.DocumentActionResult UpdateDocElabProperties(Cosmo.IDocumentContainer pContainer, int pIdDoc, Cosmo.IDocumentOperationProperty pDocElabProperty, Cosmo.UpdateElabOperationCheck pDocElabOpCheck)
	{
		try
		{
			return pfGetProxy(false).UpdateDocElabProperties(pContainer, pIdDoc, pDocElabProperty, pDocElabOpCheck);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).UpdateDocElabProperties(pContainer, pIdDoc, pDocElabProperty, pDocElabOpCheck);
			}
		}
	}

	public System.Collections.ArrayList GetTemplateList(string pIdStudio, Cosmo.DocumentTemplateQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetTemplateList(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetTemplateList(pIdStudio, pQry);
			}
		}
	}
	public Cosmo.FileDocumento GetTemplate(string pIdStudio, Cosmo.DocumentTemplateQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetTemplate(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetTemplate(pIdStudio, pQry);
			}
		}
	}

	public Cosmo.OperatoreGestioneStudioBase GetDatiOperatore(string pIdStudio, string pUsername)
	{

		try
		{
			return pfGetProxy(false).GetDatiOperatore(pIdStudio, pUsername);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetDatiOperatore(pIdStudio, pUsername);
			}
		}
	}

	public System.Collections.ICollection GetGerarchiaRuoli(string pIdStudio)
	{
		try
		{
			return pfGetProxy(false).GetGerarchiaRuoli(pIdStudio);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetGerarchiaRuoli(pIdStudio);
			}
		}
	}
	public Cosmo.ReportOperatore GetReportOperatore(string pIdStudio, string pUsername, Cosmo.ReportOperatoreQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetReportOperatore(pIdStudio, pUsername, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetReportOperatore(pIdStudio, pUsername, pQry);
			}
		}
	}
	public Cosmo.ReportTCR GetReportTCR(string pIdStudio, string pInvoiceIssuerId, string pIdTCR)
	{
		try
		{
			return pfGetProxy(false).GetReportTCR(pIdStudio, pInvoiceIssuerId, pIdTCR);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetReportTCR(pIdStudio, pInvoiceIssuerId, pIdTCR);
			}
		}
	}
	public System.Collections.ICollection ProduttivitaOrariaGet(string pIdStudio, Cosmo.ProduttivitaOrariaQry pQry)
	{
		try
		{
			return pfGetProxy(false).ProduttivitaOrariaGet(pIdStudio, pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).ProduttivitaOrariaGet(pIdStudio, pQry);
			}
		}
	}
	public Cosmo.ResultItem ProduttivitaOrariaSet(string pIdStudio, System.Collections.ArrayList pList)
	{
		try
		{
			return pfGetProxy(false).ProduttivitaOrariaSet(pIdStudio, pList);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).ProduttivitaOrariaSet(pIdStudio, pList);
			}
		}
	}
	public System.Collections.ArrayList GetLeaveCodes(Cosmo.LeaveCodeQry pQry)
	{
		try
		{
			return pfGetProxy(false).GetLeaveCodes(pQry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetLeaveCodes(pQry);
			}
		}
	}
	public Cosmo.Calendario.CalendarioGiornalieroList GetRecurringDateStudio(string pIdStudio)
	{
		try
		{
			return pfGetProxy(false).GetRecurringDateStudio(pIdStudio);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).GetRecurringDateStudio(pIdStudio);
			}
		}
	}
	public int SetRecurringDateStudio(string pIdStudio, Cosmo.Calendario.CalendarioGiornalieroList pDayList)
	{
		try
		{
			return pfGetProxy(false).SetRecurringDateStudio(pIdStudio, pDayList);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).SetRecurringDateStudio(pIdStudio, pDayList);
			}
		}
	}
	public System.Collections.Hashtable CheckAssignmentPermissionList(string pIdStudio, System.Collections.ArrayList pPracticeIdList, string pUsername, long pDate)
	{
		try
		{
			return pfGetProxy(false).CheckAssignmentPermissionList(pIdStudio, pPracticeIdList, pUsername, pDate);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).CheckAssignmentPermissionList(pIdStudio, pPracticeIdList, pUsername, pDate);
			}
		}
	}
	public Cosmo.InvoiceissuerCustomerList InvoiceIssuerXCustomerGet(string pIdStudio, string pUsername, Cosmo.InvoiceIssuerXCustomerQry qry)
	{
		try
		{
			return pfGetProxy(false).InvoiceIssuerXCustomerGet(pIdStudio, pUsername, qry);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).InvoiceIssuerXCustomerGet(pIdStudio, pUsername, qry);
			}
		}
	}
	public Cosmo.InvoiceissuerCustomerList FilterCustomerByInvoiceIssuer(string pIdStudio, string pUsername, System.Collections.ArrayList listOfCustomerSubjectTypeAndCode, string iiSubjectTypeAndCode, DateTime date)
	{
		try
		{
			return pfGetProxy(false).FilterCustomerByInvoiceIssuer(pIdStudio, pUsername, listOfCustomerSubjectTypeAndCode, iiSubjectTypeAndCode, date);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).FilterCustomerByInvoiceIssuer(pIdStudio, pUsername, listOfCustomerSubjectTypeAndCode, iiSubjectTypeAndCode, date);
			}
		}
	}
	
	public Cosmo.TemplateVersions TemplateVersioningGet(string idstudio, string operatorUsername, Cosmo.TemplateVersionsQuery query)
	{
		try
		{
			return pfGetProxy(false).TemplateVersioningGet(idstudio, operatorUsername, query);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).TemplateVersioningGet(idstudio, operatorUsername, query);
			}
		}
	}
		
	public Cosmo.TemplateVersioningUpdateReport TemplateVersioningSet(string idstudio, string operatorUsername, Cosmo.TemplateVersioningUpdate query)
	{
		try
		{
			return pfGetProxy(false).TemplateVersioningSet(idstudio, operatorUsername, query);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).TemplateVersioningSet(idstudio, operatorUsername, query);
			}
		}
	}
	
	public Cosmo.ReferenceList TemplateVersionReferenceByVersionGet(string idstudio,string opertorUsername, Cosmo.ReferenceListQuery query)
	{
		try
		{
			return pfGetProxy(false).TemplateVersionReferenceByVersionGet(idstudio, opertorUsername, query);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).TemplateVersionReferenceByVersionGet(idstudio, opertorUsername, query);
			}
		}		
	}
	
	public Cosmo.ReferenceList TemplateVersionReferenceByReferenceGet(string idstudio,string opertorUsername, Cosmo.ReferenceListQuery query) 
	{
		try
		{
			return pfGetProxy(false).TemplateVersionReferenceByReferenceGet(idstudio, opertorUsername, query);
		}
		catch (System.ServiceModel.CommunicationException Err)
		{
			using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
			{
				Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
				return pfGetProxy(true).TemplateVersionReferenceByReferenceGet(idstudio, opertorUsername, query);
			}
		}		
	}

    public System.Collections.ArrayList TemplateVersionReferenceTreeGet(string pIdStudio, string operatorUsername, Cosmo.TemplateVersionReferenceTreeQry pQry)
    {
        try
        {
            return pfGetProxy(false).TemplateVersionReferenceTreeGet( pIdStudio, operatorUsername, pQry);
        }
        catch (System.ServiceModel.CommunicationException Err)
        {
            using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
            {
                Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
                return pfGetProxy(true).TemplateVersionReferenceTreeGet(pIdStudio, operatorUsername, pQry);
            }
        }
    }


    public Cosmo.CheckParcellazioneResult BillingSyncUpdateRowState(string pIdStudio, Cosmo.BillingSyncRowState pData)
    {
        try
        {
            return pfGetProxy(false).BillingSyncUpdateRowState(pIdStudio, pData);
        }
        catch (System.ServiceModel.CommunicationException Err)
        {
            using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
            {
                Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
                return pfGetProxy(true).BillingSyncUpdateRowState(pIdStudio, pData);
            }
        }
    }

    public Cosmo.DataIntegrationDefinition DataIntegrationGet()
    {
        try
        {
            return pfGetProxy(false).DataIntegrationGet();
        }
        catch (System.ServiceModel.CommunicationException Err)
        {
            using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
            {
                Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
                return pfGetProxy(true).DataIntegrationGet();
            }
        }
    }

    public string BillingSyncUpdateStatusWrite(string pIdStudio, System.Collections.ArrayList pRows)
    {
        try
        {
            return pfGetProxy(false).BillingSyncUpdateStatusWrite(pIdStudio, pRows);
        }
        catch (System.ServiceModel.CommunicationException Err)
        {
            using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
            {
                Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
                return pfGetProxy(true).BillingSyncUpdateStatusWrite(pIdStudio, pRows);
            }
        }
    }

    public System.Collections.ArrayList BillingSyncUpdateStatusRead(string pIdStudio, string pText)
    {
        try
        {
            return pfGetProxy(false).BillingSyncUpdateStatusRead(pIdStudio, pText);
        }
        catch (System.ServiceModel.CommunicationException Err)
        {
            using (Utils.Trace.TraceContext Trace = new Utils.Trace.TraceContext())
            {
                Trace.TraceError(Err, System.Diagnostics.TraceEventType.Warning);
                return pfGetProxy(true).BillingSyncUpdateStatusRead(pIdStudio, pText);
            }
        }
    }

}
#endregion

}
