using System.Linq;
using System.Text;
using System.Runtime.InteropServices;           //lettura / scrittura file *.ini

namespace VALLAREX.UpdateGraf {
    /// <summary>
    /// Reads and writes one INI file chosen at construction through the Windows profile API.
    /// </summary>
    class clsini {
        /// <summary>
        /// classe per la gestione dei file "ini"
        /// </summary>
        public string path; //Nome del file con path

        public clsini(string INIPath) {
            path = INIPath;
        }        
        //ini handling
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
                                string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                                 string key, string def, StringBuilder retVal,
                            int size, string filePath);

        /// <summary>
        /// write a value in section and key
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value">keep empty if you want to delete the key of value not null to save</param>
        public void IniWriteValue(string Section, string Key, string Value) {
            // A null Value removes the key; a null Key removes the whole section, as the profile
            // API defines.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
        /// <summary>
        /// read a value in section and key from the current path
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key) {
            // Returns an empty string for a missing key or file; results longer than 254
            // characters are truncated.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();

        }
    }
}
