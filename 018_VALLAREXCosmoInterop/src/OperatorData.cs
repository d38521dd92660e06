/*
 * Bundles the data kept for one operator: an Operator built from a studio ID and username at
 * construction, plus a Person and a ProfileCollection that start empty, each exposed through a
 * read-only getter.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
	public class OperatorData
	{
		private Operator _operator;
		private ProfileCollection _profileCollection = new ProfileCollection();
		private Person _person = new Person();

		public OperatorData( string pStudioID , string pUsername)
		{
			_operator = new Operator(pStudioID,pUsername);
		}
		public Operator Operator
		{
			get
			{
				return _operator;
			}
		}
		public Person Person
		{
			get
			{
				return _person;
			}
		}
		public ProfileCollection ProfileCollection
		{
			get
			{
				return _profileCollection;
			}
		}
	}
}
