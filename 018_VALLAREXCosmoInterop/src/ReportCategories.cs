/*
 * A static registry that maps each report category code to the folder name used for its reports.
 * The static constructor builds the dictionary once, before first use. GetReportCategorybyCode
 * looks codes up in it and throws when one is missing. Codes are matched with exact case, because
 * the dictionary uses the default string comparer.
 */
using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Sommario descrizione di ReportCategories.
    /// </summary>
    public static class ReportCategories
    {
        public const string BPSPF = "BPSPF";
        public const string BPSPC = "BPSPC";
        public const string BPSPL = "BPSPL";
        public const string BPSPP = "BPSPP";
        public const string CLI = "CLI";
        public const string BRO = "BRO";
        public const string CON = "CON";
        public const string MOV = "MOV";
        public const string PRA = "PRA";
        public const string SOS = "SOS";
        public const string BOZ = "BOZ";
        public const string TIME = "TIME";
        /// <summary>
        /// Unlike the other codes, this value is lower case. It and M760B are declared but have no
        /// entry, so looking up either one throws.
        /// </summary>
        public const string TEST = "test";
        public const string M730 = "M730";
        public const string M740 = "M740";
        public const string M750 = "M750";
        public const string M760 = "M760";
        public const string M760B = "M760B";
        public const string BPSPREDDITI = "BPSPREDDITI";

        /// <summary>
        /// This field is public and writable, so other code can add or replace entries after the
        /// static constructor has run.
        /// </summary>
        public static Dictionary<string, ReportCategory> ms_reportCategories;

        static ReportCategories()
        {
            ms_reportCategories = new Dictionary<string, ReportCategory>();

            // Each code gets its own ReportCategory instance; the variable is reassigned to a new
            // object every time, so entries share no state. Add throws on a duplicate key, so each
            // code can be registered only once.
            ReportCategory rc = new ReportCategory();
            rc.Code = BPSPC;
            rc.Folder= "bpspcont";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = BPSPL;
            rc.Folder = "bpspliq";
            ms_reportCategories.Add(rc.Code, rc);
            
            rc = new ReportCategory();
            rc.Code = BPSPP;
            rc.Folder = "bpsppaghe";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = BPSPF;
            rc.Folder= "bpspf24";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = MOV;
            rc.Folder ="movimenti";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = BRO;
            rc.Folder = "brogliaccio";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = PRA;
            rc.Folder ="pratiche";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = SOS;
            rc.Folder="sospesi";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = BOZ;
            rc.Folder = "bozze";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = CON;
            rc.Folder="contratti";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = TIME;
            rc.Folder = "tempiadempimenti";
            ms_reportCategories.Add(rc.Code, rc);

            rc = new ReportCategory();
            rc.Code = CLI;
            rc.Folder="clienti";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = M730;
            rc.Folder = "bpspmod730";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = M740;
            rc.Folder = "bpspmod740";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = M750;
            rc.Folder = "bpspmod750";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = M760;
            rc.Folder = "bpspmod760";
            ms_reportCategories.Add(rc.Code, rc);


            rc = new ReportCategory();
            rc.Code = BPSPREDDITI;
            rc.Folder = "bpspredditi";
            ms_reportCategories.Add(rc.Code, rc);
        }

        /// <summary>
        /// TryGetValue leaves the out value null when the key is absent, and that case becomes a
        /// plain Exception naming the code. For example, "PRA" returns the "pratiche" entry while
        /// "CLIENTI" throws. A null code makes TryGetValue itself throw.
        /// </summary>
        public static ReportCategory GetReportCategorybyCode(string pReportCategoryCode)
        {
            ReportCategory foundReportCategory = null;
            ms_reportCategories.TryGetValue(pReportCategoryCode, out foundReportCategory);
            if (foundReportCategory == null)
            {
                throw new Exception("ReportCategory not found for CategoryCode=" + pReportCategoryCode);
            }
            return foundReportCategory;
        }
    }
    /// <summary>
    /// A plain serializable pair of a category code and its folder name.
    /// </summary>
    [Serializable()]
    public class ReportCategory
    {
        public string Code;
        public string Folder;
    }
}
