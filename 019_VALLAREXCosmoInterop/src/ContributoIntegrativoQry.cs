/*
 * Serializable holder for one string, exposed here as ContributoIntegrativo. ContributoIntegrativo
 * stores its matching string in a field of the same name but exposes it as Code.
 */
using System;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ContributoIntegrativoQry
    {
        public string ContributoIntegrativo
        {
            get
            {
                return _contributointegrativo;
            }
            set
            {
                _contributointegrativo = value;
            }
        }

        #region MEMBERS

        private string _contributointegrativo;

        #endregion

    }
}
