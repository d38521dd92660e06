/*
 * Opens a modal folder browser for a directory path sent by the caller. ExecuteCommand decodes the
 * path from parameter element 4. It shows a WinExplorer dialog on that path when the directory
 * exists, shows a warning box when it does not, and does nothing when the path is empty. In every
 * case it returns a new, empty OperationResult.
 */
using System;
using System.IO;
using System.Windows.Forms;

using VALLAREX.Windows.Forms;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Mostra i documenti presenti in una cartella.
	/// </summary>
	public class BFolderViewerForm : Operation
	{
		/// <summary>
		/// The result of the operation that is returned to the execution manager
		/// </summary>
		protected IOperationResult _result;

		////////////////////////////////////////////////////////////////////////////////////////////
		protected static WinExplorer _winExplorer;

		protected int _pathNameLen;

		public BFolderViewerForm()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{			
			_result = new OperationResult();

			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;

			String lPathName = Utils.BAToString((byte[])lParameter.GetValue(4));

			// Byte length of the raw path field, kept alongside the decoded string.
			_pathNameLen = ((byte[])lParameter.GetValue(4)).Length;

			if( !lPathName.Equals( String.Empty ) )
			{
				if( Directory.Exists( lPathName ) )
				{
					_winExplorer = new WinExplorer( lPathName );
					_winExplorer.ShowDialog();
				}
				else
				{
					MessageBox.Show("Non esistono documenti da visualizzare", "Attenzione", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}

			return _result;
		}

	}
}
