/*
 * Derives a content-type code from a section code and a tab code, using the constants in
 * InternetAccount, and maps the section code to a service code. The constructor stores both codes
 * and computes AcType at once, tracing the inputs and the result. GetServiceCode reads the section
 * code again on each call. The setters only store values, so changing SectionCode or TabCode later
 * never recomputes AcType, while GetServiceCode always follows the current SectionCode.
 */
using System;
using System.Collections;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Summary description for ActiveContentType.
    /// </summary>
    [Serializable]
    public class ActiveContentType
    {
        /// <summary>
        /// Stays String.Empty when the section is unknown or the tab has no mapping under its
        /// section.
        /// </summary>
        private String acType = String.Empty;
        private String sectionCode = String.Empty;
        private String tabCode = String.Empty;
        /// <summary>
        /// Null until assigned through ExtraSectionCode; nothing in this class reads it or
        /// extratabCode.
        /// </summary>
        private ArrayList extrasectionCode;
        private ArrayList extratabCode;

        /// <summary>
        /// Example: ("NOVFIS", "APPROF") gives AcType "NEWS"; ("INFPRO", "NEWS") leaves AcType
        /// empty because NEWS is mapped only under NOVFIS.
        /// </summary>
        public ActiveContentType(String sectionCode, String tabCode)
        {
            this.sectionCode = sectionCode;
            this.tabCode = tabCode;
            SetAcTypeFromSectionCodeAndTabCode();
        }

        private void SetAcTypeFromSectionCodeAndTabCode()
        {
            using (TraceContext traceContext = new TraceContext())
            {
                try
                {
                    // A null sectionCode matches no case and falls to default, so it is traced as
                    // invalid rather than throwing.
                    switch (sectionCode)
                    {
                        case InternetAccount.SEZ_NOVFIS:
                            // A tab with no case here, such as TAB_NETDAY or TAB_QUESIT, leaves
                            // acType unchanged and traces no error.
                            switch (tabCode)
                            {
                                case InternetAccount.TAB_SCADEZ:
                                    acType = InternetAccount.ACTYPE_SCADENZARIO;
                                    break;
                                case InternetAccount.TAB_NEWS:
                                case InternetAccount.TAB_APPROF:
                                    acType = InternetAccount.ACTYPE_NEWS;
                                    break;
                                case InternetAccount.TAB_CIRCOLARI:
                                    acType = InternetAccount.ACTYPE_CIRCOLARI;
                                    break;
                                case InternetAccount.TAB_RASSTA:
                                    acType = InternetAccount.ACTYPE_RASSEGNA;
                                    break;
                            }
                            break;
                        case InternetAccount.SEZ_INFPRO:
                            switch (tabCode)
                            {
                                case InternetAccount.TAB_AGGIOR:
                                case InternetAccount.TAB_MANUAL:
                                case InternetAccount.TAB_LIVEINFO:
                                    acType = InternetAccount.ACTYPE_LIVEUPDATE;
                                    break;
                            }
                            break;
                        default:
                            traceContext.TraceMessage(String.Format("Invalid SectionCode = '{0}'", sectionCode));
                            break;
                    }
                    // These trace lines run for every input, valid or not, so the trace always
                    // shows the final acType next to its inputs.
                    traceContext.TraceMessage(String.Format("SectionCode = '{0}'", sectionCode));
                    traceContext.TraceMessage(String.Format("TabCode = '{0}'", tabCode));
                    traceContext.TraceMessage(String.Format("AcType = '{0}'", acType));
                }
                catch (Exception ex)
                {
                    // Logs the exception and rethrows it with its original stack trace.
                    traceContext.TraceError(ex);
                    throw;
                }
            }
        }

        #region Properties
        public String AcType
        {
            set { acType = value; }
            get { return acType; }
        }

        public String SectionCode
        {
            // Does not recompute AcType; only GetServiceCode sees the new value.
            set { sectionCode = value; }
            get { return sectionCode; }
        }

        public String TabCode
        {
            set { tabCode = value; }
            get { return tabCode; }
        }

        public ArrayList ExtraSectionCode
        {
            set { extrasectionCode = value; }
            get { return extrasectionCode; }
        }

        public ArrayList ExtraTabCode
        {
            set { extratabCode = value; }
            get { return extratabCode; }
        }
        #endregion // Properties

        /// <summary>
        /// Returns SERVICE_NETDAY for NOVFIS and SERVICE_AGGIORNA for INFPRO; any other section,
        /// null or empty included, throws. The tab code plays no part.
        /// </summary>
        public String GetServiceCode()
        {
            using (TraceContext traceContext = new TraceContext())
            {
                try
                {
                    switch (sectionCode)
                    {
                        case InternetAccount.SEZ_NOVFIS:
                            return InternetAccount.SERVICE_NETDAY;
                        case InternetAccount.SEZ_INFPRO:
                            return InternetAccount.SERVICE_AGGIORNA;
                    }
                    // Reached only when no case returned; the catch below traces this exception
                    // and then rethrows it to the caller.
                    throw new ApplicationException(String.Format("Invalid SectionCode = '{0}'", sectionCode));
                }
                catch (Exception ex)
                {
                    traceContext.TraceError(ex);
                    throw;
                }
            }
        }
    }
}
