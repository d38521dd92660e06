using System;

namespace VALLAREX.Utils
{
	/// <summary>
	/// A value shared by reference (DynamicEncoder's load flag).
	/// </summary>
	public class Reference<T>
	{
		public T Value { get; set; }
	}

	/// <summary>
	/// Raises a flag for the life of a using block and lowers it on Dispose.
	/// </summary>
	public sealed class ResetOnDispose : IDisposable
	{
		private readonly Reference<bool> _flag;

		public ResetOnDispose(Reference<bool> flag)
		{
			_flag = flag;
			_flag.Value = true;
		}

		public void Dispose()
		{
			_flag.Value = false;
		}
	}
}
