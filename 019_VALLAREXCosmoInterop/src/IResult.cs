/*
 * Writable result: a settable ResultCodeEnum over IResultBase plus a nullable numeric code.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    public interface IResult : IResultBase
    {
        ResultItemBase.ResultCodeEnum Result { get; set; }

        Nullable<int> ResultCode { get; set; }
    }
}
