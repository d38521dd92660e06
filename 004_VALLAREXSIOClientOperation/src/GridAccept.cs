/*
 * Runs an accept on one cell of a grid view and returns the edited value, the key pressed and any
 * navigation request through the parameter array. After the display timer is stopped and the main
 * render processes pending messages, slot 3 gives the key, 4 the layout id, 5 the grid field name,
 * and 6 and 7 the one-based row and column. The cell's current text is the starting value, and the
 * last slot is parsed as the end-call block. The XML render's Accept edits value and key by
 * reference and may name a new field and layout; if so, a 78-character message is built for the
 * end-call block. The value then goes back in COBOL format to slot 8, the key to slot 3, and the
 * cell is redisplayed in display format.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class GridAccept : Operation
    {

        #region [Constants]

        protected const Int32 PAR_LEN = 4;

        #endregion

        #region [Attributes]

        protected string _acceptField;

        protected SispacField _inputField;

        protected string _inputValue = "";

        protected Int32 _inputKey;

        protected Array _parametri;

        protected SispacField _field;

        protected System.Windows.Forms.Control _input;

        protected Byte[] _tmpValue;

        protected string _layoutId;

        protected string _newField;

        protected string _newLayout;

        protected string _filler;

        protected string _colPressed;

        protected string _rowPressed;

        protected string _msg;

        protected string _sender;

        protected Int32 _fieldNameLength;

        protected Int32 _layoutNameLength;

        protected Int32 _argLength;

        /// <summary>
        /// Read cursor over the parameter array; it starts at 3 and advances by one on each read.
        /// </summary>
        protected Int32 _paramPos;

        /// <summary>
        /// Row and column are kept one-based as received; every grid access subtracts one.
        /// </summary>
        protected Int32 _row;

        protected Int32 _col;

        #endregion

        #region [Public Methods]

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            if (_displayTimer != null && _displayTimer.Enabled)
            {
                _displayTimer.Stop();
            }
            // The main render is used here only to process pending messages; _render is replaced
            // by the layout's own render before Accept.
            _render = RenderFactory.GetMainRender();
            if (_render != null && (_render as SispacMainRender) != null)
            {
                ((SispacMainRender)_render).ProcessMessage(false);
            }

            _paramPos = 3;
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            // The post-increments make these five reads take slots 3 to 7 in order.
            _inputKey = Utils.BAToInt((Byte[])_parametri.GetValue(_paramPos++), true);
            _layoutId = Utils.BAToString((Byte[])_parametri.GetValue(_paramPos++));
            _acceptField = Utils.BAToString((Byte[])_parametri.GetValue(_paramPos++));
            _row = Utils.BAToInt((Byte[])_parametri.GetValue(_paramPos++), true);
            _col = Utils.BAToInt((Byte[])_parametri.GetValue(_paramPos++), true);

            _layout = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            _input = (System.Windows.Forms.Control)((SispacXmlLayout)_layout).ControlsHashtable[_acceptField];
            // A null cell value starts the accept from an empty string instead of calling ToString
            // on null.
            if (((VALLAREXDataGridView)_input).Rows[_row - 1].Cells[_col - 1].Value != null)
            {
                _inputValue = ((VALLAREXDataGridView)_input).Rows[_row - 1].Cells[_col - 1].Value.ToString();
            }
            else
            {
                _inputValue = "";
            }
            _inputField = (SispacField)_layout.GetField(_acceptField);
            // The end-call block is always taken from the last slot, whatever the array length.
            SIOEndCall.Parse((Byte[])_parametri.GetValue(_parametri.Length - 1));
            _newField = "";
            _newLayout = "";
            _render = RenderFactory.GetRender(_layout);
            ((SispacXmlRender)_render).SetCurrentCell(_col - 1, _row - 1);
            ((SispacXmlRender)_render).Accept(
                (SispacXmlLayout)_layout,
                ref _inputField,
                ref _inputValue,
                ref _inputKey,
                ref _newField,
                ref _newLayout);

            _filler = string.Empty;
            _colPressed = string.Empty;
            _rowPressed = string.Empty;

            // An empty _newField after Accept means no navigation target was returned, and the
            // end-call message is left as parsed.
            if (!_newField.Equals(string.Empty))
            {
                _msg = string.Empty;
                // inizializza la send_mhs
                _sender = ((SispacXmlRender)_render).GetControlSender();
                // With no sender recorded, no message is built even though a new field was
                // returned.
                if (!_sender.Equals(string.Empty))
                {
                    if (_sender.Equals("VALLAREXButton"))
                    {
                        // Each kind of sending control gets its own fixed 18-character header;
                        // unknown senders get the last one below.
                        _msg = "<<#$#00010000#$#>>";
                    }
                    else if (_sender.Equals("VALLAREXTabControl"))
                    {
                        _msg = "<<#$#00020000#$#>>";
                    }
                    else if (_sender.StartsWith("VALLAREXDataGrid"))
                    {
                        _msg = "<<#$#00030000#$#>>";
                        // Pressed column and row are sent one-based; e.g. column index 2 becomes
                        // "3" and then "0003" after zero padding.
                        _colPressed = (((SispacXmlRender)_render).DataGridColPressed + 1).ToString();
                        _rowPressed = (((SispacXmlRender)_render).DataGridRowPressed + 1).ToString();
                        // When either pressed index is -1, the target layout and field are
                        // cleared, so they go out as blanks.
                        if (((SispacXmlRender)_render).DataGridColPressed > -1 &&
                            ((SispacXmlRender)_render).DataGridRowPressed > -1)
                        {
                            if (_colPressed.Length < 4)
                            {
                                _filler = new string('0', (4 - _colPressed.Length));
                                _colPressed = _filler + _colPressed;
                            }
                            if (_rowPressed.Length < 4)
                            {
                                _filler = new string('0', (4 - _rowPressed.Length));
                                _rowPressed = _filler + _rowPressed;
                            }
                        }
                        else
                        {
                            _newLayout = string.Empty;
                            _newField = string.Empty;
                        }
                    }
                    else
                    {
                        _msg = "<<#$#00000000#$#>>";
                    }
                    // Names are blank-padded to the lengths of the incoming layout and field slots
                    // (4 and 5); a name longer than its slot makes the count negative and the
                    // string constructor throws.
                    _layoutNameLength = ((Byte[])_parametri.GetValue(4)).Length;
                    _fieldNameLength = ((Byte[])_parametri.GetValue(5)).Length;
                    _filler = new string(' ', _layoutNameLength - _newLayout.Length);
                    _newLayout += _filler;
                    _filler = new string(' ', _fieldNameLength - _newField.Length);
                    _newField += _filler;
                    _msg = _msg + _newLayout + _newField + _colPressed + _rowPressed;
                    // The message is padded to exactly 78 characters; e.g. an 18-character header,
                    // 8-byte layout, 10-byte field and two 4-digit indexes give 44, so 34 spaces
                    // follow.
                    _filler = new string(' ', 78 - _msg.Length);
                    _msg += (_filler);
                    SIOEndCall.Messaggio = Utils.StringToBA(_msg);

                    // Only when TestSioEndCall accepts the first byte of the last slot is the
                    // rebuilt block written back; otherwise Messaggio is set but the slot keeps
                    // its old bytes.
                    if (Utils.TestSioEndCall(((Byte[])_parametri.GetValue(_parametri.Length - 1))[0]))
                    {
                        _parametri.SetValue(
                            SIOEndCall.WriteSioEndCall((Byte[])_parametri.GetValue(_parametri.Length - 1)),
                            _parametri.Length - 1);
                    }

                }
            }

            // The column's field definition drives both the COBOL conversion of the reply and the
            // display conversion of the cell.
            _field = (SispacField)((VALLAREXDataGridView)_input).Fields[_col - 1];
            _tmpValue = SIOConversion.AcceptToCobolFormat(_field, Utils.StringToBA(_inputValue));
            _inputValue = Utils.BAToString(_tmpValue);

            // Slot 8 is blank-padded to its incoming length; a longer converted value is stored at
            // full length without truncation.
            _argLength = ((Byte[])_parametri.GetValue(8)).Length;
            if ((_argLength - _inputValue.Length) > 0)
            {
                _filler = new string(' ', _argLength - _inputValue.Length);
            }
            else
            {
                _filler = string.Empty;
            }
            _inputValue += _filler;
            _parametri.SetValue(Utils.StringToBA(_inputValue), 8);

            // The key is written back at the original width of slot 3.
            _parametri.SetValue(Utils.IntToBA(_inputKey, ((Byte[])_parametri.GetValue(3)).Length), 3);

            if (((VALLAREXDataGridView)_input).CurrentCell != null)
            {
                ((VALLAREXDataGridView)_input).CurrentCell.Selected = false;
            }

            // rendo in formato display il valore appena accettato
            Byte[] _outputValue;
            // Any failure while reformatting the cell, such as a null value, is ignored so the
            // slots already written are still returned.
            try
            {
                _outputValue = Utils.StringToBA(((VALLAREXDataGridView)_input).Rows[_row - 1].Cells[_col - 1].Value.ToString());
                _outputValue = SIOConversion.AcceptToDisplayFormat(_field, _outputValue);
                ((VALLAREXDataGridView)_input).Rows[_row - 1].Cells[_col - 1].Value = Utils.BAToString(_outputValue);
                
            }
            catch { }

            return _result;
        }
        #endregion

    }
}
