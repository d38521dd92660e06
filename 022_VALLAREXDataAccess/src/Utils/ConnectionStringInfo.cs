/*
 * Parses a connection string in two stages. The constructor strips one trailing ';', pulls out the
 * dbengine= and dbstack= entries that only this class reads, and keeps the rest as ActualCnstring;
 * without them, engine and stack default to PostgreSQL and the Npgsql stack. The first read of
 * IntegratedSecurity, Pwd, ServiceName, HostName, User, Port or DataBase splits ActualCnstring
 * into key/value pairs under the stack's rules. That read fills the fields, rewrites key spellings
 * and may append user, password or security entries, so ActualCnstring changes at that point. Two
 * static helpers edit the database or credentials of a raw string without building an instance.
 */
using System;
using System.Collections.Generic;
using VALLAREX.Utils;
using System.Text.RegularExpressions;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.DataAccess.Utils
{
    /// <summary>
    /// Provided as a toolbox to have a structured knowledge of a connectionstring.
    /// </summary>
    [Serializable]
    public class ConnectionStringInfo
    {
        /// <summary>
        /// Keys for lookups in the component dictionary, which ignores case, so any letter case in
        /// the string matches.
        /// </summary>
        const string m_dbkey = "Database";
        const string m_pwdkey = "Password";
        const string m_userkey = "User ID";
        /// <summary>
        /// Used by ReplaceDatabaseInCnString: the key, in any case, followed by a run of letters,
        /// digits or underscores.
        /// </summary>
        private static Regex l_searchDb1 = new Regex("database=\\w+", RegexOptions.IgnoreCase);
        private static Regex l_searchDb2 = new Regex("initial catalog=\\w+", RegexOptions.IgnoreCase);
        /// <summary>
        /// Credential patterns for ReplaceUserNameAndPwdInCnString: the ';'-terminated forms find
        /// the key followed by another entry, the *end forms also find it as the last entry, and
        /// [^;]* takes the value up to the next ';'.
        /// </summary>
        private static Regex l_searchuser1 = new Regex("user id=[^;]*;", RegexOptions.IgnoreCase);
        private static Regex l_searchuser2 = new Regex("uid=[^;]*;", RegexOptions.IgnoreCase);
        private static Regex l_searchuser1end = new Regex("user id=[^;]*", RegexOptions.IgnoreCase);
        private static Regex l_searchuser2end = new Regex("uid=[^;]*", RegexOptions.IgnoreCase);
        private static Regex l_searchpwd1 = new Regex("password=[^;]*;", RegexOptions.IgnoreCase);
        private static Regex l_searchpwd2 = new Regex("pwd=[^;]*;", RegexOptions.IgnoreCase);
        private static Regex l_searchpwd1end = new Regex("password=[^;]*", RegexOptions.IgnoreCase);
        private static Regex l_searchpwd2end = new Regex("pwd=[^;]*", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches the values that decomposition takes as integrated security: "true", "SSPI" or
        /// "yes", under Integrated Security or Trusted_Connection.
        /// </summary>
        private static Regex l_searchIntSectrue = new Regex("(Integrated Security|Trusted_Connection)=(true|sspi|yes)", RegexOptions.IgnoreCase);
        private static Regex l_searchIntSecfalse = new Regex("Integrated Security=false", RegexOptions.IgnoreCase);
        /// <summary>
        /// Not read from the string; callers set it through ForcedCommandTimeout, and Clone starts
        /// it again at 0.
        /// </summary>
        private int m_ForcedCommandTimeout = 0;
        public ConnectionStringInfo(string p_ProvidedCnstring)
        {
            // Only null or empty input is refused here; any other content is accepted and checked
            // only when decomposition runs.
            if (String.IsNullOrEmpty(p_ProvidedCnstring))
            {
                throw new Exception("Provided ConnectionString is null or empty");
            }
            this.m_ProvidedCnString = p_ProvidedCnstring;
            // Only one trailing ';' is removed, so "…;;" leaves an empty last component, and
            // decomposition throws on it.
            if (p_ProvidedCnstring.EndsWith(";"))
            {
                m_ActualCnstring = p_ProvidedCnstring.Substring(0, p_ProvidedCnstring.Length-1);
            }
            else
            {
                m_ActualCnstring = p_ProvidedCnstring;
            }
            // The search is case-sensitive, so only a lower-case "dbengine=" is taken out, while
            // its value is parsed ignoring case; an unknown name makes Enum.Parse throw. Example:
            // "Server=h;dbengine=SQLServer;Database=d" gives start 9 and end 27, so the engine is
            // SQLServer. Removing 19 characters (the entry plus its ';') leaves
            // "Server=h;Database=d".
            int start= m_ActualCnstring.IndexOf("dbengine=");
            int end;
            if (start!=-1){
                end = m_ActualCnstring.IndexOf(";", start);
                if (end!=-1)
                {
                    m_DbEngineType = (DbEngineType) Enum.Parse(typeof(DbEngineType), m_ActualCnstring.Substring(start, end - start).Split('=')[1], true);
                    m_ActualCnstring = m_ActualCnstring.Remove(start, end - start + 1);
                }
                else
                {
                    m_DbEngineType = (DbEngineType)Enum.Parse(typeof(DbEngineType), m_ActualCnstring.Substring(start).Split('=')[1], true);
                    // As the last element it has no trailing ';', so the preceding ';' is trimmed
                    // as well.
                    m_ActualCnstring = m_ActualCnstring.Remove(start, m_ActualCnstring.Length-start).TrimEnd(';');
                }
            }
            // Searched only after the dbengine entry is gone, so start and end refer to the
            // shortened string. The stack does not follow the engine: "dbengine=SQLServer" alone
            // keeps the Npgsql stack, and decomposition goes by the stack.
            start = m_ActualCnstring.IndexOf("dbstack=");
            if (start != -1)
            {
                end = m_ActualCnstring.IndexOf(";", start);
                if (end != -1)
                {
                    // Enum.Parse also accepts ORACLE or a plain number, so such a stack parses
                    // here and fails only when decomposition reaches its default case.
                    m_DbStackType = (DbStackType)Enum.Parse(typeof(DbStackType), m_ActualCnstring.Substring(start, end - start).Split('=')[1], true);
                    m_ActualCnstring = m_ActualCnstring.Remove(start, end - start + 1);
                }
                else
                {
                    m_DbStackType = (DbStackType)Enum.Parse(typeof(DbStackType), m_ActualCnstring.Substring(start).Split('=')[1], true);
                    m_ActualCnstring = m_ActualCnstring.Remove(start, m_ActualCnstring.Length - start).TrimEnd(';');
                }
            }
        }
        /// <summary>
        /// The string exactly as given to the constructor, still holding any dbengine/dbstack
        /// entries and its trailing ';'.
        /// </summary>
        public string ProvidedCnString{
            get{
                return m_ProvidedCnString;
            }
        }
    
        public int ForcedCommandTimeout {
            get { return m_ForcedCommandTimeout; }
            set { m_ForcedCommandTimeout = value; }
        }

        /// <summary>
        /// Runs to completion at most once: m_Decomposed is set only after the last step, so a
        /// string that fails to parse throws again on each later property read. Fields filled
        /// before the failing step keep their new values.
        /// </summary>
        private void pf_DecomposeCnString()
        {
            if (m_Decomposed)
            {
                return;
            }
            string[] rawcomponents = m_ActualCnstring.Split(';');
            // Keys match ignoring case but are not trimmed, so "Server = h" stores the key "Server
            // " and the Server lookup then fails.
            Dictionary<string, string> components= new Dictionary<string,string>(StringComparer.CurrentCultureIgnoreCase);
            foreach(string component in rawcomponents){
                // Only the first '=' separates key and value; an empty component gives a pair
                // count other than 2 and throws. Duplicate keys throw from Dictionary.Add.
                string[] pair = component.Split(new char[] { '=' }, 2);
                if (pair.Length !=2){
                    throw new Exception("no = char found in " + component+" while parsing "+m_ActualCnstring);
                }
                components.Add(pair[0], pair[1]);
            }
            switch (m_DbStackType)
            {
                case DbStackType.PostgreSQLNpgsql:
                    // Npgsql rules: Server and Database are required, and the whole Server value
                    // is both ServiceName and HostName. Port defaults to 5432, and a non-numeric
                    // port makes Int32.Parse throw. User ID or uid, and Password or pwd, are
                    // required.
                    if (!components.TryGetValue("Server", out m_ServiceName ))
                    {
                        throw new Exception("Parameter Server not found in CnString: " + m_ActualCnstring);
                    }
                    m_HostName = m_ServiceName;
                    if (!components.TryGetValue(m_dbkey, out m_DataBase ))
                    {
                        throw new Exception("Parameter Database not found in CnString: " + m_ActualCnstring);
                    }
                    // With identical search and replacement text, the case-insensitive replace can
                    // only change the key's letter case; the uid and pwd branches rename the key
                    // instead.
                    m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Database=", "Database=");
                    string tempposrt="";
                    if (!components.TryGetValue("port", out tempposrt))
                    {
                        m_Port = 5432;
                    }else{
                        m_Port = Int32.Parse(tempposrt);
                    }
                    if (!components.TryGetValue(m_userkey, out m_User))
                    {
                        if(!components.TryGetValue("uid", out m_User)){
                            throw new Exception("Parameter 'User ID' or uid not found in CnString: " + m_ActualCnstring);
                        }
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "uid=", "User ID=");
                    }
                    else {
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "User ID=", "User ID=");
                    }
                    if (!components.TryGetValue(m_pwdkey, out m_Pwd))
                    {
                        if (!components.TryGetValue("pwd", out m_Pwd))
                        {
                            throw new Exception("Parameter 'Password' or pwd not found in CnString: " + m_ActualCnstring);
                        }
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "pwd=", "Password=");
                    }
                    else
                    {
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Password=", "Password=");
                    }
                    break;
                  
                case DbStackType.SQLClient:
                    // Server aliases are tried in this order, and the first one present wins even
                    // if others are also given.
                    if (!components.TryGetValue("Server", out m_ServiceName ))
                    {
                        if (!components.TryGetValue("Data Source", out m_ServiceName))
                        {
                            if (!components.TryGetValue("Address", out m_ServiceName))
                            {
                                if (!components.TryGetValue("Addr", out m_ServiceName))
                                {
                                    if (!components.TryGetValue("Network Address", out m_ServiceName))
                                    {
                                        throw new Exception("Parameter Server or 'Data Source' or Address or Addr or 'Network Address' not found in CnString: " + m_ActualCnstring);
                                    }
                                }
                            }
                        }
                    }
                    // Semantica SQLClient
                    string[] host_service = m_ServiceName.Split(',');
                    // A ',' separates the port and a '\' the instance name. Example:
                    // "db01\SQLEXPRESS,1433" gives port 1433 and host "db01". Without a comma,
                    // Port stays -1; a non-numeric port makes Int32.Parse throw.
                    if (host_service.Length == 2)
                    {
                        m_Port = Int32.Parse(host_service[1]);
                    }
                    string[] host_instance = host_service[0].Split('\\');
                    m_HostName = host_instance[0];
                    // Database is preferred over Initial Catalog; when only Initial Catalog is
                    // given, its key is renamed Database in ActualCnstring.
                    if (!components.TryGetValue(m_dbkey, out m_DataBase))
                    {
                        if (!components.TryGetValue("Initial Catalog", out m_DataBase))
                        {
                            throw new Exception("Parameter Database or 'Initial Catalog' not found in CnString: " + m_ActualCnstring);
                        }
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Initial Catalog=", "Database=");
                    }
                    else
                    {
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Database=", "Database=");
                    }
                    // m_User briefly holds the Integrated Security or Trusted_Connection value. A
                    // value other than "true", "SSPI" or "yes" is not blank, so the User ID branch
                    // runs and needs a user.
                    if ((components.TryGetValue("Integrated Security", out m_User) || components.TryGetValue("Trusted_Connection", out m_User)) && (String.Compare(m_User, "true", true)==0 || String.Compare(m_User, "sspi", true)==0 || String.Compare(m_User, "yes", true)==0))
                    {
                        m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Integrated Security=true", "Integrated Security=true");
                        m_User = "";
                        m_IntegratedSecurity = true;
                    }
                    // m_User is "" only after integrated security was accepted. Otherwise it holds
                    // the other security value, or null when both TryGetValue calls failed, and a
                    // user is required. This branch also appends an explicit ";Integrated
                    // Security=false".
                    if (m_User!=""){
                        if(!components.TryGetValue(m_userkey, out m_User)){
                            if (!components.TryGetValue("uid", out m_User))
                            {
                                throw new Exception("Parameter 'User ID' or uid or 'Integrated Security' or 'Trusted_Connection' not found in CnString: " + m_ActualCnstring);
                            }
                            m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "UID=", "User ID=");
                        }
                        else {
                            m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "User ID=", "User ID=");
                        }
                        m_ActualCnstring += ";Integrated Security=false";
                    }
                    else {
                        // With integrated security, empty User ID and Password entries are
                        // appended. Example: "Server=h;Database=d;Integrated Security=true" ends
                        // as "…;Integrated Security=true;User ID=;Password=".
                        m_ActualCnstring += ";User ID=";
                    }
                    // Tested again because an empty "User ID=" also leaves m_User as "". Then no
                    // password is looked up, m_Pwd becomes "" and ";Password=" follows
                    // ";Integrated Security=false".
                    if (m_User != ""){
                        if(!components.TryGetValue(m_pwdkey, out m_Pwd)){
                            if (!components.TryGetValue("Pwd", out m_Pwd))
                            {
                                throw new Exception("Parameter 'Password' or 'Pwd' not found in CnString: " + m_ActualCnstring);
                            }
                            m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "pwd=", "Password=");
                        }else {
                            m_ActualCnstring = Text.CaseInsensitiveReplace(m_ActualCnstring, "Password=", "Password=");
                        }
                    }
                    else
                    {
                        m_Pwd = "";
                        m_ActualCnstring += ";Password=";
                    }
                    break;
                // Any other stack value, such as ORACLE or an unnamed number, stops here with a
                // configuration error.
                default:
                    throw new SmartException("UnHandled DbStackType="+m_DbStackType, Core.SmartExceptionCodes.CONFIGURATION_ERROR);
            }
            m_Decomposed = true;
        }
        /// <summary>
        /// A fresh instance parsed again from ProvidedCnString; decomposition reruns on demand, and
        /// ForcedCommandTimeout is back to 0.
        /// </summary>
        public ConnectionStringInfo Clone(){
            ConnectionStringInfo lret = new ConnectionStringInfo(this.ProvidedCnString);
            return lret;
        }
        /// <summary>
        /// Does not decompose: read before any decomposed property, it lacks the renamed keys and
        /// appended entries, and read afterwards it includes them.
        /// </summary>
        public string ActualCnstring
        {
            get { return m_ActualCnstring; }
        }
        public bool IntegratedSecurity
        {
            get
            {
                this.pf_DecomposeCnString();
                return m_IntegratedSecurity;
            }

        }
        public string Pwd
        {
            get
            {
                this.pf_DecomposeCnString();
                return m_Pwd;
            }
        }
        /// <summary>
        /// Built from the provided string and the stack without decomposing. Several DbStackType
        /// names share each value, so which name forms the suffix is left to Enum.ToString.
        /// </summary>
        public string CnstringIdentifier
        {
            get
            {
                return this.ProvidedCnString + "_" + DbStackType;
            }
        }
        public string ServiceName
        {
            get
            {
                this.pf_DecomposeCnString();
                return this.m_ServiceName;
            }
        }
        public string HostName
        {
            get
            {
                this.pf_DecomposeCnString();
                return this.m_HostName;
            }
        }
        public string User
        {
            get
            {
                this.pf_DecomposeCnString();
                return this.m_User;
            }
        }
        public int Port
        {
            get
            {
                this.pf_DecomposeCnString();
                return this.m_Port;
            }
        }
        public string DataBase
        {
            get
            {
                this.pf_DecomposeCnString();
                return this.m_DataBase;
            }
        }
        /// <summary>
        /// Tries "database=" before "initial catalog=" and rewrites the matched entry with the same
        /// key in lower case. Example: "Server=h;Initial Catalog=old" with "new" becomes
        /// "Server=h;initial catalog=new". Throws when neither key is found.
        /// </summary>
        public static string ReplaceDatabaseInCnString(string p_cnstring, string p_NewDatabase)
        {
            Match lresult = l_searchDb1.Match(p_cnstring);
            if (!lresult.Success)
            {
                lresult = l_searchDb2.Match(p_cnstring);
                if (!lresult.Success)
                {
                    throw new Exception("Could not find string 'database=' or 'Initial Catalog=' in string " + p_cnstring);
                }
                return Text.CaseInsensitiveReplace(p_cnstring, lresult.Value, "initial catalog=" + p_NewDatabase);
            }
            else
            {
                return Text.CaseInsensitiveReplace(p_cnstring, lresult.Value, "database=" + p_NewDatabase);
            }
        }
        /// <summary>
        /// Each credential changes only when its new value is non-empty. Example:
        /// "Server=h;Pwd=old" with password "new" fails the three earlier patterns, matches
        /// "Pwd=old" with the last one and becomes "Server=h;password=new". Any Integrated Security
        /// or Trusted_Connection set to true, SSPI or yes is then turned into Integrated
        /// Security=false, even when no new user is given.
        /// </summary>
        public static string ReplaceUserNameAndPwdInCnString(string p_cnstring, string p_NewUser, string p_Newpwd)
        {
            using (VALLAREX.Utils.Trace.TraceContext lres = new VALLAREX.Utils.Trace.TraceContext())
            {
                string lret = p_cnstring;
                if (!String.IsNullOrEmpty(p_Newpwd))
                {
                    Match lresult = l_searchpwd1.Match(lret);
                    if (!lresult.Success)
                    {
                        lresult = l_searchpwd2.Match(lret);
                        if (!lresult.Success)
                        {
                            lresult = l_searchpwd1end.Match(lret);
                            if (!lresult.Success)
                            {
                                lresult = l_searchpwd2end.Match(lret);
                                if (!lresult.Success)
                                {
                                    // Appended only when all four patterns fail; lresult stays
                                    // unsuccessful, so the replace below is skipped.
                                    lret = lret + ";" + "password" + "=" + p_Newpwd;
                                }
                            }
                        }
                    }
                    if (lresult.Success)
                    {
                        if (lresult.Value.EndsWith(";"))
                        {
                            lret = Text.CaseInsensitiveReplace(lret, lresult.Value, "password" + "=" + p_Newpwd + ";");
                        }
                        else
                        {
                            lret = Text.CaseInsensitiveReplace(lret, lresult.Value, "password" + "=" + p_Newpwd);
                        }
                    }
                }
                if (!String.IsNullOrEmpty(p_NewUser))
                {
                    Match lresult = l_searchuser1.Match(lret);
                    if (!lresult.Success)
                    {
                        lresult = l_searchuser2.Match(lret);
                        if (!lresult.Success)
                        {
                            lresult = l_searchuser1end.Match(lret);
                            if (!lresult.Success)
                            {
                                lresult = l_searchuser2end.Match(lret);
                                if (!lresult.Success)
                                {
                                    lret = lret + ";" + "user id" + "=" + p_NewUser;
                                }
                            }
                        }
                    }
                    if (lresult.Success)
                    {
                        if (lresult.Value.EndsWith(";"))
                        {
                            lret = Text.CaseInsensitiveReplace(lret, lresult.Value, "user id" + "=" + p_NewUser + ";");
                        }
                        else
                        {
                            lret = Text.CaseInsensitiveReplace(lret, lresult.Value, "user id" + "=" + p_NewUser);
                        }
                    }
                }
                Match l_resIntSectrue = l_searchIntSectrue.Match(lret);
                if (l_resIntSectrue.Success)
                {
                    lret = Text.CaseInsensitiveReplace(lret, l_resIntSectrue.Value, "Integrated Security" + "=" + "false");
                }
                // Masks every password= and pwd= value for the trace message only; the returned
                // string keeps the real value.
                string ltraced = l_searchpwd2end.Replace(l_searchpwd1end.Replace(lret, "password=***"), "pwd=***");
                lres.TraceMessage("New cnstring=" + ltraced, System.Diagnostics.TraceEventType.Information);

                return lret;
            }
        }
        /// <summary>
        /// Set in the constructor, so reading it does not trigger decomposition.
        /// </summary>
        public DbEngineType DbEngineType
        {
            get
            {
                return m_DbEngineType;
            }
        }

        public DbStackType DbStackType
        {
            get
            {
                return m_DbStackType;
            }
        }

        public override string ToString()
        {
            return "ActualCnstring=" + this.ProvidedCnString + " DbEngineType=" + DbEngineType.ToString() +" DbStackType=" +DbStackType ;

        }

        /// <summary>
        /// Decomposition results; they keep these initial values until the first decomposed
        /// property is read.
        /// </summary>
        private string m_ProvidedCnString = "";
        private string m_ActualCnstring = "";
        private string m_Pwd = "";
        private string m_ServiceName = "";
        private string m_HostName = "";
        private string m_User = "";
        /// <summary>
        /// Stays -1 under SQLClient when the server value has no ',port' part; the Npgsql rules
        /// always set it.
        /// </summary>
        private int m_Port = -1;
        private string m_DataBase = "";

        private bool m_Decomposed = false;
        private bool m_IntegratedSecurity = false;
        /// <summary>
        /// Used when the string has no dbengine= or dbstack= entry.
        /// </summary>
        private DbEngineType m_DbEngineType=DbEngineType.PostgreSQL;
        private DbStackType m_DbStackType= DbStackType.PostgreSQLNpgsql;
    }
}
