/*
 * Carries a SmartExceptionCodes value alongside the usual message and inner exception. The code
 * survives serialization because GetObjectData writes it and the serialization constructor reads
 * it back under the same key.
 */
using System;
using System.Runtime.Serialization;

namespace VALLAREX.DataAccess.Core
{
  [Serializable]
  public class SmartException : Exception
  {
    private SmartExceptionCodes m_code = SmartExceptionCodes.GENERIC_DATA_ERROR;

    public SmartException(SerializationInfo pInfo, StreamingContext pContext)
      : base(pInfo, pContext)
    {
      // The key must match the one written in GetObjectData, otherwise the code cannot be found
      // when the exception is deserialized.
      m_code = (SmartExceptionCodes)pInfo.GetValue("SmartExceptionCodes", typeof(SmartExceptionCodes));
    }

    public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
    {
      base.GetObjectData(pInfo, pContext);
      pInfo.AddValue("SmartExceptionCodes", m_code);
    }

    public SmartException(string message, SmartExceptionCodes code)
      : this(message, code, null)
    {
    }

    public SmartException(string message, SmartExceptionCodes code, Exception innerException)
      : base(message, innerException)
    {
      m_code = code;
    }

    public SmartExceptionCodes Code
    {
      get { return m_code; }
    }
  }
}
