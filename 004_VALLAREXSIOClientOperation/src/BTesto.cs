/*
 * Opens a text window for a local file and returns its output through the parameter array. Slot 3
 * holds an option, slot 4 the file name without path and slot 5 the local file name. In graphic
 * mode slot 5 is used as the path as it is; otherwise it is appended with a backslash to
 * FrameworkPath, or to PathLocale when FrameworkPath is null or empty. A non-empty string from
 * Show overwrites slot 3, so that slot carries the option in and the result out.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
    public class BTesto : Operation
    {

        #region [Attributes]

        protected IOperationResult _result;

        #endregion

        #region [Constructors]

        public BTesto()
        {
        }

        #endregion

        #region [Public Methods]

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Stops the inherited display timer so it cannot fire while the text window is open.
            if (_displayTimer != null && _displayTimer.Enabled)
            {
                _displayTimer.Stop();
            }
            _result = new OperationResult();
            Array _parametri = (Array)pMessage.GetParameter("pParameter").Value;

            string _option = Utils.BAToString((byte[])_parametri.GetValue(3));
            string fileNameWthoutPath = Utils.BAToString((byte[])_parametri.GetValue(4));
            string _localFileName = Utils.BAToString((byte[])_parametri.GetValue(5));
            bool _editMode = false;
            // Equals is ordinal and case-sensitive, so only the exact string "A" coming out of
            // BAToString turns edit mode on; anything else, "a" included, leaves it off.
            if (_option.Equals("A"))
            {
                _editMode = true;
            }
            else
            {
                _editMode = false;
            }
            String wPath;
            if (SIOParameter.IsGraphic)
            {
                wPath = _localFileName;
            }
            else
            {
                wPath = SIOParameter.FrameworkPath;
                if (wPath == null || wPath.Equals(string.Empty))
                {
                    wPath = SIOParameter.PathLocale;
                }
                wPath = wPath + "\\" + _localFileName;
            }
            SIOTesto testo = new SIOTesto(fileNameWthoutPath, wPath, _editMode);
            _layout = new SispacLayout(_project, "SispacRender", "", null);
            _render = RenderFactory.GetRender(_layout);
            // Owner and font are set only when a render is found; without one the window is shown
            // without them.
            if (_render != null)
            {
                if (!SIOParameter.SoldeBexLight)
                {
                    ((SispacMainRender)_render).DisplayLinea24Msg("");
                }
                testo.SetOwner(((SispacRender)(SispacMainRender)_render)._mainForm.Owner);
                testo.SetFont(SIOParameter.ActualRenderingFont);
            }
            string result = testo.Show();
            // An empty result leaves slot 3 holding the option bytes it came in with.
            if (!result.Equals(""))
            {
                _parametri.SetValue(Utils.StringToBA(result), 3);
            }
            return _result;
        }

        #endregion

    }
}
