/*
 * Maps each DraftRowTypeEnum value handled below to a one-letter code; any other value gives an
 * empty string.
 */
namespace VALLAREX.Cosmo.Interop
	{
	public static class DraftRowType
		{

		public static string RowType2String(DraftRowTypeEnum type)
			{
			string result = string.Empty;
			switch (type)
				{
				case DraftRowTypeEnum.contract:
					result = "C";
					break;
				case DraftRowTypeEnum.contractrow:
					result = "R";
					break;
				case DraftRowTypeEnum.movexpense:
					result = "M";
					break;
				case DraftRowTypeEnum.practice:
					result = "P";
					break;
				}
			return result;
			}


		}
	}
