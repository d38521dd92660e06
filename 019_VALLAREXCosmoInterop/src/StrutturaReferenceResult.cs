using System;
using System.Collections;


namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Summary description for StrutturaReferenceResult.
	/// </summary>
	[Serializable]
	public class StrutturaReferenceQuery
	{
		public StrutturaReferenceQuery()
		{
		}
		#region data
		/// <summary>
		/// Every value starts empty, so each property reads as no value until it is set.
		/// </summary>
		private NullableInt _startPracticeId = new NullableInt();
		private NullableInt _startTemplateId = new NullableInt();
		private NullableInt _topTemplateId = new NullableInt();
		private NullableInt _level = new NullableInt();

		#endregion
		#region properties
		/// <summary>
		/// id della pratica/struttura capostipite
		/// </summary>
		public Nullable<int> PracticeId
		{
			get
			{
				return _startPracticeId.Get();
			}
			set
			{
				_startPracticeId.Set(value);
			}
		}

		/// <summary>
		/// id della struttura di partenza
		/// </summary>
		public Nullable<int> BottomTemplateId
		{
			get
			{
				return _startTemplateId.Get();
			}
			set
			{
				_startTemplateId.Set(value);
			}
		}

		/// <summary>
		/// id della struttura di vertice
		/// </summary>
		public Nullable<int> TopTemplateId
		{
			get
			{
				return _topTemplateId.Get();
			}
			set
			{
				_topTemplateId.Set(value);
			}
		}

		/// <summary>
		/// livello della struttura
		/// </summary>
		public Nullable<int> Level
		{
			get
			{
				return _level.Get();
			}
			set
			{
				_level.Set(value);
			}
		}
		#endregion
	}
	
	#region utility structures
	//=========== UTILITIES STRUCTURES =================================

	[Serializable]
	public class StrutturaReferenceResult
	{

		#region message data

		/// <summary>
		/// element chain
		/// </summary>
		private ArrayList _chain = new ArrayList();
		/// <summary>
		/// errors behind the opration
		/// </summary>
		private ArrayList _errors = new ArrayList();
		#endregion

		#region property
		/// <summary>
		/// element chain
		/// </summary>
		public ArrayList Chain
		{
			get{return _chain;}
		}
		/// <summary>
		/// errors behind the opration
		/// </summary>
		public ArrayList Errors
		{
			get{return _errors;}
		}
		/// <summary>
		/// first element of the chain
		/// </summary>
		public StrutturaBase.IModelloPratica BottomElement
		{
			get
			{
				StrutturaBase.IModelloPratica ret = null;
				// An empty chain has no bottom element and returns null.
				if(_chain.Count > 0)
					ret = (StrutturaBase.IModelloPratica)_chain[0];
				return ret;
			}
		}
		/// <summary>
		/// elements between the first and the last of the chain
		/// </summary>
		public ArrayList InnerElements
		{
			get
			{
				ArrayList ret = new ArrayList();
				// Needs at least three elements: with [a, b, c, d] the inner elements are b and c;
				// shorter chains give an empty list.
				if(_chain.Count > 2)
					for(int ind = 1; ind < _chain.Count - 1; ind++)
					{
						ret.Add((StrutturaBase.IModelloPratica)_chain[ind]);
					}
				return ret;
			}
		}
		/// <summary>
		/// last element of the chain
		/// </summary>
		public StrutturaBase.IModelloPratica TopElement
		{
			get
			{
				StrutturaBase.IModelloPratica ret = null;
				// A chain with a single element has only a bottom element, so TopElement stays
				// null instead of returning the same element.
				if(_chain.Count > 1)
					ret = (StrutturaBase.IModelloPratica)_chain[_chain.Count - 1];
				return ret;
			}
		}
		#endregion
	}
	#endregion
}
