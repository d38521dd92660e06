/*
 * Inserts, deletes or replaces a row of a data grid that lives in a layout already known to
 * SispacLayoutManager, driven by the parameter array. Slots 4 to 7 give the layout id, control id,
 * separator and operation code, and the control must be a VALLAREXDataGrid or an exception is
 * thrown. Code "I" skips slot 8 and reads the row image from slot 9, "C" reads a one-based row
 * number from slot 8, and "M" reads the row number from slot 8 and the image from slot 9. Row
 * images are split on the separator, and numeric columns go through FormatNumericValue before
 * reaching the grid. Any other code changes nothing, and null is always returned.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using VALLAREX.Windows.Forms;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestRow : Operation
    {
        #region [Attributes]

        protected Array _parametri;
        protected VALLAREXDataGrid _dg;
        /// <summary>
        /// Row values after splitting; index i lines up with grid column i, which is what
        /// IsNumCol(i) checks.
        /// </summary>
        protected string[] _split;
        protected string _layoutId = string.Empty;
        protected string _controlId = string.Empty;
        protected string _separatore = string.Empty;
        protected string _tipoOperazione = string.Empty;
        protected string _imgRow = string.Empty;
        protected string _numRow = string.Empty;
        protected SispacXmlLayout _lyt;
        #endregion

        #region [Public Methods]

        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            // Reading starts at slot 4; slots before it are not used by this command.
            int pos = 4;
            this._parametri = (Array)pMessage.GetParameter("pParameter").Value;
            _layoutId = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
            _controlId = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
            _separatore = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
            _tipoOperazione = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
            _imgRow = string.Empty;
            _numRow = string.Empty;

            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);
            if (_lyt.ControlsHashtable[_controlId] is VALLAREXDataGrid)
            {
                _dg = (VALLAREXDataGrid)_lyt.ControlsHashtable[_controlId];
            }
            else
            {
                throw new Exception("Errore chiamata GestRow: il campo " + _layoutId + " non è una datagrid");
            }
            switch (_tipoOperazione)
            {
                case "I":
                    // Slot 8 carries no data for an insert and is skipped, so the row image is
                    // read from slot 9 as in "M".
                    pos++;  // salta la riga
                    _imgRow = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
                    // One trailing separator is dropped so Split does not yield an empty last
                    // value; e.g. "12;ab;" with ";" gives ["12","ab"].
                    if (_imgRow.EndsWith(_separatore))
                    {
                        _imgRow = _imgRow.Substring(0, _imgRow.Length - 1);
                    }
                    // char.Parse requires the separator to be exactly one character; any other
                    // length throws FormatException.
                    _split = _imgRow.Split(char.Parse(_separatore));
                    // gestisce il formato dei campi in input
                    for (int i = 0; i < _split.Length; i++)
                    {
                        // Only columns the grid reports as numeric are reformatted; text columns
                        // are added as received.
                        if (_dg.IsNumCol(i))
                        {
                            // è una colonna numerica evito il 'conversion format'
                            _split[i] = FormatNumericValue(_split[i]);
                        }
                    }
                    _dg.AddRow(_split);
                    break;
                case "C":
                    _numRow = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
                    // The row number arrives one-based while the grid is zero-based, so "3"
                    // removes index 2; int.Parse throws on non-numeric text.
                    _dg.RemoveRow(int.Parse(_numRow) - 1);
                    break;
                case "M":
                    // modifica
                    _numRow = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
                    _imgRow = Utils.BAToString((Byte[])_parametri.GetValue(pos++));
                    if (_imgRow.EndsWith(_separatore))
                    {
                        _imgRow = _imgRow.Substring(0, _imgRow.Length - 1);
                    }
                    _split = _imgRow.Split(char.Parse(_separatore));

                    // gestisce il formato dei campi in input
                    for (int i = 0; i < _split.Length; i++)
                    {
                        if (_dg.IsNumCol(i) && _split[i] != null)
                        {
                            // è una colonna numerica evito il 'conversion format'
                            _split[i] = FormatNumericValue(_split[i]);
                        }
                    }

                    // Same one-based to zero-based shift as for deletion; the split values replace
                    // the row at that index.
                    _dg.UpdateRow(int.Parse(_numRow) - 1, _split);
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Turns one numeric cell value into display form by describing it as a SispacField with
        /// the fixed properties set below and passing it through
        /// SIOConversion.CobolToDisplayFormat.
        /// </summary>
        protected string FormatNumericValue(string pValue)
        {

            SispacField field = new SispacField();
            // The field length is taken from the value itself, so StringToBA is asked for exactly
            // as many bytes as the text received.
            field.Len = pValue.Length;
            field.Chiusura = 0;
            field.Tipo = 4;
            field.Specie = 1;
            field.Segno = 0;
            field.Decimali = 0;
            field.Attributo = 0;
            field.TabF = new string('N', 35);
            string tmpValue = Utils.BAToString(SIOConversion.CobolToDisplayFormat(field, Utils.StringToBA(pValue, field.Len)));
            return tmpValue;

        }

        #endregion
    }
}
