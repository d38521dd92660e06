using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace VALLAREX.Utils
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [CompilerGenerated]
    [DebuggerNonUserCode]
    internal class Locale
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Locale()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("VALLAREX.Utils.Locale", typeof(Locale).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string _RESOURCE_DESCRIPTION
        {
            get
            {
                return ResourceManager.GetString("_RESOURCE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string FRMLOGIN_MSG_ADMIN
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_ADMIN", resourceCulture);
            }
        }

        internal static string FRMLOGIN_MSG_ANNULLA
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_ANNULLA", resourceCulture);
            }
        }

        internal static string FRMLOGIN_MSG_LOGIN
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_LOGIN", resourceCulture);
            }
        }
        
        internal static string FRMLOGIN_MSG_OK
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_OK", resourceCulture);
            }
        }
        
        internal static string FRMLOGIN_MSG_PASS
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_PASS", resourceCulture);
            }
        }
        
        internal static string FRMLOGIN_MSG_PASSPG
        {
            get
            {
                return ResourceManager.GetString("FRMLOGIN_MSG_PASSPG", resourceCulture);
            }
        }
        
        internal static string LOGWRITER_MSG_LOGFILEKO
        {
            get
            {
                return ResourceManager.GetString("LOGWRITER_MSG_LOGFILEKO", resourceCulture);
            }
        }

        internal static string VERSIONMANAGER_MSG_ERRCALCVS
        {
            get
            {
                return ResourceManager.GetString("VERSIONMANAGER_MSG_ERRCALCVS", resourceCulture);
            }
        }
    }
}
