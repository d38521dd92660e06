/*
 * Keeps per-call context data in the remoting CallContext under the key "SmartContext": cultures,
 * the database connection choice, a call id and a Hashtable of extended values. Both classes
 * implement ILogicalThreadAffinative, so the stored object travels with the logical call context
 * across asynchronous and remoting calls. GetSmartContext reads the current instance, and when
 * none exists it creates one and stores it. SetSmartContext replaces or clears the instance, and
 * CreateSmartContext can build a detached one. CreateSmartContext and SetSmartContext both run
 * InitWELLKNOWNEXTENDEDINFOIfRequired, so the well-known keys have defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

namespace VALLAREX.Utils
{
    /// <summary>
    /// Mappa le informazioni sul database di interesse dello SmartContext
    /// </summary>
    [Serializable]
    public class SmartContextDBConnectionInfo : ILogicalThreadAffinative
    {
        /// <summary>
        /// Used when no other key is set; the setter ignores null or empty values, so this key can
        /// never become empty.
        /// </summary>
        private string m_TargetDBKey = "cnstring";
        public string TargetDBKey
        {
            get { return m_TargetDBKey; }
            set { if (!string.IsNullOrEmpty(value)) m_TargetDBKey = value; }
        }

        
        private string m_ExplicitConnectionString;
        public string ExplicitConnectionString
        {
            get { return m_ExplicitConnectionString; }
            set { m_ExplicitConnectionString = value; }
        }
    }

    /// <summary>
    /// Implementazione del contesto di esecuzione smart
    /// Questa classe definisce il contesto NON gestito
    /// Ogni chiamata a GetSmartContext ritornando un oggetto correttamente instanziato
    /// </summary>
    [Serializable]
    public class SmartContext : ILogicalThreadAffinative
    {
        

        // valori di default per i parametri richiesti dal contesto

        public const string WELLKNOWNEXTENDEDINFO_DisableCompressionIn = "DisableCompressionIn";
        public const string WELLKNOWNEXTENDEDINFO_DisableCompressionOut = "DisableCompressionOut";
        public const string WELLKNOWNEXTENDEDINFO_STUDIO = "IdStudio";
        public const string WELLKNOWNEXTENDEDINFO_USERNAME = "UserName";
        public const string WELLKNOWNEXTENDEDINFO_WINUSERNAME = "WinUserName";
        public const string WELLKNOWNEXTENDEDINFO_COMPUTERNAME = "ComputerName";
        public const string WELLKNOWNEXTENDEDINFO_PWD = "Password";
        public const string WELLKNOWNEXTENDEDINFO_ID = "Id";
        public const string WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY = "MonoLanguageQuery";

        /// <summary>
        /// Exposed as RemoteCallId; ToString prints it only when it is not zero.
        /// </summary>
        private int m_LogicalThreadId;
        public int RemoteCallId
        {
            get { return m_LogicalThreadId; }
            set { m_LogicalThreadId = value; }
        }
        
        private string m_Culture;
        public string Culture
        {
            get 
            {
                // An unset culture falls back to the calling thread's culture at the moment of the
                // read, so the value can differ between threads.
                if (string.IsNullOrEmpty(m_Culture))
                {
                    return Thread.CurrentThread.CurrentCulture.Name;
                }
                else
                {
                    return m_Culture;
                }
            }
            set { m_Culture = value; }
        }

        private string m_UICulture;
        public string UICulture
        {
            get 
            {
                // Same fallback as Culture, using the thread's UI culture.
                if(string.IsNullOrEmpty(m_UICulture))
                {
                    return Thread.CurrentThread.CurrentUICulture.Name;
                }
                else
                {
                    return m_UICulture;
                }
            }
            set { m_UICulture = value; }
        }

        /// <summary>
        /// Created together with the context and exposed read-only, so callers change its
        /// properties rather than replace it.
        /// </summary>
        SmartContextDBConnectionInfo m_DBConnectionInfo = new SmartContextDBConnectionInfo();
        public SmartContextDBConnectionInfo DBConnectionInfo
        {
            get { return m_DBConnectionInfo; }
        }

        /// <summary>
        /// Holds values keyed by the WELLKNOWNEXTENDEDINFO names and others; Hashtable allows null
        /// values, so a key can be present while its value is null.
        /// </summary>
        Hashtable m_ExtendedInfo = new Hashtable();
       
        public Hashtable ExtendedInfo
        {
            get
            {
                return m_ExtendedInfo;
                
            }
        }
        
        /// <summary>
        /// restituisce true se coesiste una condizione sulla query attiva, altrimenti false
        /// usato dallo IDataAccessRepository per inserire il campo id_pr implicito
        /// nella query principale da eseguire.
        /// Usando il campo MontoLanguageQuery di ExtendedInfo
        /// </summary>
        public bool MonoLanguageEnvironment
        {
            // True only if the MonoLanguageQuery entry holds a boxed bool true; a missing key, a
            // null, or a value of another type such as the string "true" all read as false.
            get
            {
                if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY] != null 
                    && ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY] is bool 
                    && (bool)ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // The change is traced and applied to the context that GetSmartContext returns for the
            // current call, which is not necessarily this instance; false removes the key, and the
            // getter also reads a missing key as false.
            set 
            {
                using(VALLAREX.Utils.Trace.TraceContext tc=new VALLAREX.Utils.Trace.TraceContext())
                {
                    try
                    {
                        tc.TraceMessage(String.Format(">>> MonoLanguageEnvironment = '{0}'",value.ToString()));

                        SmartContext sc = GetSmartContext();
                        if (!value)
                        {
                            sc.ExtendedInfo.Remove(WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY);
                        }
                        else
                        {
                            sc.ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY] = value;
                        }
                    }
                    catch(Exception e)
                    {
                        tc.TraceError(e);
                        throw;
                    }
                }

            }
        }

        public void ResetNetPerfCounters()
        {
            if (ExtendedInfo == null)
                return;

            // Keys are gathered first, because removing from a Hashtable while enumerating its
            // Keys would throw.
            List<string> rimozioni = new List<string>();

            foreach (object key in ExtendedInfo.Keys)
            {
                string skey = key as string;

                // Only string keys that begin with Total are removed, for example a key named
                // TotalSent; keys that are not strings are skipped.
                if (skey!=null && skey.StartsWith("Total"))
                    rimozioni.Add(skey);
            }

            foreach (string item in rimozioni)
            {
                ExtendedInfo.Remove(item);
            }
        }

        public static void WCFDisableCompressionInForThisCall()
        {
            // Assigning null still adds the key, and EncoderSelector tests only ContainsKey, so
            // the presence of the key alone disables compression of the client request.
            GetSmartContext().ExtendedInfo[WELLKNOWNEXTENDEDINFO_DisableCompressionIn] = null;
        }

        public static void WCFDisableCompressionOutForThisCall()
        {
            // The presence of this key disables compression of the server response in
            // EncoderSelector.
            GetSmartContext().ExtendedInfo[WELLKNOWNEXTENDEDINFO_DisableCompressionOut] = null;
        }

        /// <summary>
        /// Fills only missing or null entries, using empty strings, 0 for Id and false for
        /// MonoLanguageQuery, and keeps existing values, so a repeated call changes nothing.
        /// </summary>
        internal void InitWELLKNOWNEXTENDEDINFOIfRequired()
        {
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_STUDIO] == null)
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_STUDIO] = "";
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_USERNAME] == null)
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_USERNAME] = "";
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_WINUSERNAME] == null)
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_WINUSERNAME] = "";
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_ID] == null)
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_ID] = 0;
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_COMPUTERNAME] == null)
            {
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_COMPUTERNAME] = "";
            }
            if (ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY] == null)
                ExtendedInfo[WELLKNOWNEXTENDEDINFO_MONOLANGUAGEQUERY] = false;

        }

        public override string ToString()
        {

            // Each value is read through its getter, so unset cultures show the thread culture and
            // null or non-string entries print as null. Example: id 7 and culture it-IT give
            // "RemoteCallid=7 hash=... culture=it-IT ..."; with id 0 the text starts " >>>
            // hash=".
            string CurrentUICulture = this.UICulture;
            string CurrentCulture = this.Culture;
            string key_idstudio = ExtendedInfo[WELLKNOWNEXTENDEDINFO_STUDIO] as string;
            string key_username = ExtendedInfo[WELLKNOWNEXTENDEDINFO_USERNAME] as string;
            string key_winusername = ExtendedInfo[WELLKNOWNEXTENDEDINFO_WINUSERNAME] as string;
            object key_userid = ExtendedInfo[WELLKNOWNEXTENDEDINFO_ID];   
            string key_computername = ExtendedInfo[WELLKNOWNEXTENDEDINFO_COMPUTERNAME] as string;

            string txt = " >>> ";

            if (RemoteCallId != 0)
                txt = "RemoteCallid=" + RemoteCallId;

            txt +=" hash=" +this.GetHashCode() + 
                  " culture=" + (CurrentCulture == null ? "null" : CurrentCulture) +
                  " uiculture=" + (CurrentUICulture == null ? "null" : CurrentUICulture) +
                  " studio=" + (key_idstudio == null ? "null" : key_idstudio) +
                  " username=" + (key_username == null ? "null" : key_username) +
                  " winusername=" + (key_winusername == null ? "null" : key_winusername) +
                  " ComputerName=" + (key_computername == null ? "null" : key_computername) +
                  " userid=" + (key_userid == null ? "null" : key_userid.ToString()) +
                  " MonoLanguageEnvironment=" + MonoLanguageEnvironment

                ;

            return txt;


        }
        /// <summary>
        /// Il metodo come indica il nome stesso restituisce lo SmartContext per il thread chiamante,
        /// leggendolo dal CallContext. Se non dovesse trovare un contesto già definito, ne crea uno nuovo per il 
        /// thread corrente.
        /// </summary>
        /// <returns>Lo SmartContext corrente<see cref="SmartContext"/></returns>
        public static SmartContext GetSmartContext()
        {
            // The CallContext slot is looked up by the fixed key "SmartContext"; on a miss a new
            // context is created and stored, so later calls in the same logical call get the same
            // instance.
            SmartContext lSmartContext = CallContext.GetData("SmartContext") as SmartContext;
            
            if (lSmartContext == null)
            {
                lSmartContext = CreateSmartContext(true);
            }

            return lSmartContext;
        }

        public static void SetSmartContext(SmartContext pSmartContext)
        {
            // Defaults are filled before storing; passing null stores null and clears the slot, so
            // the next GetSmartContext creates a new context.
            if (pSmartContext != null)
            {
                pSmartContext.InitWELLKNOWNEXTENDEDINFOIfRequired();
            }

            CallContext.SetData("SmartContext", pSmartContext);
        }

        /// <summary>
        /// Il metodo crea e restituisce uno SmartContext vuoto.
        /// Ho messo come parametro un flag per decidere se mettere 
        /// questo SmartContext dentro il CallContext o no. Perchè a seconda dei casi
        /// potrei aver bisogno di creare dei contesti temporanei.
        /// </summary>
        /// <param name="p_putinCallContext">se true il contesto sarà aggiunto all'attuale callcontext</param>
        /// <returns>Lo SmartContext<see cref="SmartContext"/></returns>
        public static SmartContext CreateSmartContext(bool p_putinCallContext)
        {
            

            // With false the new context is only returned, and the current CallContext entry stays
            // untouched.
            SmartContext lSmartContext = new SmartContext();

            lSmartContext.InitWELLKNOWNEXTENDEDINFOIfRequired();
      
            if (p_putinCallContext)
                CallContext.SetData("SmartContext", lSmartContext);
            return lSmartContext;
        }
        
        static object ms_lock=new object();
        private SmartContext() { }

        private SmartContext(SmartContextDBConnectionInfo p_DBConnectionInfo) : this()
        {
            m_DBConnectionInfo = p_DBConnectionInfo;
        }
    }
}
