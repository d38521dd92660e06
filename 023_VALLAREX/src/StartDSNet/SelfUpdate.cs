/*
 * Keeps the launcher current by relaunching it from a temp folder. When it runs outside that
 * folder, it sends MD5 hashes of its own executable and config to the stream download proxy. If
 * the server reports either one as out of date, or running in the temp folder is forced, it writes
 * the server copies into the temp folder, copying the local files for whatever is unchanged. It
 * then takes the PDL lock, starts that copy with the current options and tells the caller to exit.
 * A process already running in the temp folder skips the check.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Runtime.CompilerServices;  
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Components;
using VALLAREX.StartDSNet;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Utils.Pdl;
using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Windows.Forms;

namespace VALLAREX.StartDSNet
{
	internal static class SelfUpdate
	{

		/// <summary>
		/// Fixed subfolder of WSIOTempManager's temp path, so every relaunch overwrites the same
		/// executable and config.
		/// </summary>
		internal static string TempFolder
		{
			get
			{
				return Path.Combine(WSIOTempManager.GetTempPath(), "VALLAREXStartDSNet");
			}
		}
		
		/// <summary>
		/// On return, pExitProcess is true only when a copy was started from the temp folder, and
		/// the caller is expected to end the current process. Download failures are not caught
		/// here, so they reach the caller.
		/// </summary>
		internal static void UpdateMeIfRequired(out bool pExitProcess)
		{
			using(var lTraceContext=new TraceContext())
			{
				var lProcessName=Process.GetCurrentProcess().ProcessName;
				lTraceContext.TraceMessage("lProcessName=" + lProcessName); 
				pExitProcess=false;
				string lasslocPath=Assembly.GetExecutingAssembly().Location;
				
				string lasslocDir	=Path.GetDirectoryName(lasslocPath);
				string lappdata		=TempFolder;
			   lTraceContext.TraceMessage("lasslocDir=" + lasslocDir + " lappdata=" + lappdata ); 
				if (!UpdatePDLLockManager.IsRunningInTempFolder)
				{
					
					CWaitForm.displayDynamicMessage("Controllo aggiornamento StartDSNet"); 
					
					lTraceContext.TraceMessage(
						"I am not in app data. Check if tehre is an updated version of me ion server. If there is i move the " + 
						"\r\n          new version to app data and launch it. If not keep trunning this version"); 
					DownloadAsStreamResponse lResponseAsStreamExeProxy=null;
					DownloadAsStreamResponse lResponseAsStreamConfigProxy=null;
					// This also returns true when CheckSelfUpdate is off but ForcexecInTempFolder
					// is on. Both responses are then null, and the local executable and config are
					// simply copied.
					pExitProcess=pfCheckForUpdate(lasslocPath,out lResponseAsStreamExeProxy,out lResponseAsStreamConfigProxy); 
					if (pExitProcess)
					{
						
						UpdatePDLLockManager.TryAcquireLock(); 	
						
						CWaitForm.displayDynamicMessage("Lancio StartDSNet più aggiornato scaricato dal server "); 
						lTraceContext.TraceMessage("Copying the uopdated version of me to " + lappdata + " relaunching me there and exiting"); 
						pfPrepareTempDirectory(lappdata);
						
						//to override potentially existing updated version
						var lPathOfUpdatedMeThere=Path.Combine(lappdata, Path.GetFileName(lasslocPath));

						string lconfigfrom=lasslocPath + ".config";
						string lconfigto=lPathOfUpdatedMeThere + ".config"; 
						lTraceContext.TraceMessage(" lconfigfrom=" + lconfigfrom + " lconfigto=" + lconfigto); 
					   
						// Server content is written only for a file the server reported as out of
						// date, stamped with the server's content date. Otherwise the local file
						// is copied over, so the temp folder always holds a matching executable
						// and config pair.
						if (lResponseAsStreamExeProxy != null && !lResponseAsStreamExeProxy.ResourceInfo.UpToDate)
						{
							File.WriteAllBytes(lPathOfUpdatedMeThere, lResponseAsStreamExeProxy.Content);
							File.SetLastWriteTime(lPathOfUpdatedMeThere, lResponseAsStreamExeProxy.ResourceInfo.ContentDate);
						}
						else
							File.Copy(lasslocPath, lPathOfUpdatedMeThere, true);  
						if (lResponseAsStreamConfigProxy != null && !lResponseAsStreamConfigProxy.ResourceInfo.UpToDate)
						{
							File.WriteAllBytes(lconfigto, lResponseAsStreamConfigProxy.Content);
							File.SetLastWriteTime(lconfigto, lResponseAsStreamConfigProxy.ResourceInfo.ContentDate);
						}
						else 
							File.Copy(lconfigfrom, lconfigto, true); 
					  
						// The copy is started before the lock manager is told not to release the
						// lock when this process exits.
						Process.Start(lPathOfUpdatedMeThere,PrivateProgram.ExecOptions.ToCommandLine(true));
						UpdatePDLLockManager.DoNotReleaseLockOnExit();
					}
				}
				else
				{
					lTraceContext.TraceMessage("Running into temp folder. I know I am an updated version"); 
					pExitProcess=false;
				}


			}
		}


		/// <summary>
		/// Crea la cartella temporanea se non esiste.
		/// </summary>
		/// <param name="lappdata"></param>
		private static void pfPrepareTempDirectory(string lappdata)
		{
			using(var lTraceContext=new TraceContext())
			{
				if (!Directory.Exists(lappdata))
				{
					lTraceContext.TraceMessage("Creating directyory " + lappdata); 
					Directory.CreateDirectory(lappdata);
					lTraceContext.TraceMessage("Created directyory " + lappdata); 
				}
				else
					lTraceContext.TraceMessage("Directyory " + lappdata + " exists"); 
			   
			}
		}

		//To avoid jitting current method before changing language. 
		//If current method is jitted before changing the language it will stay hardcoded 
		//witht the current language for all the application life 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void pfSetLanguageAccordingTodatabaseSettings()
		{
			using(var lTraceContext=new TraceContext())
			{
				lTraceContext.TraceMessage("Setting Language To Italian in any case"); 
				// The UI culture is set to it-IT unconditionally, whatever the database settings
				// are.
				Thread.CurrentThread.CurrentUICulture=new CultureInfo("it-IT");
			}
		}

		//To avoid jitting current method. 
		//If current method is jitted before changing the culture it will stay hardcoded 
		//witht the current language for all the application life 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static DownloadAsStreamResponse pfCallIWKIStream(string pName, string pcurstartdsHash ) 
		{
			using(var lTraceContext=new TraceContext())
			{
				StreamRequest1 lRequest = new StreamRequest1();
				lRequest.Name = pName ;
				lRequest.Zipped			   =false;
				// The current hash lets the server answer with only UpToDate when the content
				// matches, so Content is read only when UpToDate is false.
				lRequest.CheckIfUpToDate=true; //to allow PDL server to reply withoht zipping and sending data if server 
													//is not up to date with editing multimedia mgr
				lRequest.ContentCurrentHash = pcurstartdsHash;
				lTraceContext.TraceMessage("ContentCurrentHash=" + lRequest.ContentCurrentHash); 

				DownloadRequest lDownloadRequest=new DownloadRequest();
				lDownloadRequest.StreamRequest1=lRequest;
				// A resource the server does not have makes the download throw instead of
				// returning an empty response.
				lDownloadRequest.RaiseEXceptionIfResourceNotFound=true;
				DownloadAsStreamResponse lResponseAsStreamProxy=VALLAREXStreamDownloadProxy.GetDataAsStream(lDownloadRequest); 
							
				
				lTraceContext.TraceMessage("lResponseAsStreamProxy.UpToDate=" + lResponseAsStreamProxy.ResourceInfo.UpToDate); 
				return lResponseAsStreamProxy;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool pfCheckForUpdate(string pstartdsPath, out DownloadAsStreamResponse pExeDownloadAsStreamResponse, out DownloadAsStreamResponse pConfigDownloadAsStreamResponse)
		{
			using(var lTraceContext=new TraceContext())
			{
				pExeDownloadAsStreamResponse=null;
				pConfigDownloadAsStreamResponse = null;
				// The forced temp-folder run decides the result only when self-update checking is
				// off. Once the check runs, the result depends only on the two UpToDate flags.
				bool lExitProcess=PrivateProgram.ExecOptions.ForcexecInTempFolder;
				if (!PrivateProgram.ExecOptions.CheckSelfUpdate)
				{
					return lExitProcess;
				}
				lTraceContext.TraceMessage("pstartdsPath=" + pstartdsPath);
				string lcurstartdsHash=VALLAREX.Utils.Hash.MD5CalcFile(pstartdsPath);
				var lname="prg\\com\\bpoint\\start\\cpy\\client\\vallarex.startdsnet.exe";
					
				pExeDownloadAsStreamResponse=pfCallIWKIStream(lname,lcurstartdsHash);
				lTraceContext.TraceMessage("lStreamResponse1.UpToDate=" + pExeDownloadAsStreamResponse.ResourceInfo.UpToDate); 


				//*****************CONFIG
				
				string lconfigpassPath=pstartdsPath+".config"; 
				lTraceContext.TraceMessage("lconfigpassPath=" + lconfigpassPath); 
				// A missing local config sends an empty hash.
				string lcurstartdsConfigHash="";
				if (File.Exists(lconfigpassPath))
				{
					lcurstartdsConfigHash=VALLAREX.Utils.Hash.MD5CalcFile(lconfigpassPath);
				}
				lname="prg\\com\\bpoint\\start\\cpy\\client\\vallarex.startdsnet.exe.config";
				pConfigDownloadAsStreamResponse = pfCallIWKIStream(lname, lcurstartdsConfigHash);
				lTraceContext.TraceMessage("pConfigDownloadAsStreamResponse.UpToDate=" + pConfigDownloadAsStreamResponse.ResourceInfo.UpToDate); 
				// Either file being out of date triggers the relaunch, because both are replaced
				// together.
				if (pExeDownloadAsStreamResponse.ResourceInfo.UpToDate && pConfigDownloadAsStreamResponse.ResourceInfo.UpToDate)
				    lExitProcess=false;
				else
					lExitProcess = true;

				//*********************

				lTraceContext.TraceMessage("lExitProcess=" + lExitProcess); 

				return lExitProcess;
			}
		}


	}
}
