/*
 * Wraps a deserialized page message so the browser controls can raise ArrivatiDatiDaPagina with
 * it.
 */
using System;

namespace VALLAREX.Windows.Forms
{
	public class DatiDaPaginaEventArgs : EventArgs
	{
		public readonly DatiMessaggioWebDesk DatiDaPaginaHtml;

		public DatiDaPaginaEventArgs(DatiMessaggioWebDesk datidapaginaHtml)
		{
			DatiDaPaginaHtml = datidapaginaHtml;
		}
	}
}
