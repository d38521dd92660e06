namespace VALLAREX.ExceptionHandlers
{
	/// <summary>Gestore di un'eccezione raccolta da ExceptionDispatcher.</summary>
	public interface Handler
	{
		void Handle(ExceptionEvent anEvent);
	}
}
