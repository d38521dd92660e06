/*
 * Signals a missing configuration key; the parameterless constructor gets the base GENERIC_ERROR
 * message, so KEY_NOT_FOUND must be passed explicitly.
 */
using System;

namespace VALLAREX.Configuration
{
	public class KeyException : ConfigurationException
	{
		public const string KEY_NOT_FOUND = "Configuration storage key not found";

		public KeyException() {}

		public KeyException(string pMsg) : base(pMsg) {}


		public KeyException(string pMsg,Exception pInnerException) : base(pMsg,pInnerException) {}


	}
}
