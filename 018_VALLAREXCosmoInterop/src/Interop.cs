/*
 * Defines serializable data carriers passed around the interop layer, plus a static builder that
 * produces XPath-targeted configuration items for a plugin manifest. ConfigurationItemsBuilder
 * appends ConfigurationItem objects to an ArrayList the caller supplies. Each item pairs an XPath
 * selector with an XML fragment assembled by string concatenation. The public Cobol methods first
 * add a server entry, then call a private helper that adds path, access-mode and root-path
 * entries. StudioInfo holds studio fields and a username-keyed table of PersonOperator entries;
 * setting its StudioID pushes the id into every operator, person and applicativo, and a one-shot
 * method adds built-in operators with default profiles. Padlock decides from two key collections
 * whether a PAC value unlocks.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.ServiceModel;
using System.Text;
using System.Runtime.InteropServices;
using VALLAREX.Utils.Trace;
using VALLAREX.Configuration;
using VALLAREX.Utils.Computer ;
using System.Configuration ;
namespace VALLAREX .Cosmo.Interop 
{
    /// <summary>
    /// Holds SSH connection settings; the ports are kept as strings ("22" for SSH, "23" for the
    /// telnet port), so they are written into XML attributes unchanged.
    /// </summary>
    [ Serializable ]
    public class SSHInfo {
        public bool UseSSH = false;
        public string SSHUsername = "";
        public string SSHPWd = "";
        public string SSHTelnetPort = "23";
        public string SSHPort = "22";
        /// <summary>
        /// Delegates to EmitShhInfo, so an instance with UseSSH false prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return EmitShhInfo(this);
        }
        /// <summary>
        /// Returns an attribute fragment meant to sit inside an open XML element; the leading and
        /// trailing spaces keep it apart from the neighbouring attributes. Null input or UseSSH
        /// false yields "", so the caller's element then carries no SSH attributes at all.
        /// </summary>
        public static string EmitShhInfo(SSHInfo pSSHInfo) {
            if (pSSHInfo == null) {
                return "";
            }
            if (pSSHInfo.UseSSH==false) {
                return "";
            }
            // UseSSH.ToString() can only give "True" here, because the false case returned above.
            // Username and password pass through SecurityElement.Escape, which turns an apostrophe
            // into &apos; so the value cannot end the single-quoted attribute early.
            return " usessh='" + pSSHInfo.UseSSH.ToString() + "' sshport='" + pSSHInfo.SSHPort + "' sshtelnetport='" + pSSHInfo.SSHTelnetPort + "'  sshusername='" + System.Security.SecurityElement.Escape(pSSHInfo.SSHUsername) + "'  sshpwd='" + System.Security.SecurityElement.Escape(pSSHInfo.SSHPWd) + "' ";
        }
    }
    /// <summary>
    /// Every method here only appends to the list it is given and never removes or merges anything.
    /// The list can therefore end up with several items that share one XPathSelector, and the
    /// consumer sees them in the order they were appended.
    /// </summary>
    public static class ConfigurationItemsBuilder
    {
        #region Manage Microsoft
        /// <summary>
        /// Adds one item that sets a pathdefault value on the IBPointDataManager entry; the path is
        /// concatenated as given. The TraceContext is opened and disposed around the work but
        /// nothing is traced through it.
        /// </summary>
        public static void AddServerPathDefaultConfigItem(ArrayList pConfurationItemList, string pServerPathDefault)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                ConfigurationItem lConfItem = new ConfigurationItem();
                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_IBPointDataManager']";
                lConfItem.ConfigurationSectionAsXML = "<configuration><pathdefault value='" + pServerPathDefault + "' /></configuration>";
                pConfurationItemList.Add(lConfItem);
            }
        }
        #endregion 
        #region Manage Cobol

        /// <summary>
        /// Remote variant. The server name is taken from the UNC path, a cobolserver item is
        /// appended, and then the private helper appends three more entries. pUncPath must split
        /// into at least three backslash-separated segments, or the index below throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void SetUpConfigurationItemsForRemoteCobol(ArrayList pConfurationItemList,
                                                                 AccessModeFromClient pAccessModeFromClient,
                                                                 OperatingSystemFamily pOSType,
                                                                 string  pUncPath,
                                                                 string  pMappedPath , string pport,string puser,string ppwd,SSHInfo pSSHInfo)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {

                #region Manage CosmoOperationConfigInfoProvider  entries

                lTraceContext.TraceMessage("unc=" + pUncPath);
                // For \\srv01\share\dir, Split('\\') gives "", "", "srv01", "share", "dir", so
                // index 2 is "srv01". A path such as C:\dir yields only two segments and throws; a
                // null path throws NullReferenceException.
                string lServerName  = pUncPath.Split('\\')[2];
                lTraceContext.TraceMessage("ServerName=" + lServerName);

                ConfigurationItem lConfItem = new ConfigurationItem();

                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_CosmoOperationConfigInfoProvider']";

                // A new ConfigurationItem starts with an empty section, so prefixing its current
                // value adds nothing. The cobolserver element is left open here so that the SSH
                // attributes can be appended before it is closed.
                lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<configuration><cobolserver name='" + lServerName  
                    + "' port='" + pport + "' username='" + System.Security.SecurityElement.Escape(puser) + "' pwd='" + System.Security.SecurityElement.Escape(ppwd) + "' ";

                lConfItem.ConfigurationSectionAsXML += SSHInfo.EmitShhInfo( pSSHInfo) ;

                // Closes the self-closing cobolserver element. This must come after the SSH
                // attributes and before </configuration>, or the fragment is not well-formed.
                lConfItem.ConfigurationSectionAsXML +=  "/>" ;


                lConfItem.ConfigurationSectionAsXML += "</configuration>";
                
                pConfurationItemList.Add(lConfItem);

                

                #endregion
                // The server entry is in the list before the helper's three entries, which keeps
                // the same order as the local variant.
                pfSetUpConfigurationItemsForRemoteCobol(pConfurationItemList , pAccessModeFromClient,pOSType , pUncPath  , pMappedPath);


            }
        }
        /// <summary>
        /// Appends three entries for the remote case: a pathlocale carrying the UNC path for
        /// IBPointDataManager; pathdefault, accessModeFromClient and os for
        /// CosmoOperationConfigInfoProvider; and a rootpath for the PACFromCobolInitData init-data
        /// provider. The server name is split out again here only to trace it, so the same
        /// three-segment requirement applies.
        /// </summary>
        private static void pfSetUpConfigurationItemsForRemoteCobol(ArrayList pConfurationItemList,
                                                                 AccessModeFromClient pAccessModeFromClient,
                                                                 OperatingSystemFamily pOSType,
                                                                 string pUncPath,
                                                                 string pMappedPath)
        {
            using (TraceContext lTraceContext = new TraceContext())
            { 
                string lServerName = pUncPath.Split('\\')[2];
                lTraceContext.TraceMessage("ServerName=" + lServerName);

                #region Manage  IBPointDataManager

                ConfigurationItem lConfItem = new ConfigurationItem();


                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_IBPointDataManager']";

                // The remote case writes the location in an unc attribute, while the local helper
                // writes the same pathlocale element with a value attribute.
                lConfItem.ConfigurationSectionAsXML = "<configuration><pathlocale unc='" + pUncPath + "' /></configuration>";

                pConfurationItemList.Add(lConfItem);

                #endregion

                #region Manage CosmoOperationConfigInfoProvider  entries

                // A fresh instance is needed for each entry. ArrayList stores references, so
                // changing the previous object instead would alter the item already added.
                lConfItem = new ConfigurationItem();

                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_CosmoOperationConfigInfoProvider']";

                lConfItem.ConfigurationSectionAsXML = "<configuration><pathdefault value='" + pMappedPath + "' />";
                // An enum's ToString() writes the member name for a defined value, so these
                // attributes carry the names of the AccessModeFromClient and OperatingSystemFamily
                // members.
                lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<accessModeFromClient value='" + pAccessModeFromClient.ToString() + "' />";
                lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<os value='" + pOSType.ToString() + "' />";
                lConfItem.ConfigurationSectionAsXML += "</configuration>";

                pConfurationItemList.Add(lConfItem);

                #endregion

                #region Manage PACFromCobolInitData
                
                //<InitDataProvider name="PACFromCobolInitData"
                lConfItem = new ConfigurationItem();


                // This selector targets an InitDataProvider under InitDataProviders, not a
                // Specific/Entry element like the two items above.
                lConfItem.XPathSelector = @"/PluginManifest/InitDataProviders/InitDataProvider[@name='PACFromCobolInitData']";

                lConfItem.ConfigurationSectionAsXML = "<configuration><rootpath value='" + pUncPath + "' /></configuration>";

                pConfurationItemList.Add(lConfItem);
                pConfurationItemList.Add(lConfItem);
                #endregion


            }
        }
        /// <summary>
        /// Local variant. The caller passes the server name directly, so no UNC split takes place,
        /// and this part runs without a TraceContext.
        /// </summary>
        public static void SetUpConfigurationItemsForLocalCobol(ArrayList pConfigItems,
                                                        AccessModeFromClient pAccessModeFromClient,
                                                        OperatingSystemFamily pOSType,
                                                        string p_patLocale,
                                                        string p_patdefault ,
                                                        string pServerName ,string pport,string pusername,string ppwd,SSHInfo pSSHInfo)
        {

            #region Manage CosmoOperationConfigInfoProvider  entries

            ConfigurationItem lConfItem = new ConfigurationItem();

            lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_CosmoOperationConfigInfoProvider']";
            // Values are concatenated into single-quoted XML attributes; only the user and
            // password are escaped, so an apostrophe or "<" in the server name changes the
            // markup that is produced.
            lConfItem.ConfigurationSectionAsXML = "<configuration>";
            lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<cobolserver name='" + pServerName + "' port='" + pport + "' username='" + System.Security.SecurityElement.Escape(pusername) + "' pwd='" + System.Security.SecurityElement.Escape(ppwd) + "' ";

            lConfItem.ConfigurationSectionAsXML += SSHInfo.EmitShhInfo(pSSHInfo);

            lConfItem.ConfigurationSectionAsXML += "/>";





            lConfItem.ConfigurationSectionAsXML += "</configuration>";

            pConfigItems.Add(lConfItem);




            #endregion
            // Same order as the remote case: the server entry first, then the three path entries
            // from the helper.
            pfSetUpConfigurationItemsForLocalCobol(pConfigItems , pAccessModeFromClient , pOSType , p_patLocale , p_patdefault );
        
        
        
        }
        /// <summary>
        /// Appends the same three kinds of entry as the remote helper. p_patLocale serves both as
        /// the IBPointDataManager pathlocale value and as the init-data rootpath, and p_patdefault
        /// becomes the pathdefault.
        /// </summary>
        private static void pfSetUpConfigurationItemsForLocalCobol(ArrayList pConfigItems,
                                                        AccessModeFromClient pAccessModeFromClient,
                                                        OperatingSystemFamily pOSType,
                                                        string p_patLocale,
                                                        string p_patdefault)

        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                #region Manage IBPointDataManager
                ConfigurationItem lConfItem = new ConfigurationItem();

                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_IBPointDataManager']";

                lConfItem.ConfigurationSectionAsXML = "<configuration><pathlocale value='" + p_patLocale + "' /></configuration>";

                pConfigItems.Add(lConfItem);
                #endregion

                #region Manage CosmoOperationConfigInfoProvider
                lConfItem = new ConfigurationItem();

                lConfItem.XPathSelector = @"/PluginManifest/Specific/Entry[@name='LEGACY_CosmoOperationConfigInfoProvider']";

                lConfItem.ConfigurationSectionAsXML = "<configuration><pathdefault value='" + p_patdefault + "' />";
                lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<accessModeFromClient value='" + pAccessModeFromClient.ToString() + "' />";
                lConfItem.ConfigurationSectionAsXML = lConfItem.ConfigurationSectionAsXML + "<os value='" + pOSType.ToString() + "' />";
                lConfItem.ConfigurationSectionAsXML += "</configuration>";

                pConfigItems.Add(lConfItem);
                #endregion

                #region Manage  PACFromCobolInitData

                //<InitDataProvider name="PACFromCobolInitData"
                lConfItem = new ConfigurationItem();


                lConfItem.XPathSelector = @"/PluginManifest/InitDataProviders/InitDataProvider[@name='PACFromCobolInitData']";

                lConfItem.ConfigurationSectionAsXML = "<configuration><rootpath value='" + p_patLocale + "' /></configuration>";

                pConfigItems.Add(lConfItem);
                #endregion
            }
        }
        #endregion



    }
    /// <summary>
    /// Pairs an Operator with its Person record and a list of applicativo objects. StudioInfo keeps
    /// these keyed by username and rewrites their studio ids whenever its StudioID changes.
    /// </summary>
    [Serializable]
	public class PersonOperator
	{
        #region Class Members

        public Operator Operator = new Operator();
        public Person Person = new Person();
        /// <summary>
        /// A profile id that Descrizione shows after the real profiles. StudioInfo counts a
        /// non-empty value as meaning the operator already has a profile.
        /// </summary>
        public string TempProfile;

        #endregion
        #region Class Properties

        private ArrayList m_ListOfApplicativo = new ArrayList();
        /// <summary>
        /// Returns the internal list itself, so callers add to it directly. The StudioInfo.StudioID
        /// setter iterates it as Applicativo, so an element of any other type throws
        /// InvalidCastException there.
        /// </summary>
        public System.Collections.ArrayList ListOfApplicativo
        {

            get
            {
                return m_ListOfApplicativo;
            }

        }
		/// <summary>
		/// StudioInfo sets this to true on the operators it creates itself; Descrizione then puts
		/// "* " in front of the username.
		/// </summary>
		public bool AddedToOriginalList = false;
		/// <summary>
		/// Builds a display label: an optional "* ", the username, then the profile ids and
		/// TempProfile as one parenthesised, comma-separated list. lTemporarySuffix doubles as a
		/// flag that at least one profile was written. For example, an added operator op1 with
		/// profiles A and B and TempProfile T gives "* op1 (A, B, T)". With no profiles and
		/// TempProfile T the result is "op1 (T)", and with neither it is just "op1".
		/// </summary>
		public string Descrizione
		{
			get 
			{
				string lString = Operator.Username;
				if (AddedToOriginalList) 
				{
					lString ="* " + lString;
				}
				
				string lTemporarySuffix = "";
				if (Operator.Profiles.Count!=0)
				{
					lString = lString + " (" ;
					foreach (Profile lProfile in  Operator.Profiles )
					{
						lString = lString + lTemporarySuffix +lProfile.ID;
						lTemporarySuffix = ", ";
					}
					
				}
				if (!string.IsNullOrEmpty(TempProfile )) 
				{
                    if (lTemporarySuffix == "")
                    {
                        lString = lString + " (" + TempProfile;
                    }
                    else
                    {
                        lString = lString + ", " + TempProfile;
                    }
				}
				// Closes the bracket only if one was opened; the two conditions match the two
				// places above that write " (".
				if (lTemporarySuffix!="" ||  (!string.IsNullOrEmpty(TempProfile)))
				{
					lString = lString + ")" ;
				}
				return lString ; 
			}
		}
        #endregion
        /// <summary>
        /// Both fields are public and can be reassigned, so each one is checked for null before its
        /// ToString is called.
        /// </summary>
        public override string ToString()
        {
            return "operator=" + (Operator == null ? "NULL" : Operator.ToString()) + " Person=" + (Person == null ? " NULL" : Person.ToString() );
        }
    }//End Of Class PersonOperatorStruct



    /// <summary>
    /// Groups an archive path with two hashtables. The tables are created empty and have no setter,
    /// so callers fill them in place; nothing here checks their keys or value types.
    /// </summary>
    [Serializable]
    public class ProfiliAndElenchi
    {
        #region Class Properties

        private string m_ArchivesPath = "";
        public string ArchivesPath
        {

            get
            {
				return m_ArchivesPath; 
            }

            set
            {
				m_ArchivesPath = value; 
            }

        }


        private Hashtable m_HashtableOfProfileWithItsPACs = new Hashtable ();
        public Hashtable HashtableOfProfileWithItsPACsAndElenchi_OriginalIdInKey
        {

            get
            {
				return m_HashtableOfProfileWithItsPACs; 
            }

        }

        
        private Hashtable m_HashtableOfElencoWithItsPACs = new Hashtable ();
        public Hashtable HashtableOfElencoWithItsPACs_IdElencoInKey
        {

            get
            {
				return m_HashtableOfElencoWithItsPACs; 
            }

        }

        #endregion 
    }
    /// <summary>
    /// Links an elenco id to a list of PAC keys; the list is created empty and is filled in place
    /// through the getter.
    /// </summary>
    [Serializable]
    public class ElencoWithItsPACs
    {

        public string IdElenco ;
        private ArrayList m_ArrayListOfPACKey = new ArrayList ();
        public ArrayList ArrayListOfPACKey
        {

            get
            {
				return m_ArrayListOfPACKey; 
            }

        }



    }
    /// <summary>
    /// Associates a Profile with a list of PAC keys and a list of elenco id strings. Both lists are
    /// read-only references that callers fill.
    /// </summary>
    [Serializable]
    public class ProfileWithItsPACsAndElenchi
    {
        public Profile Profile ;
        private ArrayList m_ArrayListOfPACKey = new ArrayList ();
        public ArrayList ArrayListOfPACKey
        {

            get
            {
				return m_ArrayListOfPACKey; 
            }

        }


        /// <summary>
        /// I have to take into consideration multiple Elenchi
        /// </summary>
        private ArrayList m_ArrayListOfStringsIdElenco = new ArrayList ();
        public ArrayList ArrayListOfStringsIdElenco
        {

            get
            {
				return m_ArrayListOfStringsIdElenco; 
            }

        }

    }
    //I have to force all to be functional :
    //1) When the Studio doesn't exists
    //2) When the studio already exists (And the other studios doesn't exist)
    //4) Many existing studios (And One new)
    [Serializable]
    public class SyncronizationData
    {

		#region Class Members
		public bool HandleJaldarelMultiConfiguration = false;
		#endregion		
		#region Class Properties
		
        /// <summary>
        /// Important : I could have multiple studios per physical directory 
        /// </summary>
        private Hashtable  m_HashtableofStudioInfo_IDStudioInTheKey = new Hashtable ();
        /// <summary>
        /// The table is created with the object and never replaced. DeployAndInstallPluginRequest
        /// and the studios response therefore enumerate it without checking the table for null, and
        /// they cast each value to StudioInfo.
        /// </summary>
        public Hashtable HashtableofStudioInfo_TrademarkAndPathSisInTheKey
        {

            get
            {
				return m_HashtableofStudioInfo_IDStudioInTheKey; 
            }

        }



        private Hashtable  m_HashtableOfProfiliAndElenchi_PathInTheKey = new Hashtable ();
		/// <summary>
		/// Same pattern as above: a single table created at construction and filled in place by
		/// callers.
		/// </summary>
		public Hashtable HashtableOfProfiliAndElenchi_PathInTheKey
		{
			
			get 
			{
				return m_HashtableOfProfiliAndElenchi_PathInTheKey; 
            }
            
		}

		#endregion
    }//End Of Class SyncronizationData

    [Serializable]
    public class StudioInfo
    {
        #region Class Members
        /// <summary>
        /// Backing field for IsAlreadyinDSDB; it starts as false.
        /// </summary>
        bool _IsAlreadyinDSDB;
        /// <summary>
        /// Guard flag for AddBuiltInOperatorsWithDefaultProfilesIfRequired. Once it is set, later
        /// calls return at once without touching the operator table.
        /// </summary>
        public bool AddBuiltInOperatorsAndDefaultProfilesIfRequiredCalled;
        /// <summary>
        /// Has no setter and returns true for every instance.
        /// </summary>
        public bool RaiseErrorIfAlreadyfoundInDB
        {
            get
            {
                return true;
            }
        }
        public bool IsAlreadyinDSDB
        {
            get
            {
                return _IsAlreadyinDSDB;
            }
            set
            {
                _IsAlreadyinDSDB = value;
            }
        }
        #endregion
        #region Class Methods

        /// <summary>
        /// Creates one operator with a single Open profile named profilename and adds it to the
        /// table under the first free username. With pUserNameIsNotAvailable false it tries
        /// pusername itself first; with true it starts at pusername_1. Example: base "admin", flag
        /// true, and admin_1 already taken. The loop checks admin_1, finds it, moves to admin_2
        /// with the counter at 3, finds admin_2 free and stops.
        /// </summary>
        private void AddBuiltInOperatorsWithDefaultProfiles(
            bool pUserNameIsNotAvailable, 
            string pusername, string profilename)
        {
            using (TraceContext lTraceContext = new TraceContext())
            {
                string lUsername = pusername;
                int lCounter = 1;
                if (pUserNameIsNotAvailable)
                {
                    lUsername = pusername + "_1";
                    lCounter = 2;
                }
                while (true)
                {
                    // Contains uses the Hashtable's own key comparison. With the default table
                    // this class creates, string keys are compared case-sensitively, so an
                    // existing "ADMIN" key does not block "admin".
                    if (HashTableofPersonOperators_UsernameInKey.Contains(lUsername))
                    {
                        //  "sysadm_2"
                        lUsername = pusername + "_" + lCounter.ToString();
                        lCounter = lCounter + 1;
                    }
                    else
                    {
                        break;
                    }
                }

                lTraceContext.TraceMessage(
                    "Operator with " + profilename +
                    " profile is " + lUsername , TraceEventType.Information    );

                PersonOperator lPersonOperator;
                lPersonOperator = new PersonOperator();
                lPersonOperator.AddedToOriginalList = true;
                lPersonOperator.Operator.Username = lUsername;
                lPersonOperator.Operator.Password.Text = pusername;
                Profile lAdminDSProfile = new Profile(profilename, null);
                lAdminDSProfile.Mode = Profile.ProfileMode.Open;
                lPersonOperator.Operator.Profiles.Add(lAdminDSProfile);
                lPersonOperator.Operator.Password.Lifetime = 0;
                lPersonOperator.Operator.Password.Warning = 0;
                // Copies the operator's current StudioID into the person so the two match. If the
                // studio id changes later, the StudioID setter updates both again.
                lPersonOperator.Person.StudioID = lPersonOperator.Operator.StudioID;
                lPersonOperator.Person.Sex = "M";
                lPersonOperator.Person.FirstName = pusername;

                // The loop above has already made sure the username is not a key, so Add does not
                // hit a duplicate key here.
                HashTableofPersonOperators_UsernameInKey.Add(
                    lPersonOperator.Operator.Username, lPersonOperator);
            }
        }
		
        /// <summary>
        /// Runs at most once per instance, guarded by the flag. It looks, case-insensitively, for
        /// an operator named admin and one named sysadm. A match with no TempProfile gets the
        /// default profile added in place and no new operator is created. A match that has a
        /// TempProfile keeps it, and a new operator is created under a numbered name. With no
        /// match, a new operator is created under the plain name.
        /// </summary>
        public void AddBuiltInOperatorsWithDefaultProfilesIfRequired()
        {
            using (TraceContext lTraceContext = new TraceContext())
            {

                if (AddBuiltInOperatorsAndDefaultProfilesIfRequiredCalled)
                {
                    lTraceContext.TraceMessage("AddBuiltInOperatorsAndDefaultProfilesIfRequiredCalled == true exiting");
                    return;
                }
                bool lAdminDSAlreadPresentWithDefaultProfile = false;

                bool  lLookForAdminDSProfile = true;
                foreach (PersonOperator lPersonOperator in HashTableofPersonOperators_UsernameInKey.Values)
                {

                    // ToUpper makes the match case-insensitive, so a stored "Admin" also counts.
                    // The loop stops at the first match in Hashtable enumeration order, which is
                    // not insertion order.
                    if (lPersonOperator.Operator.Username.ToUpper() == "ADMIN")
                    {
                        if (string.IsNullOrEmpty(lPersonOperator.TempProfile))
                        {

                            lTraceContext.TraceMessage("Username==ADMIN found with no profile . giving it the ADMIN BPOINT profile");
                            // Only TempProfile decides whether the operator counts as already
                            // having a profile; entries already in Operator.Profiles do not stop
                            // this addition.
                            lPersonOperator.Operator.Profiles.Add(new Profile("ADMIN", null));
                            lLookForAdminDSProfile = false;
                            break;
                        }
                        lAdminDSAlreadPresentWithDefaultProfile = true;
                        lTraceContext.TraceMessage("Operator admin found but has already a profile associated. ADMIN BPOINT profile not assigned");
                        break;
                    }

                }
                // The same decision as for admin, made independently, so the two outcomes can
                // differ.
                bool lSysAdCAlreadPresentWithDefaultProfile = false;

                bool lLookForSysAdProfile = true;
                foreach (PersonOperator lPersonOperator in HashTableofPersonOperators_UsernameInKey.Values)
                {

                    if (lPersonOperator.Operator.Username.ToUpper() == "SYSADM")
                    {
                        if (string.IsNullOrEmpty(lPersonOperator.TempProfile))
                        {
                            lTraceContext.TraceMessage("lPersonOperator.Operator.Username==SYSADM. giving it the SYSADMIN BPOINT profile");

                            lPersonOperator.Operator.Profiles.Add(new Profile("SYSADMIN", null));

                            lLookForSysAdProfile = false;
                            break;
                        }
                        lSysAdCAlreadPresentWithDefaultProfile = true;
                        lTraceContext.TraceMessage("Operator SYSADM found but has already a profile associated. SYSADMIN BPOINT profile not assigned");

                        break;

                    }
                }
                // Example: the table holds ADMIN with TempProfile set and has no sysadm. The first
                // call passes true and creates admin_1 with an ADMIN profile; the second passes
                // false and creates sysadm with a SYSADMIN profile.
                if (lLookForAdminDSProfile)
                {
                    AddBuiltInOperatorsWithDefaultProfiles(lAdminDSAlreadPresentWithDefaultProfile, "admin", "ADMIN");
                }

                if (lLookForSysAdProfile)

                {
                    AddBuiltInOperatorsWithDefaultProfiles(lSysAdCAlreadPresentWithDefaultProfile, "sysadm", "SYSADMIN");
                }
                // Set only after both additions, so an exception thrown in between leaves the flag
                // false and a retry repeats the whole scan.
                AddBuiltInOperatorsAndDefaultProfilesIfRequiredCalled = true;
 
            } //End Of Using TraceContext
        }//End of AddBuiltInOperatorsAndDefaultProfilesIfRequired method 
        private bool pfAddAdminDS()
        {

            // Starts at "FALSE" so that the comparison below has a value even before the read.
            string lConfigKeyValue = "FALSE";

            VALLAREX.Configuration.VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                "Server", "Settings", "addADMINDSProfileToAll",
                "FALSE",
                VALLAREXConfigStorage.PARAMETER_TYPE.PLAIN_TEXT,
                ref lConfigKeyValue
                );
            // Only the exact uppercase text "FALSE" gives false; any other value left in
            // lConfigKeyValue, such as "false" or "0", gives true.
            if (lConfigKeyValue == "FALSE")
            {
                return false;
            }
            return true;
        }
        #endregion	
        #region Class Properties

        private char m_Trademark;
        public char Trademark
        {
			 
            get
            {
				return m_Trademark; 
            }

            set
            {
				m_Trademark = value; 
            }

        }
		public bool IsNewStudio = true;

        private string m_Descrizione = "";
        public string Descrizione
		{
			get
			{
				return m_Descrizione;
			}
			set
			{
				m_Descrizione = value;
			}

        }
        public string Indirizzo = "";

        public string Localita = "";

        public string CodFis = "";

        public string piva = "";
        public string pathanag = "";
        public string pathcomuni = "";
        public string pathtabelle = "";
        public string pathtemporanei = "";
        public string pathjobspool = "";
        public string pathcondivisi = "";
		public string pathdictelem = "";
		public string PathSis;

        private string m_ConfigrationDescription = "";
        public string ConfigurationDescription
        {
            get 
            {
                return m_ConfigrationDescription;
            }
            set 
            {
				m_ConfigrationDescription = value; 
            }
        }
        
		public bool Disablehelp;
		public string Pwdstudio = "";
		public int Maxjobspool = 40;
		public string Tipoaccesso = "L";
		public string Guidaop = "I";

        private string m_StudioID;
        public string StudioID
        {
            //Setting the Id of the studio causes the modifications of all PersonOperators 
            //associated with the Studio
            get
            {
                return m_StudioID;
            }

            set
            {
                // Equal values return early, so assigning the same id again does not walk the
                // operator table. String == compares ordinally, so a change of case counts as a
                // new id.
                if (m_StudioID == value)
                    return;
                m_StudioID = value;
                // The setter acts only on the operators in the table at that moment. The person
                // and each applicativo copy the operator's id after it has been set, which keeps
                // all three equal.
                foreach (PersonOperator lPersonOperator in HashTableofPersonOperators_UsernameInKey.Values)
                {
                    lPersonOperator.Operator.StudioID = StudioID;
                    lPersonOperator.Person.StudioID = lPersonOperator.Operator.StudioID;
                    foreach (Applicativo lApp in lPersonOperator.ListOfApplicativo)
                    {
                        lApp.idStudio = lPersonOperator.Operator.StudioID;
                    }
                }

            }

        }
		#region Hashtables

		/// <summary>
		/// A public field created empty. The StudioID setter and the built-in operator methods need
		/// it to be non-null and to hold only PersonOperator values.
		/// </summary>
		public Hashtable HashTableofPersonOperators_UsernameInKey = new Hashtable ();

		#endregion
        /// <summary>
        /// Concatenates every field and then one line per operator from pfDumpPersonOperators.
        /// </summary>
        public override string ToString()
        {

            return " Trademark=" + Trademark +
            " StudioID=" + StudioID +
            " Descrizione=" + Descrizione +
            " Indirizzo =" + Indirizzo +
            " Localita=" + Localita +
            " CodFis=" + CodFis +
            " piva=" + piva +
            " pathanag=" + pathanag +
            " pathcomuni=" + pathcomuni +
            " pathtabelle=" + pathtabelle +
            " pathtemporanei=" + pathtemporanei +
            " pathjobspool=" + pathjobspool +
            " pathcondivisi=" + pathcondivisi +
            " pathdictelem=" + pathdictelem +
            " pathsis=" + PathSis +
            " ConfigurationDescription=" + ConfigurationDescription +
            " Pwdstudio=" + Pwdstudio +
            " Maxjobspool=" + Maxjobspool +
            " Tipoaccesso=" + Tipoaccesso +
            " Guidaop=" + Guidaop +
            " Disablehelp=" + Disablehelp +
            " " +
            pfDumpPersonOperators() ;


        }
        /// <summary>
        /// Writes one line per table value, in enumeration order, each ending with
        /// Environment.NewLine; an empty table gives an empty string.
        /// </summary>
        private string pfDumpPersonOperators()
        {
            StringBuilder lData = new StringBuilder();
            foreach (Object lDataRow in HashTableofPersonOperators_UsernameInKey.Values)
            {
                lData.Append(lDataRow.ToString() + Environment.NewLine);
            }
            return    lData.ToString() ;
        }
        #endregion

    }

    /// <summary>
    /// One manifest edit: XPathSelector addresses a node and ConfigurationSectionAsXML holds the
    /// fragment for it. Both start empty, which lets the builder append to the section with +=
    /// without checking for null.
    /// </summary>
    [Serializable]
    public class ConfigurationItem
    {
        public string XPathSelector = "";
        public string ConfigurationSectionAsXML = "";
        
        public override string ToString()
        {
            return "XPathSelector=" + XPathSelector + " ConfigurationSectionAsXML=" + ConfigurationSectionAsXML;
        }
    }


    /// <summary>
    /// Summary description for DeployAndInstallPluginRequest.
    /// </summary>
    [Serializable]
    public class DeployAndInstallPluginRequest
    {
        #region Class Members
        public JaldarelProduct JaldarelProduct;
        #endregion		
        #region Class Properties

        ArrayList m_ConfigurationItems = new ArrayList();
        /// <summary>
        /// A read-only reference to a list of the type the ConfigurationItemsBuilder methods
        /// accept, so it can be passed to them to be filled in place.
        /// </summary>
        public ArrayList ConfigurationItems
        {

            get
            {
				return m_ConfigurationItems; 
            }

        }
        private SyncronizationData m_SyncronizationData;
        public SyncronizationData SyncronizationData
        {
            get
            {
                return m_SyncronizationData;
            }
            set
            {
                m_SyncronizationData = value;
            }
        }
        #endregion
        /// <summary>
        /// The product field is checked for null, but pfDumpStudiosToImport reads
        /// SyncronizationData directly. ToString therefore throws NullReferenceException while that
        /// property is unset.
        /// </summary>
        public override string ToString()
        {
            return  (JaldarelProduct == null ? "JaldarelProduct== null" : JaldarelProduct.ToString()) + " ConfigurationItems=" + pfdumpconfig() + " StudiosToImport=" + pfDumpStudiosToImport();
        }

        private string pfDumpStudiosToImport()
        {
			StringBuilder lData = new StringBuilder();
            // Each value is cast to StudioInfo; a value of any other type throws
            // InvalidCastException.
            foreach (StudioInfo lDataRow in SyncronizationData.HashtableofStudioInfo_TrademarkAndPathSisInTheKey.Values)
            {
                lData.Append(lDataRow.ToString() + Environment.NewLine);
            }
			return    lData.ToString() ;
        }
        private string pfdumpconfig()
        {
            StringBuilder lData = new StringBuilder();
            foreach (Object lDataRow in ConfigurationItems)
            {
                lData.Append(lDataRow.ToString() + Environment.NewLine);
            }
            return    lData.ToString() ;
        }
    }//End Of Class DeployAndInstallPluginRequest

    [Serializable]
    public class JaldarelProductDiscoveryResponse
    {
        public string PathLocale = "";

        public string CobolArchiveMachineName = "";
        public bool ProductFound = false;
        public override string ToString()
        {
            return "PathLocale=" + PathLocale + " CobolArchiveMachineName=" + CobolArchiveMachineName;
        }
    }

    [Serializable]
    public class AccessModeFromClientOption
    {
        public AccessModeFromClient AccessModeFromClient;
        private string m_Description;
		public string Description 
		{
			
			get 
			{
				return m_Description; 
            }

            set 
            {
				m_Description = value; 
            }
            
		}
    }

    [Serializable]
    public class JaldarelProduct
    {
        public const string C_PRODNAME_BPOINT = "BPOINT";
        public const string C_PRODNAME_COSMO = "COSMO";
        public const string C_PRODNAME_MITOS = "MITOS";
        public const string C_PRODNAME_SISPAC32 = "SISPAC32";
        public const string C_PRODNAME_SISPAC = "SISPAC";
        public const string C_PRODNAME_BPOINTSPW = "BPOINTSPW";
        public const string C_PRODNAME_BPOINTSPL = "BPOINTSPL";
        public const string C_PRODNAME_BPOINTSPSAASL = "BPOINTSPSAASL";
        /// <summary>
        /// Upper-cases ProductName and maps it to an OS family. The first three cases are string
        /// literals with the same text as C_PRODNAME_COSMO, C_PRODNAME_MITOS and
        /// C_PRODNAME_SISPAC32; those three and C_PRODNAME_BPOINTSPW map to Windows.
        /// C_PRODNAME_SISPAC, C_PRODNAME_BPOINTSPL and C_PRODNAME_BPOINTSPSAASL map to Unix. For
        /// example, "SisPac" becomes SISPAC and gives Unix.
        /// </summary>
        public OperatingSystemFamily OS
        {
            get
            {
                switch (m_ProductName.ToUpper())
                {
                    case ("COSMO"):
                        {
                            return OperatingSystemFamily.Windows;
                            
                        }
                    case ("MITOS"):
                        {
                            return OperatingSystemFamily.Windows ;
                        }
                    case ("SISPAC32"):
                        {
                            return OperatingSystemFamily.Windows ;
                        }
                    case ("SISPAC"):
                        {
                            return OperatingSystemFamily.Unix;
                        }
                        case (C_PRODNAME_BPOINTSPW):
                        {

                            return OperatingSystemFamily.Windows;
                        }
                    case (C_PRODNAME_BPOINTSPL):
                        {

                            return OperatingSystemFamily.Unix;
                        }
                        
                    case (C_PRODNAME_BPOINTSPSAASL):
                        {

                            return OperatingSystemFamily.Unix;
                        }

                    // Any other name, including C_PRODNAME_BPOINT, throws a plain Exception. A
                    // null ProductName fails earlier, with a NullReferenceException from ToUpper.
                    default:
                        {
                            throw (new Exception(@"Unknown Product " + m_ProductName.ToUpper()));
                        }


                }//End of Select Case
            }



        }
        #region Properties

        private string m_ProductDescription = "";
        public string ProductDescription
        {

            get
            {
                return m_ProductDescription;
            }

            set
            {
                m_ProductDescription = value;
            }

        }

        private string m_ProductName;
        public string ProductName
        {

            get
            {
                return m_ProductName;
            }

            set
            {
                m_ProductName = value;
            }

        }
        private string m_IntegrationName;
        public string IntegrationName
        {

            get
            {
                return m_IntegrationName;
            }

            set
            {
                m_IntegrationName = value;
            }

        }

        private string m_ProductRootInstallDir;
        public string ProductRootInstallDirName
        {

            get
            {
                return m_ProductRootInstallDir;
            }

            set
            {
                m_ProductRootInstallDir = value;
            }

        }

        private string m_ProductNameInConfig;
        public string ProductNameInConfig
        {

            get
            {
                return m_ProductNameInConfig;
            }

            set
            {
                m_ProductNameInConfig = value;
            }

        }

        #endregion
        /// <summary>
        /// Returns false for any product name passed in.
        /// </summary>
        public static  bool  RequiresPathDefaultOnCLientforFileShare(string productName)
        {


            return false ; 
        }
        public override string ToString()
        {
            return " Product=" + ProductName;
        }
    }
    /// <summary>
    /// Carries a path and a product together with a list of configuration items. pfdump casts each
    /// element to ConfigurationItem, so the list must hold only that type for ToString to work.
    /// </summary>
    [Serializable]
    public class JaldarelProductPluginConfigurationItems
    {
        #region Properties
        public string PathLocale = "";
        public JaldarelProduct JaldarelProduct = new JaldarelProduct();
        private ArrayList m_ConfigurationItems = new ArrayList();

        public ArrayList ListOfConfigurationItem
        {

            get
            {
                return m_ConfigurationItems;
            }
        }

        #endregion


        public override string ToString()
        {
            return " Product=" + JaldarelProduct.ToString() + " " + pfdump();
        }
        private string pfdump()
        {
            StringBuilder lData = new StringBuilder();
            foreach (ConfigurationItem lItem in ListOfConfigurationItem)
            {
                lData.Append(lItem.ToString() + Environment.NewLine);
            }
            return lData.ToString();

        }

    }

    /// <summary>
    /// pfdump reads SyncronizationData without a null check, and ListOfConfigurationIntem is left
    /// out of ToString.
    /// </summary>
    [Serializable]
    public class JaldarelProductGetStudiosInfoResponse
    {
        #region Properties
        public string ProductName = "";
        public SyncronizationData SyncronizationData;
        public ArrayList ListOfConfigurationIntem = new ArrayList (); 
        #endregion
        public override string ToString()
        {
            return " ProductName=" + ProductName + " " + pfdump();
        }
        private string pfdump()
        {
            StringBuilder lData = new StringBuilder();
            foreach (StudioInfo lItem in SyncronizationData.HashtableofStudioInfo_TrademarkAndPathSisInTheKey.Values)
            {
                lData.Append(lItem.ToString() + Environment.NewLine);
            }
            return lData.ToString();

        }

    }

    [Serializable]
    public class JaldarelProductGetStudiosInfoRequest
    {
        #region Properties
        public JaldarelProductPluginConfigurationItems JaldarelProductPluginConfigurationItems = new JaldarelProductPluginConfigurationItems();
         #endregion
    }
    [Serializable]
    public class JaldarelProductDiscoveryRequest
    {
        #region Properties

        public JaldarelProduct JaldarelProduct;
        #endregion
    }
    [Serializable ]
    public class AvailablePlugins
    {
        #region Properties
        public ArrayList PluginInfoList = new ArrayList();
        #endregion


        public override string ToString()
        {
            return pfdump();
        }
        /// <summary>
        /// Writes one line per element using its ToString; a null element throws
        /// NullReferenceException.
        /// </summary>
        private string pfdump()
        {
            StringBuilder lData = new StringBuilder();
            foreach (Object lItem in PluginInfoList)
            {
                lData.Append(lItem.ToString() + Environment.NewLine);
            }
            return lData.ToString();

        }

    }
    [Serializable ]
    public class PluginInfo
    {
        public string PluginName = "" ; 
        #region Properties
        string m_PluginDescription;
        /// <summary>
        /// Falls back to PluginName when the stored description is null or empty, so setting ""
        /// brings the fallback back.
        /// </summary>
        public string PluginDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(m_PluginDescription))
                {
                    return m_PluginDescription;
                }
                return PluginName;
            }
            set 
            {
				m_PluginDescription = value; 
            }
            
        }


        #endregion
        public override string ToString()
        {
            return "PluginName=" + PluginName + " PluginDescription=" + PluginDescription;
        }
    }
    /// <summary>
    /// Carries an integer Code alongside the message; constructors that take no code leave it at
    /// -1. Code survives serialization as the ErrCode entry, which GetObjectData writes and the
    /// serialization constructor reads back.
    /// </summary>
    [Serializable]
    public class InteropException : ApplicationException
    {
        public const int GENERIC_ERROR = 10000;
		public const int NOMENUDATAINDBFORYEAR = 10001;
        public const int SERVERAGGUPDATING = -110;
        public const int DBMISCONFIGURATION = -1000;
        public const int LISTINIIMPORTERRORS = 1000;

        protected int _code = -1;
        public int Code
        {
            get { return _code; }
        }

        public InteropException() : base() { }
        public InteropException(string pMsg) : base(pMsg) { }
        public InteropException(int pCode, string pMsg) : base(pMsg)
        {
            _code = pCode;
        }
        public InteropException(string pMsg, Exception pExc) : base(pMsg, pExc) { }
        public InteropException(int pCode, string pMsg, Exception pExc) : base(pMsg, pExc)
        {
            _code = pCode;
        }
        public InteropException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext) : base(pInfo, pContext)
        {
            // GetInt32 throws SerializationException if there is no ErrCode entry, so serialized
            // data without it cannot be restored as this type.
            _code = pInfo.GetInt32("ErrCode");
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
        {
            base.GetObjectData(pInfo, pContext);
            pInfo.AddValue("ErrCode", _code);
        }
    }

    public class SecurityException : InteropException
    {
        /// <summary>
        /// Only a parameterless constructor exists, so Code always stays -1.
        /// </summary>
        public SecurityException() : base() { }
    }
    /// <summary>
    /// Holds two key collections: every known PAC key and the keys granted to the user. Unlock
    /// checks a PAC value against both.
    /// </summary>
    [Serializable]
    public class Padlock
    {
        #region Propriet

        private KeyCollection _keys;
        private KeyCollection _userKeys;
        public KeyCollection Keys
        {
            get { return _keys; }
        }

        #endregion


        public Padlock(KeyCollection pAllKeys, KeyCollection pUserKeys)
        {
            _keys = pAllKeys;
            _userKeys = pUserKeys;
        }

        /// <summary>
        /// Three outcomes. The value NA_NA_NA means no PAC is needed and returns true. A key found
        /// in both collections returns true. A key missing from the full set, or present there but
        /// not in the user set, returns false. Matching depends on how KeyCollection.Contains
        /// compares PACKey instances.
        /// </summary>
        public bool Unlock( string pPacValue)
        {
            using (TraceContext lTraceContext = new TraceContext() )
            {
                lTraceContext.TraceMessage(
                    "PacValue=" + pPacValue, TraceEventType.Information);

                // The key is built before the NA_NA_NA check, so the PACKey constructor also runs
                // for that value, and any exception it throws comes before the early return.
                PACKey lKey = new PACKey(pPacValue);

                if (pPacValue == "NA_NA_NA")
                {
                    lTraceContext.TraceMessage( 
                        "Operazione has no pac associated so it is free. Return true",
                        TraceEventType.Information);
                    return true; //Operazione libera dal pac
                }

                // The user set is consulted only after the full set matches. A key the user holds
                // but which is missing from the full set therefore still returns false.
                if (_keys.Contains(lKey))
                {
                    //Il pac esiste. Voglio capire se il tipo pac corrispondente alla
                    //operazione (o da attribute daso oppure dal database), faccia
                    //parte del gruppo ottenuto per l'utente (con cui si è connessi a o6.

                    if (_userKeys.Contains(lKey))
                    {
                        lTraceContext.TraceMessage(
                            "User has PAC " + pPacValue + " returns true", 
                            TraceEventType.Information);
                        return true; //L'utente ha il pac
                        
                    }
                    else
                    {
                        lTraceContext.TraceMessage(
                            "User doesn't have PAC " + pPacValue + " returns false",
                            TraceEventType.Information);
                        return false;  //L'utente non ha il pac
                        
                    }

                }
                else
                {
                    lTraceContext.TraceMessage(
                        "PAC " + pPacValue + " not found in PAC list. Return False",
                        TraceEventType.Information);
                    
                    return false;
                }


            }//End Of Using TraceContext
        }



    }


}
