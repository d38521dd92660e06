/*
 * Routes messages raised during conversions. Every call first records a LoggedMessageBox in a
 * shared static list, except the four-argument Show with pAddToMessageLog false. Then, depending
 * on the cached MkShowMsgBox setting and the static CosmoDB driver state, it forwards the box to
 * the remote conversion host, writes it to the log or console, or shows a local MessageBox. Paths
 * that show nothing return DialogResult.OK, so callers cannot tell a suppressed box from an
 * accepted one.
 */
using System;
using System.Data.SqlTypes;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using Npgsql;

using VALLAREX.Configuration;
using VALLAREX.Cosmo.Business;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;
using VALLAREX.DataAccess.Core;
using VALLAREX.DataAccess.Interop;

namespace VALLAREX.Conversions
{
	public class Message
	{
		public Message()
		{

		}

		/// <summary>
		/// An empty string means the setting has not been read yet; ShowMsgBoxWhileExecuting fills
		/// it on first access.
		/// </summary>
		private static string ms_MkShowMsgBox = "";
		/// <summary>
		/// Entries are appended whether or not a box is actually displayed.
		/// </summary>
		public static ArrayList LoggedMessagesBox = new ArrayList();
		

		#region Show	
		/// <summary>
		/// Order of checks: record the entry, then return OK if display is disabled. If the driver
		/// is remote and RemoteMakeConv exists, forward and return its answer. If interaction is
		/// disallowed, write to the log, or to the console when there is no log, and return OK.
		/// Otherwise show a local box.
		/// </summary>
		public static System.Windows.Forms.DialogResult Show(string pMsg)
		{
			Message.AddMessageBoxEntry(pMsg, "", MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
			
			if (Message.ShowMsgBoxWhileExecuting){
				if (CosmoDB.MakeConvDriver != null && CosmoDB.MakeConvDriver.IsRemoteMK && CosmoDB.RemoteMakeConv != null) 
				{
					return CosmoDB.RemoteMakeConv.MessageBox_Show(pMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					if (CosmoDB.MakeConvDriver != null && !CosmoDB.MakeConvDriver.UserInteractionAllowed)
					{
						if (CosmoDB.ms_log != null)
							CosmoDB.ms_log.WriteMessage("Message=" + pMsg);
						else
							Console.WriteLine("Message=" + pMsg);
					}
					else
					{
						return MessageBox.Show(pMsg);
					}
				}
			}
			return DialogResult.OK;
		}

		/// <summary>
		/// Follows the same order as Show(pMsg) with a title. When interaction is disallowed and
		/// there is no log, the message is kept only in the list.
		/// </summary>
		public static System.Windows.Forms.DialogResult Show(string pMsg, string pTitle)
		{
			Message.AddMessageBoxEntry(pMsg, pTitle, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            
			if (Message.ShowMsgBoxWhileExecuting)
			{
				if (CosmoDB.MakeConvDriver != null && CosmoDB.MakeConvDriver.IsRemoteMK) 
				{
					return CosmoDB.RemoteMakeConv.MessageBox_Show(pMsg, pTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					if (CosmoDB.MakeConvDriver != null && !CosmoDB.MakeConvDriver.UserInteractionAllowed)
					{
						if (CosmoDB.ms_log != null)
							CosmoDB.ms_log.WriteMessage("Title=" + pTitle + " Message=" + pMsg);
					}
					else
					{
						return MessageBox.Show(pMsg, pTitle);
					}
				}
			}
			return DialogResult.OK;
		}

		/// <summary>
		/// Displays regardless of MkShowMsgBox and UserInteractionAllowed. The caller's buttons and
		/// icon are passed through and the answer is returned, so callers can branch on Yes or No.
		/// </summary>
		public static System.Windows.Forms.DialogResult ShowUI(string pMsg, string pTitle, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
		{
			Message.AddMessageBoxEntry(pMsg, pTitle, pIcon, pButtons);

			if (CosmoDB.MakeConvDriver != null && CosmoDB.MakeConvDriver.IsRemoteMK) 
			{
				return CosmoDB.RemoteMakeConv.MessageBox_Show(pMsg, pTitle, pButtons, pIcon);
			}
			else
			{
				return MessageBox.Show(pMsg, pTitle, pButtons, pIcon);
			}

		}

		public static System.Windows.Forms.DialogResult Show(string pMsg, string pTitle, MessageBoxIcon pIcon)
		{
			return Message.Show(pMsg, pTitle, pIcon, true);
		}
		
		/// <summary>
		/// When pAddToMessageLog is false, display goes ahead even if MkShowMsgBox is false. When
		/// it is true and display is disabled, the method returns OK right after recording. The
		/// buttons are always OK here.
		/// </summary>
		public static System.Windows.Forms.DialogResult Show(string pMsg, string pTitle, MessageBoxIcon pIcon, bool pAddToMessageLog)
		{
			if (pAddToMessageLog)
				Message.AddMessageBoxEntry(pMsg, pTitle, pIcon, MessageBoxButtons.OK);

			if (!Message.ShowMsgBoxWhileExecuting)
			{
				if (pAddToMessageLog)
					return DialogResult.OK;
			}
			
			if (CosmoDB.MakeConvDriver != null && CosmoDB.MakeConvDriver.IsRemoteMK) 
			{
				return CosmoDB.RemoteMakeConv.MessageBox_Show(pMsg, pTitle, MessageBoxButtons.OK, pIcon);
			}
			else
			{
				if (CosmoDB.MakeConvDriver != null && !CosmoDB.MakeConvDriver.UserInteractionAllowed)
				{
					if (CosmoDB.ms_log != null)
						CosmoDB.ms_log.WriteMessage("Title=" + pTitle + " Message=" + pMsg);
					return DialogResult.OK;
				}
				else
				{
					MessageBoxButtons B = MessageBoxButtons.OK;
					return MessageBox.Show(pMsg, pTitle, B, pIcon);
				}
			}
		}
		
		
		#endregion

		/// <summary>
		/// Reads user parameter MkShowMsgBox under Server/Settings with default "true". Only a
		/// case-insensitive "false" disables display: "FALSE" gives false, while "no" or any other
		/// text gives true.
		/// </summary>
		public static bool ShowMsgBoxWhileExecuting
		{
			get
			{
				// Configuration is read only while the cached field is still empty.
				if (ms_MkShowMsgBox == "")
					VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG, "Server", "Settings", "MkShowMsgBox", "true", VALLAREXConfigStorage.PARAMETER_TYPE.USER, ref ms_MkShowMsgBox);
				if (ms_MkShowMsgBox.ToLower() == "false")
					return false;
				return true;
			}
		}
	

		/// <summary>
		/// Records an entry with the OK button only.
		/// </summary>
		public static void AddMessageBoxEntry(string pMessage, string title, MessageBoxIcon pMessageBoxIcon)
		{
			AddMessageBoxEntry(pMessage, title, pMessageBoxIcon, System.Windows.Forms.MessageBoxButtons.OK);
		}

		/// <summary>
		/// Any exception while building or adding the entry is traced as a warning instead of
		/// propagating to the Show caller.
		/// </summary>
		public static void AddMessageBoxEntry(string pMessage, string title, MessageBoxIcon pMessageBoxIcon, System.Windows.Forms.MessageBoxButtons pMessageBoxButtons)
		{
			try
			{
				LoggedMessageBox LMB = new LoggedMessageBox();
				LMB.Message = pMessage;
				LMB.Title = title;
				LMB.MessageBoxIcon = pMessageBoxIcon;
				LMB.MessageBoxButtons = pMessageBoxButtons;
				LMB.Time = DateTime.Now;
				// Stamps the entry with the configuration value current when it is recorded.
				LMB.Config = SaaSConfig.Config;

				LoggedMessagesBox.Add(LMB);
			}
			catch (Exception ex)
			{
				using (TraceContext T = new TraceContext())
				{
					T.TraceError(ex, TraceEventType.Warning);
				}
			}
		}

	}// End of class


	/// <summary>
	/// Plain record of one message box request. Its text fields default to empty strings rather
	/// than null.
	/// </summary>
	public class LoggedMessageBox
	{
		public System.Windows.Forms.MessageBoxIcon MessageBoxIcon;
		public System.Windows.Forms.MessageBoxButtons MessageBoxButtons;
		public string Message = "";
		public string Title = "";
		public string Config = "";
		public System.DateTime Time;

		public LoggedMessageBox()
		{
		}
	}
}// End of file
