using System;
using VALLAREX.Utils;
using System.IO;
using System.Security.Principal;

namespace VALLAREX.Log
{
    /// <summary>
    /// Appending text log kept in a per-user WSIOTEMP folder on the system drive; every operation
    /// swallows errors.
    /// </summary>
    public class Log
    {
        private StreamWriter _fileLog;


        public Log()
        {
        }

        /// <summary>
        /// Effettua il cleaning automatico del file di log ad ogni avvio
        /// </summary>
        private void Clear(string pathFile)
        {
            FileInfo fileinfo = null;
            try
            {
                fileinfo = new FileInfo(pathFile);
                // A file over 10,000 bytes is deleted before opening, so the log restarts instead
                // of growing without limit.
                if (fileinfo.Exists && fileinfo.Length > 10000)  // 10 KBytes
                {
                    System.IO.File.Delete(pathFile);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            _fileLog.Close();
            _fileLog.Dispose();
        }

        private static string GetTempPath()
        {
            string path = string.Empty;

            string rootPath = Env.PreparePath(new string[] { System.IO.Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.GetTempPath()) });
            bool isServiceSession = false;

            // An empty user name on Windows NT is taken as a service session, which logs to the
            // shared WSIOTEMP root.
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT
                    && System.Environment.UserName == string.Empty)
            {
                isServiceSession = true;
            }

            try
            {
                path = (!isServiceSession) ? rootPath + "WSIOTEMP\\" + Environment.UserName : rootPath + "WSIOTEMP";
            }
            catch
            {
                path = rootPath + "WSIOTEMP";
            }

            path = Env.PreparePath(new string[] { path });

            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                }
            }
            return path;
        }
        /// <summary>
        /// logpath is ignored; the file always goes under the temp folder's "log" subfolder.
        /// </summary>
        public void Init(string nomeFile, string logpath)
        {
            string lf = "";
            lf = Env.PreparePath(new string[] { GetTempPath() });

            try
            {
                if (!Directory.Exists(Env.PreparePath(new string[] { lf, "\\log" })))
                    Directory.CreateDirectory(Env.PreparePath(new string[] { lf, "\\log" }));

                string logFilePath = Env.PreparePath(new string[] { lf, "\\log\\", nomeFile });
                this.Clear(logFilePath);
                // Opens in append mode; if this fails _fileLog stays null and Write silently does
                // nothing.
                this._fileLog = new StreamWriter(logFilePath, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// scrive un log
        /// </summary>
        /// <param name="riga"></param>
        public void Write(string riga)
        {
            try
            {
                DateTime now = DateTime.Now;

                // Fields are not zero-padded, e.g. 5/3/2024 9:7.4.12.
                string logDateData = now.Day + "/" + now.Month + "/" + now.Year;
                string logDateOra = now.Hour + ":" + now.Minute + "." + now.Second + "." + now.Millisecond;

                this._fileLog.WriteLine(logDateData + " " + logDateOra + "\t" + riga);
                // Flushes every line so the log survives if setup is killed midway.
                this._fileLog.Flush();
            }
            catch (Exception)
            {
            }
        }
    }
}
