/*
 * Defines WCF operations for stored reports grouped by category code: reading category metadata
 * and full item info, saving and deleting reports, getting and setting a default report per
 * ScopeContext, and listing items. IClientServices inherits this interface, so all of these
 * operations are also part of that contract.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System.Collections;
    using System.Data;
    using System.ServiceModel;
    using VALLAREX.Utils;

    [VALLAREX.Utils.WCF.UseNetDataContractSerializerAttribute]
    [ServiceContract]
    public interface IReportRepository
    {
        [OperationContract]
        ReportCategoryMetadata RetrieveReportMetadata(string pReportCategoryCode);

        [OperationContract]
        ReportItemFullInfo RetrieveReportItem(ReportItem pReportItem);

        [OperationContract]
        void PersistReport(ReportPersistRequest pReportItemFullInfo);

        [OperationContract]
        void DeleteReport(DeleteReportRequest pReportItem);

        [OperationContract]
        ReportItem GetDefaultReport(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext);

        [OperationContract]
        void SetDefaultReport(string pReportCategoryCode, ScopeContext pScopeContext, ReportItem pReportItem);

        /// <summary>
        /// GetReportItemsList takes either a list of codes or a single code, so each overload
        /// carries its own Name; both also take pdoNotApplyContextFilter.
        /// </summary>
        [OperationContract(Name = "GetReportItemsListByCatCodes")]
        ArrayList GetReportItemsList(ArrayList pReportCategoryCodes, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter);

        [OperationContract(Name = "GetReportItemsListByCatCode")]
        ArrayList GetReportItemsList(string pReportCategoryCode, ReportScope pReportScope, ScopeContext pScopeContext, bool pdoNotApplyContextFilter);

        [OperationContract]
        DataSet TestWhereBuild(ReportItem pReportItem);

        [OperationContract]
        void BuildTemplateGraphics();
    }
}
