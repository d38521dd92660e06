/*
 * Service contract for diagnostics over WCF. The Get...DiagnosticsProvider operations return a
 * provider, either for one studio or with no studio argument.
 * GetDiagnosticsListFromDiagnosticsProvider and RunAllDiagnostics take that provider back in.
 * RunDiagnostics, FixDiagnostics and RunAndFixDiagnostics each work on a single diagnostics
 * object.
 */
using System.Collections;
using System.Linq.Expressions;
using System.ServiceModel;

using VALLAREX.Utils.WCF;

namespace VALLAREX.Cosmo.Interop
{
    [ServiceContract()]
    [UseNetDataContractSerializerAttribute]
    public interface IDiagnosticsServices
    {
        [OperationContract()]
        IDiagnosticsProvider GetStudioDiagnosticsProvider(string studioId);

        [OperationContract()]
        IDiagnosticsProvider GetConversionsDiagnosticsProvider();

        [OperationContract()]
        IDiagnosticsProvider GetStudioStatisticsDiagnosticsProvider(string studioId);

        [OperationContract()]
        IDiagnosticsProvider GetGeneralStatisticsDiagnosticsProvider();


        [OperationContract()]
        DiagnosticsResult RunDiagnostics(IDiagnosticsObject diagnosticsObject);

        /// <summary>
        /// category is nullable, so a caller can omit it, and the results come back as an untyped
        /// Hashtable.
        /// </summary>
        [OperationContract()]
        System.Collections.Hashtable RunAllDiagnostics(IDiagnosticsProvider diagnosticsProvider, DiagnosticsCategoryEnum? category);


        /// <summary>
        /// As in IFixableObject.Fix, anagrListToFix holds the ids of the subjects that the
        /// correction applies to.
        /// </summary>
        [OperationContract()]
        DiagnosticsResult FixDiagnostics(IDiagnosticsObject diagnosticsFixableObject, ArrayList anagrListToFix);


        [OperationContract()]
        DiagnosticsResult RunAndFixDiagnostics(IFixableObject diagnosticsFixableObject);

        
        [OperationContract()]
        Hashtable GetDiagnosticsListFromDiagnosticsProvider(IDiagnosticsProvider diagnosticsProvider);

        [OperationContract()]
        DatesCheckResultListBase CheckCustomerInitDate(string customerId, string studioId);

        [OperationContract()]
        DatesCheckResultListBase CheckInvoiceIssuerInitDate(string customerId, string studioId);
    }
}
