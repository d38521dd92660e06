/*
 * Starts the program and supplies its fallback error handling. Main enables visual styles and
 * routes unhandled UI-thread exceptions to Application_ThreadException. It then logs the command
 * line with two positions masked. After that it either opens frmCosmo when no arguments are given,
 * or asks MakeApplication for a VALLAREXRunApplication and calls its StartMe. Exceptions caught in
 * Main or by the thread handler are shown through ExceptionHandler.Handle, which also traces them.
 * Main returns 0 on the normal paths and -1 when it catches an exception. VALLAREXRunApplication
 * is the base for applications and reads the command-line arguments once into a static array its
 * subclasses share.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Components;

namespace VALLAREX.WginpixWrapper
{
	public class clsMain
	{
		/// <summary>
		/// Application type names. MakeApplication recognises only APPLICATION and returns null for
		/// every other value.
		/// </summary>
		public const string APPLICATION_TYPE_NONE = "NONE";
		public const string APPLICATION_TYPE_SUPPORT = "SUPPORT";
		public const string APPLICATION_TYPE_APPLICATION = "APPLICATION";
		public const string APPLICATION_TYPE_STORM = "STORM";
		public const string APPLICATION_TYPE_UPDATE = "UPDATE";
		public const string APPLICATION_TYPE_BACKUP = "BACKUP";
		public const string APPLICATION_TYPE_RESTORE = "RESTORE";
		public const string APPLICATION_TYPE_SMS = "SMS";
		public const string APPLICATION_TYPE_ADDON = "ADDON";
		public const string APPLICATION_TYPE_KEY = "KEY";
		public const string APPLICATION_TYPE_CHAT = "CHAT";
		public const string APPLICATION_TYPE_LICENSE = "LICENSE";
		public const string APPLICATION_TYPE_SYSTEM = "SYSTEM";
		public const string APPLICATION_TYPE_WEBSERVICE = "WEBSERVICE";
		public const string APPLICATION_TYPE_DATABANK = "DATABANK";
		public const string APPLICATION_TYPE_DEBUG = "123";
		public const string APPLICATION_TYPE_OUTLOOK = "OUTLOOK";
		public const string APPLICATION_TYPE_QUERYDB = "QUERYDB";
		public const string APPLICATION_TYPE_DIRSTUDIO = "DIRSTUDIO";
		public const string APPLICATION_TYPE_DLLCOBOL = "EXECDLLC";
		public const string APPLICATION_TYPE_IMPORT = "IMPORT";
		public const string APPLICATION_TYPE_IMPORTSTUDIO = "IMPORTSTUDIO";
		public const string APPLICATION_TYPE_IRAP = "IRAP";
		public const string APPLICATION_TYPE_CHECKRIGHIBOZZA = "CHECKRB";
		public const string APPLICATION_TYPE_CHECKINST = "CHECKINST";
		public const string APPLICATION_TYPE_INTWIZ = "INTWIZ";
		public const string APPLICATION_TYPE_CHECKMOVEMENTS = "CHECKMOVEMENTS";
		public const string APPLICATION_TYPE_TESTBD = "TESTBD";
		public const string APPLICATION_TYPE_RBSTATUS = "RBSTATUS";
		public const string APPLICATION_TYPE_SISPACPARCFILE = "SPFILE";
		public const string APPLICATION_TYPE_DBMANTAIN = "DBMANTAIN";
		public const string APPLICATION_TYPE_CGCOMPDL = "CGCOMPDL";

		//*************************************************************
		//Function Name: Application_ThreadException
		//Description: Called when an Exception is thrown on the Main Thread
		//Arguments:
		//  Input - sender: object
		//  Input - e: ThreadExceptionEventArgs
		//  Output - Nothing returned from Function
		//*************************************************************

		public static void Application_ThreadException(
			object sender, 
			System.Threading.ThreadExceptionEventArgs e)

		{
			try
			{
				using(TraceContext tc = new TraceContext())
				{
					// Returns silently when there is no exception to show.
					if(e == null || e.Exception == null)
					{
						return;
					}

					ExceptionHandler.Handle(e.Exception);
				}
			}
			catch(Exception)
			{
				// If showing the exception threw, the exception is handed to ExceptionHandler once
				// more and then traced at Information level.
				try
				{
					using(TraceContext tc = new TraceContext())
					{
						ExceptionHandler.Handle(e.Exception);
						tc.TraceError(e.Exception, TraceEventType.Information);
					}
				}
				catch(Exception f)
				{
					// Last resort when both attempts failed; the box shows the error raised while
					// handling, not the original exception.
					System.Windows.Forms.MessageBox.Show(
						"Fatal Windows Forms Error: '" + f.ToString()+ "'", 
						"Fatal Windows Forms Error", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Stop);
				}
			}
		}

		// ** Private function Main

		[System.STAThread]		
		private static int Main() 
		{
			using(TraceContext tc = new TraceContext())
			{
				int iReturn = 0;

				//Add the thread exception handler
				try 
				{
					System.Windows.Forms.Application.EnableVisualStyles();
					AppDomain dom = AppDomain.CurrentDomain;
					// Exceptions raised while the Windows Forms message loop dispatches events go
					// to this handler instead of ending the process.
					System.Windows.Forms.Application.ThreadException += 
						new ThreadExceptionEventHandler(Application_ThreadException);

					//Clipboard prompts in threads other than the main one else

					Control.CheckForIllegalCrossThreadCalls = false;

					string[] cmdLine = Environment.GetCommandLineArgs();

                    // Index 0 is the executable path, so this counter matches the positions in the
                    // array from Environment.GetCommandLineArgs.
                    int i = 0;
                    foreach (string arg in cmdLine)
                    {
                        // the passwords (positions 4 and 10, as runCosmo reads them) are masked
                        tc.TraceMessage("arg=" + ((i == 4 || i == 10) ? "***" : arg));
                        i++;
                    }

					string sAppType = APPLICATION_TYPE_APPLICATION;
                    //If no arguments , not using the instructions window
                    if (cmdLine.Length < 2)
                    {
                        frmCosmo showCosmoForm = new frmCosmo();
                        showCosmoForm.ShowDialog();
                        // This path returns before the exit-code trace below, so that trace is not
                        // written for it.
                        return 0;
                    }
                    else 
                    {
						if (sAppType == APPLICATION_TYPE_APPLICATION)
						{
							// With the type fixed above, this yields a runCosmo instance.
							VALLAREXRunApplication appVALLAREXRun = MakeApplication(sAppType);
							if (appVALLAREXRun != null)
							{
								appVALLAREXRun.StartMe();
							}
							else
							{
								System.Windows.Forms.MessageBox.Show(
									Locale.FRMMAIN_MBX_APPNOPREVISTA, 
									"", 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Stop);
							}
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(
								Locale.FRMMAIN_MBX_APPNOPREVISTA, 
								"", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Stop);
						}
				    }
				}
				catch (Exception ex)
				{
					// The error is traced and shown to the user before the exit code is set to -1.
					ExceptionHandler.Handle(ex);
					iReturn = -1;
				}
				
				tc.TraceMessage("WKIRUN exit with return code=" + iReturn.ToString());

                return iReturn;
            }
		}
		
		//*************************************************************
		//Function Name: MakeApplication
		//Description:
		// Inspect an Input parameter to construct an application
		// of the right Type
		//
		//Arguments:
		//  Input - Service Name To Start: string
		//  Output - A constructed WKIRUN application or Nothing
		//*************************************************************

		public static VALLAREXRunApplication MakeApplication(string pApplicationType)
		{
			using(TraceContext tc = new TraceContext())
			{
				VALLAREXRunApplication app = null;

				tc.TraceMessage("pApplicationType=" + pApplicationType);

				// Upper-casing lets "application" or "Application" match as well; a null type
				// throws here.
				string sType = pApplicationType.ToUpper();

				if(sType == APPLICATION_TYPE_APPLICATION)
				{
					return new runCosmo();
				}

				return null;
			}
		}
	}

	//-------[ WKIRUNAPPLICATION Class ]--------------------------------------------------

	public abstract class VALLAREXRunApplication
	{
		/// <summary>
		/// Shared by every subclass and filled once by the static constructor before the type is
		/// first used.
		/// </summary>
		protected static string[] _arguments;

		/// <summary>
		/// The default does nothing; subclasses override it to do their work.
		/// </summary>
		public virtual void StartMe() 
		{
		}

		static VALLAREXRunApplication()
		{
			_arguments = System.Environment.GetCommandLineArgs();
		}
		//*************************************************************
		//Function Name: IsAdmin
		//Description: Return Wether Connected User is an ADMIN
		//Arguments:
		//   Nothing
		//*************************************************************
		
		protected static bool IsAdmin()
		{
			//Return false if this is not the administrator

			AppDomain appDomain = Thread.GetDomain();

			// The principal policy is set before Thread.CurrentPrincipal is read, so that a
			// WindowsPrincipal for the current Windows user is attached, which the cast on the
			// next line needs.
			appDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			WindowsPrincipal principal = (WindowsPrincipal)Thread.CurrentPrincipal;

			if(principal.IsInRole(WindowsBuiltInRole.Administrator))
			{
				return true;
			}
			else 
			{
				return false;
			}
		}
	}
	
}
