/*
 * Exception with a message and optional cause; SignedFileInfo catches it to mark input NotCMS.
 */
using System;

namespace VelvoBex {
    public class ASN1DERException : Exception {
        public ASN1DERException(string message) : base(message) { }
        public ASN1DERException(string message, Exception e) : base(message, e) { }
    }
}
