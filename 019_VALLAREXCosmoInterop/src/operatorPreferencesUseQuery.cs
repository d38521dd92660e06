/*
 * Holds an operator name with a list of preference keys to look up, plus a typed list for the
 * preferences that come back.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class OperatorPreferencesUseQuery
	{
		private ArrayList _keys = new ArrayList();
		string _operatorUsername;

		public ArrayList Keys
		{
			get { return _keys; }
		}
		public string OperatorUsername
		{
			get {return _operatorUsername;}
			set {_operatorUsername = value;}
		}
	}
	/// <summary>
	/// una lista di Preferences
	/// </summary>
	[Serializable()]	
	public class OperatorPreferenceList : ArrayList
	{
		public IOperatorPreferences this[int index]
		{
			get { return (IOperatorPreferences)base[index]; }
			set { base[index] = value; }
		}
		/// <summary>
		/// Returns the first preference whose PreferenceKey equals key, or null; an element that is
		/// not IOperatorPreferences throws InvalidCastException during the loop.
		/// </summary>
		public IOperatorPreferences FindByKey(string key)
		{
			IOperatorPreferences ret = null;
			foreach (IOperatorPreferences obj in this)
			{
				if (obj.PreferenceKey == key)
				{
					ret = obj;
					break;
				}
			}
			return ret;
		}
	}
}
