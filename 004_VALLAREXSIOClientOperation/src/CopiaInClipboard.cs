using System;
using System.Xml.Xsl;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Libraries.Delegates;
using VALLAREX.SIO.Client.Libraries.Delegates.Wkiw32Event;
using VALLAREX.SIO.Client.Libraries.Messages;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
    /// <summary>
    /// Copies the text in parameter slot 4 to the clipboard and writes a 4-character status into
    /// slot 3: "0000" on success, "0001" on failure.
    /// </summary>
    public class CopiaInClipboard : Operation 
	{
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage ) 
		{
			Array checkParameter = (Array) pMessage.GetParameter( "pParameter" ).Value;
			int par = 4;
			// recupero il valore da copiare negli appunti
			string valore = Libraries.Utilities.Utils.BAToString( (byte[]) checkParameter.GetValue(par++));

			// ritorno 4 caratteri per transcodifica
			string valoreFinale = "0000";
			if (Libraries.Utilities.Utils.CopiaValoreInClipboard(valore) == false)
			{
				// errore nella copia, setto nella stringa di return 0001
				valoreFinale = "0001";
			}
			// setto il ritornato della funzione
			checkParameter.SetValue(Libraries.Utilities.Utils.StringToBA(valoreFinale),3);
			// The status goes back only through slot 3; the returned result is always null.
			return null;
		}
    }
}
