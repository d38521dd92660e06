/*
 * Writes one non-blank message as a line to the open data file and flushes it at once, but only
 * while Enabled is true and the file is still open.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Microsoft.Win32;
using VALLAREX.UpdateGraf;
namespace VALLAREX.UpdateGraf
{
	public partial class DataWriter
	{
		public void WriteInfo(string pMessage)
		{
			if (_enabled && _DataWriter != null)
			{
				try
				{
					if (pMessage.Trim() != string.Empty)
					{
						
						// Round-tripping through ASCII turns every non-ASCII character into '?',
						// so the file holds only 7-bit text.
						pMessage = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(pMessage));

						_DataWriter.WriteLine(pMessage);
						_DataWriter.Flush();
					}
				}
				catch (Exception ex)
				{
					throw (ex);
				}
			}
		}
	}
}
