using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.SIORun
{
    /// <summary>
    /// How the COBOL server is reached: runCosmo puts it into the CallContext under "ConfigInfo", CosmoManager reads it
    /// there.
    /// </summary>
    [Serializable]
    public class ConfigInfo
    {
        public AccessModeFromClient AccessModeFromClient;
        public string CobolServerName;
        public int CobolServicePort;
        public string Login;
        public string Pwd;
        public string Tipo;
        public string ChiaveProdottoBpoint;
    }
}
