using System;

namespace VALLAREX.Cosmo.SIORun
{
    /// <summary>
    /// The operator's side of a COBOL program session: runCosmo fills it from its arguments, CosmoManager hands it to
    /// the CosmoAccount.
    /// </summary>
    [Serializable]
    public class UserSession
    {
        public string Trademark;
        public string Pathsys;
        public string Operator;
        public string OperatorPwd;
    }
}
