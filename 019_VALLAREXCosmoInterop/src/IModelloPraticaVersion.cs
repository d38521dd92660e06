/*
 * Version data of a practice template: label, number, count, position and root id. Number, count
 * and root id are nullable.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IModelloPraticaVersion
    {
        string Version { get; set; }

        Nullable<int> VersionNr { get; set; }

        Nullable<int> VersionCount { get; set; }

        StrutturaModelloPratica.Modello.VersionPositionEnum VersionPosition { get; set; }

        Nullable<int> VersionRootId { get; set; }
    }
}
