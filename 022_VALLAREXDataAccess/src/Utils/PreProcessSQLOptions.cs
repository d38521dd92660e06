using System;

namespace VALLAREX.DataAccess.Utils
{
	/// <summary>
	/// What SmartExecuteScriptFile does to a script's text before running it. DoReplace turns
	/// the engine markers (#ADD COLUMN#, #ADD#, #nvarchar#, #varchar#, #nchar#, #char#) into the
	/// engine's syntax; without it the text runs as written.
	/// </summary>
	[Flags]
	public enum PreProcessSQLOptions
	{
		None = 0,
		StandardSoftware = 1,
		KeepPreProcessData = 2,
		DoReplace = 4
	}
}
