/*
 * Reads the message's "pParameter" array, decodes its fifth element from bytes to text, parses
 * that text as an integer, and then opens a modal chart dialog on the directory named by an
 * environment variable. A separate helper loads an XML file into a DataSet.
 */
using System;
using System.Data;
using System.IO;

using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

using VALLAREX.Windows;


namespace VALLAREX.SIO.Client.Operation
{
	public class InfoGrafici : Operation
	{
		protected IOperationResult _result = null;
		public InfoGrafici()
		{
			
		}
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			VALLAREX.Windows.Forms.Chart1 f;
            Array par;
			par =(Array) pMessage.GetParameter("pParameter").Value;
			string varXMLfile =Utils.BAToString((byte[]) par.GetValue(4));
			
			// Throws FormatException when the decoded text is not an integer, so the dialog is
			// never shown.
			int varCodiceID = Convert.ToInt32(varXMLfile);
			
			string varDirTmp = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
			f= new VALLAREX.Windows.Forms.Chart1();
			f.SetDirectory(varDirTmp);
			// Blocks until the chart window closes; only then does the command return.
			f.ShowDialog();
			return _result;
		}
		protected DataSet XmlFileConnect(string pPathName)
		{
			DataSet varSet;

			varSet = new DataSet();
			Stream varStream=null;

			// Retries immediately, with no limit or delay, until the file opens; a missing or
			// inaccessible file is reported to the caller.
			while(varStream==null)
			{
				try
				{
					varStream = new FileStream(pPathName,FileMode.Open);
				}
				catch (FileNotFoundException)
				{
					throw;
				}
				catch (DirectoryNotFoundException)
				{
					throw;
				}
				catch (UnauthorizedAccessException)
				{
					throw;
				}
				catch
				{
					// Other open failures, such as a file held open by another process, fall
					// through here and trigger another attempt.
					varStream=null;
				}
			}

			// InferSchema derives the tables and columns from the XML's structure.
			varSet.ReadXml(varStream,XmlReadMode.InferSchema);
			varStream.Close();

			return varSet;

		}


	}
}
