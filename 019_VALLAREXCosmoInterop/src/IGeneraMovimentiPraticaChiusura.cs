/*
 * Inputs for generating practice movements on closing: studio, year, practice id, service code,
 * end date, description, fee and fee type, billed subject, holder, billing moment and periodicity,
 * and a forfait flag. It also declares a bool check that the implementation evaluates.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IGeneraMovimentiPraticaChiusura
    {
        string IdStudio { get; set; }

        int Anno { get; set; }

        string CodPrestazione { get; set; }

        DateTime datafine { get; set; }

        string Descr { get; set; }

        int IdPratica { get; set; }

        string MomentoParcellazione { get; set; }

        decimal onorario { get; set; }

        string IdSoggFatt { get; set; }

        string PeriodicitaParcellazione { get; set; }

        string titolare { get; set; }

        string tipoonorario { get; set; }

        bool IndicazioneForfait { get; set; }
        
        bool GenerateRateConditionCheck();
    }
}
