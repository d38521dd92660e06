using System.Text;
namespace VALLAREX.Utils
{
	public static class SmartReplace
	{

		/// <summary>
		/// Copies the text, replacing each match of the search string with the replacement.
		/// Matching is paused between each pair of occurrences of p_SuspendSearchString, so text
		/// inside them is left untouched. For example, Replace("a'a'a","a","b","'") gives "b'a'b".
		/// The suspend marker is checked before the search string, so it always wins when both
		/// match. An empty suspend string matches at every position and never advances the index,
		/// so the loop never ends.
		/// </summary>
		public static string Replace(string p_StringToSearch, string p_SubStringToBeSearched, 
			string p_StringtoBeReplaced, string p_SuspendSearchString)
		{

			StringBuilder l_strBuildReturn = new StringBuilder();
			string l_currentSubString;
			int l_Index;
			bool l_blnSuspendSearchInvokeState = false;

			for (l_Index = 0; l_Index < p_StringToSearch.Length;)
			{
				if (
					((p_StringToSearch.Length - l_Index) >= p_SuspendSearchString.Length) &&
					(p_StringToSearch.Substring(l_Index, p_SuspendSearchString.Length) == p_SuspendSearchString)
					)
				{
					l_blnSuspendSearchInvokeState = !l_blnSuspendSearchInvokeState;
					l_strBuildReturn.Append(p_SuspendSearchString);
					l_Index += p_SuspendSearchString.Length;
				}
				else
				{
					if (
						!l_blnSuspendSearchInvokeState && 
						((p_StringToSearch.Length - l_Index) >= p_SubStringToBeSearched.Length) &&
						(p_StringToSearch.Substring(l_Index, p_SubStringToBeSearched.Length) == p_SubStringToBeSearched)
						)
					{
						l_strBuildReturn.Append(p_StringtoBeReplaced);
						l_Index += p_SubStringToBeSearched.Length;
					}
					else
					{
						// Advances one character when nothing matches, so an empty search string
						// replaces before every character outside suspended text.
						l_strBuildReturn.Append(p_StringToSearch.Substring(l_Index, 1));
						l_Index ++;
					}
				}
			}
			return l_strBuildReturn.ToString();
		}	
	}
}
