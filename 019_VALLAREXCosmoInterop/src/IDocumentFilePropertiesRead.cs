/*
 * Read-only creation time, last write time and length of a file; IDocumentFileProperties extends
 * it with setters.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia per la gestione della proprieta file in read only
    /// </summary>
    public interface IDocumentFilePropertiesRead
    {
        DateTime CreationTime { get; }

        DateTime LastWriteTime { get; }

        long Length { get; }
    }
}
