/*
 * Gathers facts about the host platform: whether it runs under Mono, which Windows release it is
 * and whether that release is supported, total physical memory, and the highest installed .NET
 * Framework version read from the registry. getComputerInfo calls GetOperatingSystem and
 * OSInfo.GetWinOS, then matches the resulting version text against known prefixes to fill a
 * SystemInfo record. All members are static and share no state. Right, gstring and Left are
 * fixed-width string helpers.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;

using VALLAREX.Utils.Trace;



using System.Net.NetworkInformation;
using OSVersionInfo = VALLAREX.Configuration.Win32.OSVersionInfoEx;

namespace VALLAREX.Utils.Computer
{
    public class OSCore
    {
        /// <summary>
        /// Reports LINUX when running under Mono and WINDOWS in every other case; any exception is
        /// traced and then rethrown unchanged.
        /// </summary>
        public static OperatingSystemFamily GetOperatingSystem()
        {
            using (TraceContext tr = new TraceContext())
            {
                try
                {
                    if (Env.IsMono)
                    {
                        return OperatingSystemFamily.LINUX;
                    }
                    else
                    {
                        return OperatingSystemFamily.WINDOWS;
                    }
                }
                catch(Exception ex)
                {
                    tr.TraceError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the last length characters of param, so length must be between 0 and
        /// param.Length or Substring throws.
        /// </summary>
        public static string Right(string param, int length)
        {
            //start at the index based on the lenght of the sting minus
            //the specified lenght and assign it a variable
            string result = param.Substring(param.Length - length, length);
            //return the result of the operation
            return result;
        }

        /// <summary>
        /// Right-aligns s in a field of sp characters by prefixing sp spaces and keeping the last
        /// sp characters, e.g. gstring(5, "ab") gives "   ab" while gstring(2, "abcd") gives "cd".
        /// </summary>
        public static string gstring(int sp, string s){
            return OSCore.Right(new string(' ', sp) + s, sp);
        }

        /// <summary>
        /// Returns the first length characters with surrounding spaces trimmed, so the result can
        /// be shorter than length, e.g. Left("ab", 5) gives "ab".
        /// </summary>
        public static string Left(string param, int length)
        {
            if (param == null) param = string.Empty;
            // Padding keeps Substring from throwing when param is shorter than length; the
            // trailing Trim removes the added spaces again.
            if (param.Length < length) param += new string(' ', length);
            //start at the 0 index and get the number of specified character
            string result = param.Substring(0, length).Trim();
            //return the result of the operation
            return result;
        }

        public static SystemInfo getComputerInfo()
        {
            using (TraceContext tr = new TraceContext())
            {
                SystemInfo oSys = new SystemInfo();

                try
                {
                    oSys.osFamily = OSCore.GetOperatingSystem();

                    OSVersionInfo winOsInfo = OSInfo.GetWinOS();
                    // Builds "Windows major.minor.productType - VersionString"; for example, major
                    // 6, minor 1 and product type 1 give the prefix "Windows 6.1.1" that the chain
                    // below tests.
                    oSys.osVersionFull = "Windows " + winOsInfo.dwMajorVersion + "." + winOsInfo.dwMinorVersion + "." + winOsInfo.wProductType + " - " + System.Environment.OSVersion.VersionString;

                    // Prefixes are tested in order and the first match wins; the third number
                    // separates releases that share major.minor, such as 6.1.1 versus 6.1.2 or
                    // 6.1.3.
                    if (oSys.osVersionFull.StartsWith("Windows 5.1"))
                    {
                        oSys.osName = "Windows XP";
                        oSys.osIsSupported = OSSupport.NotSupported;
                        // The due-date period and release fields are assigned only in the two
                        // NotSupported branches and are left unset for every other release.
                        oSys.osDuedatePeriod = "Luglio 2014";
                        oSys.osDuedateRelease = "9.60";
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 5.2"))
                    {
                        oSys.osName = "Windows 2003";
                        oSys.osIsSupported = OSSupport.NotSupported;
                        oSys.osDuedatePeriod = "Gennaio 2016";
                        oSys.osDuedateRelease = "11.10";
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.0 ")
                        || oSys.osVersionFull.StartsWith("Windows 6.0.1"))
                    {
                        oSys.osName = "Windows VISTA";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.1.2")
                        || oSys.osVersionFull.StartsWith("Windows 6.1.3")
                        || oSys.osVersionFull.StartsWith("Windows 6.0.3")
                        || oSys.osVersionFull.StartsWith("Windows 6.0.2"))
                    {
                        oSys.osName = "Windows 2008";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.1.1"))
                    {
                        oSys.osName = "Windows 7";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.2.1"))
                    {
                        oSys.osName = "Windows 8";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.2.3"))
                    {
                        oSys.osName = "Windows 2012";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.3.1"))
                    {
                        oSys.osName = "Windows 8.1";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else if (oSys.osVersionFull.StartsWith("Windows 6.4.1") || oSys.osVersionFull.StartsWith("Windows 10.0.1"))
                    {
                        oSys.osName = "Windows 10";
                        oSys.osIsSupported = OSSupport.Supported;
                    }
                    else
                    {
                        // An unrecognised version keeps the full version text as its name, and its
                        // support status is marked as undeterminable rather than unsupported.
                        oSys.osName = oSys.osVersionFull;
                        oSys.osIsSupported = OSSupport.UnableToDetect;
                    }

                    // The memory lookup has its own try block so that a failure there only blanks
                    // the RAM field instead of marking the whole detection as failed.
                    try
                    {
                        Microsoft.VisualBasic.Devices.ComputerInfo comp = new Microsoft.VisualBasic.Devices.ComputerInfo();
                        oSys.osAvailableRAM = comp.TotalPhysicalMemory.ToString();
                    }
                    catch
                    {
                        oSys.osAvailableRAM = "";
                    }
                    // Same numbers as the prefix without the leading word; assigned only when
                    // every step above completed without throwing.
                    oSys.osVersionNumValue = winOsInfo.dwMajorVersion + "." + winOsInfo.dwMinorVersion + "." + winOsInfo.wProductType;
                }
                catch (Exception ex)
                {
                    // On failure the partly filled record is still returned, with support forced
                    // to UnableToDetect.
                    tr.TraceError(ex, TraceEventType.Warning);
                    oSys.osIsSupported = OSSupport.UnableToDetect;
                }

                return oSys;
            }
        }


        /// <summary>
        /// Walks each subkey under NDP whose name starts with "v" and keeps the highest Version
        /// value found. A key without its own Version has its child keys checked instead. Returns
        /// an empty string if nothing is found.
        /// </summary>
        public static string getNetFrameworkVer()
        {
            string ver = string.Empty;

            // OpenRemoteBaseKey with an empty machine name opens the local machine's hive.
            using (Microsoft.Win32.RegistryKey installedVersions = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                foreach (string versionKeyName in installedVersions.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {
                        string tmpVer = string.Empty;
                        Microsoft.Win32.RegistryKey versionKey = installedVersions.OpenSubKey(versionKeyName);

                        tmpVer = (string)versionKey.GetValue("Version", "");

                        if (ver == string.Empty)
                        {
                            ver = tmpVer;
                        }
                        else
                        {
                            if (tmpVer != string.Empty)
                            {
                                // Compares only the first five characters with dots removed, read
                                // as a number: "4.8.03761" becomes 480 and "3.5.30729" becomes
                                // 353, so 4.8 wins.
                                if (double.Parse(tmpVer.Substring(0, 5).Replace(".", "")) > double.Parse(ver.Substring(0, 5).Replace(".", "")))
                                {
                                    ver = tmpVer;
                                }
                            }
                        }
                        // Only when this key has no Version of its own are its child keys scanned;
                        // the first non-empty value is taken if nothing has been chosen yet.
                        if (tmpVer == string.Empty)
                        {
                            foreach (string subKeyName in versionKey.GetSubKeyNames())
                            {
                                Microsoft.Win32.RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                                tmpVer = (string)subKey.GetValue("Version", "");
                                if (tmpVer != string.Empty)
                                {
                                    if (ver == string.Empty
                                        || double.Parse(tmpVer.Substring(0, 5).Replace(".", "")) > double.Parse(ver.Substring(0, 5).Replace(".", "")))
                                    {
                                        ver = tmpVer;
                                    }
                                }
                            }
                        }
                    } // if versionKeyName
                }
            }

            return ver;
        }
    }

}
