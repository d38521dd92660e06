/*
 * Plain interface through which a form is given a process count and resized.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;

    public interface IProcessForm
    {
        void SetNProcessi(Int32 pNProcessi);
        void SetWindowsSize();
    }
}
