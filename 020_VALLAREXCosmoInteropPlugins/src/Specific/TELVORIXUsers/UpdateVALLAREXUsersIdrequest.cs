/*
 * Serializable pair of user ids: one integer, one string.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
	[Serializable]
	public class UpdateVALLAREXUsersIdrequest
	{
		public int VALLAREXUserId;
		public string TELVORIXUserId;
	}
}
