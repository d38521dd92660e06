/*
 * Serializable data objects exchanged for report handling. ReportItem describes one report: its
 * scope, category code, scope context and display flags. Its name and description are stored as
 * set and decoded from XML entities when read. ReportItemFullInfo bundles an item with its RDL
 * content, wizard content, filter string and category metadata. ReportPersistRequest and
 * DeleteReportRequest wrap these for saving and deleting, with read-only checks on unless the
 * caller turns them off.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class ReportItem
    {

        private ReportScope m_ReportScope;
        // (m) 19/08/2011
        private bool m_ReportImport = false;

        private string m_ReportName;
        private string m_ReportDescription;
        private string m_ReportDefault;

        private string m_ReportCategoryCode;
        // (m) 19/08/2011
        private bool m_ImportEnabled = false;

        /// <summary>
        /// Created with each item so that ToString can call into it; assigning null here makes
        /// ToString throw.
        /// </summary>
        private ScopeContext m_ScopeContext = new ScopeContext();
        private bool m_ShowLegendRdl;
        public bool ShowLegendRdl
        {
            get { return m_ShowLegendRdl; }
            set { m_ShowLegendRdl = value; }
        }

        private bool m_ShowTitleRdl;
        public bool ShowTitleRdl
        {
            get { return m_ShowTitleRdl; }
            set { m_ShowTitleRdl = value; }
        }

        private bool m_ShowDataElabRdl;
        public bool ShowDataElabRdl
        {
            get { return m_ShowDataElabRdl; }
            set { m_ShowDataElabRdl = value; }
        }

        private bool m_ShowSelection;
        public bool ShowSelection
        {
            get { return m_ShowSelection; }
            set { m_ShowSelection = value; }
        }


        private bool m_ShowToolBar;
        public bool ShowToolBar
        {
            get { return m_ShowToolBar; }
            set { m_ShowToolBar = value; }
        }

        private bool m_ShowButtonGridOnly;
        public bool ShowButtonGridOnly
        {
            get { return m_ShowButtonGridOnly; }
            set { m_ShowButtonGridOnly = value; }
        }

        private string m_FilterPeriod;
        public string FilterPeriod
        {
            get { return m_FilterPeriod; }
            set { m_FilterPeriod = value; }
        }

        private bool m_FilterPeriodEnabled;
        public bool FilterPeriodEnabled
        {
            get { return m_FilterPeriodEnabled; }
            set { m_FilterPeriodEnabled = value; }
        }

        /// <summary>
        /// Reads the raw fields rather than the decoding properties, so names appear with entities
        /// exactly as stored.
        /// </summary>
        public override string ToString()
        {
            return "ReportScope=" + m_ReportScope + " m_ReportName=" + m_ReportName + " ReportDescription=" + m_ReportDescription + " ReportCategory=" + m_ReportCategoryCode + " ScopeContext" + m_ScopeContext.ToString();
        }

        /// <summary>
        /// When toXml is true, turns the five listed characters into entity text, and when false,
        /// turns them back, pairing the two arrays by index. In the encoding direction "&amp;" is
        /// handled first, so the ampersands of entities added later are not escaped again:
        /// "A&amp;B&lt;C" becomes "A&amp;amp;B&amp;lt;C". The getters here use only the decoding
        /// direction.
        /// </summary>
        private string ReplaceSpecialChars(string s, bool toXml)
        {
            string[] charSource = new string[] { "&", "<", ">", "\"", "'" };
            string[] charConv = new string[] { "&amp;", "&lt;", "&gt;", "&apos;", "&quot;" };
            //coverturazioen per scrivere le corrette informazioni attraverso il ReportItemFullInfo
            if (toXml)
                for (int z = 0; z < charSource.Length; z++) s = s.Replace(charSource[z], charConv[z]);
            //nel caso di lettura serve l'esatto inverso quindi pazienza!!!!
            else
                for (int z = 0; z < charConv.Length; z++) s = s.Replace(charConv[z], charSource[z]);

            return s;
        }

        public ReportScope ReportScope
        {
            set { m_ReportScope = value; }
            get { return m_ReportScope; }
        }

        // (m) 19/08/2011
        public bool ReportImport
        {
            set { m_ReportImport = value; }
            get { return m_ReportImport; }
        }

        public string ReportName
        {
            set { m_ReportName = value; }
            // The setter stores the text as given and the getter decodes it, so a stored "R&amp;D"
            // reads as "R&D". The name must be non-null to read it, because decoding calls Replace
            // on it.
            get { return ReplaceSpecialChars(m_ReportName, false); }
        }

        public string ReportDescription
        {
            set { m_ReportDescription = value; }
            get
            {
                // An empty or null description falls back to the decoded report name.
                if (!string.IsNullOrEmpty(m_ReportDescription))
                    return ReplaceSpecialChars(m_ReportDescription, false);
                else
                    return ReplaceSpecialChars(m_ReportName, false);
            }
        }

        public string ReportDefault
        {
            set { m_ReportDefault = value; }
            get
            {
                // A missing default is reported as the string "False", not as null or empty.
                if (!string.IsNullOrEmpty(m_ReportDefault))
                    return m_ReportDefault;
                else
                    return "False";
            }
        }

        public string ReportCategoryCode
        {
            set { m_ReportCategoryCode = value; }
            get { return m_ReportCategoryCode; }
        }

        // (m) 19/08/2011
        public bool ImportEnabled
        {
            set { m_ImportEnabled = value; }
            get { return m_ImportEnabled; }
        }

        public ScopeContext ScopeContext
        {
            get { return m_ScopeContext; }
            set { m_ScopeContext = value; }
        }

        private string m_Version;
        public string Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }
    }
    [Serializable()]
    public class ReportItemFullInfo
    {
        private ReportItem m_ReportItem;

        public ReportItem ReportItem
        {
            get { return m_ReportItem; }
            set { m_ReportItem = value; }
        }
        /// <summary>
        /// Filters start as an empty string, while RDL and wizard content start as null.
        /// </summary>
        private string m_ReportFilters = "";
        public string ReportFilters
        {
            get { return m_ReportFilters; }
            set { m_ReportFilters = value; }
        }

        private string m_RdlContent;
        public string Rdl
        {
            get { return m_RdlContent; }
            set { m_RdlContent = value; }
        }

        private string m_WizardContent;

        public string WizardContent
        {
            get { return m_WizardContent; }
            set { m_WizardContent = value; }
        }

        /// <summary>
        /// Contiene la catetgoria coinvolta nella request e tutti i report appartenenti alla categoria
        /// </summary>
        private ReportCategoryMetadata m_ReportCategoryMetadata = new ReportCategoryMetadata();
        public ReportCategoryMetadata ReportCategoryMetadata
        {
            get { return m_ReportCategoryMetadata; }
            set { m_ReportCategoryMetadata = value; }
        }
    }
    [Serializable()]
    public class ReportCategoryMetadata
    {
        private string m_ReportCategoryCode = "";
        public string ReportCategoryCode
        {
            get { return m_ReportCategoryCode; }
            set { m_ReportCategoryCode = value; }
        }

        private string m_ReportManifest = "";
        public string ReportCategoryManifest
        {
            get { return m_ReportManifest; }
            set { m_ReportManifest = value; }
        }

    }

    [Serializable()]
    public class ReportPersistRequest
    {
        public ReportItemFullInfo ReportItemFullInfo;
        public bool OverWrite;
        /// <summary>
        /// Read-only checks apply unless the caller sets this to false.
        /// </summary>
        public bool ApplyReadOnlyChecks = true;
    }

    /// <summary>
    /// Request di delete di report
    /// </summary>
    [Serializable()]
    public class DeleteReportRequest
    {
        /// <summary>
        /// Informazioni necessarie per identificare il report che deve essere eliminato fisicamente
        /// </summary>
        public ReportItem ReportItem;
        /// <summary>
        /// Eventuali check read only per la cancellazione fisica. In quale ambito è possibile cancellare fisicamente il report? in quale no?
        /// </summary>
        public bool ApplyReadOnlyChecks = true;
    }    
}
