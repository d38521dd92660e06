/*
 * Builds a chart on a layout from a datagrid XML file stored under the local datagrid folder.
 * ExecuteCommand checks that the file name stays inside that folder and that the file exists, then
 * loads it into a DataSet through XmlFileConnect. It turns the ColumnsInfo table into column
 * titles, the first cell of each Rows row into row titles, and the remaining cells into an integer
 * matrix. The lists and the matrix are handed to the layout's SispacXmlRender.InitializeChart. The
 * title lists are instance fields cleared on each call, so repeated runs on one instance do not
 * add up.
 */
using System;
using System.IO;
using System.Collections;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

using System.Xml;
using System.Data;

namespace VALLAREX.SIO.Client.Operation
{
	[Serializable]
	public class InfoChart: Operation
	{
		protected ArrayList _colTitle = new ArrayList();
		protected ArrayList _rowTitle = new ArrayList();

		protected IOperationResult _result;
		protected int[,] _values;

		protected string _sectionTag = "DataSet1";

		protected string _currentXmlFile;
		
		protected XmlDocument _xmlDoc;
		
		protected XmlNodeList _xmlSectionList;

		public InfoChart()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			_colTitle.Clear();
			_rowTitle.Clear();
			/////////////////////////////////////////////////////////////////////////
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;

			String lLayout     = Utils.BAToString((byte[])lParameter.GetValue(4));
			String lGraphName  = Utils.BAToString((byte[])lParameter.GetValue(5));
			String lTitle      = Utils.BAToString((byte[])lParameter.GetValue(6));
			String lChartType  = Utils.BAToString((byte[])lParameter.GetValue(7));
			String lDatagrid   = Utils.BAToString((byte[])lParameter.GetValue(8));

			// Chart type "2" sets the vertical flag; any other value, including an empty one,
			// leaves it false.
			bool lVertical = false;
			if( lChartType == "2" )
				lVertical = true;

			String lSzPublicDiskDir  = SIOParameter.PathLocale;

			String lFilePath = lSzPublicDiskDir + "\\datagrid\\" + lDatagrid + ".xml";			

			// Rejects names that resolve outside the datagrid folder, such as a datagrid name of
			// ..\x, before the existence check.
			if( !IsInsideFolder( lFilePath, lSzPublicDiskDir + "\\datagrid" ) )
				throw new Exception("Impossibile leggere il file " + lFilePath + " per la creazione del grafico " + lGraphName);

			if( !File.Exists( lFilePath ) )
				throw new Exception("Impossibile leggere il file " + lFilePath + " per la creazione del grafico " + lGraphName);

			////	Estraggo i dati dal file di templorary per il datagrid
			DataSet lDataSet = XmlFileConnect( lFilePath );
			// The column count of Rows includes the row-title column, so nchar columns give nchar
			// - 1 value series. ColumnsInfo must have at least nchar rows.
			int nchar = lDataSet.Tables["Rows"].Columns.Count;

			String lCurrValue;

			////////////////////////////////////////////////////////////
			///	Inserisco le Columns per il grafico
			////////////////////////////////////////////////////////////
			for( int colruns = 0 ; colruns < nchar ; colruns++ )
			{
				lCurrValue = lDataSet.Tables["ColumnsInfo"].Rows[colruns].ItemArray[ 1 ].ToString();
				_colTitle.Add( lCurrValue);
			}

			////////////////////////////////////////////////////////////
			///	Inserisco le Rows per il grafico
			////////////////////////////////////////////////////////////
			int nrows = lDataSet.Tables["Rows"].Rows.Count;
			for( int rowruns = 0 ; rowruns < nrows ; rowruns++ )
			{
				DataRow lRow = lDataSet.Tables["Rows"].Rows[rowruns];
				lCurrValue = lRow.ItemArray[ 0 ].ToString();
				_rowTitle.Add( lCurrValue );
			}
			
			////////////////////////////////////////////////////////////
			///	Inserisco i campi Values per il grafico
			////////////////////////////////////////////////////////////
			_values = new int[nchar - 1, nrows];

			// The matrix is indexed [series, row]. With 4 columns and 3 rows it is 3 by 3, and the
			// cell at column index 2 of the second row lands at [1, 1].
			for( int rowruns = 0 ; rowruns < nrows ; rowruns++ )
			{
				DataRow lRow = lDataSet.Tables["Rows"].Rows[rowruns];

				for( int colruns = 1 ; colruns < nchar ; colruns++ )
				{
					lCurrValue = lRow.ItemArray[ colruns ].ToString();
					// An empty cell counts as 0. Any other non-integer text makes Int32.Parse
					// throw FormatException.
					if ( lCurrValue.Equals( String.Empty ) )
					{
						lCurrValue = "0";
					}
					_values[ colruns - 1, rowruns ] = Int32.Parse( lCurrValue );
				}
			}



			//////////////////////
			//// crea l'altro oggetto sovrapposto al layout
			//////////////////////
			SispacXmlLayout lLayoutDefGrafico = (SispacXmlLayout) SispacLayoutManager.GetLayout(lLayout);
			SispacXmlRender lRenderDefGrafico = (SispacXmlRender) RenderFactory.GetRender((ILayout) lLayoutDefGrafico);

			lRenderDefGrafico.InitializeChart(lLayoutDefGrafico, lGraphName, lTitle, lVertical, _colTitle, _rowTitle, _values);
			//////////////////////			
			
			_result = new OperationResult();		

			return _result;			
		}

		private static bool IsInsideFolder(string pFilePath, string pFolder)
		{
			// Both paths are made absolute, which resolves .. segments. The added trailing
			// separator keeps a sibling folder such as datagridX from matching the prefix
			// datagrid, and the comparison ignores case.
			string lFolder = Path.GetFullPath(pFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
			return Path.GetFullPath(pFilePath).StartsWith(lFolder, StringComparison.OrdinalIgnoreCase);
		}

		/////////////////////////////////////
		/// Read an existent file into the DataSet
		protected DataSet XmlFileConnect (string pPathName) 
		{
			DataSet lDataSet = new DataSet();
			System.IO.Stream lStreamReader = null;

			// Retries until the file opens; a missing or inaccessible file is reported to the caller.
			while( lStreamReader == null )
			{
				try 
				{
					lStreamReader = new System.IO.FileStream( pPathName, System.IO.FileMode.Open);				
				} 
				catch (System.IO.FileNotFoundException)
				{
					throw;
				}
				catch (System.IO.DirectoryNotFoundException)
				{
					throw;
				}
				catch (UnauthorizedAccessException)
				{
					throw;
				}
				catch  
				{ 
					// Not-found, missing-directory and access-denied errors go to the caller. Any
					// other failure while opening, such as a sharing violation, leaves the stream
					// null so the loop tries again.
					lStreamReader = null; 
				}			
			}
			XmlReaderSettings lSettings = new XmlReaderSettings();
			// DTDs are refused and no resolver is set, so the reader fetches no external entities.
			// InferSchema then builds the tables from element names, such as ColumnsInfo and Rows.
			lSettings.DtdProcessing = DtdProcessing.Prohibit;
			lSettings.XmlResolver = null;
			using (XmlReader lXmlReader = XmlReader.Create(lStreamReader, lSettings))
			{
				lDataSet.ReadXml(lXmlReader, XmlReadMode.InferSchema );
			}
			lStreamReader.Close();
			return(lDataSet) ;
		}
	}
}
