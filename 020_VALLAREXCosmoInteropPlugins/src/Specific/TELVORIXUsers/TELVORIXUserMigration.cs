using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
	[Serializable]
	public class TELVORIXUserMigration
	{
		private IWKBUser m_IWKBUser;
		/// <summary>
		/// Public field, null until set.
		/// </summary>
		public string TELVORIXUserId;

		public IWKBUser TELVORIXUser
		{
			get { return m_IWKBUser; }
			set { m_IWKBUser = value; }
		}

		/// <summary>
		/// Created once. The property returns this same list, so callers fill it in directly.
		/// </summary>
		private List<string> m_UserProfilesNames = new List<string>();
		/// <summary>
		/// Restituisce la lista dei nomi dei profili 
		/// VALLAREX specifici per il singolo utente TELVORIX, 
		/// i profili vengono restituiti come include generici
		/// "name=" "InlcudePattern=*"
		/// </summary>
		public IList<string> UserProfilesVALLAREXNames
		{
			get { return m_UserProfilesNames; } 
		}
	}
}
