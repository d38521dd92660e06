namespace VALLAREX.SIO.Client.Render
{
	/// <summary>
	/// How the help render opens its window (SispacNewHelpRender.Initialize, pModality).
	/// </summary>
	public class SispacHelpOpenMode
	{
		public const int _OPENMODE_NORMAL_SISPAC_ = 0;
	}
}
