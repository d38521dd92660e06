/*
 * Holds a named queue of MessageCompressionRatio samples, created empty, with an average ratio set
 * by code in this assembly.
 */
using System.Collections.Generic;

namespace VALLAREX.Utils.WCF.Encoders
{
	public class MessageCompressionRatioMemory
	{
		public MessageCompressionRatioMemory()
		{
			this.OperationMemory = new Queue<MessageCompressionRatio>();
		}

		public string Name { get; internal set; }
		public Queue<MessageCompressionRatio> OperationMemory { get; private set; }
		public float AverageRatio { get; internal set; }
	}
}
