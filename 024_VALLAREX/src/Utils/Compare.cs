using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Diagnostics;
using System.Collections;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Request to obtain a XML description of the CONTENTS of a directory.
    /// </summary>
    [Serializable]
    public class DirectoryManifestRequest
    {
        /// <summary>
        /// Factory that creates a DirectoryManifestRequest with Inclusion list in pExtensions
        /// </summary>
        /// <param name="pExtensions"></param>
        /// <returns></returns>
        public static DirectoryManifestRequest Create(params string[] pExtensions)
        {
            DirectoryManifestRequest directoryManifestRequest = new DirectoryManifestRequest();
            foreach (string lExt in pExtensions)
            {
                // Each extension gets a leading "*", so passing ".dll" gives the search pattern
                // "*.dll". An argument that already has a wildcard ends up with two.
                directoryManifestRequest.InClusionList.Add("*" + lExt); 
            }
            return directoryManifestRequest;
        }
        /// <summary>
        /// List of directories to be included in the manifest request.
        /// </summary>
        public ArrayList DirPaths
        {
            get
            {
                return m_DirPaths;
            }
        }

        /// <summary>
        /// List of filter items. File search patterns.
        /// </summary>
        public ArrayList InClusionList
        {
            get
            {
                return m_InClusionList;
            }
        }

        /// <summary>
        /// List of exclusion filters. File search patterns.
        /// </summary>
        public ArrayList ExClusionList
        {
            get
            {
                return m_ExClusionList;
            }
        }


        /// <summary>
        /// List of directories to be included in the manifest request.
        /// </summary>
        public ArrayList m_DirPaths = new ArrayList();

        /// <summary>
        /// List of filter items. File search patterns.
        /// </summary>
        public ArrayList m_InClusionList = new ArrayList();

        /// <summary>
        /// List of exclusion filters. File search patterns.
        /// </summary>
        public ArrayList m_ExClusionList = new ArrayList();

        /// <summary>
        /// Dumps the DirectoryManifestRequest
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "DirPaths=" + pfDumpList(DirPaths) +
                    " InClusionList=" + pfDumpList(InClusionList) +
                    " ExClusionList=" + pfDumpList(ExClusionList);
        }

        /// <summary>
        /// Utility method to dump a list
        /// </summary>
        /// <param name="pList"></param>
        /// <returns></returns>
        private string pfDumpList(ArrayList pList)
        {
            System.Text.StringBuilder lsb = new System.Text.StringBuilder();
            foreach (object lo in pList)
            {
                // This throws if the list holds a null entry.
                lsb.Append(lo.ToString()  + " ");
            }
            return lsb.ToString();
        }

    }

    /// <summary>
    /// Request to compare two DirectoryManifestRequests
    /// </summary>
    [Serializable]
    public class CompareDirectoryManifestsRequest
    {
        /// <summary>
        /// Directory manifest request for the reference manifest
        /// </summary>
        public DirectoryManifestRequest ReferenceDirectoryManifestRequest = new DirectoryManifestRequest();

        /// <summary>
        /// Directory manifest request for the entry to check manifest
        /// </summary>
        public DirectoryManifestRequest ToCheckDirectoryManifestRequest = new DirectoryManifestRequest();
    }


    /// <summary>
    /// Request to compare two manifests
    /// </summary>
    [Serializable]
    public class CompareManifestsRequest
    {
        /// <summary>
        /// The reference manifest. That is the manifest describing the 'source files'
        /// </summary>
        public string ReferenceManifest;

        /// <summary>
        /// The manifest to check for discrepancies
        /// </summary>
        public string ToCheckManifest;
    }

    /// <summary>
    /// Service response of a CompareManifests call.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CompareManifestsResponseItem))]
    public class CompareManifestsResponse
    {
        /// <summary>
        /// All response items. That is OK ones and failed ones
        /// </summary>
        public ArrayList AllResponseItems
        {
            get
            {
                return m_AllResponseItems;
            }
        }

        /// <summary>
        /// Only the failed response items
        /// </summary>
        public ArrayList FailedResponseItems
        {
            get
            {
                return m_FailedResponseItems;
            }
        }

        /// <summary>
        /// Adds the given pCompareManifestsResponseItem in the appropriate collection(s)
        /// </summary>
        /// <param name="pCompareManifestsResponseItem"></param>
        public void SmartAdd(CompareManifestsResponseItem pCompareManifestsResponseItem)
        {
            AllResponseItems.Add(pCompareManifestsResponseItem);
            // Every outcome other than OK, including parsing errors and missing targets,
            // counts as failed.
            if (pCompareManifestsResponseItem.CompareOutcome != CompareOutcome.OK)
            {
                FailedResponseItems.Add(pCompareManifestsResponseItem);
            }
        }
        /// <summary>
        /// Storage for AllResponseItems
        /// </summary>
        private ArrayList m_AllResponseItems= new ArrayList();

        /// <summary>
        /// Storage for FailedResponseItems
        /// </summary>
        private ArrayList m_FailedResponseItems = new ArrayList();
    }

    /// <summary>
    /// Basic resultset for a Key in the CompareManifests
    /// </summary>
    [Serializable]
    public class CompareManifestsResponseItem
    {
        /// <summary>
        /// Storage for FileName
        /// </summary>
        private string m_FileName;

        /// <summary>
        /// Storage for the compare outcome
        /// </summary>
        private CompareOutcome m_CompareOutcome;

        /// <summary>
        /// Storage for the SourceDir
        /// </summary>
        private string m_SourceDir;

        /// <summary>
        /// Storage for the source file date
        /// </summary>
        private string m_SourceFileDate;

        /// <summary>
        /// Storage for the Source file version
        /// </summary>
        private string m_SourceFileVersion;


        /// <summary>
        /// Storage for the TargetDir
        /// </summary>
        private string m_TargetDir;

        /// <summary>
        /// Storage for the target file date
        /// </summary>
        private string m_TargetFileDate;

        /// <summary>
        /// Storage for the target file version
        /// </summary>
        private string m_TargetFileVersion;

        /// <summary>
        /// Extended info - fed with diff from .cnf files
        /// </summary>
        private string m_ExtInfo;


        /// <summary>
        /// Name of the file in the compare operation. The key name.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }

        /// <summary>
        /// Dumps the response item
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return " m_FileName= " + m_FileName +
                " m_CompareOutcome=" + m_CompareOutcome +
                " m_SourceDir=" + m_SourceDir +
                " m_SourceFileDate=" + m_SourceFileDate +
                " m_SourceFileVersion=" + m_SourceFileVersion +
                " m_TargetDir=" + m_TargetDir +
                " m_TargetFileDate=" + m_TargetFileDate +
                " m_TargetFileVersion=" + m_TargetFileVersion +
                " m_ExtInfo=" + m_ExtInfo;
        }
        /// <summary>
        /// Overall comparison for the given item
        /// </summary>
        public CompareOutcome CompareOutcome
        {
            get
            {
                return m_CompareOutcome;
            }
            set
            {
                m_CompareOutcome = value;
            }
        }

        /// <summary>
        /// Source directory  [Answer from the reference manifest]
        /// </summary>
        public string SourceDir
        {
            get
            {
                return m_SourceDir;
            }
            set
            {
                m_SourceDir = value;
            }
        }

        /// <summary>
        /// Source file date
        /// </summary>
        public string SourceFileDate
        {
            get
            {
                return m_SourceFileDate;
            }
            set
            {
                m_SourceFileDate = value;
            }
        }

        /// <summary>
        /// Source file version
        /// </summary>
        public string SourceFileVersion
        {
            get
            {
                return m_SourceFileVersion;
            }
            set
            {
                m_SourceFileVersion = value;
            }
        }

        /// <summary>
        /// TargetDir
        /// </summary>
        public string TargetDir
        {
            get
            {
                return m_TargetDir;
            }
            set
            {
                m_TargetDir = value;
            }
        }

        /// <summary>
        /// Target file date
        /// </summary>
        public string TargetFileDate
        {
            get
            {
                return m_TargetFileDate;
            }
            set
            {
                m_TargetFileDate = value;
            }
        }

        /// <summary>
        /// Target file version
        /// </summary>
        public string TargetFileVersion
        {
            get
            {
                return m_TargetFileVersion;
            }
            set
            {
                m_TargetFileVersion = value;
            }
        }

        /// <summary>
        /// Extended info - fed with diff from .cnf files
        /// </summary>
        public string ExtendedInfo
        {
            get
            {
                return m_ExtInfo;
            }
            set
            {
                m_ExtInfo = value;
            }
        }

    }

    /// <summary>
    /// Produces and compares directory manifests.
    /// </summary>
    public static class DirectoryManifest
    {
        /// <summary>
        /// These attribute names must match the names that pfWriteEntry writes and that
        /// pfFileeResponse reads.
        /// </summary>
        const string C_FirstAttributeToCheck = "ver";
        const string C_SecondAttributeToCheck = "date";

        const CompareOutcome C_FirstError = CompareOutcome.VersionMismatch;
        const CompareOutcome C_SecondError = CompareOutcome.DateMismatch;
        const CompareOutcome C_ThirdError = CompareOutcome.HashMismatch;


        /// <summary>
        /// Compares the given two directory manifests.
        /// 
        /// The pReferenceManifest is the reference directory manifest. These values usually comes from the database.
        /// 
        /// The pToCheckManifest is the manifest to check for discrepancies - As a rule this manifest corresponds to files at target machines
        /// </summary>
        /// <param name="pCompareManifestsRequest"></param>
        /// <returns></returns>
        public static CompareManifestsResponse CompareManifests(CompareManifestsRequest pCompareManifestsRequest)
        {
            using (Trace.TraceContext lTraceContext = new Trace.TraceContext())
            {

                XmlDocument lreference = new XmlDocument();
                // LoadXml throws on malformed or null input. That failure escapes CompareManifests
                // before any item is built.
                lreference.LoadXml(pCompareManifestsRequest.ReferenceManifest);
                
                lTraceContext.TraceMessage("lreference=" + lreference.OuterXml);

                XmlDocument ltocheck = new XmlDocument();
                ltocheck.LoadXml(pCompareManifestsRequest.ToCheckManifest);
                
                lTraceContext.TraceMessage("ltocheck=" + ltocheck.OuterXml);
                
                CompareManifestsResponse lCompareManifestsResponse = new CompareManifestsResponse();

                //Search for file entries
                foreach (XmlNode lrefentry in lreference.SelectNodes("/VallarexConfig/Product/Section/Key"))
                {
                    //Similar item in the tocheck document
                    XmlNodeList ltocheckEntries = ltocheck.SelectNodes("/VallarexConfig/Product/Section/Key[@name=" + pfXPathLiteral(XMLUtils.GetNodeSafe(lrefentry, "@name").Value) + "]");
                    pfCheckEntry(lCompareManifestsResponse, lrefentry, ltocheckEntries);
                }
                return lCompareManifestsResponse;
            }
        }

        /// <summary>
        /// Builds an XPath string literal for the given value.
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string pfXPathLiteral(string pValue)
        {
            if (pValue.IndexOf('\'') < 0)
            {
                return "'" + pValue + "'";
            }
            if (pValue.IndexOf('"') < 0)
            {
                return "\"" + pValue + "\"";
            }
            return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// The given entry is checked.
        /// </summary>
        /// <param name="lCompareManifestsResponse"></param>
        /// <param name="lrefentry"></param>
        /// <param name="lToCheckEntries"></param>
        private static void pfCheckEntry(CompareManifestsResponse lCompareManifestsResponse, XmlNode lrefentry, XmlNodeList lToCheckEntries)
        {
            using (Trace.TraceContext lTraceContext = new Trace.TraceContext())
            {
                lTraceContext.TraceMessage("refentry=" + lrefentry.OuterXml);
 
                CompareManifestsResponseItem lCompareManifestsResponseItem = new CompareManifestsResponseItem();


                // Each reference entry produces exactly one response item, whatever the branch.
                if (lToCheckEntries.Count == 0)
                {
                    lTraceContext.TraceMessage("tocheckEntry == null");
                    CompareOutcome lCompareOutcome = CompareOutcome.TargetDoesNotExists;
                    pfFileeResponse(lrefentry, null, lCompareOutcome, lCompareManifestsResponseItem);
                }
                else if (lToCheckEntries.Count > 1)
                {
                    CompareOutcome lCompareOutcome = CompareOutcome.MultipleMatch;
                    pfFileeResponse(lrefentry, null, lCompareOutcome, lCompareManifestsResponseItem);
                }
                else
                {
                    // Any failure while reading or parsing the pair lands in the catch below as
                    // ErrorParsingManifestEntry. This includes a malformed version, a missing date
                    // attribute or a wrong date format.
                    XmlNode ltocheckEntry = lToCheckEntries[0];
                    try
                    {
                        lTraceContext.TraceMessage("tocheckEntry=" + ltocheckEntry.OuterXml);
                        
                        //the first element to check
                        string lreference = XMLUtils.GetNodeSafe(lrefentry, "Attribute[@name='" + C_FirstAttributeToCheck + "']/@value").Value;
                        string ltocheck = XMLUtils.GetNodeSafe(ltocheckEntry, "Attribute[@name='" + C_FirstAttributeToCheck + "']/@value").Value;
                        if (!string.IsNullOrEmpty(lreference) && lreference != "*" && !string.IsNullOrEmpty(ltocheck) && ltocheck != "*" &&
                            new System.Version(lreference) != new System.Version(ltocheck))
                        {
                            CompareOutcome lCompareOutcome = CompareOutcome.VersionMismatch;
                            pfFileeResponse(lrefentry, ltocheckEntry, lCompareOutcome, lCompareManifestsResponseItem);
                        }
                        else
                        {
                            //the second element to check
                            string lreferencedate;
                            string ltocheckdate;

                            lreferencedate = XMLUtils.GetNodeSafe(lrefentry, "Attribute[@name='" + C_SecondAttributeToCheck + "']/@value").Value;
                            ltocheckdate = XMLUtils.GetNodeSafe(ltocheckEntry, "Attribute[@name='" + C_SecondAttributeToCheck + "']/@value").Value;


                            // The values are cut only when both are longer than 16 characters.
                            // ParseExact then needs the exact 12-character ddMMyyyyHHmm form, so a
                            // longer value will fail to parse anyway.
                            if (lreferencedate.Length > 16 && ltocheckdate.Length > 16)
                            {
                                lreferencedate = lreferencedate.Substring(0, 16);
                                ltocheckdate = ltocheckdate.Substring(0, 16);

                            }
                            DateTime lreferencedatex = DateTime.ParseExact(lreferencedate, "ddMMyyyyHHmm", null);
                            DateTime ltocheckdatex = DateTime.ParseExact(ltocheckdate, "ddMMyyyyHHmm", null);
                            TimeSpan lDifference = lreferencedatex - ltocheckdatex;
                            lTraceContext.TraceMessage("lreferencedatex=" + lreferencedatex + " ltocheckdatex=" + ltocheckdatex + " Difference=" + lDifference);

                            //If the diff is less than 1 minute - or it is 1 hour - than no problemo
                            if (lDifference.Duration() > new TimeSpan(0, 1, 0) && lDifference.Duration() != new TimeSpan(1, 0, 0))
                            {
                                CompareOutcome lCompareOutcome = CompareOutcome.DateMismatch;
                                // When both checks pass, the item keeps its default outcome and
                                // has no file data filled in.
                                pfFileeResponse(lrefentry, ltocheckEntry, lCompareOutcome, lCompareManifestsResponseItem);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        lTraceContext.TraceError(ex, TraceEventType.Error);
                        CompareOutcome lCompareOutcome = CompareOutcome.ErrorParsingManifestEntry;
                        pfFileeResponse(lrefentry, ltocheckEntry, lCompareOutcome, lCompareManifestsResponseItem);
                    }
                }
                lCompareManifestsResponse.SmartAdd(lCompareManifestsResponseItem);
            }
        }

        /// <summary>
        /// Feds the given lCompareManifestsResponseItem with the given info.
        /// 
        /// lrefentry is the entry from reference set; and ltocheckentry is the entry from now-check-set.
        /// </summary>
        /// <param name="lrefentry"></param>
        /// <param name="ltocheckentry"></param>
        /// <param name="pCompareOutcome"></param>
        /// <param name="lCompareManifestsResponseItem"></param>
        private static void pfFileeResponse(XmlNode lrefentry, XmlNode ltocheckentry, CompareOutcome pCompareOutcome, CompareManifestsResponseItem lCompareManifestsResponseItem)
        {
            lCompareManifestsResponseItem.CompareOutcome = pCompareOutcome;
            // Source fields always come from the reference entry. Target fields stay null when no
            // single target match exists.
            lCompareManifestsResponseItem.FileName = XMLUtils.GetNodeSafe(lrefentry, "@name").Value;
            lCompareManifestsResponseItem.SourceFileDate = XMLUtils.GetNodeSafe(lrefentry, "Attribute[@name='date']/@value").Value;
            lCompareManifestsResponseItem.SourceFileVersion = XMLUtils.GetNodeSafe(lrefentry, "Attribute[@name='ver']/@value").Value;
            lCompareManifestsResponseItem.SourceDir = XMLUtils.GetNodeSafe(lrefentry, "Attribute[@name='path']/@value").Value;
            if (ltocheckentry != null)
            {
                lCompareManifestsResponseItem.TargetFileDate = XMLUtils.GetNodeSafe(ltocheckentry, "Attribute[@name='date']/@value").Value;
                lCompareManifestsResponseItem.TargetFileVersion = XMLUtils.GetNodeSafe(ltocheckentry, "Attribute[@name='ver']/@value").Value;
                lCompareManifestsResponseItem.TargetDir = XMLUtils.GetNodeSafe(ltocheckentry, "Attribute[@name='path']/@value").Value;
            }
        }


        /// <summary>
        /// Produces a directory manifest based on the given DirectoryManifestRequest.
        /// 
        /// Format of the produced XML document is below
        /// 
        ///  <VallarexConfig>
        ///    <Product>
        ///      <Section>
        ///        <Key name="Setup.exe">
        ///          <Attribute name="path" value="C:\App\bin\Debug" />
        ///          <Attribute name="ver" value="1.0.1.2" />
        ///          <Attribute name="date" value="030420100109" />
        ///        </Key>
        ///        <Key name="Setup.exe.manifest">
        ///          <Attribute name="path" value="C:\App\bin\Debug" />
        ///          <Attribute name="ver" value="" />                                                                                                  
        ///          <Attribute name="date" value="030420100109" />
        ///        </Key>
        ///
        /// </summary>
        /// <param name="pDirectoryManifest"></param>
        /// <returns></returns>
        public static string ProduceDirectoryManifest(DirectoryManifestRequest pDirectoryManifest)
        {
            using (Trace.TraceContext lTraceContext = new Trace.TraceContext())
            {
                if (pDirectoryManifest == null)
                {
                    throw new Exception("pDirectoryManifest==null");
                }
                lTraceContext.TraceMessage("DirectoryManifestRequest=" +  pDirectoryManifest.ToString());

                if (pDirectoryManifest.DirPaths.Count == 0)
                {
                    throw new Exception("Directory list is emtpy");
                }

                if (pDirectoryManifest.InClusionList.Count  == 0)
                {
                    throw new Exception("Inclusion list cannot be emmpty. Put an entry with *.* if you want to peek up all files in the directory");
                }
                
                // On .NET, file times are always shifted for daylight saving. On Mono they are
                // shifted only above the given version, and that comparison is ordinal string
                // order rather than numeric.
                bool ldoshift = !Env.IsMono;
                if (!ldoshift)
                {
                    string lmonover = Env.GetMonoVersion(false);
                    lmonover = Env.GetFormattedDotNetVer(lmonover);
                    lTraceContext.TraceMessage("lmonover=(" + lmonover + ")");
                    if (string.CompareOrdinal(lmonover, "1.1.17.1") > 0)
                    {
                        ldoshift = true;
                    }
                }


                lTraceContext.TraceMessage("lDoShift=" + ldoshift);

                System.Text.StringBuilder lsb = new System.Text.StringBuilder();

                using (System.IO.StringWriter lsw = new System.IO.StringWriter(lsb))
                {
                    using (System.Xml.XmlTextWriter linfodoc = new System.Xml.XmlTextWriter(lsw))
                    {
                        linfodoc.Formatting = Formatting.Indented;
                        linfodoc.Indentation = 2;

                        linfodoc.WriteStartElement("VallarexConfig");
                        linfodoc.WriteStartElement("Product");
                        linfodoc.WriteStartElement("Section");
                        foreach (string l_dir in pDirectoryManifest.DirPaths)
                        {
                            lTraceContext.TraceMessage("Processing dir=" + l_dir);

                            if (!Directory.Exists(l_dir))
                            {
                                lTraceContext.TraceMessage("Directory " + l_dir + " does not exists");
                                continue;
                            }

                            // Paths are used as keys so that a file matched by several inclusion
                            // patterns is written only once. The Hashtable gives no fixed output
                            // order.
                            Hashtable lFiles = new Hashtable();
                            //Process inclusions
                            foreach (string linc in pDirectoryManifest.InClusionList)
                            {
                                // GetFiles searches only the top directory. Every listed directory
                                // writes into the one shared Section, so the same file name in two
                                // directories gives duplicate keys, which the compare later
                                // reports as MultipleMatch.
                                var lloghash = Directory.GetFiles(l_dir, linc);
                                foreach (string l in lloghash)
                                {
                                    lFiles[l] = null;
                                }
                            }

                            //Process exclustions
                            foreach (string lexc in pDirectoryManifest.ExClusionList)
                            {
                                var lloghash = Directory.GetFiles(l_dir, lexc);
                                foreach (string l in lloghash)
                                {
                                    if (lFiles.ContainsKey(l))
                                    {
                                        lFiles.Remove(l);
                                    }
                                }
                            }
                            foreach (string l_File in lFiles.Keys)
                            {
                                pfWriteEntry(linfodoc, l_File, ldoshift);

                            }//end for each of the log hashtable file
                        }//end for each of the inputs dir

                        linfodoc.WriteEndElement();
                        linfodoc.WriteEndElement();
                        linfodoc.WriteEndElement();

                    }//end using information

                    string lreturn = lsb.ToString();
                    lTraceContext.TraceMessage("lreturn=" + lreturn);

                    return lreturn;
                }
            }
        }

        /// <summary>
        /// Utility routine that produces a manifest for the given file
        /// </summary>
        /// <param name="linfodoc"></param>
        /// <param name="l_File"></param>
        private static void pfWriteEntry(XmlTextWriter linfodoc, string l_File, bool pDoShift)
        {

            linfodoc.WriteStartElement("Key");
            linfodoc.WriteAttributeString("name", Path.GetFileName(l_File));
            
            DateTime ldate = File.GetLastWriteTime(l_File);
            
            // The write time is shifted by an hour so that stamps taken inside and outside
            // daylight-saving time line up with the current offset. This goes together with the
            // one-hour tolerance in the compare.
            if (pDoShift)
            {
                //If we are currently in a DST and the given file is NOT in a DST, we should shift the file manifest value 
                DateTime lcurrent = DateTime.Now;

                if (lcurrent.IsDaylightSavingTime() && !ldate.IsDaylightSavingTime())
                {
                    ldate = ldate + new TimeSpan(1, 0, 0);
                }
                else if (!DateTime.Now.IsDaylightSavingTime() && ldate.IsDaylightSavingTime())
                {
                    ldate = ldate - new TimeSpan(1, 0, 0);
                }
            }

            linfodoc.WriteStartElement("Attribute");
            linfodoc.WriteAttributeString("name", "path");
            linfodoc.WriteAttributeString("value", Path.GetDirectoryName(l_File));
            linfodoc.WriteEndElement();

            linfodoc.WriteStartElement("Attribute");
            linfodoc.WriteAttributeString("name", C_FirstAttributeToCheck);

            string lFileVersion = FileVersionInfo.GetVersionInfo(l_File).FileVersion;
            if (!string.IsNullOrEmpty(lFileVersion))
            {
                lFileVersion = lFileVersion.Replace(",", ".").Replace(". ", ".").Trim();
                if (lFileVersion.IndexOf(' ') > 0)
                {
                    lFileVersion = lFileVersion.Substring(0, lFileVersion.IndexOf(' '));
                }
                if (CountStringOccurrences(lFileVersion, ".") < 2)
                {
                    lFileVersion = lFileVersion + ".0.0";
                }
                else if (CountStringOccurrences(lFileVersion, ".") < 3)
                {
                    lFileVersion = lFileVersion + ".0";
                }
            }
            linfodoc.WriteAttributeString("value", lFileVersion);
            linfodoc.WriteEndElement();

            linfodoc.WriteStartElement("Attribute");
            linfodoc.WriteAttributeString("name", C_SecondAttributeToCheck);
            // The date uses the same ddMMyyyyHHmm format that pfCheckEntry parses, so changing one
            // means changing the other.
            linfodoc.WriteAttributeString("value", ldate.ToString("ddMMyyyyHHmm"));
            linfodoc.WriteEndElement();

            linfodoc.WriteEndElement();
        }

        /// <summary>
        /// Counts the occurances of pattern in given text 
        /// </summary>
        /// <param name="text"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static int CountStringOccurrences(string text, string pattern)
        {
            int lcount = 0;
            int i = 0;
            // An empty pattern returns 0 instead of looping forever.
            if (pattern.Length == 0)
            {
                return lcount;
            }
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                // Matches do not overlap, because the search starts again after the end of each
                // match.
                i += pattern.Length;
                lcount++;
            }
            return lcount;
        }


    }

}
