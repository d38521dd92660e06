using System;
using System.Collections;

namespace VALLAREX.DataAccess.Globalization
{
	#region AvailableCountryLanguagesInfo
	/// <summary>
	/// StructAvailableCountryLanguages
	/// This class holds references to <see cref="ProductLanguagesInfo"/>
	/// </summary>
	[Serializable]
	public class AvailableCountryLanguagesInfo : Hashtable
	{
		#region constructors
		/// <summary>
		/// <see cref="AvailableCountryLanguagesInfo"/> default constructor
		/// </summary>
		public AvailableCountryLanguagesInfo()
		{}

		/// <summary>
		/// <see cref="AvailableCountryLanguagesInfo"/> serializer constructor
		/// </summary>
		/// <param name="pInfo">An object containing all the information required to serialize the <see cref="AvailableCountryLanguagesInfo"/></param>
		/// <param name="pContext">The source and destination of a given serialized stream</param>
		protected AvailableCountryLanguagesInfo(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
			: base(pInfo, pContext)
		{}
		#endregion
	}
	#endregion
}
