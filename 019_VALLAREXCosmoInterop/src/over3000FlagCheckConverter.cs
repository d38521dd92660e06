/*
 * Converts in either direction between a year-over-3000 flag string and a pair of practice and
 * contract check boxes.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class Over3000FlagCheckConverter
	{
		public bool ChkPractice;
		public bool ChkContract;
		public string Flag;

		public Over3000FlagCheckConverter(string pFlag)
		{
			Flag = pFlag;
			switch (pFlag)
			{
				case CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_PRACTICE:
					ChkPractice = true;
					ChkContract = false;
					break;
				case CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_CONTRACT:
					ChkPractice = false;
					ChkContract = true;
					break;
				case CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_ALL:
					ChkPractice = true;
					ChkContract = true;
					break;
				// Any other value, null included, clears both boxes, but Flag keeps the raw value
				// passed in.
				default:
					ChkPractice = false;
					ChkContract = false;
					break;
			}
		}
		
		public Over3000FlagCheckConverter(bool pChkPractice, bool pChkContract)
		{
			ChkPractice = pChkPractice;
			ChkContract = pChkContract;
			if (pChkPractice)
			{
				if (pChkContract)
				{
					Flag = CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_ALL;
				}
				else
				{
					Flag = CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_PRACTICE;
				}
			}
			else
			{
				if (pChkContract)
				{
					Flag = CommonConstantsSA.FLAG_YEAR_OVER_3000_USED_BY_CONTRACT;
				}
				else
				{
					// Both boxes unchecked give a null Flag, so (false, false) goes to null and
					// back to (false, false).
					Flag = null;
				}
			}
		}

	}
}
