/*
 * Exception for a value that fails validation, offering the usual message and inner-exception
 * constructors.
 */
using System;
using System.Globalization;

namespace VALLAREX.Cosmo.Interop
{
  public class ValueValidationError : Exception
  {
    public ValueValidationError()
      : base()
    {

    }

    public ValueValidationError(string message) : base(message) { }

    public ValueValidationError(string message, CultureInfo culture, Exception innerException)
    : base(message, innerException)
    {
    }

  }
}
