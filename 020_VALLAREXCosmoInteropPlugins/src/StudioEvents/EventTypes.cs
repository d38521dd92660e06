/*
 * Serializable data carriers; IdentityContext holds studio ID, user ID, username and password, and
 * the other four classes each pair their own values with one IdentityContext instance.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.StudioEvents
{
    [Serializable()]
    public class IdentityContext
    {
        public string StudioID;
        public int UserID;
        public string Username;
        public string UserPassWord;

    }

    [Serializable()]
    public class StudioCreatedInfo
    {
        public string NewStudioID;
        public string NewStudioFirstUserName;
        public int NewStudioFirstUserID;
        public string Firstuserpwd;
        public string DisplayLanguage;
        /// <summary>
        /// Get-only and created along with the object, so it is never null, though its fields stay
        /// editable.
        /// </summary>
        public IdentityContext IdentityContext
        { get { return m_IdentityContext; } }
        private IdentityContext m_IdentityContext = new IdentityContext();

    }

    [Serializable()]
    public class StudioCreatingInfo
    {

        public string StudioID;
        public string Firstusername;
        public string Firstuserpwd;
        public string DisplayLanguage;
        /// <summary>
        /// A public field that starts as a new IdentityContext; unlike the one in
        /// StudioCreatedInfo, callers can replace it or set it to null.
        /// </summary>
        public IdentityContext IdentityContext = new IdentityContext();

    }



    [Serializable()]
    public class UserLoggedInInfo
    {

        public string DisplayLanguage;
        public IdentityContext IdentityContext = new IdentityContext();

    }

   
    [Serializable()]
    public class UserLoggingInInfo
    {

        public string DisplayLanguage;
        public IdentityContext IdentityContext = new IdentityContext();

    }

}
