/*
 * Replaces occurrences of a substring everywhere except inside spans bounded by a marker string,
 * copying all other text unchanged.
 */
using System;
using System.Text;

namespace VALLAREX.Utils
{
	public static class SmartReplace
	{
		public static String Replace(String p_StringToSearch, String p_SubStringToBeSearched, String p_StringtoBeReplaced, string p_SuspendSearchString)
		{
			StringBuilder sb = new StringBuilder();
			int PointerCounter = 0;
			bool SuspendSearch = false;
			while (PointerCounter!=p_StringToSearch.Length)
			{
				// Each marker occurrence flips suspension and is copied as is, and an empty marker
				// never suspends; for example, Replace("a'a'a", "a", "b", "'") gives "b'a'b".
				if (0<p_SuspendSearchString.Length && (p_StringToSearch.Length-PointerCounter)>=p_SuspendSearchString.Length)
				{
					if (p_StringToSearch.Substring(PointerCounter,p_SuspendSearchString.Length)==p_SuspendSearchString)
					{
						SuspendSearch = !SuspendSearch;
						sb.Append(p_SuspendSearchString);
						PointerCounter+=p_SuspendSearchString.Length;
						continue;
					}
				}
				// A match is consumed whole, so the replacement text is never rescanned.
				if ((SuspendSearch==false) && (p_StringToSearch.Length-PointerCounter)>=p_SubStringToBeSearched.Length)
				{
					if (p_StringToSearch.Substring(PointerCounter,p_SubStringToBeSearched.Length).Equals(p_SubStringToBeSearched))
					{
						sb.Append(p_StringtoBeReplaced);
						PointerCounter+=p_SubStringToBeSearched.Length;
						continue;
					}
				}
				// When nothing matches here, one character is copied and the scan advances.
				sb.Append(p_StringToSearch.Substring(PointerCounter,1));
				PointerCounter++;
			}
			return sb.ToString();
		}
	}
}
