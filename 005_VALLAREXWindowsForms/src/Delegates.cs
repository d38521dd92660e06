/*
 * Declares an event handler signature that pairs a sender with DatiDaPaginaEventArgs data.
 */
using System;

namespace VALLAREX.Windows.Forms
{
    public delegate void DatiDaPaginaEventHandler(Object sender, DatiDaPaginaEventArgs e);
}
