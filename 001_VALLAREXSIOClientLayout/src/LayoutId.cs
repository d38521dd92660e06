using Sessione = VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Descrive univocamente (laddove applicabile) un formato sia esso SPAC, MULTIPAC o xml
	/// </summary>
	public class LayoutId : ILayoutIdentifier
	{
		private string _project;
		private string _id;
		private string _version;

		public LayoutId()
		{
		}

		public LayoutId(string pProject, string pId, string pVersion)
		{
			_project = pProject;
			_id = pId;
			_version = pVersion;
		}

		public string GetProject()
		{
			return _project;
		}

		public string GetId()
		{
			return _id;
		}

		public string GetVersion()
		{
			return _version;
		}
	}
}
