using System;

namespace WSConsole
{
    /// <summary>
    /// Error of the ConsoleWS service (a SOAP fault whose detail is ConsoleWsException) or of a
    /// check made before calling it: Code is the service's code or the key of the Errors text.
    /// </summary>
    public class ConsoleWsException : Exception
    {
        private String _code;

        public ConsoleWsException(String code, String message)
            : base(message)
        {
            _code = code;
        }

        public String Code
        {
            get { return _code; }
        }
    }
}
