/*
 * Pairs an Id and a nullable VersionRootId with the validity members inherited from
 * IValidityRange.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Informazioni per gestire il consolidamento
    /// </summary>
    public interface IModelloPraticaPreferite : IValidityRange
    {
        Nullable<int> VersionRootId { get; set; }

        int Id { get; set; }
    }
}
