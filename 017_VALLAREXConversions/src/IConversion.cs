/*
 * Declares what each conversion step exposes: its database handler, log writer and version string.
 * CosmoInstance supplies the handler and log, and Update runs the step. RemoteMakeConvStatus holds
 * three remote progress states.
 */
using System;
using VALLAREX.DataAccess.Interop;
using VALLAREX.Utils;
using VALLAREX.Cosmo.Interop;
using VALLAREX.DataAccess.Core;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Business;
using System.Windows.Forms;

namespace VALLAREX.Conversions
{
	#region RemoteMakeConvStatus enum

	public enum RemoteMakeConvStatus
	{
		waitforstart, 
		running, 
		finished
	}
	#endregion

	#region IConversion interface
	public interface IConversion
	{
		DBHandler DBHandler
		{
			get;
		}

		LogWriter Log
		{
			get;
		}

		string Version
		{
			get;
		}

		void CosmoInstance(DBHandler pDBHandler, LogWriter pLogWriter);	
		bool Update();
	}
	#endregion
}
