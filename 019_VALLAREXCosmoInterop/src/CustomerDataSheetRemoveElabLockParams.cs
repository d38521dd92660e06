/*
 * Holds three public fields that the one constructor sets together: an import type, a flag about
 * backing up files and an untyped list of files; it has no behaviour of its own.
 */
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    public class CustomerDataSheetRemoveElabLockParams
    {
        public CustomerDataSheetImportParam.ImportTypeEnum ImportType;

        public bool BckFiles;

        public ArrayList FileList;

        public CustomerDataSheetRemoveElabLockParams(CustomerDataSheetImportParam.ImportTypeEnum importType, bool bckFiles, ArrayList fileList)
        {
            ImportType = importType;
            this.BckFiles = bckFiles;
            FileList = fileList;
        }
    }
}
