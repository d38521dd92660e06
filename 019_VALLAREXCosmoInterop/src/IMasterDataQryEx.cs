/*
 * Search criteria for master data subjects: identity fields, flags for deleted and ended subjects,
 * ids, and ordering.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public interface IMasterDataQryEx
    {
        string FiscalCode { get; set; }
        string Vat { get; set; }
        string Surname { get; set; }
        string Name { get; set; }
        string SubjectTypeAndCode { get; set; }
        string MnemonicCode { get; set; }
        string SubjectTypeDetail { get; set; }
        bool isDeleted { get; set; }
        bool isEnded { get; set; }
        int Id { get; set; }
        Nullable<int> SerialId { get; set; }
        /// <summary>
        /// The ordering fields and their directions come as two separate untyped ArrayLists, so
        /// their entries are not checked by type.
        /// </summary>
        ArrayList CampiOrderBy { get; set; }
        ArrayList DirOrderBy { get; set; }
        string Denominazione { get; set; }
    }
}
