/*
 * Describes one path entry: a code, a description, and an accounting path and a tables path. All
 * four start as empty strings, and UIDescription joins them for display.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// PathName row
	/// </summary>
	[Serializable]
	public class PathNameRow
	{
		private string m_codice = "";
		public string codice{get{return this.m_codice ;} set{this.m_codice = value;} }

		private string m_descrizione = "";
		public string descrizione{get{return this.m_descrizione ;} set{this.m_descrizione = value;} }
		
		private string m_pathcontabile = "";
		public string pathcontabile{get{return this.m_pathcontabile ;} set{this.m_pathcontabile = value;} }
		
		private string m_pathtabelle = "";
		public string pathtabelle{get{return this.m_pathtabelle ;} set{this.m_pathtabelle = value;} }
		/// <summary>
		/// Joins the four values with " - ": "01", "Main", "P1", "T1" give "01 - Main - P1 - T1". A
		/// null set through a setter shows as empty text.
		/// </summary>
		public string UIDescription
		{
			get
			{
				return m_codice+" - "+m_descrizione+" - "+m_pathcontabile+" - "+m_pathtabelle;
			}
		}

		public PathNameRow()
		{
		}
	}
}
