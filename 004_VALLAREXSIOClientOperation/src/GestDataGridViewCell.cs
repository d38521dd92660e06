/*
 * Writes a rectangular range of cells into a VALLAREXDataGridView on an open layout. The message's
 * byte-array parameters, starting at index 4, give the layout and control ids, the 1-based first
 * and last cell coordinates, a one-character separator, and separator-joined lists of values, back
 * colours, fore colours and images. Each value is reformatted with the display format of the grid
 * field for its column, cycling from the first to the last column. The whole range is then handed
 * to SetValueCellRange in one call.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Layout;

using VALLAREX.Windows.Forms;
using VALLAREX.Configuration;


namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for GestDataGridViewCell.
	/// </summary>
	public class GestDataGridViewCell: Operation
	{
		#region Attributi

		protected System.Array _parametri;
		protected string[]     _valore;
		protected string[]     _immagine;
		protected string[]     _foreColor;
		protected string[]     _backColor;

		protected string _layoutId;
		protected string _controlId;
		protected string _rigaPrimaCella;
		protected string _colonnaPrimaCella;
		protected string _rigaUltimaCella;
		protected string _colonnaUltimaCella;
		protected string _separatore;
		protected string _valoreParam;
		protected string _backColorParam;
		protected string _foreColorParam;
		protected string _immagineParam;
		
		
		protected string _tmpVal;
		protected VALLAREXDataGridView _dgv;
		protected SispacField     _sf;

		protected int _first;
		protected int _last;
		protected int _currCol;
		protected int _par;

		protected SispacXmlLayout    _lyt;
		protected System.Windows.Forms.Control _control;

		#endregion

		public GestDataGridViewCell()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// Parameter cursor: slots 0 to 3 are not read here, and each GetValue(_par++) moves to
			// the next slot. The image list, in slot 14, is read without incrementing.
			_par = 4;
			
			_parametri      = (System.Array)pMessage.GetParameter("pParameter").Value;
			_layoutId       = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_controlId      = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			
			_rigaPrimaCella    = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_colonnaPrimaCella = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_rigaUltimaCella   = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_colonnaUltimaCella= Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			
			_separatore     = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_valoreParam    = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_backColorParam = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_foreColorParam = Utils.BAToString((byte[])this._parametri.GetValue(_par++));
			_immagineParam  = Utils.BAToString((byte[])this._parametri.GetValue(_par));
			
			_lyt   = (SispacXmlLayout)SispacLayoutManager.GetLayout( _layoutId );
			_control = (System.Windows.Forms.Control)this._lyt.ControlsHashtable[_controlId];

			if ( _control is VALLAREXDataGridView)
			{
				_dgv = (VALLAREXDataGridView)_control;
			}
			else
			{
				// Only a VALLAREXDataGridView can receive cell ranges.
				throw new Exception("Errore chiamata GestDataGridViewCell: il campo " + _controlId + " non è una datagridview");
			}
            

			// char.Parse requires the separator to be exactly one character, otherwise it throws;
			// the four lists are split independently, so their lengths may differ.
			_valore    = _valoreParam.Split(char.Parse(_separatore));
			_immagine  = _immagineParam.Split(char.Parse(_separatore));
			_foreColor = _foreColorParam.Split(char.Parse(_separatore));
			_backColor = _backColorParam.Split(char.Parse(_separatore));
			
			
			// Columns become zero-based indexes into _dgv.Fields; rows stay as strings and only
			// pass through to SetValueCellRange.
			_first = int.Parse(_colonnaPrimaCella)-1;
			_last  = int.Parse(_colonnaUltimaCella)-1;

			_tmpVal = string.Empty;
			_currCol = _first;
			// Values fill the range row by row: _currCol walks from _first to _last and then wraps
			// back. Example: columns 2 to 4 give _first 1 and _last 3, so six values use fields 1,
			// 2, 3, 1, 2, 3.
			for (int i=0; i<_valore.Length; i++)
			{
				_sf = (SispacField)_dgv.Fields[_currCol];
				
				_tmpVal = _valore[i];
				
				// The <<NULL>> marker, in any case, and empty strings are left as they are instead
				// of being formatted.
				if ( !_tmpVal.ToUpper().Equals("<<NULL>>") && !_tmpVal.Equals(string.Empty) )
				{
					//Le stringhe di input arrivano in rappresentazione display e devono essere formattate secondo i parametri dei tipo campo
					_tmpVal = Utils.BAToString(SIOConversion.CobolToDisplayFormat(_sf,Utils.StringToBA(_tmpVal)));
					_valore[i] = _tmpVal;
				}
				
				if (( _currCol = _currCol + 1) > _last)
				{
					_currCol = _first;
				}
			}

			// The original 1-based coordinate strings are passed, not _first/_last, and the
			// formatted values have replaced the raw ones in _valore.
			_dgv.SetValueCellRange(_rigaPrimaCella,_colonnaPrimaCella,_rigaUltimaCella,_colonnaUltimaCella,SIOParameter.PathImg,_valore,_immagine,_foreColor,_backColor);

			return null;
		}
	}
}
