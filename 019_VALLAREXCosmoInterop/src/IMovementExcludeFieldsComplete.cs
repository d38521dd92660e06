/*
 * Adds display and link data to the exclusion fields: the excluding user's description, the draft,
 * practice and contract year-number pairs, and the practice, contract and contract row ids.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMovementExcludeFieldsComplete : IMovementExcludeFields, IMovementExcludeFieldsRead
    {
        string ExcludeUsernameDesc { get; set; }

        AnnoNr ExcludeDraftYearNr { get; set; }

        AnnoNr ExcludePracticeYearNr { get; set; }

        AnnoNr ExcludeContractYearNr { get; set; }
        
        Nullable<int> ExcludePracticeId { get; set; }
        
        Nullable<int> ExcludeContractId { get; set; }
        
        Nullable<int> ExcludeContractRowId { get; set; }
    }
}
