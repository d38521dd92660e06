namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>
	/// Categorie di comando con cui SIOLog.CalculateBandwith somma i byte scambiati; SIO_WK_ALL
	/// raccoglie il totale.
	/// </summary>
	public class SIOClientHelper
	{
		public enum CommandCode
		{
			SIO_WK_ALL = 0,
			SIO_WK_OPEN,
			SIO_WK_DISPLAY,
			SIO_WK_FLD_DISPLAY,
			SIO_WK_MOD_FORMAT,
			SIO_WK_ACCEPT,
			SIO_WK_CLOSE,
			SIO_WK_RDBLK,
			SIO_WK_WRTBLK
		}
	}
}
