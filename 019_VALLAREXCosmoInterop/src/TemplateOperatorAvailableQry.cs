/*
 * Query filter for the operators available for a template and activity or task, narrowed by an
 * invoice issuer key and a customer subject key. The base ValidityQryAt supplies its validity
 * part. Activity and task are nullable through NullableInt wrappers.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Delegato
	/// </summary>
    [Serializable]
    public class TemplateOperatorAvailableQry : ValidityQryAt
	{
		#region Proprieta

		public int IdModello
		{
			get
			{
				return _idmodello;
			}
			set
			{
				_idmodello = value;
			}
		}
		private int _idmodello;

		/// <summary>
		/// Null leaves the activity unset, and a value fills the wrapper.
		/// </summary>
		public int? Idattivita
		{
			get
			{
				return _idattivita.Get();
			}
			set
			{
				_idattivita.Set(value);
			}
		}
		private NullableInt _idattivita = new NullableInt();

		/// <summary>
		/// Null leaves the task unset, and a value fills the wrapper.
		/// </summary>
		public int? Idlavoro
		{
			get
			{
				return _idlavoro.Get();
			}
			set
			{
				_idlavoro.Set(value);
			}
		}
		private NullableInt _idlavoro = new NullableInt();

		/// <summary>
		/// chiave soggetto  di tipo fattura elettronica
		/// </summary>
		public string IISubjectTypeAndCode
		{
		    get
		    {
			return _IISubjectTypeAndCode;
		    }
		    set
		    {
			_IISubjectTypeAndCode = value;
		    }
		}
		private string _IISubjectTypeAndCode;
		/// <summary>
		/// chiave soggetto cliente
		/// </summary>
		public string CustomerSubjectTypeAndCode
		{
		    get
		    {
			return _customerSubjectTypeAndCode;
		    }
		    set
		    {
			_customerSubjectTypeAndCode = value;
		    }
		}
		private string _customerSubjectTypeAndCode;
		#endregion

	}
}
