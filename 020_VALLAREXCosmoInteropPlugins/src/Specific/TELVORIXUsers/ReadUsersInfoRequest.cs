/*
 * Serializable request with a single StudioId field.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
	[Serializable]
	public class ReadUsersInfoRequest
	{
		public string StudioId;
	}
}
