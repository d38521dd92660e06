/*
 * Serializable pair of group ids, both strings.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
	[Serializable]
	public class UpdateVALLAREXGroupsIdrequest
	{
		public string VALLAREXGroupId;
		public string TELVORIXGroupId;
	}
}
