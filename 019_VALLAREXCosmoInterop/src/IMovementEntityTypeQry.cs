/*
 * Carries the Movimento.EntityReferenceEnum to query and a flag for movements without a practice.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IMovementEntityTypeQry
    {
        Movimento.EntityReferenceEnum EntityReference { get; set; }

        bool AddIfVoidInvoiceIssuerForMovWhithoutPractice { get; set; }
    }
}
