/*
 * Signals section failures (not found, not specified, not empty) as a ConfigurationException; the
 * parameterless constructor yields GENERIC_ERROR, so these constants must be passed as messages.
 */
using System;

namespace VALLAREX.Configuration
{
	public class SectionException : ConfigurationException
	{
		public const string SECTION_NOT_EMPTY = "Section non vuota";
		public const string SECTION_NOT_DEFINED = "Section non specificata";
		public const string SECTION_NOT_FOUND = "Configuration storage section not found";
		public SectionException() {}

		public SectionException(string pMsg) : base(pMsg) {}


		public SectionException(string pMsg,Exception pInnerException) : base(pMsg,pInnerException) {}


	}
}
