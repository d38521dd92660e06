/*
 * Operation kinds numbered explicitly from Drill = 0 to Process = 7, so each member's value is
 * fixed regardless of order.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public enum OperationType
    {
        Drill = 0,
        Web = 1,
        Execution = 2, /* BpExecuter */
        [Obsolete("Tipologia di operazione estinta")]
        Method = 3,
        Code = 4, /* Comandi NET (Porting di metodo NET)  - OBSOLETO - NON USARE - CR_fasarc_03 */
        Cosmo = 5,
        Document = 6, /* Documento (non eseguibile) - CR_fasarc_03 */
        Process = 7,  /* Processo eseguibile  - CR_fasarc_03 */
    }
}
