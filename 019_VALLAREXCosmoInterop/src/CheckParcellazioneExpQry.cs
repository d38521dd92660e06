using System;
using System.ServiceModel;
using System.IO;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Messaggio di richiesta per il controllo del file di esportazione prodotto dalla parcellazione
    /// </summary>
	[Serializable]
	public class CheckParcellazioneExpQry
	{
		/// <summary>
		/// For example, a file named "parc.xml" gives "parc_0".
		/// </summary>
		private string _file;

        /// <summary>
        /// E' il risultato dell'elaborazione composta dal nome del file senza l'estensione + "_0" 
        /// (0 è l'indice di identificazione del file prodotto durante la parcellazione)
        /// </summary>
		public string File
		{
			get { return _file; }
			set { _file = value; }
		}

        /// <summary>
        /// This selects which location the file is read from. The default is main, the first
        /// member.
        /// </summary>
        public enum FileLocationEnum { main, backup }

		/// <summary>
		/// Left unset, this field holds main.
		/// </summary>
		private FileLocationEnum _fileLocationEnum;

        public FileLocationEnum FileLocation
        {
            get { return _fileLocationEnum; }
            set { _fileLocationEnum = value; }
        }

	}
}
