/*
 * Receives a datagrid one row per call. After the last row it writes the whole grid to an XML file
 * and asks the layout's render to build the grid from it. Each call splits its delimited value
 * string into the shared static _colValue list. On the first row it resizes the column widths in
 * _colInfo to fill the DataGrid's width. On the row whose counter equals _numRow it writes the
 * file, calls InitializeDataGrid and resets the counters to 1. The static counters carry progress
 * between calls, so rows must arrive in order.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	[Serializable]
	public class InfoGridRow: InfoGrid
	{

		public InfoGridRow()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			_result = new OperationResult();		

			Cursor.Current = Cursors.WaitCursor;

			/////////////////////////////////////////////////////////////////////////
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;

			String lProject      = Utils.BAToString((byte[])lParameter.GetValue(4));
			String lDatagridName = Utils.BAToString((byte[])lParameter.GetValue(5));
			String lRowDelim     = Utils.BAToString((byte[])lParameter.GetValue(6));

			String lValues     = Utils.BAToString((byte[])lParameter.GetValue(7)); 

			string lCurrValue = "";
			int lStart = 0;

			// A value is stored only when a delimiter follows it. With the delimiter ; the text
			// A;B; gives A and B, while A;B gives only A.
			for (int nchar = 0 ; nchar < lValues.Length ; nchar++)
			{
				lCurrValue = lValues.Substring(nchar, 1);

				if (lCurrValue.Equals(lRowDelim)) 
				{
					string lValue = lValues.Substring(lStart, nchar - lStart);
					_colValue.Add(lValue);
					lStart = nchar + 1;
				}
			}

			if (_currRow == 1)
			{
				////////////
				//// Prendo le informazioni sulla DataGrid UTILIZZATA i corrispondeneti ILayout/Render 
				////////////

				SispacXmlLayout lSispacLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lProject);
				if (lSispacLayout.ExternalContainer != null)
				{
					SispacXmlLayout lSispacExternalLayout = (SispacXmlLayout) lSispacLayout.ExternalContainer;
				}

				DataGrid lDataGrid = null; 
				lDataGrid = (DataGrid) lSispacLayout.ControlsHashtable[lDatagridName]; 

				///////////////////////////////////////////////////////
				//// Determino prima qaunt'è lo spazio disponibile per disporre le colonne 
				///////////////////////////////////////////////////////
				 
				int lColWidthSum    = 0;
				// Non-button widths count Dim characters of lCharWidth (10) units each, while
				// buttons add their Dim directly. lNonBtnCnt counts the columns that can be
				// resized.
				int lNonBtnCnt      = 0; 				
				int lCharWidth      = 10;
			
				ColInfo lColInfo;
				for (int idCol = 0; idCol < _colInfo.Count; idCol++) 
				{
					lColInfo = (ColInfo) _colInfo[idCol];
					if (lColInfo.Type.Equals(BUTTONCOL)) 
						lColWidthSum += lColInfo.Dim;
					else
					{
						lColWidthSum += lColInfo.Dim * lCharWidth;
						lNonBtnCnt++;
					}
				}
			
				int lFreeSpace;
				if (lDataGrid.RowHeadersVisible)
					lFreeSpace = lDataGrid.Width - lDataGrid.RowHeaderWidth - lColWidthSum;
				else 
					lFreeSpace = lDataGrid.Width - lColWidthSum;

				int lIncrement;
				int lExtraIdx;
				int i;

				// Lo spazio della griglia è superiore a quello che mi serve, 
				// devo allargare le colonne per occupare quello spazio 
				if (lFreeSpace > 0) 
				{
					// Growth is computed per column in whole characters, and the leftover
					// characters go to the first non-button column only. Example: width 500 with
					// columns C Dim 10, N Dim 5 and B Dim 40 gives a sum of 190 and free space of
					// 310. The increment is 310/2/10 = 15 and the remainder 10/10 = 1, giving
					// widths 26 and 20, which sum back to 500.
					lIncrement = lFreeSpace / lNonBtnCnt / lCharWidth;
					if ((lIncrement * lNonBtnCnt * lCharWidth) < lFreeSpace)
						lExtraIdx = (lFreeSpace - (lIncrement * lNonBtnCnt * lCharWidth)) / lCharWidth;
					else
						lExtraIdx = 0;						

					for (i = 0; i < _colInfo.Count; i++) 
					{
						lColInfo = (ColInfo) _colInfo[i];
						if (!lColInfo.Type.Equals(BUTTONCOL)) 
						{
							lColInfo.Dim += lIncrement + lExtraIdx;
							lExtraIdx = 0;
						}
					}					 
				}
				// Lo spazio della griglia è inferiore a quello che mi serve, 
				// devo ridurre le colonne necessarie ad occupare quello spazio 
				else if (lFreeSpace < 0)
				{
					// Shrinking mirrors the growth path on the absolute shortfall. Width 150 with
					// the same columns gives a shortfall of 40, an increment of 2 and no
					// remainder, so the widths become 8 and 3.
					lFreeSpace = Math.Abs( lFreeSpace );

					lIncrement = lFreeSpace / lNonBtnCnt / lCharWidth;
					if ((lIncrement * lNonBtnCnt * lCharWidth) < lFreeSpace)
						lExtraIdx = (lFreeSpace - (lIncrement * lNonBtnCnt * lCharWidth)) / lCharWidth;
					else
						lExtraIdx = 0;						

					for (i = 0; i < _colInfo.Count; i++) 
					{
						lColInfo = (ColInfo) _colInfo[i];
						if (!lColInfo.Type.Equals(BUTTONCOL)) 
						{
							lColInfo.Dim -= lIncrement + lExtraIdx;
							lExtraIdx = 0;
						}
					}						
				}
			}

			
			// When _numRow is 1, the resize and the file write both happen in the same call.
			if (_currRow == _numRow) 
			{
				/////////////////////////////////////////////////////////////////
				/// Write the File that will store this temporary XmL Document
				/////////////////////////////////////////////////////////////////	
				string lPathDatagrid = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
				// The folder comes from the DIR_TEMP_CLI_GRAF environment variable, and its
				// datagrid subfolder is created if it is absent.
				if (!Directory.Exists(lPathDatagrid + "\\datagrid"))
				{
					Directory.CreateDirectory(Path.Combine(lPathDatagrid, "datagrid"));
				}

				String lFilePath = lPathDatagrid + "\\datagrid\\" + lDatagridName + ".xml";
				// The name check runs before any delete, so a name that resolves outside the
				// datagrid folder throws ArgumentException and touches no file.
				if (!IsInsideFolder(lFilePath, lPathDatagrid + "\\datagrid"))
				{
					throw new ArgumentException("Nome datagrid non valido: " + lDatagridName);
				}
				if (File.Exists(lFilePath))
				{
					File.Delete(lFilePath);
				}

				XmlTextWriter lTextWriter = new XmlTextWriter(lFilePath, Encoding.Default );
				lTextWriter.Formatting = Formatting.Indented;
				lTextWriter.WriteStartDocument(true);
				// The root DataSet1 holds one ColumnsInfo element per column (tipo, titolo,
				// dimensione, info) and then one Rows element per row. These are the same table
				// names InfoChart reads.
				lTextWriter.WriteStartElement("DataSet1");
		
				for (int i = 0; i < _colInfo.Count; i++) 
				{
					ColInfo lColInfo = (ColInfo) _colInfo[i];
					lTextWriter.WriteStartElement ("ColumnsInfo");
					lTextWriter.WriteElementString ("tipo", lColInfo.Type);
					lTextWriter.WriteElementString ("titolo", lColInfo.Title);
					// Shrinking can push a width below zero; such a width is written as 0.
					if (lColInfo.Dim < 0) 
						lColInfo.Dim = 0;
					lTextWriter.WriteElementString ("dimensione", XmlConvert.ToString( lColInfo.Dim ));
					lTextWriter.WriteElementString ("info", lColInfo.Info);
					lTextWriter.WriteEndElement();
				}

				// idCol runs through _colValue across all rows, so values must be stored row by
				// row: with 3 columns, row 2 uses entries 3 to 5. idRow is the column index and
				// names the elements Col0, Col1 and so on.
				int idCol = 0;
				int idRow = 0;

				try 
				{
					SispacField lField = new SispacField();

					//////////////////////////////////////////////////////////////
					/// Writhe Datarows
					//////////////////////////////////////////////////////////////
					for (int i = 0; i < _numRow; i++) 
					{
						lTextWriter.WriteStartElement("Rows");

						for (; idRow < _numCol; ++idRow) 
						{
							ColInfo lColInfo = (ColInfo) _colInfo[idRow];
							// Numeric and decimal columns go through
							// SIOConversion.CobolToDisplayFormat with a descriptor whose length is
							// the raw value's length. Decimal columns use two decimals and Segno
							// 1; numeric columns use no decimals.
							if (lColInfo.Type.Equals(NUMCOL)) 
							{
								lField.Len = _colValue[idCol].ToString().Length;
								lField.Chiusura = 0;
								lField.Tipo = 4;
								lField.Specie = 1;
								lField.Segno = 0;
								lField.Decimali = 0;
								lField.Attributo = 0;
								lField.TabF = "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN";
								
								String lValue = Utils.BAToString(SIOConversion.CobolToDisplayFormat(lField, Utils.StringToBA( (String) _colValue[idCol] , lField.Len )));
								lTextWriter.WriteElementString("Col" + idRow, lValue);
							} 
							else if (lColInfo.Type.Equals(DECCOL)) 
							{
								lField.Len = _colValue[idCol].ToString().Length;
								lField.Chiusura = 0;
								lField.Tipo = 4;
								lField.Specie = 2;
								lField.Segno = 1;
								lField.Decimali = 2;
								lField.Attributo = 0;
								lField.TabF = "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN";

								String lValue = Utils.BAToString(SIOConversion.CobolToDisplayFormat(lField, Utils.StringToBA( (String) _colValue[idCol] , lField.Len )));
								lTextWriter.WriteElementString("Col" + idRow, lValue);
							} 
							else 
							{
								lTextWriter.WriteElementString("Col" + idRow, _colValue[idCol].ToString() );
							}
							idCol++;
						}

						idRow = 0;

						lTextWriter.WriteEndElement();
					}
				} 
				catch 
				{
					// On failure the counters go back to 1 so the next call starts a new grid. The
					// writer is still closed by the finally block.
					Cursor.Current = Cursors.Default;
					_currCol = 1;
					_currRow = 1;
					throw;
				} 
				finally 
				{
					lTextWriter.Flush();
					lTextWriter.Close();
				}

				SispacXmlLayout lLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lProject);
				SispacXmlRender lRender = (SispacXmlRender) RenderFactory.GetRender((ILayout) lLayout);
				// The writer is already closed here, so the file on disk is complete by the time
				// InitializeDataGrid is called.
				lRender.InitializeDataGrid(lLayout, lDatagridName);

				Cursor.Current = Cursors.Default;								

				_currCol = 1;
				_currRow = 1;
			}
			else
			{
				_currRow++;
			}

			return _result;			
		}


		private static bool IsInsideFolder(string pFilePath, string pFolder)
		{
			string lFolder = Path.GetFullPath(pFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
			return Path.GetFullPath(pFilePath).StartsWith(lFolder, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Calcolo lo spazio che occupano le prime 'n' colonne della lista considerando che le colonne 
		/// di Tipo BUTTONCOL occupano solo lo spazio della scritta
		/// </summary>
		protected int ColWidthSum (ArrayList pColInfo) {

			// Uses the same weighting as the inline sum in ExecuteCommand: a C column of Dim 10
			// plus a B column of Dim 40 gives 140.
			int lColWidthSum = 0;
			int charWidth = 10;
			ColInfo lColInfo;

			for (int idCol = 0; idCol < pColInfo.Count; idCol++) 
			{
				lColInfo = (ColInfo) pColInfo[idCol];
				if (lColInfo.Type.Equals(BUTTONCOL)) 
					lColWidthSum += lColInfo.Dim;
				else
					lColWidthSum += lColInfo.Dim * charWidth;
			}
			return lColWidthSum;
		}
	}
}
