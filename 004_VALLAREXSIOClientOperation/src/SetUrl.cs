/*
 * Points a WebBrowser control on a loaded layout at a URL taken from the message parameters.
 * Before navigating, it expands one placeholder for a temporary or home directory. The layout id
 * sits at index 4, and the control id and URL at indices 5 and 6.
 */
using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;

// Carga la web en el webbrowser.

namespace VALLAREX.SIO.Client.Operation
{
    public class SetUrl : Operation
    {

        #region members

        protected const string TEMP = "%TEMP%";
        protected const string HOME = "%HOME%";

        protected int _param;
        protected Array _parametri;
        protected string _url;
        protected string _layoutId;
        protected string _controlId;
        protected Control _control;

        protected SispacXmlLayout _lyt;
        #endregion

        public SetUrl()
        {
        }

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {

            _param = 5;
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));

            _controlId = Utils.BAToString((byte[])_parametri.GetValue(_param++));
            _url = Utils.BAToString((byte[])_parametri.GetValue(_param++));

            _control = null;
            String tmpDir = String.Empty;

            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);


            // An unknown id gives null. That fails the WebBrowser type test below and ends in the
            // same exception as a control of the wrong type.
            _control = (Control)_lyt.ControlsHashtable[_controlId];

            if (_control is WebBrowser)
            {
                // Only one placeholder kind is expanded, so when %TEMP% is present any %HOME%
                // stays as written. %TEMP% becomes the DIR_TEMP_CLI_GRAF environment variable and
                // %HOME% becomes the local path parameter.
                if (_url.Contains(TEMP))
                {
                    tmpDir = System.Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                    _url = _url.Replace(TEMP, tmpDir);
                }
                else if (_url.Contains(HOME))
                {
                    tmpDir = SIOParameter.PathLocale;
                    _url = _url.Replace(HOME, tmpDir);
                }

                ((WebBrowser)_control).Url = new Uri(_url);
            }
            else
                throw new Exception("Chiamata SetUrl su oggetto " + _controlId + " non di tipo WebBrowser");
            // Success returns null rather than an OperationResult.
            return null;

        }
    }
}
