/*
 * Read-only Prestazione.GroupClass groups and the nullable GroupTableId of their group table.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IPrestazioneGroups
    {
        //per salvare eventualmente per poi gestire lo stato
        Prestazione.GroupClass Groups { get; }

        Nullable<int> GroupTableId { get; }
    }
}
