/*
 * Sets the border style of a cell, a whole row or a whole column in a grid control found by layout
 * id and control id. Slots 4 to 8 of pParameter carry the layout id, control id, 1-based row,
 * 1-based column and style text; a row or column of 0 becomes -1 and widens the target.
 * VALLAREXDataGridView and VALLAREXDataGridBis controls are styled, summary variants and
 * VALLAREXDataGrid pass without change, and any other control raises an exception.
 */
using System;
using VALLAREX.SIO.Client.Libraries;
using VALLAREX.SIO.Client.Libraries.Delegates;
using VALLAREX.SIO.Client.Libraries.Messages;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;
using System.Resources;

namespace VALLAREX.SIO.Client.Operation
{
	public class GestDataGridViewCellBorderStyle : Operation
	{
		protected Array _parametri;
		protected string _layoutId;
		protected string _controlId;
		protected string _sRigaCella;
		protected string _sColonnaCella;
		protected string _sValoreBorderStyle;
		
		protected int _iRigaCella;
		protected int _iColonnaCella;
		
		protected int _currCol;
		protected int _par;
		
		protected VALLAREXDataGridView _dgv;
		protected VALLAREXDataGrid _dg;
		protected VALLAREXDataGridBis _dgBis;
		protected SispacField _sf = null;

		protected SispacXmlLayout _lyt;
		protected Control _control;

		public GestDataGridViewCellBorderStyle()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage ) 
		{
			// Reading starts at slot 4 and _par advances after each read, so the five values come
			// from slots 4 to 8.
			_par = 4;
			_parametri = (Array) pMessage.GetParameter( "pParameter" ).Value;
			_layoutId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
			_controlId = Utils.BAToString((byte[])_parametri.GetValue(_par++));
			_sRigaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
			_sColonnaCella = Utils.BAToString((byte[])_parametri.GetValue(_par++));
			_sValoreBorderStyle = Utils.BAToString((byte[])_parametri.GetValue(_par++));
			
			_lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId); 
     	    // If the lookup yields null, it fails every type test below and ends in the exception.
     	    _control = (Control)_lyt.ControlsHashtable[_controlId]; 
			
			// VALLAREXDataGridBis is checked before the other types, so that a control of that
			// type is assigned to _dgBis.
			if(_control is VALLAREXDataGridBis)
			{
				_dgBis = (VALLAREXDataGridBis)_control;
			}
			else if(_control is VALLAREXDataGridView)
			{
				_dgv = (VALLAREXDataGridView)_control;
			}
			else if(_control is VALLAREXDataGrid)
			{
				_dg = (VALLAREXDataGrid)_control;
			}
			else
			{
				throw(new Exception("Errore chiamata GestDataGridViewCellBorderStyle: il campo " + _controlId + " del formato " + _layoutId + " non è una datagridview\n"));
			}
			
			// Host indexes are 1-based, so 0 maps to -1, the marker for a whole row or a whole
			// column. int.Parse throws FormatException on non-numeric text.
			_iRigaCella = int.Parse(_sRigaCella) - 1;
			_iColonnaCella = int.Parse(_sColonnaCella) - 1;
			
			
			if(_control is VALLAREXDataGridViewSummary || _control is VALLAREXDataGridBisSummary)//Non faccio nulla per i determinati controlli previsti dalle 2 righe
			{
			}
			else if(_control is VALLAREXDataGridView && !(_control is VALLAREXDataGridViewSummary))
			{
                // Row "0" with column "3" calls SetColCellBorder(2, style), and row "5" with
                // column "0" calls SetRowCellBorder(4, style). Anything else, including both "0",
                // goes to SetCellBorder with the two converted indexes.
                if (_iRigaCella == -1 && _iColonnaCella != -1)
                    _dgv.SetColCellBorder(_iColonnaCella, _sValoreBorderStyle);
                else if (_iRigaCella != -1 && _iColonnaCella == -1)
                    _dgv.SetRowCellBorder(_iRigaCella, _sValoreBorderStyle);
                else
                    _dgv.SetCellBorder(_iRigaCella, _iColonnaCella, _sValoreBorderStyle);
			}
			else if(_control is VALLAREXDataGrid && !(_control is VALLAREXDataGridViewSummary) && !(_control is VALLAREXDataGridBisSummary))//Non faccio nulla per i determinati controlli previsti dalle 2 righe
			{}
			else if(_control is VALLAREXDataGridBis)
			{
				// The same row, column or cell choice as for VALLAREXDataGridView is applied to
				// the VALLAREXDataGridBis control.
				if(_iRigaCella == -1 && _iColonnaCella != -1)
					_dgBis.SetColCellBorder(_iColonnaCella, _sValoreBorderStyle);
				else if(_iRigaCella != -1 && _iColonnaCella == -1)
					_dgBis.SetRowCellBorder(_iRigaCella, _sValoreBorderStyle);
				else
					_dgBis.SetCellBorder(_iRigaCella, _iColonnaCella, _sValoreBorderStyle);
			}

			// The change is made directly on the control, and the caller receives null instead of
			// an operation result.
			return null;
        }
	}
}
