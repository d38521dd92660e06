/*
 * Shows a list box built from the incoming parameter array and writes the chosen value back into
 * that array. Slot 4 gives the text, slot 5 the row list and the first two bytes of slot 3 an
 * integer, and the list box is built with the current rendering font. When a render is found, the
 * line-24 message is cleared (unless SoldeBexLight is set) and the dialog is given the main form's
 * owner. After Show returns, slot 3 is replaced by a space-filled buffer of its original length
 * that starts with the two-byte result, and the render is reset, redrawn and its keyboard buffer
 * emptied.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
    public class BLstBox : Operation
    {
        #region [Attributes]

        /// <summary>
        /// A new object is created on every call and returned as is; nothing in this class sets
        /// values on it.
        /// </summary>
        protected IOperationResult _result;

        #endregion

        #region [Constructors]

        public BLstBox()
        {
        }

        #endregion

        #region [Public Methods]

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Stops the inherited display timer so it cannot fire while the list box is shown.
            if (_displayTimer != null && _displayTimer.Enabled)
            {
                _displayTimer.Stop();
            }
            _result = new OperationResult();
            Array _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            string _text = Utils.BAToString(((byte[])_parametri.GetValue(4)));
            byte[] _elencoRig = (byte[])_parametri.GetValue(5);
            byte[] wArgin1 = (byte[])_parametri.GetValue(3);

            // Only the first two bytes of slot 3 are decoded, whatever its length; a slot 3
            // shorter than two bytes throws IndexOutOfRangeException here, before the size check
            // below is reached.
            byte[] wArgin = new byte[2];
            wArgin[0] = wArgin1[0];
            wArgin[1] = wArgin1[1];
            int _reqVis = Utils.BAToInt(wArgin, true);
            SIOListBox sioListBox = new SIOListBox(_text, _elencoRig, _reqVis, SIOParameter.ActualRenderingFont);
            _layout = new SispacLayout(_project, "SispacRender", "", null);
            _render = RenderFactory.GetRender(_layout);
            if (_render != null)
            {
                if (!SIOParameter.SoldeBexLight)
                {
                    ((SispacMainRender)_render).DisplayLinea24Msg("");
                }
                sioListBox.SetOwner(((SispacRender)(SispacMainRender)_render)._mainForm.Owner);
            }
            // Show returns the integer that becomes this command's output in slot 3.
            int _risult = sioListBox.Show();
            // The output buffer keeps slot 3's incoming length; e.g. a 10-byte slot comes back as
            // two result bytes followed by eight spaces (0x20).
            int _sizeArr = ((byte[])_parametri.GetValue(3)).Length;
            byte[] _res = new byte[_sizeArr];
            for (int i = 0; i < _res.Length; i++)
            {
                _res[i] = 0x20;
            }
            // The two-byte result needs at least two bytes of room; a smaller slot raises an
            // exception instead of a truncated reply.
            if (_sizeArr >= 2)
            {
                Byte[] _twoByte = Utils.IntToBA(_risult, 2);
                _twoByte.CopyTo(_res, 0);
                _parametri.SetValue(_res, 3);
            }
            else
            {
                throw new Exception("Dimensione errata parametro di ritorno della listbox");
            }
            ((SispacMainRender)_render).ResetInvalidateArea();
            ((SispacRender)(SispacMainRender)_render).Show(null);
            ((SispacMainRender)_render).EmptyKeyboardBuffer();
            // The reply data travels in the parameter array, not in this result object.
            return _result;
        }

        #endregion

    }
}
