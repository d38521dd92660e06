/*
 * Carries the options for importing a data sheet: the backup and logging flags, the process key,
 * customer expansion and the import type. The two factory methods choose whether one import type
 * applies to the whole process or each item decides its own type.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
	public class CustomerDataSheetImportParam : ExtendedProp
	{
		public const string EXPORT_BEGIN="EXPORT_INIZIO";
		public const string EXPORT_END="EXPORT_FINE";


		/// <summary>
		/// The backing field is named _logFiles, but it belongs to this backup flag only, and
		/// LogResult keeps its own field.
		/// </summary>
		public bool BackupFiles
		{
			get
			{
				return _logFiles;
			}
			set
			{
				_logFiles = value;
			}
		}
		private bool _logFiles;

		public bool LogResult
		{
			get
			{
				return _logResult;
			}
			set
			{
				_logResult = value;
			}
		}
		private bool _logResult;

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

		public bool ExpandAllCustomer
		{
			get
			{
				return _expandAllCustomer;
			}
			set
			{
				_expandAllCustomer = value;
			}
		}
		private bool _expandAllCustomer;

		public enum ImportTypeEnum { customerDataSheet, adempimenti };
		public ImportTypeEnum ImportType
		{
			get
			{
				// Only ImportTypeByProcess writes _importType. The cast reads whatever the wrapper
				// returns for items built another way.
				return (ImportTypeEnum)_importType.Get();
			}
			
		}
		private NullableEnum _importType = new NullableEnum(typeof(ImportTypeEnum));

		public bool ImportTypeGlobal
		{
			get
			{
				return _importTypeGlobal;
			}
		}
		/// <summary>
		/// It is true by default, so the public constructor also gives the global mode, with no
		/// type set.
		/// </summary>
		private bool _importTypeGlobal=true;

		public CustomerDataSheetImportParam()
		{
		}
	
		/// <summary>
		/// Builds the global mode: one import type applies to the whole process.
		/// </summary>
		public static CustomerDataSheetImportParam ImportTypeByProcess(ImportTypeEnum importType)
		{
			CustomerDataSheetImportParam ris = new CustomerDataSheetImportParam();
			ris._importType.Set(importType);
			ris._importTypeGlobal = true;
			return ris;
		}

		/// <summary>
		/// Per-item mode: _importTypeGlobal is false and ImportType is left unset.
		/// </summary>
		public static CustomerDataSheetImportParam ImportTypeBySingleItem()
		{
			CustomerDataSheetImportParam ris = new CustomerDataSheetImportParam();
			ris._importTypeGlobal = false;
			return ris;
		}
	}
}
