/*
 * Opens a text file at construction, appending if it exists and creating it otherwise, and keeps
 * the writer until Close or the finalizer releases it. Enabled gates WriteInfo without closing the
 * file, and a null or empty path is rejected by the constructor.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Microsoft.Win32;
using VALLAREX.UpdateGraf;
namespace VALLAREX.UpdateGraf
{
	public partial class DataWriter
	{
		public DataWriter(string pPathName)
		{
			_enabled = true;
			if (pPathName != null && pPathName != string.Empty)
			{
				_Pathname = pPathName;
				if (File.Exists(pPathName))
				{
					_DataWriter = File.AppendText(pPathName);
				}
				else
				{
					_DataWriter = File.CreateText(pPathName);
				}
			}
			else
			{
				throw (new Exception("file non specificato."));
			}
		}

		~DataWriter()
		{
			if (_DataWriter != null)
			{
				Close();
			}
		}

		public void Close()
		{
			try
			{
				if (_DataWriter != null)
				{
					_DataWriter.Flush();
					_DataWriter.Close();
					// Nulling the writer makes later Close calls do nothing, including the one
					// from the finalizer.
					_DataWriter = null;
				}
			}
			catch
			{
			}
		}

		private string _Pathname;
		private StreamWriter _DataWriter;
		private bool _enabled;

		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}
		private const bool _intesta = true;
	}
}
