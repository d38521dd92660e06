/*
 * One entry of a report list: a description, its report item, a type and two sort keys, all plain
 * auto-properties.
 */
using System;
using System.Xml.Serialization; 

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ReportList
    {
        public string globalSort { get; set; }
        public string ReportDescription { get; set; }
        public ReportItem reportItem { get; set; }
        public string vallarexSort { get; set; }
        public string Type { get; set; }
    }
}
