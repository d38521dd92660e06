/*
 * Holds the studio ID, username and password used to open a user session, and throws an
 * InteropException at construction when the studio ID or username is null or empty; the password
 * is not checked.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable]
	public class Challenge
	{
		private string _idStudio = string.Empty;
		private string _username = string.Empty;
        private string _password = string.Empty;
		
		public Challenge(string pIDStudio, string pUsername, string pPwd)
		{
			if((pIDStudio != null) && (pIDStudio != string.Empty) && 
				(pUsername != null) && (pUsername != string.Empty))
			{
				_idStudio = pIDStudio;
				_username = pUsername;
				_password = pPwd;
			}
			else
			{
				throw (new InteropException(Locale.USERSESSION_MSG_STUDIOEUSER));
			}
		}
		
		public string StudioID
		{
			get { return _idStudio; }
		}

		public string Username
		{
			get { return _username; }
		}

        public string Password
        {
            get { return _password; }
        }
		
	}
}
