/*
 * Adds one column description to the grid definition kept in shared static InfoGrid state, one
 * message per column. The call for the first column, when _currCol is 1, clears the previous grid.
 * Each call appends a ColInfo and advances _currCol, so columns must arrive in order.
 */
using System;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Layout;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for InfoGridCol.
	/// </summary>
	public class InfoGridCol : InfoGrid
	{
		public InfoGridCol()
		{
		}


		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Azzeramento variabili di stato per nuova INFOGRID
			if ( InfoGrid._currCol == 1 )
			{
				EmptyGrid();
			}
			
			// Parametri
			string dtype, di;
			int len;
			string img;
            System.Array _parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
				
			dtype = Utils.BAToString((byte[]) _parametri.GetValue(6));
			di = Utils.BAToString((byte[]) _parametri.GetValue(7));
			len = Utils.BAToInt((byte[]) _parametri.GetValue(8), true);
			img = Utils.BAToString((byte[]) _parametri.GetValue(9));

			
			// Only names recognised as images get the image folder prefix.
			if (!img.Equals("") && Utils.IsImage(img))
			{
				string path = SIOParameter.PathImg;
				img = path + "\\" + img;
			}

			// Se il tipo campo e' data
			if ( len<20 && dtype.Equals("03") )
			{
				// Widens the column to at least 20, so a length of 8 becomes 20 while 25 stays 25.
				len = 20;
			}

			InfoGrid.ColInfo colonna = new InfoGrid.ColInfo(dtype, di, len, img);
			InfoGrid._colInfo.Add(colonna);
			
			InfoGrid._currCol++;

			this._result  = new OperationResult();
			return _result;
		}
	}
}
