/*
 * Serializable request with a user id, password, studio id and display language, plus the context
 * in which the connection is being established.
 */
using System;
using VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXConfiguration;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXConfiguration
{
    [Serializable]
    public class EstablishTELVORIXConnectionRequest
    {
        public int VALLAREXUserID;
        public string VALLAREXUserPassWord;
        public string StudioID;
        public string DisplayLanguage;
        public EstablishTELVORIXConnectionContext EstablishTELVORIXConnectionContext;
    }
}
