/*
 * Holds a string and raises TextChanged, with null event arguments, only when Text is given a
 * value different from the current one.
 */
using System;

namespace VALLAREX.Cosmo.Runtime
{
	public class EventString
	{
		private string _str;

		public event EventHandler TextChanged;

		public EventString()
		{
			this._str = string.Empty;
		}

		public EventString(string pString)
		{
			this._str = pString;
		}

		public string Text
		{
			get
			{
				return _str;
			}
			set
			{
				if (_str != value)
				{
					_str = value;
					if (TextChanged != null)
						TextChanged(this, null);
				}
			}
		}
	}
}
