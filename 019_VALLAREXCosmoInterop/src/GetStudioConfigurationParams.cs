/*
 * Passes a single option, CheckAndCreateDataIntegrationPath, to a studio configuration request; it
 * stays false unless set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable()]
    public class GetStudioConfigurationParams
	{
        private bool _checkAndCreateDataIntegrationPath;

        public bool CheckAndCreateDataIntegrationPath
        {
            get { return _checkAndCreateDataIntegrationPath; }
            set { _checkAndCreateDataIntegrationPath = value; }
        }
    }
}
