/*
 * Collects the outcome of an extraction. It stores results per section and, within each section,
 * per phase (the application export and the data sheet import). It also carries a free Hashtable
 * of extended properties and the error codes for export failures.
 */
using System.Collections;
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
	public class CustomerDataSheetExtractResult : ResultItemBase, IExtendedProps
	{
		/// <summary>
		/// These values are the keys of each section's inner Hashtable.
		/// </summary>
		public enum PhaseEnum {appExport, dsImport };

		/// <summary>
		/// Both error codes are negative.
		/// </summary>
		public const int ERRCODE_EXPORT_IN_PROGRESS=-1;
		public const int ERRCODE_TYPE_RAWTEXT_EMPTY=-2;

		#region Properties

		public string ParamFile
		{
			get
			{
				return _paramFile;
			}
			set
			{
				_paramFile = value;
			}
		}
		private string _paramFile;

		public string ProcessIdentKey
		{
			get
			{
				return _processIdentKey;
			}
			set
			{
				_processIdentKey = value;
			}
		}
		private string _processIdentKey;

		public Hashtable Sections
		{
			get
			{
				return _sections;
			}
		}
		/// <summary>
		/// Maps a section name to an inner Hashtable that maps PhaseEnum to a result object. The
		/// table is created with the object and has no setter.
		/// </summary>
		private Hashtable _sections = new Hashtable();

		public void SectionAddResult(string name, PhaseEnum phase, object result)
		{
			// The inner table is created the first time a section name is seen.
			if (!_sections.ContainsKey(name))
			{
			    _sections.Add(name, new Hashtable());
			}
			Hashtable sec = (Hashtable)_sections[name];
			// Hashtable.Add throws on a duplicate key, so Remove comes first. A second call for
			// the same section and phase replaces the earlier result. A null name throws, because
			// Hashtable does not accept null keys.
			sec.Remove(phase);
			sec.Add(phase, result);
				
		}

		#region IExtendedProps Members

		public Hashtable ExtendedProperties
		{
			get
			{
				return _extendedProperties;
			}
		}
		private Hashtable _extendedProperties = new Hashtable();

		#endregion

		#endregion
	}
}
