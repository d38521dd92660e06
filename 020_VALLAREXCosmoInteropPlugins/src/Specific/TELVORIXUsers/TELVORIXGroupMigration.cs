/*
 * Serializable pairing of an IWKBGroup instance with a separate string group id, both null until
 * set.
 */
using System;

namespace VALLAREX.Cosmo.Interop.Plugins.Specific.TELVORIXUsers
{
	[Serializable]
	public class TELVORIXGroupMigration
	{
		private IWKBGroup m_IWKBGroup;
		public string WKBgroupId;

		public IWKBGroup TELVORIXGroup
		{
			get { return m_IWKBGroup; }
			set { m_IWKBGroup = value; }
		}
	}
}
