/*
 * Loads character replacement rules and excluded character codes from an XML resource embedded in
 * the executing assembly. ReadCharsToFix turns each Replacements/Windows/Entry element into a
 * charsToFix value. Each value records whether the wrong side and the replacement side hold a
 * single numeric code or literal text, plus a priority, an offset and a comparison operator.
 * ReadCharsToExclude reads plain integer codes from Exceptions/Entry. Both methods reopen and
 * parse the resource on every call and keep no state between calls.
 */
namespace VALLAREX.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using VALLAREX.Utils.Trace;

    public class XmlCharsToFix
    {
        /// <summary>
        /// Public and never assigned by the methods here; ReadCharsToExclude returns its codes
        /// rather than storing them.
        /// </summary>
        public int[] charsInException;

        private static string output = "";

        /// <summary>
        /// Comparison kind for an entry, parsed case-insensitively from the Operator attribute;
        /// LOWER is the zero value, so an unrecognised attribute leaves an entry at LOWER.
        /// </summary>
        public enum operatore
        {
            LOWER,
            LOWER_EQUAL,
            EQUAL,
            EQUAL_UPPER,
            UPPER
        }

        public enum typeChar
        {
            LITERAL,
            NUMERIC
        }

        /// <summary>
        /// One replacement rule; for each side only one of the code field and the string field is
        /// meaningful, chosen by tipoCharWrong or tipoCharFix.
        /// </summary>
        public struct charsToFix : IComparable
        {
            public int charCodeWrong;
            public int charCodeFixed;
            public string charStringWrong;
            public string charStringFix;
            public int priorita;
            public operatore confronto;
            public typeChar tipoCharWrong;
            public typeChar tipoCharFix;
            /// <summary>
            /// Clamped by ReadCharsToFix to 0..255; for example an attribute of 300 becomes 255 and
            /// -4 becomes 0.
            /// </summary>
            public int offset;
            /// <summary>
            /// Orders rules by ascending priorita only, so a sort puts priority 1 before priority
            /// 5; equal priorities compare as 0. Passing anything other than a charsToFix throws
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                XmlCharsToFix.charsToFix toDestroy = (XmlCharsToFix.charsToFix)obj;
                if (toDestroy.priorita > this.priorita) return -1;
                if (toDestroy.priorita < this.priorita) return 1;
                return 0;
            }
        }

        /// <summary>
        /// Returns the rules in document order, unsorted. Any failure is traced and the rules
        /// parsed before it are returned, so a missing resource yields an empty array and a bad
        /// fifth entry yields the first four.
        /// </summary>
        public XmlCharsToFix.charsToFix[] ReadCharsToFix()
        {
            using (Utils.Trace.TraceContext _MyTc = new Utils.Trace.TraceContext())
            {
                List<XmlCharsToFix.charsToFix> newcharsToFix = new List<XmlCharsToFix.charsToFix>();
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // The resource name is fixed; if nothing is embedded under exactly this name
                    // the stream is null and the reader constructor throws.
                    System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("VALLAREX.Utils.VALLAREX.Configuration.CharsToFix.xml");
                    StreamReader sr = new StreamReader(stream);
                    XmlDocument mydoc = new XmlDocument();
                    xmlDoc.LoadXml(sr.ReadToEnd());
                    // Only entries under the Windows node are read; the path is relative to the
                    // document, so the root element must be FixChars.
                    XmlNodeList xnodeList = xmlDoc.SelectNodes("FixChars/Replacements/Windows/Entry");
                    for (int nodecount = 0; nodecount < xnodeList.Count; nodecount++)
                    {
                        XmlNode xNode = xnodeList[nodecount];
                        XmlCharsToFix.charsToFix ctf = new XmlCharsToFix.charsToFix();
                        // Priority, typeWrong, charValue, typeFix, ReplaceWithValue and Operator
                        // are required: a missing one throws NullReferenceException, and a
                        // non-integer number throws FormatException. Offset alone is optional and
                        // defaults to 0.
                        ctf.priorita = Int32.Parse(xNode.Attributes["Priority"].Value);
                        ctf.offset = 0;
                        if (xNode.Attributes["Offset"] != null)
                            ctf.offset = Int32.Parse(xNode.Attributes["Offset"].Value);
                        if (ctf.offset > 255) ctf.offset = 255;
                        if (ctf.offset < 0) ctf.offset = 0;

                        if (xNode.Attributes["typeWrong"].Value.ToUpper() == "N")
                        {
                            // A numeric value containing '|' lists several codes and is stored as
                            // a literal concatenation expression instead of one code; the
                            // replacement side follows the same rules.
                            if (xNode.Attributes["charValue"].Value.Contains("|"))
                            {
                                ctf.tipoCharWrong = typeChar.LITERAL;
                                ctf.charCodeWrong = 0;
                                string[] bho = xNode.Attributes["charValue"].Value.Split(new char[] { '|' });

                                // For charValue "1|2" this builds " chr(1) || chr(2) "; each
                                // further code appends " || chr(n) ".
                                ctf.charStringWrong = " chr(" + bho[0] + ")";
                                for (int kk = 1; kk < bho.Length; kk++) ctf.charStringWrong = ctf.charStringWrong + " || chr(" + bho[kk] + ") ";

                            }
                            else
                            {
                                ctf.tipoCharWrong = typeChar.NUMERIC;
                                ctf.charCodeWrong = Int32.Parse(xNode.Attributes["charValue"].Value);
                                ctf.charStringWrong = "";
                            }

                        }
                        else
                        {
                            // Any typeWrong other than N, in any letter case, takes charValue
                            // verbatim as literal text.
                            ctf.tipoCharWrong = typeChar.LITERAL;
                            ctf.charCodeWrong = 0;
                            ctf.charStringWrong = xNode.Attributes["charValue"].Value;
                        }

                        if (xNode.Attributes["typeFix"].Value.ToUpper() == "N")
                        {
                            if (xNode.Attributes["ReplaceWithValue"].Value.Contains("|"))
                            {
                                ctf.tipoCharFix = typeChar.LITERAL;
                                ctf.charCodeFixed = 0;
                                string[] bho = xNode.Attributes["ReplaceWithValue"].Value.Split(new char[] { '|' });
                                ctf.charStringFix = " chr(" + bho[0] + ")";
                                for (int kk = 1; kk < bho.Length; kk++) ctf.charStringFix = ctf.charStringFix + " || chr(" + bho[kk] + ") ";
                            }
                            else
                            {
                                ctf.tipoCharFix = typeChar.NUMERIC;
                                ctf.charCodeFixed = Int32.Parse(xNode.Attributes["ReplaceWithValue"].Value);
                                ctf.charStringFix = "";
                            }

                        }
                        else
                        {
                            ctf.tipoCharFix = typeChar.LITERAL;
                            ctf.charCodeFixed = 0;
                            ctf.charStringFix = xNode.Attributes["ReplaceWithValue"].Value;
                        }

                        // No default branch: an unknown Operator value leaves confronto at LOWER.
                        switch (xNode.Attributes["Operator"].Value.ToUpper())
                        {
                            case "LOWER":
                                ctf.confronto = XmlCharsToFix.operatore.LOWER;
                                break;
                            case "LOWER_EQUAL":
                                ctf.confronto = XmlCharsToFix.operatore.LOWER_EQUAL;
                                break;
                            case "EQUAL":
                                ctf.confronto = XmlCharsToFix.operatore.EQUAL;
                                break;
                            case "EQUAL_UPPER":
                                ctf.confronto = XmlCharsToFix.operatore.EQUAL_UPPER;
                                break;
                            case "UPPER":
                                ctf.confronto = XmlCharsToFix.operatore.UPPER;
                                break;
                        }

                        newcharsToFix.Add(ctf);
                    }
                    return newcharsToFix.ToArray();
                }
                catch (Exception err)
                {
                    _MyTc.TraceError(err);
                    return newcharsToFix.ToArray();
                }
            }
        }

        /// <summary>
        /// Unlike ReadCharsToFix this has no catch, so a missing resource, malformed XML, missing
        /// charValue or non-integer value throws to the caller instead of returning a partial
        /// array.
        /// </summary>
        public int[] ReadCharsToExclude()
        {
            List<int> newcharsToExclude = new List<int>();

            XmlDocument xmlDoc = new XmlDocument();
            System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("VALLAREX.Utils.VALLAREX.Configuration.CharsToFix.xml");
            StreamReader sr = new StreamReader(stream);
            XmlDocument mydoc = new XmlDocument();
            xmlDoc.LoadXml(sr.ReadToEnd());
            XmlNodeList xnodeList = xmlDoc.SelectNodes("FixChars/Exceptions/Entry");
            for (int nodecount = 0; nodecount < xnodeList.Count; nodecount++)
            {
                XmlNode xNode = xnodeList[nodecount];
                newcharsToExclude.Add(Int32.Parse(xNode.Attributes["charValue"].Value));
            }

            return newcharsToExclude.ToArray();
        }
    }
}
