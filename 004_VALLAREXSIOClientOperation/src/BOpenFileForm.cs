/*
 * Shows a file-open dialog set up from the caller's parameter array and writes the user's choice
 * back into that same array. Elements 4 to 7 carry the title, initial folder, file name and
 * filter, and each is applied only when it is non-empty. On OK, element 3 gets the status "0000"
 * and the chosen folder and file name replace elements 5 and 6. On cancel only element 3 changes,
 * to "0001", and the caller sees either result because the array is updated in place.
 */
using System;
using System.IO;
using System.Windows.Forms;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for BOpenFileForm.
	/// </summary>
	public class BOpenFileForm : Operation
	{
		/// <summary>
		/// The result of the operation that is returned to the execution manager
		/// </summary>
		protected IOperationResult _result;

		////////////////////////////////////////////////////////////////////////////////////////////
		protected static OpenFileDialog _openFileDialog;

		protected int _pathNameLen;
		protected int _fileNameLen;

        protected int _pathNamePos;
        protected int _fileNamePos;

		public BOpenFileForm()
		{
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{			
			int lElemParameter = 4;

			_result = new OperationResult();

			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;

			String lTitle       = Utils.BAToString((byte[])lParameter.GetValue(lElemParameter++));
			// The slot positions are recorded so the results can be stored back in the same slots
			// they were read from.
			_pathNamePos        = lElemParameter++;
			String lPathName    = Utils.BAToString((byte[])lParameter.GetValue(_pathNamePos));
			_fileNamePos        = lElemParameter++;
			String lFileName    = Utils.BAToString((byte[])lParameter.GetValue(_fileNamePos));
			String lFilterStr   = Utils.BAToString((byte[])lParameter.GetValue(lElemParameter++));

			// The incoming buffer lengths are passed to StringToBA when writing back, so the
			// returned fields are built with the sizes the caller sent.
			_pathNameLen = ((byte[])lParameter.GetValue(_pathNamePos)).Length;
			_fileNameLen = ((byte[])lParameter.GetValue(_fileNamePos)).Length;

			_openFileDialog                   = new OpenFileDialog();
			if( !lTitle.Equals( String.Empty ) )
				_openFileDialog.Title             = lTitle;
			if( !lPathName.Equals( String.Empty ) )
			_openFileDialog.InitialDirectory  = lPathName;

			if( !lFileName.Equals( String.Empty ) )
				_openFileDialog.FileName          = lFileName;

			if( !lFilterStr.Equals( String.Empty ) )
				_openFileDialog.Filter            = lFilterStr;

			if (_openFileDialog.ShowDialog() == DialogResult.OK) 
			{
				// Splits the selected full path: C:\data\a.txt gives the folder C:\data and the
				// name a.txt.
				lPathName = Path.GetDirectoryName(_openFileDialog.FileName);
				lFileName = Path.GetFileName     (_openFileDialog.FileName);

				lParameter.SetValue(Utils.StringToBA("0000")              , 3);
				lParameter.SetValue(Utils.StringToBA(lPathName, _pathNameLen), _pathNamePos);
				lParameter.SetValue(Utils.StringToBA(lFileName, _fileNameLen), _fileNamePos);
			}
			else
			{
				lParameter.SetValue(Utils.StringToBA("0001"), 3);
			}

			return _result;
		}

	}
}
