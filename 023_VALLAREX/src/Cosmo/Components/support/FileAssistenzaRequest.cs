using System.IO;
using System.Windows.Forms;
using VALLAREX.Configuration;

namespace VALLAREX.Cosmo.Components.support
{
    /// <summary>
    /// What FileAssistenza is asked to prepare (the form kept out of the screenshot, old zips removed, the folder
    /// opened at the end) and what it answers: the zips it made and whether this workstation is the server.
    /// </summary>
    public class FileAssistenzaRequest
    {
        public bool DeleteExistingZipFiles = true;
        public bool OpenFolderAfterExecution = true;
        public Form formtohide;
        public bool pdlOnServer;
        public string zipclientpath = "";
        public string zipfilepath = "";

        /// <summary>
        /// Empties the support folder (WSIOTEMP\support) of the work folders of earlier requests.
        /// </summary>
        public static void clearSupportPath()
        {
            string lSupport = WSIOTempManager.GetRootSupportPath();
            if (Directory.Exists(lSupport))
            {
                foreach (string lDir in Directory.GetDirectories(lSupport))
                    Directory.Delete(lDir, true);
            }
        }
    }
}
