/*
 * Forwards each ILicenseServices call to a remote channel from ChannelCache.SmartCreateChannel,
 * built from the server, port, base address, security parameters and callback object captured at
 * construction. Every public method first calls the channel the cache already holds. If that call
 * throws CommunicationException, the method traces the exception as a warning and repeats the same
 * call once on a channel requested with the discard flag set to true. A second failure is not
 * caught and reaches the caller, and exceptions of other types are never caught here.
 */
namespace VALLAREX.Cosmo.Runtime
{
	using System;
	using System.ServiceModel;
	using System.ServiceModel.Configuration;
	using System.ServiceModel.Channels;

	using VALLAREX.Utils;
	using VALLAREX.Cosmo.Runtime;
	using VALLAREX.Utils.Trace;
	using VALLAREX.Cosmo.Interop;
	
	/// <summary>
	/// Implements ILicenseServices itself, so callers can use it wherever the interface is
	/// expected. Each public member keeps the service's signature and return value unchanged.
	/// </summary>
	public  class ILicenseServices_wcfproxy: ILicenseServices
	{
		 /// <summary>
		 /// The five fields are set only in the constructor and never changed afterwards. Each is
		 /// passed unchanged to every channel request.
		 /// </summary>
		 private string mServer;
		 private string mport;
		 private string mwcfbaseaddress;
		 private SecurityParameters mwcfSecurityParameters;
		 /// <summary>
		 /// Typed as object and handed to the cache as given. This class never reads or checks it.
		 /// </summary>
		 private object mCallBack;

		

		

		 /// <summary>
		 /// Stores the arguments without validating them and opens no channel. A wrong server, port
		 /// or address therefore shows up only when the first service method is called.
		 /// </summary>
		 public ILicenseServices_wcfproxy(string pServer, string pport, string pwcfbaseaddress, SecurityParameters pSecurityParameters, object pCallBack)
		{
			mServer = pServer;
			mport = pport;
			mwcfbaseaddress	=	pwcfbaseaddress;
			mwcfSecurityParameters	=	pSecurityParameters;
			mCallBack = pCallBack;
		}

		 /// <summary>
		 /// Passing false reuses whatever channel the cache holds for these settings. The catch
		 /// blocks pass true, so the cache is asked for a fresh instance after a communication
		 /// failure. Each public method calls this at most twice per invocation.
		 /// </summary>
		 private ILicenseServices pfGetProxy(bool pDiscardCurrentInstance)
		{
			return  ChannelCache.SmartCreateChannel<ILicenseServices>(mServer, mport, mwcfbaseaddress, mwcfSecurityParameters, mCallBack,  pDiscardCurrentInstance);
		}


