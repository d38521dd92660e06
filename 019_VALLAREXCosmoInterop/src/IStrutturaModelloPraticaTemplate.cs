/*
 * Template node of a template structure. Its Id can be set; studio, referenced model id, origin,
 * name and description are read-only. FilterBy takes a list of StrutturaBase filters and returns
 * another template node, so filtering yields a new node instead of changing this one.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    public interface IStrutturaModelloPraticaTemplate : IStrutturaModelloPraticaRoot
    {
        int Id { get; set; }

        string IdStudio { get; }

        Nullable<int> ModelloRifId { get; }

        StrutturaModelloPratica.Modello.TemplateOriginEnum Origin { get; }

        string Nome { get; }

        string Description { get; }

        /// <summary>
        /// Filtra solo i nodi in cui qui sconta nome e valore di quello che a lastro
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        IStrutturaModelloPraticaTemplate FilterBy(List<StrutturaBase.Filter> f);
    }

    /// <summary>
    /// The complete variant adds settable Uif, Word bookmark, data bank name, pivot deadline
    /// reference type, version, typology and notes, while the base members stay as declared above.
    /// </summary>
    public interface IStrutturaModelloPraticaTemplateComplete : IStrutturaModelloPraticaTemplate
    {
        string Uif { get; set; }

        /// <summary>
        /// Bookmard word modello
        /// </summary>
        string Bookmark { get; set; }

        string DataBankName { get; set; }

        StrutturaModelloPratica.Modello.DeadLineReferenceTypeEnum TipoPivot { get; set; }

        string Version { get; set; }

        string Tipologia { get; set; }

        string Note { get; set; }
    }
}
