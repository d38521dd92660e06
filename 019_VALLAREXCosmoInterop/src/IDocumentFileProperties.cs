/*
 * Writable file properties: it gives setters to the members of the read view and adds a nullable
 * ErrCode, which the read view lacks.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione della proprieta file
    /// </summary>
    public interface IDocumentFileProperties : IDocumentFilePropertiesRead
    {
        Nullable<int> ErrCode {get; set;}

        DateTime CreationTime { get; set; }

        DateTime LastWriteTime { get; set; }

        long Length { get; set; }
    }
}
