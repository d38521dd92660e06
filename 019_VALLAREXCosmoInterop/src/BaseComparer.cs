/*
 * Finds field-by-field differences between two versions of a record and collects them in a
 * FieldList tagged with a data-type key. Subclasses call the protected Compare helpers once per
 * field. Each helper adds a DataUpdateFactValue with the field key, the first value and the second
 * value, and only when the two values differ.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop {
	[Serializable]
	public class BaseComparer {
		[Serializable]
		public class FieldList : ArrayList {
			private string _dataTypeKey;
		
			public FieldList(string pDataTypeKey) {
				_dataTypeKey = pDataTypeKey;
			}
			public string DataTypeKey {
				get {return _dataTypeKey;}
				set {_dataTypeKey = value;}
			}
		}

		[Serializable]
		public class DataUpdateFactValue {

			private object _key;
			private object	_previous;
			private object _modified;

			public DataUpdateFactValue() {
			}
			public DataUpdateFactValue(object pKey, object pPrevius, object pModified) {
				Key = pKey;
				Previous = pPrevius;
				Modified = pModified;
			}
			public object Key {
				get {return _key;}
				set {_key = value;}
			}
			public object Previous {
				get {return _previous;}
				set {_previous = value;}
			}
			public object Modified {
				get {return _modified;}
				set {_modified = value;}
			}
		}

		#region Compare
		/// <summary>
		/// If both values are null or empty they count as equal and are skipped. Otherwise the
		/// comparison ignores case, so "abc" against "ABC" adds nothing, while null against "abc"
		/// adds an entry.
		/// </summary>
		protected static void CompareStr(FieldList pResult, object pFieldKey, string pFirst, string pSecond) {
			if  (!string.IsNullOrEmpty(pFirst) || !string.IsNullOrEmpty(pSecond)) {
				if (string.Compare(pFirst, pSecond, true) != 0) {
					pResult.Add(new DataUpdateFactValue(pFieldKey, pFirst, pSecond));
				}
			}
		}
		/// <summary>
		/// Two nulls add nothing, and null against a value adds an entry. The Value comparison runs
		/// only when both sides have a value, because the earlier checks short-circuit.
		/// </summary>
		protected static void CompareNInt(FieldList pResult, object pFieldKey, int? pFirst, int? pSecond) {
			if  (pFirst.HasValue || pSecond.HasValue) {
				if ((!pFirst.HasValue && pSecond.HasValue) || (pFirst.HasValue && !pSecond.HasValue) || (pFirst.Value != pSecond.Value)) {
					pResult.Add(new DataUpdateFactValue(pFieldKey, pFirst, pSecond));
				}
			}
		}
		/// <summary>
		/// Only the date part is compared, so the same day at 09:00 and at 18:00 adds no entry.
		/// Null handling is the same as in CompareNInt.
		/// </summary>
		protected static void CompareNDate(FieldList pResult, object pFieldKey, DateTime? pFirst, DateTime? pSecond) {
			if  (pFirst.HasValue || pSecond.HasValue) {
				if ((pFirst.HasValue && !pSecond.HasValue) || (!pFirst.HasValue && pSecond.HasValue) || (pFirst.Value.Date != pSecond.Value.Date)) {
					pResult.Add(new DataUpdateFactValue(pFieldKey, pFirst, pSecond));
				}
			}
		}

		#endregion

	}
}
