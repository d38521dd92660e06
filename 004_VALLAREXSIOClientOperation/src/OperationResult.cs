/*
 * Holds an operation's output: Result carries the payload and ResultCode a code, both untyped and
 * set by the operation.
 */
namespace VALLAREX.SIO.Client.Operation
{
	public class OperationResult: IOperationResult
	{
		private object _resultCode;
		private object _result;

		public OperationResult() {}

		public object ResultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}

		public object Result
		{
			get { return _result; }
			set { _result = value; }
		}
	}
 }
