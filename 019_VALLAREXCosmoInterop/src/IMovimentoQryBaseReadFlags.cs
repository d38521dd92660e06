/*
 * Flags that choose which extra data a movement query reads: economic data, subject data, template
 * and practice structure, operator, task and other info, plus the draft billing read options.
 */
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Flag di lettura bozza parcellazione
    /// </summary>
    public interface IMovimentoQryBaseReadFlags
    {
        bool CalcDatiEconomici { get; set; }

        bool ReadAnagData { get; set; }

        /// <summary>
        /// Template origine
        /// </summary>
        bool ReadPracticeTemplateInfo { get; set; }

        /// <summary>
        /// Struttura template origine
        /// </summary>
        bool ReadTemplateStructureInfo { get; set; }

        /// <summary>
        /// Operatore e suoi ruoli
        /// </summary>
        bool ReadOperatorInfo { get; set; }

        /// <summary>
        /// Struttura pratica
        /// </summary>
        bool ReadPracticeStructureInfo { get; set; }

        /// <summary>
        /// Informazioni lavoro
        /// </summary>
        bool ReadTaskInfoEx { get; set; }

        bool ReadInfoEx { get; set; }

        /// <summary>
        /// ReadDatiBozzaParc has only a getter, so callers cannot replace the options object
        /// through this interface.
        /// </summary>
        MovimentoQryBase.ReadBozzaParcData ReadDatiBozzaParc { get; }
    }
}
