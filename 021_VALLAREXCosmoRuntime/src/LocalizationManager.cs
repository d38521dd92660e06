using System;
using System.Runtime.Remoting.Messaging;
using System.Globalization;
using System.Threading;

using VALLAREX.Utils;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Runtime
{
	/// <summary>
	/// Localization Handler. This class keeps track of the SmartContext of the current Thread. 
	/// Each thread has it's own SmartContext, so to preserve this context when calling WCF services, 
	/// it has to be put into the Remoting CallContext! 
	/// </summary>
	public sealed class LocalizationManager
	{
		/// <summary>
		/// Captured once when the type is first used. ChangeCulture with setDesktopSmartContext
		/// true replaces it; nothing else does.
		/// </summary>
		private static SmartContext _desktopSmartContext = SmartContext.GetSmartContext();
		/// <summary>
		/// Set only by the first ChangeCulture call, so it keeps the thread culture from before any
		/// switch.
		/// </summary>
		private static CultureInfo _userCulture = null;
		
		public delegate void CultureEventHandler(object source, string culture);
		public event CultureEventHandler CurrentCultureChanged;

		//private variables
		private SmartContext _smartContext = null;

		private LocalizationManager()
		{ }

		public static LocalizationManager GetCurrentThreadLocalizationManager()
		{
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					// One instance per logical call context under the key "LocalizationManager"; a
					// missing entry creates and stores a new one, so this never returns null.
					LocalizationManager lm = CallContext.GetData("LocalizationManager") as LocalizationManager;
					if (lm == null)
					{
						return CreateLocalizationManager();
					}
					else
					{
						return lm;
					}
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}

		private static LocalizationManager CreateLocalizationManager()
		{
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					LocalizationManager lm = new LocalizationManager();
					// Storing it in the CallContext makes later calls in the same logical context
					// get this same instance.
					CallContext.SetData("LocalizationManager", lm);
					lc_tc.TraceMessage("Set LocalizationManager in CallContext");
					return lm;
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// The smart context passed in by the VALLAREX Desktop client when it
		/// was launched.  DO NOT ATTEMPT TO MODIFY THIS SMART CONTEXT;
		/// it is intended to be used only when returning the VALLAREX Desktop
		/// window when the role changes.
		/// </summary>
		public static SmartContext DesktopSmartContext
		{
			get
			{
				return _desktopSmartContext;
			}
		}

		/// <summary>
		/// The user's culture information, saved when the client was launched.
		/// This is used by the client to store the user's original culture when changing account settings.
		/// </summary>
		public static CultureInfo UserCulture
		{
			get
			{
				return _userCulture;
			}
		}

		/// <summary>
		/// Changes the current culture in the current SmartContext and put the SmartContext into the Remoting CallContext
		/// </summary>
		/// <param name="newCulture">Language Code (e.g. 'en-US')</param>
		public void ChangeCulture(string newCulture, bool setDesktopSmartContext)
		{
		    const String LOGMSG = "## User Culture = null";

			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
                    // Only the first call records the original culture; later calls just log the
                    // saved one.
                    if (_userCulture == null)
					{
						lc_tc.TraceMessage(LOGMSG);
						LogCulture("Thread.CurrentThread.CurrentCulture", Thread.CurrentThread.CurrentCulture);
						_userCulture = Thread.CurrentThread.CurrentCulture;
					}
					else
					{
						lc_tc.TraceMessage("## User Culture != null");
						LogCulture("User Culture", _userCulture);
					}

					lc_tc.TraceMessage("New Culture Info");
					// Throws for an unknown culture name. Nothing has been changed yet at that
					// point, and the catch below traces and rethrows.
					CultureInfo culture = new CultureInfo(newCulture);

					//Change the current culture
					Thread.CurrentThread.CurrentUICulture = culture;
					// Both UI culture and formatting culture change, so resource lookup and
					// number/date formatting follow the same code.
					Thread.CurrentThread.CurrentCulture = culture;

					lc_tc.TraceMessage(String.Format("New CurrentUICulture = '{0}'", Thread.CurrentThread.CurrentUICulture.IetfLanguageTag));
					lc_tc.TraceMessage(String.Format("New CurrentCulture = '{0}'", Thread.CurrentThread.CurrentCulture.IetfLanguageTag));

					LogCulture("CurrentCulture", Thread.CurrentThread.CurrentCulture);

					
					SmartContext lsmartContext = null;
					// A missing context makes GetSmartContext throw; that is swallowed on purpose
					// so a new context is created below instead.
					try {

						lsmartContext = GetCurrentThreadLocalizationManager().GetSmartContext();

					}catch(Exception) {

					}

					if (lsmartContext == null) {

						lc_tc.TraceMessage("smartContext == null. Creating a new one");
						lsmartContext = SmartContext.CreateSmartContext(true);
					}

					// The name passed in is stored as given, not the normalized CultureInfo name.
					lsmartContext.UICulture = newCulture;

					lc_tc.TraceMessage(String.Format(">>> smartContext.UICulture = '{0}'", newCulture));

					//Is this change the result of a change from the user
					//in the account settings, meaning should we change
					//the desktop smart context as well?
					if (setDesktopSmartContext)
					{
						_desktopSmartContext = lsmartContext;
						lc_tc.TraceMessage(String.Format(">>> _desktopSmartContext = '{0}'", _desktopSmartContext.ToString()));
					}

					lc_tc.TraceMessage(String.Format(">>> smartContext = '{0}'", lsmartContext.ToString()));

					//Notifier everyone that is interrested, that the culture has changed :)
					if (CurrentCultureChanged != null)
					{
						// Handlers are per instance and are called synchronously on this thread
						// after the culture has switched. An exception from a handler is traced
						// and rethrown to the caller.
						CurrentCultureChanged(this, newCulture);
					}
                }
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}

        private static void LogCulture(String message, CultureInfo culture)
		{
            
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					lc_tc.TraceMessage(String.Format("## {0} = '{1}'", message, culture.IetfLanguageTag));
					lc_tc.TraceMessage(String.Format("## NumberFormat.NumberFormat.NumberDecimalSeparator = '{0}'", culture.NumberFormat.NumberDecimalSeparator));
					lc_tc.TraceMessage(String.Format("## NumberFormat.NumberFormat.NumberDecimalDigits = '{0}'", culture.NumberFormat.NumberDecimalDigits));
					lc_tc.TraceMessage(String.Format("## NumberFormat.DateTimeFormat.DateSeparator = '{0}'", culture.DateTimeFormat.DateSeparator));
					lc_tc.TraceMessage(String.Format("## NumberFormat.NumberFormat.CurrencySymbol = '{0}'", culture.NumberFormat.CurrencySymbol));
					lc_tc.TraceMessage(String.Format("## NumberFormat.CurrencyDecimalSeparator = '{0}'", culture.NumberFormat.CurrencyDecimalSeparator));
					lc_tc.TraceMessage(String.Format("## NumberFormat.CurrencyDecimalDigits = '{0}'", culture.NumberFormat.CurrencyDecimalDigits));
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
				}
			}
		}

		/// <summary>
		/// Changes the current culture in the current SmartContext and put the SmartContext into the Remoting CallContext
		/// </summary>
		/// <param name="culture">Language Code (e.g. 'en-US')</param>
		public void ChangeCulture(string culture)
		{
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					// The single-argument overload always updates the desktop smart context as
					// well.
					ChangeCulture(culture, true);
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}

		public void CreateSmartContext(bool p_putinCallContext)
		{
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					SmartContext.CreateSmartContext(p_putinCallContext);
					_smartContext = SmartContext.GetSmartContext();
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}

		public SmartContext GetSmartContext()
		{
			using (TraceContext lc_tc = new TraceContext())
			{
				try
				{
					SmartContext lsmartContext = SmartContext.GetSmartContext();
					// A live context always replaces the cached one, so the cache holds the most
					// recent non-null context.
					if (lsmartContext != null) {

						_smartContext = lsmartContext;
						return _smartContext;

					} else {

						if (_smartContext == null) {

							// Thrown only when neither a live nor a cached context exists.
							throw new ApplicationException("GetSmartContext return null value. You must call SmartContext.CreateSmartContext first");

						} else {

							//Smart v2 Context. Make sure that the Remoting will keep the context
                            //This must be a bug in the LocalizationService Server Context for 
                            //the webservices! 
							lc_tc.TraceMessage("SmartContext.GetSmartContext() return null value");
							// The cached context is written back under "SmartContext" so later
							// remote calls on this thread carry it again.
							CallContext.SetData("SmartContext", _smartContext);
							return _smartContext; //hot fix!! this shouldnt be here!!

						}
					}
				}
				catch (Exception ex)
				{

					lc_tc.TraceError(ex);
					throw;
				}
			}
		}
	}
}
