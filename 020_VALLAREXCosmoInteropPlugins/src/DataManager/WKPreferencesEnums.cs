/*
 * Preference enums. Home page sections form a bit set, so values combine, e.g. SectionA|SectionC =
 * 5. Protection and synchronization modes are plain choices.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.DataManager
{
    [Flags]
    public enum WKHomePageSections
    {
        None = 0,
        SectionA = 1,
        SectionB = 2,
        SectionC = 4,
        SectionD = 8
    }

    public enum WKProtectionMode
    {
        Hardware,
        Software
    }

    public enum WKSyncronizationOptions
    {
        None,
        MasterSelfPlugged,
        MasterInJALDARELIntegration
    }
}
