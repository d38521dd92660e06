/*
 * Loads the contents of a file into a VALLAREXJaldarelWP control. The path comes from parameter 6,
 * with "%TEMP%" replaced by the value of the environment variable DIR_TEMP_CLI_GRAF, and the
 * layout and control ids come from parameters 4 and 5. If the file exists, the control is first
 * given the file's name and then gets as its Text what LeggiContenutoFile returns for that path.
 * Errors are wrapped and passed to ExceptionDispatcher, and the operation result is still
 * returned.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.IO;
using System.Collections;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.ExceptionHandlers;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class JaldarelWpSetContent:Operation
    {
        /// <summary>
        /// Case-sensitive literal token to replace, not an expansion of the system TEMP variable.
        /// </summary>
        protected const string TEMP = "%TEMP%";

        public JaldarelWpSetContent() : base() { }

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
                // An unset variable returns null, so Replace drops the token from the path instead
                // of putting a folder in its place.
                String sBasePath = System.Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                sHtmlFilePath = sHtmlFilePath.Replace(TEMP, sBasePath);

                //solo se il file esiste
                if (File.Exists(sHtmlFilePath))
                {
                    // Nothing is looked up or changed when the file is missing; the call still
                    // returns a result.
                    SispacXmlLayout lyt         = (SispacXmlLayout)SispacLayoutManager.GetLayout(layoutId);
                    SispacXmlRender render      = (SispacXmlRender)RenderFactory.GetRender(lyt);
                    Hashtable container         = lyt.ControlsHashtable;

                    //Recupero Campo/Oggetto Current Record
                    VALLAREXJaldarelWP jaldarelBrowser = (VALLAREXJaldarelWP)container[controlId];
                    // The file name is handed to the control before its text is replaced.
                    jaldarelBrowser.SetNomeFileDatiContenuti(sHtmlFilePath);
                    // The control's Text is overwritten with the string read from the file.
                    jaldarelBrowser.Text = jaldarelBrowser.LeggiContenutoFile(sHtmlFilePath);
                }

                //Puntatore
                Cursor.Current = Cursors.Default;

                return this.OperationResult;
            }
            catch (Exception ex)
            {
                // The original message, the message object's text and the stack trace go into one
                // new exception for the dispatcher.
                Exception eNew = new Exception(ex.Message + pMessage + "\n" + ex.StackTrace);
                ExceptionDispatcher.Handle(eNew);
                // Failure returns the same result object as success.
                return this.OperationResult;
            }
        }
    }
}
