using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using VALLAREX.DataAccess.Core;

namespace VALLAREX.DataAccess.Utils
{
	/// <summary>
	/// Runs a SQL script embedded in an assembly, statement by statement, on a connection and in
	/// its open transaction.
	/// </summary>
	public static class SmartExecuteScriptFile
	{
		/// <summary>
		/// The resource is p_Namespace + "." + p_FileName, taken in the engine's variant when there
		/// is one: "x.sql" is looked for as "x_postgr.sql" (PostgreSQL) or "x_sqlsrv.sql" (SQL
		/// Server) first. Statements end at ';' (with p_FlagAtEnd only a ';' that ends its line) or
		/// at a line holding only GO, never inside quotes, dollar-quoted bodies or comments.
		/// </summary>
		public static void ExecuteEmbeddedScriptFile(string p_Namespace, string p_FileName, PreProcessSQLOptions p_PreProcessSQLOptions, bool p_FlagAtEnd, Assembly p_Assembly, SmartConnection p_Connection)
		{
			bool l_SqlServer = p_Connection.ConnectionStringInfo.DbStackType == DbStackType.SQLClient;
			string l_BaseName = p_FileName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase) ? p_FileName.Substring(0, p_FileName.Length - 4) : p_FileName;
			string l_ResourceName = p_Namespace + "." + l_BaseName + (l_SqlServer ? "_sqlsrv.sql" : "_postgr.sql");
			Stream l_Stream = p_Assembly.GetManifestResourceStream(l_ResourceName);
			if (l_Stream == null)
			{
				l_ResourceName = p_Namespace + "." + p_FileName;
				l_Stream = p_Assembly.GetManifestResourceStream(l_ResourceName);
			}
			if (l_Stream == null)
			{
				throw new SmartException("Script " + p_FileName + " not found in " + p_Assembly.FullName + " under " + p_Namespace, SmartExceptionCodes.CONFIGURATION_ERROR);
			}
			string l_Script;
			using (StreamReader l_Reader = new StreamReader(l_Stream, Encoding.UTF8, true))
			{
				l_Script = l_Reader.ReadToEnd();
			}
			if ((p_PreProcessSQLOptions & PreProcessSQLOptions.DoReplace) != 0)
			{
				l_Script = l_Script.Replace("#ADD COLUMN#", l_SqlServer ? "" : "ADD COLUMN").Replace("#ADD#", l_SqlServer ? "ADD" : "")
					.Replace("#nvarchar#", l_SqlServer ? "nvarchar" : "varchar").Replace("#varchar#", "varchar")
					.Replace("#nchar#", l_SqlServer ? "nchar" : "char").Replace("#char#", "char");
			}
			List<string> l_Statements = SplitStatements(l_Script, p_FlagAtEnd);
			using (SmartCommand l_Command = p_Connection.CreateCommand())
			{
				l_Command.CommandTimeout = 0;
				for (int i = 0; i < l_Statements.Count; i++)
				{
					l_Command.CommandText = l_Statements[i];
					try
					{
						l_Command.ExecuteNonQuery();
					}
					catch (SmartException l_SmartException)
					{
						throw new SmartException(l_ResourceName + ", statement " + (i + 1) + ": " + l_SmartException.Message, l_SmartException.Code, l_SmartException.InnerException);
					}
				}
			}
		}

		internal static List<string> SplitStatements(string p_Script, bool p_FlagAtEnd)
		{
			List<string> l_Statements = new List<string>();
			int l_Start = 0;
			int i = 0;
			while (i <= p_Script.Length)
			{
				bool l_End = i == p_Script.Length;
				int l_Next = i + 1;
				if (!l_End)
				{
					int l_Skip = SqlText.SkipQuotedOrComment(p_Script, i);
					if (l_Skip > i)
					{
						i = l_Skip;
						continue;
					}
					if (p_Script[i] == ';')
					{
						l_End = !p_FlagAtEnd || pf_RestOfLine(p_Script, i + 1).Trim().Length == 0;
					}
					else if ((i == 0 || p_Script[i - 1] == '\n') && string.Equals(pf_RestOfLine(p_Script, i).Trim(), "GO", StringComparison.OrdinalIgnoreCase))
					{
						l_End = true;
						l_Next = i + pf_RestOfLine(p_Script, i).Length;
					}
				}
				if (l_End)
				{
					string l_Statement = p_Script.Substring(l_Start, Math.Min(i, p_Script.Length) - l_Start).Trim();
					if (pf_HasCode(l_Statement))
						l_Statements.Add(l_Statement);
					l_Start = Math.Min(l_Next, p_Script.Length);
				}
				i = l_Next;
			}
			return l_Statements;
		}

		private static string pf_RestOfLine(string p_Text, int p_Start)
		{
			int l_Eol = p_Text.IndexOf('\n', p_Start);
			return l_Eol < 0 ? p_Text.Substring(p_Start) : p_Text.Substring(p_Start, l_Eol - p_Start);
		}

		/// <summary>
		/// False for a piece that holds only blanks and comments.
		/// </summary>
		private static bool pf_HasCode(string p_Statement)
		{
			int i = 0;
			while (i < p_Statement.Length)
			{
				if (char.IsWhiteSpace(p_Statement[i]))
				{
					i++;
					continue;
				}
				int l_Skip = SqlText.SkipQuotedOrComment(p_Statement, i);
				if (l_Skip == i || p_Statement[i] == '\'' || p_Statement[i] == '"' || p_Statement[i] == '$')
					return true;
				i = l_Skip;
			}
			return false;
		}
	}
}
