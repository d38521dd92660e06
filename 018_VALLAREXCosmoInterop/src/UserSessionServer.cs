/*
 * Serializable pair of studio ID and operator name, fixed at construction and read-only
 * afterwards; UserSessionClient.ToUserSessionServer builds it from a client session.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class UserSessionServer
	{
        private string _studio;
        private string _operator;

        public UserSessionServer(string pIdStudio, string pOperator)
        {
            _studio = pIdStudio;
            _operator = pOperator;
        }
        public string StudioID
        {
            get { return _studio; }
        }

        public string OperatorName
        {
            get { return _operator; }
        }
    }
}
