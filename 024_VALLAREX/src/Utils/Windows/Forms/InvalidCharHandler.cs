/*
 * Handler signature for an invalid-character notification, passing the sender and InvalidCharArgs.
 */
using System;

namespace VALLAREX.Utils.Windows.Forms
{
    public delegate void InvalidCharHandler(Object pSender, InvalidCharArgs pArgs);
}
