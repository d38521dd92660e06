/*
 * Steps of an encrypted remoting exchange, ordered from key exchange through encrypted message and
 * result.
 */
namespace VALLAREX.Utils.Remoting.Encryption
{
    internal enum SecureTransaction
    {
        Uninitialized,
        SendingPublicKey,
        SendingSharedKey,
        SendingEncryptedMessage,
        SendingEncryptedResult,
        UnknownIdentifier
    }
}
