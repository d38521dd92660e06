using System;
using System.Xml.Serialization;
using VALLAREX.Cosmo.Interop.Plugins.StudioEvents;
using VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop.Plugins.Operations;


namespace VALLAREX.Cosmo.Interop.Plugins.PractiTemplatesProvider
{
    /// <summary>
    /// It notifies practi who are the studio templates
    /// </summary>
    [Serializable()]
    public class PracticeTemplatesInfo
    {
        /// <summary>
        /// One entry per studio template file; the array may be null or empty and the code sets no
        /// order.
        /// </summary>
        public string[] StudioXmlPaths;
    }
}
