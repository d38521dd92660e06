using System;

namespace VALLAREX.Cosmo.Interop.Exceptions
{
    /// <summary>
    /// A stop whose message is written for the user (the launcher shows it as it is).
    /// </summary>
    [Serializable]
    public class UserFriendlyException : InteropException
    {
        public UserFriendlyException(string pMsg, Exception pExc) : base(pMsg, pExc) { }
    }
}
