namespace VALLAREX.Conversions
{
	/// <summary>
	/// Rappresenta le feature che le form di messaggi generiche devono avere per interagire con lo startdsnet
	/// </summary>
	public interface IMessageForm
	{
		/// <summary>
		/// Metodo richimato dallo startdsnet durante la fase di update. Dovrebbe servire ad indicare a che punto è la form.
		/// </summary>
		/// <param name="pMessage"></param>
		void UpdateMessage(string pMessage);
		
		/// <summary>
		/// Metodo chiamato dallo startdsnet a fine update per chiudere la form
		/// </summary>
		void CloseForm();
	}
}
