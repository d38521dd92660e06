/*
 * Names database value types with fixed numbers rather than declaration order. Values 0 to 23
 * carry the same numbers as the System.Data.DbType members of the same name. Text is 24, and the
 * Int and VarChar aliases equal Int32 and String.
 */
using System;

namespace VALLAREX.DataAccess.Core
{
    public enum SmartDbType
    {
        Decimal=7,        
        Byte=2,
        Int16=10,
        Int32=11,
        Int64=12,
        Single=15,
        Double=8,
        Date=5,
        Time=17,
        AnsiString=0,
        String=16,
        AnsiStringFixedLength=22,
        StringFixedLength=23,
        Boolean=3,
        Binary=1,
        DateTime=6,
        Currency=4,
        Guid=9,
        Object=13,
        SByte=14,
        UInt16=18,
        UInt32=19,
        UInt64=20,
        VarNumeric=21,
        Text = 24,
        // Other spellings used by the callers.
        Int = Int32,
        VarChar = String,
    }

}
