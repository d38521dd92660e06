/*
 * Converts product versions between dotted strings, a compact nine-digit string and
 * System.Version. FormatVersionString strips the dots and pads the digits into a nine-character
 * layout: two digits each for major, minor and build, then three for revision.
 * GetVersionFromVersionStringWithoutSeparators slices that same layout by fixed position, while
 * ConvertVersion parses the dotted form directly, and the last two methods drop the revision.
 * Every method except FormatVersionString wraps its work in a TraceContext, logs its input and
 * result, and logs any exception before rethrowing it unchanged.
 */
#region directives

using System;
using System.Text;
using VALLAREX.Utils;
using VALLAREX.Configuration;
using VALLAREX.Utils.Trace;

using System.Diagnostics.CodeAnalysis;

#endregion

namespace VALLAREX.Cosmo.Utils
{
    public class VersionManager
    {
        /// <summary>
        /// Slices the string at fixed offsets: characters 0-1 are major, 2-3 minor, 4-5 build and
        /// 6-8 revision, so "012345678" gives 1.23.45.678.
        /// </summary>
        public static Version GetVersionFromVersionStringWithoutSeparators(string pVersion)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                Version retVal = new Version();
                lTrace.TraceMessage(string.Format("pVersion = '{0}'", pVersion));

                try
                {
                    int major = 0;
                    int minor = 0;
                    int build = 0;
                    int revision = 0;
                    StringBuilder lLogMessage = new StringBuilder();
                    if (!string.IsNullOrEmpty(pVersion) && !string.IsNullOrEmpty(pVersion.Trim()))
                    {
                        if (Int32.TryParse(pVersion.Substring(0, 2), out major) &&
                             Int32.TryParse(pVersion.Substring(2, 2), out minor) &&
                             Int32.TryParse(pVersion.Substring(4, 2), out build) &&
                             Int32.TryParse(pVersion.Substring(6, 3), out revision))
                        {
                            lTrace.TraceMessage("version string is well formatted");
                        }
                        else
                        {
                            lTrace.TraceMessage("cannot parse version string");
                        }
                        lLogMessage.Append(string.Format("major = '{0}' - ", major.ToString()));
                        lLogMessage.Append(string.Format("minor = '{0}' - ", minor.ToString()));
                        lLogMessage.Append(string.Format("build = '{0}' - ", build.ToString()));
                        lLogMessage.Append(string.Format("revision = '{0}': ", revision.ToString()));
                    }
                    // Always four components, so ToString prints all four; a slice such as "-1"
                    // parses, but the negative value makes the Version constructor throw
                    // ArgumentOutOfRangeException.
                    retVal = new Version(major, minor, build, revision);
                    lLogMessage.Append(string.Format("currentVersion = '{0}'", retVal.ToString()));
                    lTrace.TraceMessage(lLogMessage.ToString());
                    return retVal;
                }
                catch (Exception e)
                {
                    lTrace.TraceError(e);
                    throw;
                }
            }
        }

        public static Version ConvertVersion(string pVersion)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                Version currentVersion = new Version();

                lTrace.TraceMessage(string.Format("pVersion = '{0}'", pVersion));

                try
                {
                    if (!string.IsNullOrEmpty(pVersion) && !string.IsNullOrEmpty(pVersion.Trim()))
                    {
                        int major = 0;
                        int minor = 0;
                        int build = 0;
                        int revision = 0;
                        string[] splittedVersion = pVersion.Split('.');
                        lTrace.TraceMessage(string.Format("splittedVersion.Length = '{0}'", splittedVersion.Length.ToString()));
                        switch (splittedVersion.Length)
                        {
                            case 1:
                                major = Int32.Parse(splittedVersion[0]);
                                break;
                            case 2:
                                major = Int32.Parse(splittedVersion[0]);
                                minor = Int32.Parse(splittedVersion[1]);
                                break;
                            case 3:
                                major = Int32.Parse(splittedVersion[0]);
                                minor = Int32.Parse(splittedVersion[1]);
                                build = Int32.Parse(splittedVersion[2]);
                                break;
                            case 4:
                                major = Int32.Parse(splittedVersion[0]);
                                minor = Int32.Parse(splittedVersion[1]);
                                build = Int32.Parse(splittedVersion[2]);
                                revision = Int32.Parse(splittedVersion[3]);
                                break;
                        }
                        StringBuilder lLogMessage = new StringBuilder();
                        lLogMessage.Append(string.Format("major = '{0}' - ", major.ToString()));
                        lLogMessage.Append(string.Format("minor = '{0}' - ", minor.ToString()));
                        lLogMessage.Append(string.Format("build = '{0}' - ", build.ToString()));
                        lLogMessage.Append(string.Format("revision = '{0}' - ", revision.ToString()));
                        currentVersion = new Version(major, minor, build, revision);
                        lLogMessage.Append(string.Format("currentVersion = '{0}'", currentVersion.ToString()));
                        lTrace.TraceMessage(lLogMessage.ToString());
                    }
                }
                catch (Exception e)
                {
                    // The failure is logged as a localized message that embeds the full exception
                    // text, then rethrown.
                    string lMsg = string.Format(VALLAREX.Utils.Locale.VERSIONMANAGER_MSG_ERRCALCVS, e.ToString());
                    lTrace.TraceMessage(lMsg);
                    throw;
                }
                return currentVersion;
            }
        }

        static public string FormatVersionString(string version)
        {
            try
            {
                StringBuilder lLogMessage = new StringBuilder();
                lLogMessage.Append(string.Format("version = '{0}' - ", version));
                string resVersion = string.Empty;
                // Null or whitespace input skips formatting and returns an empty string.
                if (!string.IsNullOrEmpty(version) && !string.IsNullOrEmpty(version.Trim()))
                {
                    string tmpVersion = version.Trim().Replace(".", string.Empty);
                    lLogMessage.Append(string.Format("versionStringWithoutSeparators = '{0}' - ", tmpVersion));

                    switch (tmpVersion.Length)
                    {
                        case 9:
                            resVersion = tmpVersion;
                            break;
                        case 3:
                            resVersion = string.Format("0{0}00000", tmpVersion);
                            break;
                        case 4:
                            resVersion = string.Format("{0}00000", tmpVersion);
                            break;
                        case 5:
                            resVersion = string.Format("0{0}000", tmpVersion);
                            break;
                        case 6:
                            resVersion = string.Format("{0}000", tmpVersion);
                            break;
                        case 8:
                            resVersion = string.Format("0{0}", tmpVersion);
                            break;
                        default:
                            resVersion = tmpVersion;
                            break;
                    }
                }
                lLogMessage.Append(string.Format("versione formattata = '{0}'", resVersion));
                return resVersion;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetVersionStringWithoutRevision(Version productVersion)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                try
                {
                    lTrace.TraceMessage(string.Format("productVersion = '{0}'", productVersion.ToString()));
                    string retVal = string.Format("{0:00}.{1:D2}.{2:D2}", productVersion.Major, productVersion.Minor, productVersion.Build);
                    lTrace.TraceMessage(string.Format("versionWithoutRevisionString = '{0}'", retVal));
                    return retVal;
                }
                catch (Exception e)
                {
                    lTrace.TraceError(e);
                    throw;
                }
            }
        }

        public static System.Version GetVersionWithoutRevision(Version productVersion)
        {
            using (TraceContext lTrace = new TraceContext())
            {
                try
                {
                    lTrace.TraceMessage(string.Format("version = '{0}'", productVersion.ToString()));
                    Version retVal = new Version(productVersion.Major, productVersion.Minor, productVersion.Build, 0);
                    lTrace.TraceMessage(string.Format("versionWithoutRevision = '{0}'", retVal.ToString()));
                    return retVal;
                }
                catch (Exception e)
                {
                    lTrace.TraceError(e);
                    throw;
                }
            }
        }

    }
}
