namespace VALLAREX.DataAccess.Core
{
	/// <summary>
	/// Reading SQL text: where quoted text, quoted names, dollar-quoted bodies and comments end,
	/// so that placeholders and statement ends are looked for outside them only.
	/// </summary>
	internal static class SqlText
	{
		/// <summary>
		/// If a string, quoted name, dollar-quoted body or comment starts at p_Start, the index just
		/// after its end (or the text's end if unterminated); otherwise p_Start.
		/// </summary>
		internal static int SkipQuotedOrComment(string p_Sql, int p_Start)
		{
			char c = p_Sql[p_Start];
			char l_Next = p_Start + 1 < p_Sql.Length ? p_Sql[p_Start + 1] : '\0';
			int l_End;
			if (c == '\'' || c == '"')
			{
				// A doubled quote inside is just two strings in a row, which gives the same end.
				l_End = p_Sql.IndexOf(c, p_Start + 1);
				return l_End < 0 ? p_Sql.Length : l_End + 1;
			}
			if (c == '-' && l_Next == '-')
			{
				l_End = p_Sql.IndexOf('\n', p_Start);
				return l_End < 0 ? p_Sql.Length : l_End;
			}
			if (c == '/' && l_Next == '*')
			{
				l_End = p_Sql.IndexOf("*/", p_Start + 2);
				return l_End < 0 ? p_Sql.Length : l_End + 2;
			}
			char l_Previous = p_Start > 0 ? p_Sql[p_Start - 1] : ' ';
			if (c == '$' && !char.IsDigit(l_Next) && !char.IsLetterOrDigit(l_Previous) && l_Previous != '_')
			{
				// $tag$ ... $tag$ (PostgreSQL function bodies); $1 is a positional parameter, a$ a name.
				int l_TagEnd = p_Start + 1;
				while (l_TagEnd < p_Sql.Length && (char.IsLetterOrDigit(p_Sql[l_TagEnd]) || p_Sql[l_TagEnd] == '_'))
					l_TagEnd++;
				if (l_TagEnd < p_Sql.Length && p_Sql[l_TagEnd] == '$')
				{
					string l_Tag = p_Sql.Substring(p_Start, l_TagEnd - p_Start + 1);
					l_End = p_Sql.IndexOf(l_Tag, l_TagEnd + 1);
					return l_End < 0 ? p_Sql.Length : l_End + l_Tag.Length;
				}
			}
			return p_Start;
		}
	}
}
