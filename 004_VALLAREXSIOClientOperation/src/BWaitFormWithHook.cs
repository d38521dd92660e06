/*
 * Shows or dismisses a hook-enabled wait form for a host call, chosen by the operation code in
 * slot 4 of the pParameter byte-array list; any other code returns the new OperationResult
 * untouched. Code "1" reads title, path and text from slots 5 to 7, expands a %TEMP% or %HOME%
 * marker, URL-decodes the path, hides an active CWaitForm and starts CWaitFormWithHookBisSafeForm.
 * Code "2" turns that form's static _bLike and _bApri flags into a pressed-button code, stops the
 * form, re-shows CWaitForm and writes the code, space-padded, into slot 3.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Libraries.Delegates;
using VALLAREX.SIO.Client.Libraries.Messages;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using System.Web;
using System.Text;

namespace VALLAREX.SIO.Client.Operation
{
    public class BWaitFormWithHook : Operation 
	{
		// marcatori per sostituzione con ambienti
		protected const string TEMP = "%TEMP%";
		protected const string HOME = "%HOME%";

		// oggetto per il return
		protected IOperationResult _result;

		// costanti per pulsanti premuti
		public const int USER_PRESS_LIKE = 0;
		public const int USER_PRESS_OPEN = 1;
		public const int USER_PRESS_LIKE_AND_OPEN = 2;
		public const int USER_PRESS_NO_BUTTON = 3;

		public BWaitFormWithHook()
		{
		}

		
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage ) 
		{
			_result = new OperationResult();
			Array checkParameter;
			string operacode, titolo, testo, percorso;

			checkParameter = (Array) pMessage.GetParameter( "pParameter" ).Value;			
			operacode = Libraries.Utilities.Utils.BAToString( (byte[]) checkParameter.GetValue(4) );
		
			//attivazione wait form
			if (operacode.Equals("1")) 								
			{
				titolo = Libraries.Utilities.Utils.BAToString( (byte[]) checkParameter.GetValue(5) );
				percorso = Libraries.Utilities.Utils.BAToString( (byte[]) checkParameter.GetValue(6) ) ;			
				testo = Libraries.Utilities.Utils.BAToString( (byte[]) checkParameter.GetValue(7) );

				//ricerca delle variabili di sistema
				String dirTemp;
				// Only one marker is expanded, because a path containing %TEMP% skips the %HOME%
				// check. If DIR_TEMP_CLI_GRAF is unset, GetEnvironmentVariable returns null and
				// Replace then simply removes the marker.
				if (percorso.Contains(TEMP))
				{
					dirTemp = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
					percorso = percorso.Replace(TEMP, dirTemp);
				}
				else if (percorso.Contains(HOME))					
				{
					dirTemp = SIOParameter.PathLocale;
					percorso = percorso.Replace(HOME, dirTemp);
				}

				String percorsoDecod;
				//decodifica percorso ricerca se codificato
				if (percorso.Contains("%26"))
				{
					// A path that already contains %26 is used as it is. Any other path is
					// URL-decoded with code page 1252, so "a%20b+c" becomes "a b c".
					percorsoDecod = percorso;
				}
				else 
				{						
				  percorsoDecod = System.Web.HttpUtility.UrlDecode(percorso, System.Text.Encoding.GetEncoding(1252));
				}

				_layout = new SispacLayout(_project, "SispacRender", String.Empty, null);
				_render = RenderFactory.GetRender(_layout);
				
				if (CWaitForm.IsWaitFormActive) {
					// disattivo la wait form
					CWaitForm.NascondiAttesa();
				}
				// The hook form is owned by the Owner of the main render's form, and the casts
				// require _render to be a SispacMainRender.
				if (_render != null) CWaitFormWithHookBisSafeForm.SetOwner((Form)((SispacMainRender)_render)._mainForm.Owner);

				//attivazione
				CWaitFormWithHookBisSafeForm.RunApp(titolo,testo,percorsoDecod,waitFormStyle.f01,Libraries.Utilities.SIOParameter.SIOLabelNormalBackColor);					
			}

			//disattivazione wait form
			if (operacode.Equals("2"))
			{
				//rimappatura valore premuto dall'utente
				int valPremuto;
				// With both flags set the code is 2, with only _bLike it is 0, with only _bApri it
				// is 1, and with neither it is 3; the flags are read before Stop is called.
				if ((CWaitFormWithHookBisSafeForm._bLike == true) && (CWaitFormWithHookBisSafeForm._bApri == true))
					valPremuto = USER_PRESS_LIKE_AND_OPEN;
				else if (CWaitFormWithHookBisSafeForm._bLike == true)
					valPremuto = USER_PRESS_LIKE;
				else if (CWaitFormWithHookBisSafeForm._bApri == true)
					valPremuto = USER_PRESS_OPEN;
				else
					valPremuto = USER_PRESS_NO_BUTTON;					
			
				CWaitFormWithHookBisSafeForm.Stop();
				
				if (_render != null) 
				{
					((SispacMainRender)_render).EmptyKeyboardBuffer();
					((SispacMainRender)_render)._mainForm.Invalidate();
				}

				if (CWaitForm.IsWaitFormActive) {
					// faccio vedere di nuovo la wait form
					CWaitForm.MostraAttesa();
				}

				Application.DoEvents();

				// Slot 3 is rebuilt at its incoming length, so 6 bytes become the 4-byte IntToBA
				// code followed by two spaces (byte 32).
				int lungSpazi = ((byte[]) checkParameter.GetValue(3)).Length;
				byte[] spazi;
				spazi = new byte[lungSpazi];

				for(int i= 0; i < spazi.Length; i++)
					spazi[i] = 32;

				if (lungSpazi >= 4)
				{
					//conversione del valore
					byte[] vlRiprUserPress = Libraries.Utilities.Utils.IntToBA(valPremuto, 4);

					//concatenazione eventuale di spazi successivi
					vlRiprUserPress.CopyTo(spazi, 0);

					//overwrite dei valori nel buffer interno che viene ritornato
					checkParameter.SetValue(spazi, 3);
				}
				else
				{
					// This is reached after the form has already been stopped, so a slot 3 shorter
					// than 4 bytes still leaves the form closed.
					throw new Exception("Dimensione errata parametro di ritorno della waitwithhook");
				}
			}				
			return _result;
        }
    }
}
