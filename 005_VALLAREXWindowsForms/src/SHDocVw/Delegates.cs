/*
 * Declares a handler whose single argument arrives from COM as an IDispatch interface pointer.
 */
using System.Runtime.InteropServices;

namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);
}
