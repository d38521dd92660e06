/*
 * Looks up one value in an INI-style text file. Lines of the form [Section] switch the current
 * section, and lines containing '=' are split into a key and a value; both section and key are
 * matched without regard to case. ReadConfig does the scan and returns the caller's default when
 * the file, section or key is absent or reading fails. When the exact path does not exist,
 * CheckFileNameForLinux first searches the file's directory for a name that differs only in letter
 * case. Each decision is recorded through TraceContext.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Summary description for ConfigSetting.
    /// </summary>
    public class ConfigSetting
    {
        #region Public Methods - Read

        /// <summary>
        /// Returns the value of pKey inside [pSezione], or pDefault. The first match wins: with the
        /// lines [DB], Host=a, Host=b, reading DB/Host gives "a". Keys that come before the first
        /// header never match.
        /// </summary>
        public static string ReadConfig(string pSezione, string pKey, string pDefault, string pConfigFile)
        {
            using (TraceContext context = new TraceContext())
            {
                // Collects a trace of each step, which is written through the context once the
                // scan has finished.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(string.Format("pSezione: '{0}'  - ", pSezione));
                sb.Append(string.Format("pKey: '{0}'  - ", pKey));
                sb.Append(string.Format("pDefault: '{0}'  - ", pDefault));
                sb.Append(string.Format("pConfigFile: '{0}'  - ", pConfigFile));
                // Reflects only the most recent header, so it turns false again at the next
                // different header, and a section that appears twice is searched in both places.
                bool sectionFound = false;
                bool keyFound = false;

                string line = string.Empty;
                string keyName = string.Empty;
                string keyValue = string.Empty;

                StreamReader sr = null;
                
                string newConfigFile = string.Empty;

                // A missing path is retried with a case-corrected file name. An exception from
                // that lookup is not caught here and reaches the caller.
                if (!File.Exists(pConfigFile))
                {
                    if (CheckFileNameForLinux(pConfigFile, out newConfigFile))
                    {
                        sb.Append(string.Format("ConfigFile set to '{0}' - ", newConfigFile ));
                        pConfigFile = newConfigFile;
                    }
                    else
                    {
                        sb.Append(string.Format("ConfigFile '{0}' doen't exist - ", pConfigFile ));
                        return pDefault;
                    }
                }

                // Any exception while reading is traced and answered with pDefault. This includes
                // a null pSezione or pKey once a comparison reaches it.
                try
                {
                    sr = new StreamReader(pConfigFile);
                    while (!sr.EndOfStream && !keyFound)
                    {
                        line = sr.ReadLine();
                        sb.Append(string.Format("line: '{0}' - ", line));
                        // Skipping empty lines also keeps line[0] below in range.
                        if (line != null && line != string.Empty)
                        {
                            sb.Append("line != string.Empty - ");
                            // A header must be the whole line: "[DB] " with a trailing space, or
                            // "[DB] ;x", does not match section DB.
                            if (line[0].ToString() == "[")
                            {
                                //ho trovato una sezione
                                if (line.ToUpper() == "[" + pSezione.ToUpper() + "]")
                                {
                                    sb.Append("sectionFound = true - ");
                                    sectionFound = true;
                                }
                                else
                                {
                                    sb.Append("sectionFound = false - ");
                                    sectionFound = false;
                                }
                            }

                            // The split is on the first '=', and neither part is trimmed. "Host =
                            // x" yields key "Host " and value " x", so it does not match key
                            // "Host".
                            int pos = line.IndexOf('=');
                            if (pos != -1)
                            {
                                sb.Append("pos != -1 = " + pos.ToString());
                                //ho trovato un =
                                keyName = line.Substring(0, pos);
                                sb.Append(string.Format("keyName: '{0}' - ", keyName));
                                // Everything after the first '=' is the value, so "Conn=a=b" gives
                                // "a=b". "Key=" gives an empty string, which is returned as found
                                // and is not replaced by pDefault.
                                keyValue = line.Substring(pos + 1, line.Length - pos - 1);
                                sb.Append(string.Format("keyValue: '{0}' - ", keyValue));
                                if (sectionFound)
                                {
                                    sb.Append("sectionFound = true - ");
                                    if (keyName.ToUpper() == pKey.ToUpper())
                                    {
                                        sb.Append("keyFound = true - ");
                                        keyFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (keyFound)
                    {
                        sb.Append(string.Format("return keyValue: '{0}'", keyValue));
                        context.TraceMessage(sb.ToString());
                        return keyValue;
                    }
                    else
                    {
                        sb.Append(string.Format("return pDefault: '{0}'", pDefault));
                        context.TraceMessage(sb.ToString());
                        return pDefault;
                    }
                }
                catch (System.Exception e)
                {
                    context.TraceError(e);
                    return pDefault;
                }
                finally
                {
                    // Runs on every exit from the try, including the returns inside it.
                    if (sr != null)
                    {
                        sr.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Check for letter case for file name.
        /// This is necessary while executing in Linux environment.
        /// </summary>
        /// <param name="pConfigFile"></param>
        /// <param name="newConfigFile"></param>
        /// <returns></returns>
        private static bool CheckFileNameForLinux(string pConfigFile, out string newConfigFile)
        {
            // Lists the top-level files of the requested directory and returns the first whose
            // full path equals pConfigFile ignoring case, so /opt/app/Config.INI resolves to an
            // existing /opt/app/config.ini. The directory part must already exist as spelled. A
            // bare file name gives an empty directory, which Directory.Exists rejects, so the
            // result is false.
            using (TraceContext context = new TraceContext())
            {
                try
                {
                    // Set first so that the out parameter has a value on every return path.
                    newConfigFile = string.Empty;

                    string path = Path.GetDirectoryName(pConfigFile);

                    if (Directory.Exists(path))
                    {
                        string[] files = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
                        
                        // There is nothing to compare against; the loop would give the same false
                        // result.
                        if (files.Length < 1)
                        {
                            context.TraceMessage("files.Length < 1");
                            context.TraceMessage("return false");
                            return false;
                        }

                        int count = 0;
                        while (count < files.Length)
                        {
                            context.TraceMessage(string.Format("file: '{0}'", files[count]));
                            if (files[count].ToLower().Equals(pConfigFile.ToLower()))
                            {
                                newConfigFile = files[count];
                                context.TraceMessage(string.Format("newConfigFile: '{0}'", newConfigFile));
                                context.TraceMessage("return true");
                                return true;
                            }
                            count++;
                        }

                        context.TraceMessage("return false");
                        return false;
                    }
                    return false;
                }
                catch (Exception e)
                {
                    // The error is traced and rethrown unchanged to ReadConfig's caller.
                    context.TraceError(e);
                    throw;
                }
            }
        }

        #endregion

        #region Public Methods - Settings

        #endregion

        #region Constructor

        #endregion

    }
}
