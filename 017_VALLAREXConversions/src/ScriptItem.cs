using System;
using System.Data.Common;

using VALLAREX.DataAccess.Core;
using Locale = VALLAREX.Conversions.Locale;

namespace VALLAREX.Conversions
{
	/// <summary>
	/// rappresenta un delta script
	/// implementa IComparable per abilitare il sorting della lista
	/// </summary>
	public class ScriptItem:IComparable<ScriptItem>
	{
		private string m_ResourceName = "";
		private string m_NormalizedName = "";
		private string m_NormalizedNameWithoutNoInternalWithDotSeparators = "";
		private int m_internal = -1;
		private string m_ScriptName = "";

		public ScriptItem(string pResourceName)
		{
			m_ResourceName = pResourceName;
		}

		public string ResourceName
		{
			get { return m_ResourceName; }
		}

		public string ScriptName
		{
			get
			{
				if (m_ScriptName == "")
				{
					// Both engine suffixes collapse to ".sql", giving e.g.
					// "delta.092000.05.sql"-style names that the handler resolves per engine.
					m_ScriptName = m_ResourceName.Replace(this.GetType().Namespace + ".scripts.", "").Replace("_sqlsrv.sql", ".sql").Replace("_postgr.sql", ".sql");
				}
				return m_ScriptName;
			}
		}

		/// <summary>
		/// Restituisce il nome dello script senza le parti inutili
		/// </summary>
		public string NormalizedName
		{
			get
			{
				if (m_NormalizedName == "")
					m_NormalizedName = ScriptName.Substring(0, ScriptName.Length - 4).Substring(6);
				return m_NormalizedName;
			}
		}

		/// <summary>
		/// Restituisce il nome dello script senza il progressivo interno (in fondo al nome) e con i separatori che sono dei punti
		/// </summary>
		public string NormalizedNameWithoutNoInternalWithDotSeparators
		{
			get
			{
				if (m_NormalizedNameWithoutNoInternalWithDotSeparators == "")
				{
					// Removes the last three characters, then splits the first six digits in
					// pairs: "09200005" becomes "09.20.00", matching the version format stored in
					// the database.
					var mnamelengthminus2 = NormalizedName.Substring(0, NormalizedName.Length - 3);
					m_NormalizedNameWithoutNoInternalWithDotSeparators = string.Format("{0}.{1}.{2}", mnamelengthminus2.Substring(0, 2), mnamelengthminus2.Substring(2, 2), mnamelengthminus2.Substring(4, 2));
				}
				return m_NormalizedNameWithoutNoInternalWithDotSeparators;
			}
		}

		/// <summary>
		/// Restituisce il progressivo interno (in fondo al nome)
		/// </summary>
		public int Internal
		{
			get
			{
				if (m_internal == -1)
					m_internal = int.Parse(NormalizedName.Substring(NormalizedName.Length - 2, 2));
				return m_internal;
			}
		}		

		#region IComparable<ScriptItem> Members

		public int CompareTo(ScriptItem other)
		{
			// Plain string comparison is correct only while every normalized name has the same
			// fixed-width digit layout.
			return this.NormalizedName.CompareTo(other.NormalizedName);
		}

		#endregion
	}

}
