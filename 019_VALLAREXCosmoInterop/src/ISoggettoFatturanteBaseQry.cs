/*
 * Base query for billing subjects, extended from IValidityQueryCondition. It holds a subject key,
 * an optional disabled flag, from-to ranges on the disabling date and the validity dates, and a
 * read-only list of subject keys.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Query per il recupero del soggetto fatturante
    /// </summary>
    public interface ISoggettoFatturanteBaseQry: IValidityQueryCondition
    {
        string SubjectTypeAndCode { get; set; }

        /// <summary>
        /// Each date filter comes as an A and a Da member, both nullable, so either end of a range
        /// can be left open.
        /// </summary>
        Nullable<DateTime> DataDisabilitatoA { get; set; }

        Nullable<DateTime> DataDisabilitatoDa { get; set; }

        Nullable<DateTime> DataInizioValiditaA { get; set; }

        Nullable<DateTime> DataInizioValiditaDa { get; set; }

        Nullable<DateTime> DataFineValiditaA { get; set; }

        Nullable<DateTime> DataFineValiditaDa { get; set; }

        /// <summary>
        /// Disabilitato is a nullable bool, so it has an unset state besides true and false.
        /// </summary>
        Nullable<bool> Disabilitato { get; set; }

        /// <summary>
        /// Lista di codici di sottanagrafe (formato serializzato) estratti da CodSubanagraficaList tramite il metodo SubjectTypeAndCodeList
        /// </summary>
        System.Collections.ArrayList SubjectTypeAndCodeList { get; }
    }
}
