/*
 * Writes timestamped lines to a log file in a shared or per-user temp folder. Init must run first:
 * it picks the folder, removes an oversized old file and opens the file for appending. Write adds
 * and flushes one line, and Close releases the file. Init and Write swallow all errors, so logging
 * problems never reach the caller.
 */
using System;
using System.IO;
using VALLAREX.Configuration.Win32;

namespace VelveDex
{
    public class Log
    {
        StreamWriter _fileLog;

        public void Init(String nomeFile)
        {
            String pathString;
            string strPathTemp = "";
            strPathTemp = GetTempPath();
            try
            {
                if (!Directory.Exists(strPathTemp + "\\log"))
                {
                    Directory.CreateDirectory(strPathTemp + "\\log");
                }
                pathString = strPathTemp + "\\log\\" + nomeFile;
                // Clear deletes the file only when it exceeds 10000 bytes, so a smaller log keeps
                // growing across runs until an Init finds it too large.
                Clear(pathString);
                _fileLog = new StreamWriter(pathString, true);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// If Init failed, _fileLog is null and the resulting exception is caught, so the line is
        /// lost without notice.
        /// </summary>
        public void Write(String riga)
        {
            try
            {
                DateTime tempo;
                tempo = DateTime.Now;
                String data;
                String ora;
                data = tempo.Day.ToString() + "/" + tempo.Month.ToString() + "/" + tempo.Year.ToString();
                // The parts are not zero-padded: 9 hours, 7 minutes, 4 seconds and 12 ms print as
                // 9:7.4.12.
                ora = tempo.Hour.ToString() + ":" + tempo.Minute.ToString() + "." + tempo.Second.ToString() + "." + tempo.Millisecond.ToString();
                _fileLog.WriteLine(data + " " + ora + "\t" + riga);
                // Flushing each line keeps the file complete even if the process ends without
                // Close.
                _fileLog.Flush();
            }
            catch (Exception) { }

        }
        public void Close()
        {
            if (_fileLog == null)
                return;
            _fileLog.Close();
            _fileLog.Dispose();
        }
        private static String GetTempPath()
        {
            string pathTemp = string.Empty;
            // Uses the root of the drive that holds the system directory.
            string pathRoot = Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath());
            bool isPropVista = false;

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                OSVersionInfo osVersion = OSInfo.GetWinOS();
                if ((osVersion.dwMajorVersion == 5 && osVersion.dwMinorVersion == 1) || 
                    (osVersion.dwMajorVersion == 6 && osVersion.dwMinorVersion == 0 && osVersion.wProductType == 1) ||
                    (osVersion.dwMajorVersion == 6 && osVersion.dwMinorVersion == 1 && osVersion.wProductType == 1))
                {
                    isPropVista = true;
                    //dwMajorVersion dwMinorVersion   wProductType Microsoft Windows OS
                    //       5                 1            1       Microsoft Windows XP  WORKSTATION
                    //       6                 0            1       Microsoft Windows Vista WORKSTATION
                    //       6                 1            1       Microsoft Windows 7     WORKSTATION
                }
            }
            try
            {
                if (isPropVista)
                {
                    // On the listed versions the folder is shared under the drive root; elsewhere
                    // each user gets a subfolder named after the account.
                    pathTemp = pathRoot  + "WSIOTEMP";//non localizzabile
                }
                else
                {
                    pathTemp = pathRoot + "WSIOTEMP\\" + Environment.UserName;
                }
            }
            catch
            {
                pathTemp = pathRoot + "WSIOTEMP";//non localizzabile
            }

            if (!Directory.Exists(pathTemp))
            {
                try
                {
                    // Creation failures are ignored and the path is returned anyway, so Init's own
                    // directory creation may then fail silently too.
                    Directory.CreateDirectory(pathTemp);
                }
                catch (Exception) { }
            }
            return pathTemp;
        }
        private void Clear(String pathFile)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(pathFile);
                if (fileInfo.Exists && fileInfo.Length > 10000)
                {
                    File.Delete(pathFile);
                }
            }
            catch (Exception) { }

        }
    }
}
