/*
 * A serializable result carrier for a MakeConv run that holds only its return code. Alongside it
 * is a small record of three string codes that default to empty and print as one line.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Informazioni ritornate come risultato di una esecuzione di MakeConv
	/// </summary>
	[Serializable()]
	public class MakeConvOutCome
	{
        public MakeConvReturnCode MakeConvReturnCode;
	}

    [Serializable()]
    public class LivePatchUpdateExInfo
    {
        public string codSezione = "";
        public string codTab ="";
        public string codOggetto = "";

        public override string ToString()
        {
            return "codSezione=" + codSezione + " codTab=" + codTab + " codOggetto =" + codOggetto;
        }
    }

}
