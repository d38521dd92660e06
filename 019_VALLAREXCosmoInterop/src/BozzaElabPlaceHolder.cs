/*
 * Serializable placeholder that pairs a PlaceHolder flag, false by default, with an optional Id
 * kept in a NullableInt.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
	public class BozzaElabPlaceHolder : IBozzaElabPlaceholder
	{
		private bool _placeHolder = false;
		private NullableInt _id = new NullableInt();

		public BozzaElabPlaceHolder()
		{ }

		public bool PlaceHolder
		{
			get { return _placeHolder; }
			set { _placeHolder = value; }
		}

		public int? Id
		{
			get { return _id.Get(); }
			set { _id.Set(value); }
		}
	}
}
