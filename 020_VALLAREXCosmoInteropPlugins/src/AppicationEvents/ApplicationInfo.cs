/*
 * Serializable data holder carrying only an application name as a public field.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.AppicationEvents
{
    [Serializable()]
    public class ApplicationInfo
    {

        public string ApplicationName;
    }
}
