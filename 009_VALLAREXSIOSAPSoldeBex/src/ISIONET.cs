using System;
using System.Runtime.InteropServices;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.SAP.SoldeBex
{
	/// <summary>
	/// Interfaccia che espone i servizi della DLL SIONET per chiamate con Remoting
	/// </summary>
    public interface ISIONET
    {
        /// <summary>
        /// Metodo di comunicazione COBOL - Remoting
        /// </summary>
        /// <param name="Parametri">Parametri passati dal COBOL</param>
        /// <param name="pTargetRendering">Oggetto che rappresenta il rendering del video Cobol</param>
        /// <returns>0 se completato con successo</returns>
        int SIOParseEx([MarshalAs(UnmanagedType.SafeArray)]ref Array Parametri, ISIOControl pTargetRendering);
        
        /// <summary>
        /// Metodo di comunicazione COBOL - Remoting
        /// </summary>
        /// <param name="Parametri">Parametri passati dal COBOL</param>
        /// <returns>0 se completato con successo</returns>
        int SIOParse([MarshalAs(UnmanagedType.SafeArray)]ref Array Parametri);
    }
}
