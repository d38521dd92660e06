/*
 * Options stored as separate powers of two and combined with bitwise OR; None (0) sets none.
 */
using System;

using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.DataAccess.Utils
{
	[Flags]
	public enum MacroResolverOptions
	{
		None = 0,
		SelectSingle = 1,
		SelectList = 2,
		SelectConcat = 4,
        Where = 8, 
		Update = 16,
		Insert = 32,
		DoNotRestoreOriginalCommandAfterExecution = 64,
        Identity = 128
	}
}
