using VALLAREX.SIO.Client.Libraries.Utilities;
using System;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Operazione utilizzata per eseguire una cattura dello schermo
	/// e salvare l'istantanea come snapshot del formato corrente.
	/// </summary>
	public class EseguiIstantaneaVideata:Operation
	{
        /// <summary>
        /// Implementazione del metodo astratto ExecuteCommand
        /// per i parametri che arrivano da cdr da postscript.
        /// </summary>
        /// <param name="pMessage">Messaggio passato a cdr da cix da xdbc.</param>
        /// <returns>IOperationResult</returns>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage) 
		{
			// Takes a screen snapshot under the given name into the client temp directory and
			// reports the outcome.
			Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

            int i = 4;

			//nome istantanea (stringa)
            String nomeIstantanea = Utils.BAToString((byte[])parametri.GetValue(i++));

			// The outcome is returned by overwriting parameter 3 in the received array: "0000"
			// means success, "0001" failure.
			String sErrore		= "0000";
			String tempPath		= Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");

			//ESEGUO
			if(Utils.EseguiIstantanea(tempPath,nomeIstantanea).Equals(false))
			{
				sErrore = "0001";
			}

			//RITORNA IL RISULTATO
			parametri.SetValue(Utils.StringToBA(sErrore),3);
			
			return null;
		}
	}
}
