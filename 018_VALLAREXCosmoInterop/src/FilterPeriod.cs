/*
 * String codes for the DateFilterType attribute. They are compared as text, so "1" (OneDay) and
 * "1m" (OneMonth) are different codes, and None is "-1" rather than a number.
 */
namespace VALLAREX.Cosmo.Interop
{
#region FILTRI TREEVIEW DEL CLIENT
	//Sono i valori dell'attributo "DateFilterType" dell'entità IßTREEVIEWFILTER
	public static class FilterPeriod
	{
		public const string None = "-1";
		public const string FreeDate = "0";
		public const string OneDay = "1";
		public const string OneWeek = "7";
		public const string TwoWeek = "14";
		public const string OneMonth = "1m";
		public const string ThreeMonths = "3m";
		public const string SixMonths = "6m";
		public const string OneYear = "12m";
		public const string CurrentMonth = "mc";
		public const string CurrentYear = "ac";
		public const string BackYear = "ap";
		public const string SecondBackYear = "sap";
	}
#endregion
}
