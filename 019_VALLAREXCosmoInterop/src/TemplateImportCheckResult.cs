using System;
using VALLAREX.Cosmo.Interop;
namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Template import check result
    /// </summary>
    [Serializable()]
    public class TemplateImportCheckResult
    {
        /// <summary>
        /// Items check result
        /// </summary>
        public enum ItemCheckEnum
        {
            /// <summary>Not checked</summary>
            undefined,
            /// <summary>Already present in target in same branch</summary>
            presentsamebranch,
            /// <summary>Item is new in target (create)</summary>
            isnew,
            /// <summary>Already present in target in a different branch</summary>
            presentotherbranch
        }

        /// <summary>
        /// Theme classification list containing imported templates
        /// </summary>
        /// <remarks>
        /// <para />
        /// See check section in source documentation for logic to place templates in the tree of the target machine
        /// </remarks>
        public ThemeList ThemeTree;
        /// <summary>
        /// Subject classification list containing imported templates
        /// </summary>
        /// <remarks>
        /// <para />
        /// See check section in source documentation for logic to place templates in the tree of the target machine
        /// </remarks>
        public ThemeList SubjectTree;
        /// <summary>
        /// Template files to import
        /// </summary>
        /// <remarks>
        /// <para />
        /// See check section in source documentation for logic to place templates in the tree of the target machine
        /// </remarks>
        public ThemeList TemplateTree;
    }//end class
}//end namespace
