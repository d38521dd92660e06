/*
 * Filter for looking up template operators. It takes a list of ids, nullable template, activity
 * and task ids, an operator username, a customer key, an invoice issuer key and a planning level.
 * The level defaults to the lavoro value of PianificazioneQry.LivelloEnum.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Delegato
	/// </summary>
    [Serializable]
    public class TemplateOperatorQry
	{
		#region Proprieta

		/// <summary>
		/// Has no setter, so ids are added to the list created with the query. It starts empty.
		/// </summary>
		public ArrayList Id
		{
			get
			{
				return _id;
			}
		}
		private ArrayList _id = new ArrayList();

		/// <summary>
		/// Null leaves the template id unset, and a value fills the wrapper.
		/// </summary>
		public int? Idmodello
		{
			get
			{
				return _idmodello.Get();
			}
			set
			{
				_idmodello.Set(value);
			}
		}
		private NullableInt _idmodello = new NullableInt();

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

		public string OperatorUsername
		{
		    get
		    {
			return _operatorUsername;
		    }
		    set
		    {
			_operatorUsername = value;
		    }
		}
		private string _operatorUsername;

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

		public PianificazioneQry.LivelloEnum Level
		{
		    get
		    {
			return _level;
		    }
		    set
		    {
			_level = value;
		    }
		}
		/// <summary>
		/// Starts at lavoro unless Level is assigned.
		/// </summary>
		private PianificazioneQry.LivelloEnum _level = PianificazioneQry.LivelloEnum.lavoro;

		#endregion

	}
}
