using System;

namespace VelvoBex {
    /// <summary>
    /// Eccezioni di verifica.
    /// Queste eccezioni possono avere in Data i seguenti campi:
    ///  - "RequestContent": contenente in Bytes la richiesta inviata al server della marca temporale Infocert (se applicabile);
    ///  - "ResponseContent": contenente in Bytes la risposta ricevuta dal server della marca temporale Infocert (se applicabile).
    /// </summary>
    public class VerificationFailedException : Exception {
        /// <summary>
        /// Thrown with no Data entries; only GetTimeStamp attaches RequestContent and
        /// ResponseContent to the exception it throws.
        /// </summary>
        public VerificationFailedException(string message) : base(message) { }
        /// <summary>
        /// Keeps the underlying failure as InnerException so callers can see which check rejected
        /// the token.
        /// </summary>
        public VerificationFailedException(string message, Exception e) : base(message, e) { }
    }
}
