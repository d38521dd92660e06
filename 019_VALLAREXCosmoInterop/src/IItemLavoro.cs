/*
 * Flat record of where a work item sits: its lavoro, practice and activity ids with their
 * descriptions, the customer, the practice year and number, and the template, activity, task and
 * version it originated from. The template members are nullable, so any of them can be absent,
 * while the lavoro, practice and activity ids are plain ints that always hold a value.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Informazioni su lavoro, pratica e template origine
    /// </summary>
    public interface IItemLavoro
    {
        /// <summary>
        /// Year and number are nullable even though PraticaId is a plain int, so an item can carry
        /// the practice id without its year and number.
        /// </summary>
        Nullable<int> PraticaAnno { get; set; }

        Nullable<int> PraticaNr { get; set; }

        /// <summary>
        /// non serve a nulla è qua per non spaccare il sistem
        /// </summary>
        int LavoroId { get; set; }

        int PraticaId { get; set; }

        int AttivitaId { get; set; }

        string LavoroDesc { get; set; }

        string PraticaDesc { get; set; }

        string AttivitaDesc { get; set; }

        string ClienteId { get; set; }

        /// <summary>
        /// ClienteCodMnemo has no setter, unlike ClienteId and ClienteDesc, so it cannot be
        /// assigned through this interface.
        /// </summary>
        string ClienteCodMnemo { get; }

        string ClienteDesc { get; set; }

        /// <summary>
        /// Id template origine
        /// </summary>
        Nullable<int> TemplateId { get; set; }

        /// <summary>
        /// Name template origine
        /// </summary>
        string TemplateName { get; set; }

        /// <summary>
        /// Desc template origine
        /// </summary>
        string TemplateDesc { get; set; }

        /// <summary>
        /// Id attivita template origine
        /// </summary>
        Nullable<int> TemplateActivityId { get; set; }

        /// <summary>
        /// Desc attivita template origine
        /// </summary>
        string TemplateActivityDesc { get; set; }

        /// <summary>
        /// Id lavoro template origine
        /// </summary>
        Nullable<int> TemplateTaskId { get; set; }

        /// <summary>
        /// Desc lavoro template origine
        /// </summary>
        string TemplateTaskDesc { get; set; }

        /// <summary>
        /// Versione template origine
        /// </summary>
        Nullable<int> TemplateVer { get; set; }

        /// <summary>
        /// Versione template origine
        /// </summary>
        string TemplateVerDesc { get; set; }
    }
}
