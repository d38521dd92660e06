/*
 * Defines the root exception for configuration failures: the parameterless form carries
 * GENERIC_ERROR, and the other forms pass the message and inner exception through unchanged.
 */
using System;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// Eccezione base
	/// </summary>
	public class ConfigurationException : Exception
	{
		public const string GENERIC_ERROR = "Generic configuration error";
		public const string INNER_ERROR = "Inner error";

		public ConfigurationException() : base(GENERIC_ERROR) {}

		public ConfigurationException(string pMsg) : base(pMsg) {}


		public ConfigurationException(string pMsg,Exception pInnerException) : base(pMsg,pInnerException) {}


	}
}
