using System;
using System.Linq;
using System.Management;

namespace VALLAREX.Utils.Windows.Win32
{
    /// <summary>
    /// Class offering possibilities to get detailed informations about a process
    /// </summary>
    public class Process32
    {
        /// <summary>
        /// Returns the name of the user who started the process identified by its ID
        /// </summary>
        /// <param name="processId">id of the process whose we want details</param>
        /// <returns>user's name</returns>
        public static string GetProcessUserName(int processId)
        {
            try
            {
                // processId is an int, so only digits and possibly a minus sign are concatenated
                // into the WQL query.
                ObjectQuery objectQuery = new ObjectQuery("Select * from Win32_Process Where ProcessID = '" + processId + "'");
                ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(objectQuery);

                if (objectSearcher.Get().Count > 0)
                {
                    string[] argList = new string[1];

                    foreach (ManagementObject managementObject in objectSearcher.Get())
                    {
                        // GetOwner writes its out-parameters into the array. With a single slot,
                        // only the user name is returned, without the domain.
                        managementObject.InvokeMethod("GetOwner", argList);
                        return argList[0];
                    }
                }

                // An empty string means no such process or a failed query. The two cases are not
                // distinguished.
                return String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

    }
}
