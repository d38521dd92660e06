using System.Globalization;
using System;
using VALLAREX.Utils;
using System.Diagnostics;
using System.Reflection;
using VALLAREX.Utils.Trace;

namespace VALLAREX.DataAccess.Globalization
{
	/// <summary>
	/// Server language information
	/// Holds info about:
	/// whether the language is available or not for usage
	/// position in the languages hastable
	/// language code
	/// </summary>
	[Serializable]
		public class LanguageInfo
	{
		#region private fields
		/// <summary>
		/// Filled lazily from the culture name; an unknown culture name throws when DisplayName is
		/// first read.
		/// </summary>
		private string m_DisplayName = "";
		/// <summary>
		/// Only m_AvailableForStudio starts as true; m_Available starts as false until a
		/// constructor sets it.
		/// </summary>
		private bool m_Available,
						m_AvailableForStudio = true;
		private string	m_Language = "";
		/// <summary>
		/// -1 means "not set"; the constructors that take no id leave m_Id at -1.
		/// </summary>
		private int	m_Position = -1,
						m_Id = -1;
		#endregion

		#region public properties
		public string DisplayName
		{
			get
			{
				if (string.IsNullOrEmpty(m_DisplayName))
				{
					m_DisplayName = System.Globalization.CultureInfo.CreateSpecificCulture(m_Language).DisplayName;
				}
				return m_DisplayName;
			}
		}

		/// <summary>
		/// Indicates if the specific language is or not allowed to be used with Studio.
		/// </summary>
		public bool AvailableForStudio
		{
			get
			{
				return m_AvailableForStudio;
			}
		}

		/// <summary>
		/// Language (culture) of the language
		/// </summary>
		public string Language
		{
			get
			{
				return m_Language;
			}
		}

		/// <summary>
		/// If true language is available for usage
		/// if false the language is not available for usage
		/// </summary>
		public bool Available
		{
			get
			{
				return m_Available;
			}
		}

		/// <summary>
		/// Position in the language handler, 0 is the default language in the server
		/// </summary>
		public int Position
		{
			get
			{
				return m_Position;
			}
		}

		public int Id
		{
			get
			{
				return m_Id;
			}
		}

		/// <summary>
		/// The default language (position 0) uses the base column name, and the others add
		/// "_&lt;position&gt;". For example, position 2 gives "_2", so a Name column becomes
		/// Name_2.
		/// </summary>
		public string DatabaseColumnSuffix
		{
			get
			{
				if (Position == 0)
					return "";
				else
					return "_" + Position.ToString();
			}
		}
		#endregion

		#region constructors
		public LanguageInfo(string p_language
			, int p_Position
			, bool p_Available
			, bool p_AvailableForStudio)
		: this(p_language, p_Position, p_Available, -1, p_AvailableForStudio)
		{
		}

		/// <summary>
		/// Chain order matters: the three-argument constructor runs first, then the id is set, then
		/// the Studio flag.
		/// </summary>
		public LanguageInfo(string p_language
			, int p_Position
			, bool p_Available
			, int pId
			, bool p_AvailableForStudio) : this(p_language, p_Position, p_Available, pId)
		{
			this.m_AvailableForStudio = p_AvailableForStudio;
		}

		public LanguageInfo(string p_language
			, int p_Position
			, bool p_Available
			, int pId) : this(p_language, p_Position, p_Available)
		{
			this.m_Id = pId;
		}

		public LanguageInfo(string p_language
			, int p_Position
			, bool p_Available)
		{
			// The trace message includes ToString(), so all fields must be set before it is
			// logged.
			using (TraceContext trace = new TraceContext(Assembly.GetExecutingAssembly(), this.GetType(), "LanguageInfo ctor"))
			{
				m_Language = p_language;
				m_Position = p_Position;
				m_Available = p_Available;
				trace.TraceMessage(
					string.Concat("Created LanguageInfo with values ", this.ToString())
					, TraceEventType.Information);
			}
		}
		#endregion

		#region public methods
		public override string ToString()
		{
			return string.Concat(
				"Language="
				, this.m_Language
				, " Available="
				, this.m_Available.ToString()
				, " Position="
				, this.m_Position.ToString()
				, " DatabaseColumnSuffix="
				, this.DatabaseColumnSuffix
				, " Id="
				, this.m_Id);
		}
		#endregion
	}
}