		 public string Ping(String	pIn)
		{
			
			// The try/catch below is the pattern every method in the class repeats: one normal
			// attempt, then at most one retry on CommunicationException.
			try
			{
					return pfGetProxy(false).Ping(pIn);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					// The trace uses level Warning, because the failure may still be recovered by
					// the retry on the next line.
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					// The retry runs inside the using block, so the TraceContext stays open during
					// the second call. If that call throws, the context is disposed and the
					// exception goes to the caller with no further attempt.
					return pfGetProxy(true).Ping(pIn); 
				}
			}
		}




		 
		public string ReadSistInfoCode(SistInfoCode	pSistInfoCode)
		{
			
			try
			{
				return pfGetProxy(false).ReadSistInfoCode(pSistInfoCode);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadSistInfoCode(pSistInfoCode); 
				}
			}
		}


		 
		/// <summary>
		/// All three arguments are ref, so the caller's variables receive whatever values the
		/// remote call sends back.
		/// </summary>
		public void ReadKeyParameter(ref LicenseAccount	pLicenseAccount, ref string	pKeyValue, ref string	pKeyData)
		{
			
			try
			{
				pfGetProxy(false).ReadKeyParameter(ref pLicenseAccount, ref pKeyValue, ref pKeyData);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					// The retry passes the same ref variables again. The second call therefore
					// starts from whatever values they held when the first attempt threw.
					pfGetProxy(true).ReadKeyParameter(ref pLicenseAccount, ref pKeyValue, ref pKeyData); 
				}
			}
		}


		 
		/// <summary>
		/// Changes state on the service side. The retry sends the same type value again, so the
		/// service can receive it twice if the first request reached it before the failure.
		/// </summary>
		public bool SetSoftwareLicenseMode(int	type)
		{
			
			try
			{
				return pfGetProxy(false).SetSoftwareLicenseMode(type);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).SetSoftwareLicenseMode(type); 
				}
			}
		}


		 
		/// <summary>
		/// Takes a KnownLicenseParameter. The overload further down takes a plain int, and C#
		/// overload resolution picks between them by the argument's static type.
		/// </summary>
		public string ReadLicenseParameter(LicenseProductType	productName, KnownLicenseParameter	pParameter)
		{
			
			try
			{
				return pfGetProxy(false).ReadLicenseParameter(productName, pParameter);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadLicenseParameter(productName, pParameter); 
				}
			}
		}



		
		public string ReadLicensePath(LicenseProductType	productName)
		{
			
			try
			{
				return pfGetProxy(false).ReadLicensePath(productName);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadLicensePath(productName); 
				}
			}
		}


		 
		/// <summary>
		/// Integer overload: a caller passing an int, or an enum value cast to int, reaches this
		/// method rather than the KnownLicenseParameter one.
		/// </summary>
		public  string ReadLicenseParameter(LicenseProductType	productName, int	pParameter)
		{
			
			try
			{
				return pfGetProxy(false).ReadLicenseParameter(productName, pParameter);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadLicenseParameter(productName, pParameter); 
				}
			}
		}




		 
		public string ReadLicenseVariable(LicenseProductType	productName, int	pParameter)
		{
			
			try
			{
				return pfGetProxy(false).ReadLicenseVariable(productName, pParameter);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadLicenseVariable(productName, pParameter); 
				}
			}
		}


		 
		/// <summary>
		/// pLicenseAccount is ref, so the account returned by the service replaces the caller's
		/// value. pModulePos and pVariablePos are forwarded without range checks.
		/// </summary>
		public  string ReadModuleInformationByPos(LicenseProductType	productName, ref LicenseAccount	pLicenseAccount, int	pModulePos, int	pVariablePos)
		{
			
			try
			{
				return pfGetProxy(false).ReadModuleInformationByPos(productName, ref pLicenseAccount, pModulePos, pVariablePos);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadModuleInformationByPos(productName, ref pLicenseAccount, pModulePos, pVariablePos); 
				}
			}
		}



		 
		/// <summary>
		/// Same shape as the position-based lookup, but the module is selected by pSistInfName and
		/// pModuleName. Strings, including null or empty ones, are forwarded as given.
		/// </summary>
		public string ReadModuleInformationByName(LicenseProductType	productName, ref LicenseAccount	pLicenseAccount, string	pSistInfName, string	pModuleName, int	pVariablePos)
		{
			
			try
			{
				return pfGetProxy(false).ReadModuleInformationByName(productName, ref pLicenseAccount, pSistInfName, pModuleName, pVariablePos);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadModuleInformationByName(productName, ref pLicenseAccount, pSistInfName, pModuleName, pVariablePos); 
				}
			}
		}


		/// <summary>
		/// pLicenseAccount is passed by ref to both attempts, as in the module lookups above.
		/// </summary>
		public string ReadServiceInformationByName(LicenseProductType	productName, ref LicenseAccount	pLicenseAccount, string	pService, int	pParameter)
		{
			
			try
			{
				return pfGetProxy(false).ReadServiceInformationByName(productName, ref pLicenseAccount, pService, pParameter);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadServiceInformationByName(productName, ref pLicenseAccount, pService, pParameter); 
				}
			}
		}



		 
		/// <summary>
		/// The returned LicenseAccount is whatever the successful attempt produced. No local copy
		/// or caching is kept.
		/// </summary>
		public LicenseAccount GetLicenseAccount(LicenseProductType productName)
		{
			
			try
			{
				return pfGetProxy(false).GetLicenseAccount(productName);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetLicenseAccount(productName); 
				}
			}
		}


		 
		public bool IsEnabledLicenseSW()
		{
			
			try
			{
				return pfGetProxy(false).IsEnabledLicenseSW();
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).IsEnabledLicenseSW(); 
				}
			}
		}


		 
		/// <summary>
		/// Takes no arguments, so the retry repeats the request exactly.
		/// </summary>
		public string ReadKeyValueSW ()
		{
			
			try
			{
				return pfGetProxy(false).ReadKeyValueSW ();
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).ReadKeyValueSW (); 
				}
			}
		}


		 
		public string GetCAC_VALLAREX ()
		{
			
			try
			{
				return pfGetProxy(false).GetCAC_VALLAREX ();
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetCAC_VALLAREX (); 
				}
			}
		}


		 
		/// <summary>
		/// A void call that changes state: after a CommunicationException the disable request is
		/// sent a second time.
		/// </summary>
		public void DisableLicenseSW()
		{
			
			try
			{
				pfGetProxy(false).DisableLicenseSW();
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					pfGetProxy(true).DisableLicenseSW(); 
				}
			}
		}


		 
		/// <summary>
		/// The IVA, key and product type go to the service unchanged, and the same values are used
		/// for the retry. The string result comes straight from the service.
		/// </summary>
		public string EnableLicenseSW(string	pIVA, string	licenzaKey, LicenseProductType _lPt)
		{
			
			try
			{
				return pfGetProxy(false).EnableLicenseSW(pIVA, licenzaKey, _lPt);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).EnableLicenseSW(pIVA, licenzaKey, _lPt); 
				}
			}
		}


		/// <summary>
		/// GetLicenseData and GetLicenseDataRpt share the same arguments but return different
		/// types. Each goes through its own identically named remote operation.
		/// </summary>
		public LicenseData GetLicenseData(LicenseProductType productName, int pLicenseDataGroup)
		{
			
			try
			{
				return pfGetProxy(false).GetLicenseData(productName, pLicenseDataGroup);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetLicenseData(productName, pLicenseDataGroup); 
				}
			}
		}

		public LicenseDataRpt GetLicenseDataRpt(LicenseProductType productName, int pLicenseDataGroup)
		{
			
			try
			{
				return pfGetProxy(false).GetLicenseDataRpt(productName, pLicenseDataGroup);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetLicenseDataRpt(productName, pLicenseDataGroup); 
				}
			}
		}



		/// <summary>
		/// pLicenseData is ref, so after a successful call the caller holds the instance returned
		/// by the service. The retry sends whatever the variable holds after the failed attempt.
		/// </summary>
		public void UpdateLicenseData(LicenseProductType productName, ref LicenseData pLicenseData, int pLicenseDataGroup)
		{
			
			try
			{
				pfGetProxy(false).UpdateLicenseData(productName, ref pLicenseData, pLicenseDataGroup);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					pfGetProxy(true).UpdateLicenseData(productName, ref pLicenseData, pLicenseDataGroup); 
				}
			}
		}




		/// <summary>
		/// The byte array reference is passed as is to both attempts. The result of the successful
		/// attempt is returned as a LicenseAccount.
		/// </summary>
		public LicenseAccount UploadAndChekLicenseData(LicenseProductType productName, byte[] pLicenseData)
		{
			
			try
			{
				return pfGetProxy(false).UploadAndChekLicenseData(productName, pLicenseData);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).UploadAndChekLicenseData(productName, pLicenseData); 
				}
			}
		}


		 
		/// <summary>
		/// Forwards xmlString unchanged, with the same single retry as the other void calls.
		/// </summary>
		public void NewMethod(string	xmlString)
		{
			
			try
			{
				pfGetProxy(false).NewMethod(xmlString);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					pfGetProxy(true).NewMethod(xmlString); 
				}
			}
		}


		/// <summary>
		/// Returns the service's OffLineDateCheckResult for the given product without inspecting
		/// it.
		/// </summary>
		public OffLineDateCheckResult GetOffLineDateCheckResult(LicenseProductType licenseProductType)
		{
			
			try
			{
				return pfGetProxy(false).GetOffLineDateCheckResult(licenseProductType);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetOffLineDateCheckResult(licenseProductType); 
				}
			}
		}



		/// <summary>
		/// This method and the one below both return LicenseExpirationInfo for a product. They
		/// reach different remote operations and share no state.
		/// </summary>
		public LicenseExpirationInfo GetLicenseExpirationInfo(LicenseProductType licenseProductType)
		{
			
			try
			{
				return pfGetProxy(false).GetLicenseExpirationInfo(licenseProductType);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetLicenseExpirationInfo(licenseProductType); 
				}
			}
		}




		/// <summary>
		/// Last member of the class and the same pattern once more. Here too, a second
		/// CommunicationException goes to the caller.
		/// </summary>
		public LicenseExpirationInfo GetLicenseSuspendedExpirationInfo(LicenseProductType licenseProductType)
		{
			
			try
			{
				return pfGetProxy(false).GetLicenseSuspendedExpirationInfo(licenseProductType);
			}
			catch (CommunicationException ex)
			{
				using( TraceContext tr = new TraceContext())
				{
					tr.TraceError(ex, System.Diagnostics.TraceEventType.Warning);	
					return pfGetProxy(true).GetLicenseSuspendedExpirationInfo(licenseProductType); 
				}
			}
		}

	}
}
