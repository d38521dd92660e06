/*
 * Saves the contents of a VALLAREXJaldarelWP control into a file given by parameter 6, after the
 * token "%TEMP%" in that path is replaced with the value of the environment variable
 * DIR_TEMP_CLI_GRAF. The layout and control ids come from parameters 4 and 5, and the write
 * happens only if the file already exists. A wait cursor is shown during the work. Any exception
 * is wrapped with the message text and stack trace and passed to ExceptionDispatcher instead of
 * being thrown to the caller.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using System.Collections;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows.Forms;
using System.IO;

namespace VALLAREX.SIO.Client.Operation
{
    public class JaldarelWpSaveContent :Operation
    {
        /// <summary>
        /// Literal token replaced in the incoming path. String.Replace is case-sensitive, so
        /// "%temp%" in lower case is left as it is.
        /// </summary>
        protected const string TEMP = "%TEMP%";

        public JaldarelWpSaveContent() : base() {}

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            try
            {
                this.OperationResult = new OperationResult();

                //Puntatore
			    Cursor.Current = Cursors.WaitCursor;
			
			    //Parametri ricevuti 
			    Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

			    //id layout (stringa)
			    String layoutId = Utils.BAToString((byte[])parametri.GetValue(4));
			
			    //id campo (stringa)
			    String controlId = Utils.BAToString((byte[])parametri.GetValue(5));

			    //PERCORSO CON %temp%
                String sHtmlFilePath = Utils.BAToString((byte[])parametri.GetValue(6));
                // If the variable is unset this is null, and Replace with a null value removes the
                // token, so "%TEMP%\page.htm" becomes "\page.htm".
                String sBasePath = System.Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                sHtmlFilePath = sHtmlFilePath.Replace(TEMP, sBasePath);
            
                //solo se il file esiste
                if (File.Exists(sHtmlFilePath))
                {
                    // The layout and control are looked up only after the file check passes, so a
                    // missing file skips all control work and still succeeds.
                    SispacXmlLayout lyt			= (SispacXmlLayout)SispacLayoutManager.GetLayout(layoutId);
                    SispacXmlRender render		= (SispacXmlRender)RenderFactory.GetRender(lyt);
                    Hashtable container			= lyt.ControlsHashtable;

                    //Recupero Campo/Oggetto Current Record
                    VALLAREXJaldarelWP jaldarelBrowser = (VALLAREXJaldarelWP)container[controlId];
                    //salvo il contenuto
                    jaldarelBrowser.ScriviContenutoNelFile(sHtmlFilePath);
                }
                
                //Puntatore
                Cursor.Current = Cursors.Default;
                
                return this.OperationResult;
            }
            catch(Exception ex)
            {
                // The new message joins the original message, the message object's text and the
                // stack trace.
                Exception eNew = new Exception(ex.Message + pMessage + "\n" + ex.StackTrace);
                ExceptionDispatcher.Handle(eNew);
                // The same result object is returned on failure as on success, so the caller
                // cannot tell them apart by the return value.
                return this.OperationResult;
            }
        }
    }
}
