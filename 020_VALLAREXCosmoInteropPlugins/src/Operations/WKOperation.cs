using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop.Plugins.Operations
{
	/// <summary>
	/// Summary description for WKOperation.
	/// </summary>
	public class WKOperationParam : IWKOperationParam
	{
		#region ================= Constructors =================
		/// <summary>
		/// All three members start null until set.
		/// </summary>
		public WKOperationParam()
		{
		}
		#endregion

		#region ================= Private members =================
		private string m_ParamType;
		private string m_ParamName;
		private object m_ParamValue = null;
		#endregion

        #region ================= Public properties =================
		public string ParamType
		{
			get { return m_ParamType; }
			set { m_ParamType = value; }
		}

		public string ParamName
		{
			get { return m_ParamName; }
			set { m_ParamName = value; }
		}

		public object ParamValue
		{
			get { return m_ParamValue; }
			set { m_ParamValue = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for WKOperation.
	/// </summary>
	public class WKOperation : IWKOperation
	{
		#region ================= Constructors =================
		/// <summary>
		/// This ctor allows inline construction of custom and/or file opening operations
		/// </summary>
		/// <remarks>
		/// <para>e.g.:</para>
		/// <example>
		/// <code>
		///	WKOperation lOperation = new WKOperation (WKOperationType.HTTP, null, "http://www.google.com,System");
		///	WKOperation lOperation = new WKOperation (WKOperationType.File, "Acrobat Reader", @"C:\Program Files\Adobe\Acrobat 7.0\Reader\AcroRd32.exe");
		///	WKOperation lOperation = new WKOperation (WKOperationType.Custom, "VALLAREXPlugin", "MyPluginName");
		///</code>
		///</example>
		/// </remarks>
		public WKOperation(WKOperationType pWKOperationType, string subType, string name, Dictionary<string, IWKOperationParam> parameters)
		{
			m_WKOperationType = pWKOperationType;
			m_SubType = subType;
			m_Name = name;
			// Stores the caller's dictionary itself. Later changes by the caller show up here, and
			// passing null leaves Parameters null.
			m_Parameters = parameters;
		}
		#endregion

		#region ================= Private members =================
		private WKOperationType m_WKOperationType;
		private string m_SubType;
		private string m_Name;
		/// <summary>
		/// This initializer is always replaced, because the only constructor assigns m_Parameters.
		/// </summary>
		private Dictionary<string, IWKOperationParam> m_Parameters = new Dictionary<string, IWKOperationParam>();
		#endregion

		#region ================= Public properties =================
		public WKOperationType WKOperationType
		{
			get { return m_WKOperationType; }
		}

		public string SubType
		{
			get { return m_SubType; }
		}

		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// Returns the live dictionary; adding or removing entries changes the operation for
		/// everyone who holds it.
		/// </summary>
		public Dictionary<string, IWKOperationParam> Parameters
		{
			get { return m_Parameters; }
		}
		
		#endregion
	}
}
