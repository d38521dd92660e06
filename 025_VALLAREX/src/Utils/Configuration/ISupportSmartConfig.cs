using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils.Configuration
{
	/// <summary>
	/// Implemented by objects that must react each time the configuration changes.
	/// </summary>
	public interface ISupportSmartConfig 
	{
		/// <summary>
		/// Routine di inizializzazione invocata ogni volta che viene modificata 
		/// la configurazione
		/// </summary>
		void	OnConfigurationChange();
	}
}
