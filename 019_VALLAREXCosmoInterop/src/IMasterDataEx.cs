/*
 * Extended master data subject. On top of IMasterData it adds an optional numeric id, a link to
 * another subject, a status, a title, birth and citizenship data, legal nature, contact data,
 * gender and a validity range. Through IExtendedProps it carries a table of extra properties, and
 * Clone copies the subject.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMasterDataEx: IMasterData, IExtendedProps
    {
        Nullable<int> MasterDataId { get; set; }

        /// <summary>
        /// LinkedMasterData holds the linked subject itself, next to the string key
        /// LinkedMasterDataSubjectTypeAndCode inherited from IMasterData; the interface does not
        /// tie the two together.
        /// </summary>
        IMasterDataEx LinkedMasterData { get; set; }

        MasterDataEx.UpdateFactListPostionEnum UpdateFactListPositionGet();

        /// <summary>
        /// Stato soggetto (Attivo, Cessato, Deceduto)
        /// </summary>
        StatusEnum Status { get; set; }

        /// <summary>
        /// Codice identificativo del titolo
        /// </summary>
        Nullable<int> AppellationId { get; set; }

        /// <summary>
        /// Oggetto contenente i dati relativi al titolo
        /// </summary>
        Appellation AppellationComplete { get; set; }
        
        /// <summary>
        /// SubjectTypeAndCodeSaved sits beside the inherited SubjectTypeAndCode, so a subject can
        /// hold a current key and a saved key that differ.
        /// </summary>
        string SubjectTypeAndCodeSaved { get; set; }

        string Description { get; }

        string Nationality { get; set; }

        Nullable<int> CitizenshipId { get; set; }

        Nullable<int> BirthHamletId { get; set; }

        string BirthHamletName { get; set; }
        
        string Group { get; set; }

        Nullable<int> NaturaGiuridicaId { get; set; }

        string Sign { get; set; }

        string EmailAddress { get; set; }

        Nullable<DateTime> BirthDate { get; set; }

        Nullable<int> BirthPlaceId { get; set; }

        Nullable<int> BirthCountryId { get; set; }

        /// <summary>
        /// Soggetto Commerciale
        /// </summary>
        bool NotCommercialEntity { get; set; }

        /// <summary>
        /// Gestione campi dati masterdata
        /// </summary>
        MasterData.GenderEnum Gender { get; set; }

        /// <summary>
        /// ValidityRange is read-only, while DataInizioValidita and DataFineValidita inherited from
        /// IMasterData can be set.
        /// </summary>
        ValidityRange ValidityRange { get; }

        object Clone();
    }
}
