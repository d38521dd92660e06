/*
 * Declares SystemInfo, a serializable record of operating system details. Its constructor sets
 * every string to empty and the enums to UNKNOWN and UnableToDetect, so no field starts out null.
 */
using System;

namespace VALLAREX.Utils.Computer
{
    [Serializable]
    public class SystemInfo
    {
        public OperatingSystemFamily osFamily;
        public string osName;
        public string osVersionFull;
        public string osVersionNumValue;
        public string osVersionNumMinimal;
        public OSSupport osIsSupported;
        /// <summary>
        /// RAM and due-date values are kept as strings like the other details.
        /// </summary>
        public string osAvailableRAM;

        public string osDuedatePeriod;
        public string osDuedateRelease;

        public SystemInfo()
        {
            osFamily = OperatingSystemFamily.UNKNOWN;
            osIsSupported = OSSupport.UnableToDetect;
            osName = "";
            osVersionFull = "";
            osVersionNumValue = "";
            osVersionNumMinimal = "";
            osAvailableRAM = "";
            osDuedatePeriod = "";
            osDuedateRelease = "";
        }
    }
}
