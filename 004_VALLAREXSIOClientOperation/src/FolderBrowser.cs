/*
 * Shows a folder picker with its title from slot 4, starting from the path in slot 5 when that
 * folder exists. On OK it writes "0000" to slot 3 and the chosen path to slot 5. On cancel it
 * writes "0001" and leaves slot 5 unchanged.
 */
using System;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	public class FolderBrowser : Operation {
		
		#region Variabili protected
		protected int			_pathNameLen;
		protected IOperationResult	_result;
		#endregion

		public FolderBrowser() {}
		
		#region Metodi ereditati dalla classe astratta
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			#region Recupero i parametri
			int						iPar		=	4;
			_result						=	new OperationResult();
			Array					pSispac		=	(Array) pMessage.GetParameter("pParameter").Value;
			String					title		=	Client.Libraries.Utilities.Utils.BAToString((byte[])pSispac.GetValue(iPar++));
			// iPar is not advanced here, so it still points at slot 5 when the chosen path is
			// written back.
			String					startPath	=	Client.Libraries.Utilities.Utils.BAToString((byte[])pSispac.GetValue(iPar));
			// The byte length of the incoming path slot is kept, so the returned path is written
			// back at that same size.
			_pathNameLen		= ((Byte[]) pSispac.GetValue(iPar)).Length;
			#endregion

			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = title;
			// Browsing starts from the computer root, so every drive can be reached.
			folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			// A blank or missing start folder is ignored, and the dialog opens at its default
			// selection.
			if (!startPath.Equals(string.Empty) && Directory.Exists(startPath)) {
				folderBrowserDialog.SelectedPath = startPath;
			}
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK) {
				startPath = folderBrowserDialog.SelectedPath;
				pSispac.SetValue(Client.Libraries.Utilities.Utils.StringToBA("0000"), 3);
				pSispac.SetValue(Client.Libraries.Utilities.Utils.StringToBA(startPath, _pathNameLen), iPar);
			}
			else {
				pSispac.SetValue(Client.Libraries.Utilities.Utils.StringToBA("0001"), 3);
			}
			return _result;
		}
		#endregion

	}
}
