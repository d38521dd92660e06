/*
 * A billing row that writes itself as a text line with Export and reads one back with Import. It
 * also exports its descriptions separately and can describe the export layout.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
    public interface IRigoParcellazione
    {
        /// <summary>
        /// pRecordDataLen is nullable, so a caller can leave the record length unspecified.
        /// </summary>
        string Export(IExportToParcFieldsOptions pExportOptions, Nullable<int> pRecordDataLen);

        Array ExportDesc(IExportToParcFieldsOptions pExportOptions);

        void Import(string pLine);

        string GetDescKey();

        /// <summary>
        /// Generates Layout For Export
        /// </summary>
        /// <returns>Returned String</returns>
        string ExportLayout(Nullable<int> pRecordDataLen);
    }
}
