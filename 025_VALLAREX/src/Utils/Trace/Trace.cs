/*
 * Static entry point for trace output. The static constructor reads the formatting settings from
 * application settings once. Each call maps a source name to a cached System.Diagnostics
 * TraceSource, wraps the payload in a TraceData and passes it to that source's listeners. The only
 * name ever added to ms_AvailableSources is "*", so every other name resolves to the shared "*"
 * source. The internal properties hold the settings that TraceData.ToString reads for every line.
 * Failures go to the event log and are rethrown only when traceFailOnException is set.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Configuration;
using System.Reflection;
using System.Collections.Generic;


using VALLAREX.Utils.Trace;
using VALLAREX.Utils.Configuration;

namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// Summary description for Trace.
	/// </summary>
	public class Trace
	{
		/// <summary>
		/// Each CONFIGVALUE_ constant is an app-setting key read in the static constructor. The
		/// matching DEFAULTVALUE_ constant is passed as the fallback.
		/// </summary>
		private const string CONFIGVALUE_TRACENESTINGSTRING			= "traceNestingString";
		private const string DEFAULTVALUE_TRACENESTINGSTRING	= "  ";
		private const string CONFIGVALUE_TRACESTARTPAD				= "traceStartPad";
		private const int DEFAULTVALUE_TRACESTARTPAD			= 0;
		private const string CONFIGVALUE_TRACEPREFIXPAD				= "tracePrefixPad";
		/// <summary>
		/// This is the column where the message part of a line starts in TraceData.ToString.
		/// </summary>
		private const int DEFAULTVALUE_TRACEPREFIXPAD			= 70;
		private const string CONFIGVALUE_TRACEMESSAGELIMIT			= "traceMessageLimit";
		/// <summary>
		/// -1 means no limit, because TraceData truncates only when the limit is zero or more.
		/// </summary>
		private const int DEFAULTVALUE_TRACEMESSAGELIMIT		= -1;
		private const string CONFIGVALUE_SHOWPADINGS				= "showPaddings";
		private const bool DEFAULTVALUE_SHOWPADINGS				= false;
		private const string CONFIGVALUE_NOTIFYOLDLISTENERS		= "notifyOldListeners";
		private const bool DEFAULTVALUE_NOTIFYOLDLISTENERS		= false;
		private const string CONFIGVALUE_TRACEFAILONEXCEPTION		= "traceFailOnException";
		private const bool DEFAULTVALUE_TRACEFAILONEXCEPTION		= true;
		private const string CONFIGVALUE_TRACESTARTMESSAGE			= "traceStartMessage";
		/// <summary>
		/// TraceContext.Init replaces {static}, {_className} and {_procedureName}. The end message
		/// uses the same class and procedure tokens and also the bare text _elapsed.
		/// </summary>
		private const string DEFAULTVALUE_TRACESTARTMESSAGE		= "-> {static}{_className}.{_procedureName}";
		private const string CONFIGVALUE_TRACEENDMESSAGE			= "traceEndMessage";
		private const string DEFAULTVALUE_TRACEENDMESSAGE			= "<- {_className}.{_procedureName}";
		/// <summary>
		/// Holds one TraceSource per resolved name. Entries are created on first use and never
		/// removed, and _lockSources guards every access.
		/// </summary>
		private static Dictionary<string, TraceSource> _dicSources;
		/// <summary>
		/// Names allowed their own TraceSource; every name missing from it maps to "*". It is
		/// created on first lookup.
		/// </summary>
		static System.Collections.Hashtable ms_AvailableSources = null;

		private static object _lockSources;
		private static string _traceNestingString = DEFAULTVALUE_TRACENESTINGSTRING;
		private static string _traceStartMessage = DEFAULTVALUE_TRACESTARTMESSAGE;
		private static string _traceEndMessage = DEFAULTVALUE_TRACEENDMESSAGE;
		private static int _traceStartPad = DEFAULTVALUE_TRACESTARTPAD;
		private static int _tracePrefixPad = DEFAULTVALUE_TRACEPREFIXPAD;
		private static int _traceMessageLimit = DEFAULTVALUE_TRACEMESSAGELIMIT;
		private static bool _showPaddings = DEFAULTVALUE_SHOWPADINGS;
		private static bool _notifyOldListeners = DEFAULTVALUE_NOTIFYOLDLISTENERS;
		private static bool _traceFailOnException = DEFAULTVALUE_TRACEFAILONEXCEPTION;

		/// <summary>
		/// Padding is '-' when showPaddings is on, which makes the padding visible, and a space
		/// otherwise.
		/// </summary>
		private static char _tracePadChar = ' ';

		/// <summary>
		/// The name goes through pf_GetSourceNameToUse, so this reads the level of the shared
		/// source the name resolves to.
		/// </summary>
		public static SourceLevels GetSourceLevels(string sourceName)
		{
			TraceSource traceSource;

			traceSource = pfExtractTraceSource(sourceName);
			return traceSource.Switch.Level;
		}

		/// <summary>
		/// Setting the level changes the shared resolved source, so it affects every name that maps
		/// to it.
		/// </summary>
		public static void SetSourceLevels(string sourceName, SourceLevels pSourceLevels)
		{
			TraceSource traceSource;

			traceSource = pfExtractTraceSource(sourceName);
			traceSource.Switch.Level = pSourceLevels;
		}


		/// <summary>
		/// Determines if the Source must be routed to default
		/// </summary>
		/// <param name="p_source"></param>
		/// <returns></returns>
		private static string pf_GetSourceNameToUse(string p_source)
		{
			// Lazy creation, double-checked under a lock on the Trace type. The inner test stops a
			// second thread from replacing a table that the first thread already built.
			if (ms_AvailableSources == null)
			{
				lock (typeof(Trace))
				{
					if (ms_AvailableSources == null)
					{
						ms_AvailableSources = new Hashtable();
						ms_AvailableSources["*"] = null;
					}
				}
			}
			// For example, "MyAssembly" is not a key, so it becomes "*". The "*" entry stores
			// null, so the test must use ContainsKey and not the indexer.
			if (ms_AvailableSources.ContainsKey(p_source) == false)
			{
				return "*";
			}

			return p_source;
		}

		/// <summary>
		/// Returns the cached TraceSource for the resolved name, or creates and caches one. When a
		/// TraceSource is created, it reads its switch and listeners from the system.diagnostics
		/// configuration.
		/// </summary>
		private static TraceSource pf_GetTraceSource(string l_sourcetoUse)
		{
			TraceSource traceSource = null;
			bool l_bFound = false;

			// The first lookup also takes the lock; the second, inside it, stops two threads
			// adding the same key and Add throwing on the duplicate.
			lock (_lockSources)
			{
				l_bFound = _dicSources.TryGetValue(l_sourcetoUse, out traceSource);
			}
			if (!l_bFound)
			{
				// hmmm, try to create a new one, in thread-safe way.
				lock (_lockSources)
				{
					// Make sure someone else didn't already create it.
					l_bFound = _dicSources.TryGetValue(l_sourcetoUse, out traceSource);
					if (!l_bFound)
					{
						// Still not there, go ahead and create it.
						traceSource = new TraceSource(l_sourcetoUse);
						// Store it for later use.
						_dicSources.Add(l_sourcetoUse, traceSource);
					}
				}
			}
			return traceSource;
		}



		/// <summary>
		/// If a setting throws ConfigurationErrorsException, settings read before it keep their
		/// values and the rest stay at their defaults. Any other exception escapes and makes the
		/// type fail to initialize.
		/// </summary>
		static Trace() {
			try
			{
				// These are created before any settings are read, so lookups still work after a
				// configuration error.
				_dicSources = new Dictionary<string, TraceSource>();
				_lockSources = new object();


				//------------------
				// Trace configuration
				//------------------
				_traceNestingString		= ConfigurationManager2.GetAppSetting<Trace, String>		(CONFIGVALUE_TRACENESTINGSTRING,	DEFAULTVALUE_TRACENESTINGSTRING	);
				_traceStartMessage		= ConfigurationManager2.GetAppSetting<Trace, String>		(CONFIGVALUE_TRACESTARTMESSAGE,		DEFAULTVALUE_TRACESTARTMESSAGE		);
				_traceEndMessage		= ConfigurationManager2.GetAppSetting<Trace, String>		(CONFIGVALUE_TRACEENDMESSAGE,		DEFAULTVALUE_TRACEENDMESSAGE		);
				_tracePrefixPad			= ConfigurationManager2.GetAppSetting<Trace, int>			(CONFIGVALUE_TRACEPREFIXPAD,		DEFAULTVALUE_TRACEPREFIXPAD			);
				_traceMessageLimit		= ConfigurationManager2.GetAppSetting<Trace, int>			(CONFIGVALUE_TRACEMESSAGELIMIT,		DEFAULTVALUE_TRACEMESSAGELIMIT		);
				_traceStartPad			= ConfigurationManager2.GetAppSetting<Trace, int>			(CONFIGVALUE_TRACESTARTPAD,			DEFAULTVALUE_TRACESTARTPAD			);
				_showPaddings			= ConfigurationManager2.GetAppSetting<Trace, bool>			(CONFIGVALUE_SHOWPADINGS,			DEFAULTVALUE_SHOWPADINGS			);
				_notifyOldListeners		= ConfigurationManager2.GetAppSetting<Trace, bool>			(CONFIGVALUE_NOTIFYOLDLISTENERS,	DEFAULTVALUE_NOTIFYOLDLISTENERS		);
				_traceFailOnException	= ConfigurationManager2.GetAppSetting<Trace, bool>			(CONFIGVALUE_TRACEFAILONEXCEPTION,	DEFAULTVALUE_TRACEFAILONEXCEPTION	);
				// Derived last, so if a setting fails earlier the pad char stays a space even when
				// showPaddings was already read as true.
				_tracePadChar			= _showPaddings ? '-' : ' ';
			}
			catch (ConfigurationErrorsException)
			{
				// ignore
			}

		}

		/// <summary>
		/// Uses the name from the assembly's TraceSourceAttribute if it has one, and otherwise the
		/// assembly's simple name. A null assembly makes GetCustomAttribute throw.
		/// </summary>
		public static string GetSourceName(Assembly assembly)
		{
			TraceSourceAttribute traceSourceAttribute;

			traceSourceAttribute = (TraceSourceAttribute)Attribute.GetCustomAttribute(assembly, typeof (TraceSourceAttribute));
			if (traceSourceAttribute == null)
			{
				return assembly.GetName().Name;
			}
			return traceSourceAttribute.Name;
		}

		public static void Write(string source, object data)
		{
			// Verbose write with no context. A null source leads to the ArgumentNullException
			// handled below.
			Write(null, source, data, TraceEventType.Verbose);
		}

		public static void Write(TraceContext traceContext, string source, object data, TraceEventType traceEventType)
		{
			try
			{
				// An explicit source wins over the context's SourceName.
				if (source == null && traceContext != null)
				{
					source = traceContext.SourceName;
				}
				if (source == null)
				{
					throw new ArgumentNullException("source");
				}
				// Null data becomes the text "null", so TraceData always has something to print.
				if (data == null)
				{
					data = "null";
				}
				// We process the current source
				TraceSource traceSource = pfExtractTraceSource(source);

				// The caller's name goes into TraceData, not the resolved one. Lines therefore
				// show the caller's source even when they are routed to "*".
				TraceData traceData = new TraceData(traceContext, source, traceSource, data, traceEventType, System.DateTime.Now);
				// Listeners receive the TraceData object itself, and its ToString builds the line.
				traceSource.TraceData(traceEventType, 0, traceData);
			}
			catch (ConfigurationErrorsException ex) {
				// Configuration errors, including lookup failures wrapped by pfExtractTraceSource,
				// go to the event log and are never rethrown. A failure of that event log write is
				// ignored.
				try
				{
					// EventLog error
					EventLog.WriteEntry("BPOINT" , "Trace.Write ConfigurationErrorsException Error:" + ex.ToString() , EventLogEntryType.Error);
				}
				catch (Exception) {}
			}
			catch (Exception ex)
			{
				try
				{
					// EventLog error
					EventLog.WriteEntry("BPOINT" , "Trace.Write Exception Error:" + ex.ToString() , EventLogEntryType.Error);
				}
				catch (Exception) {}
				// Other exceptions, including a missing source, are rethrown only when
				// traceFailOnException is true, which is the default.
				if (_traceFailOnException) {

					throw;
				}
			}
		}

		/// <summary>
		/// Wraps a name-resolution failure as ConfigurationErrorsException, which Write logs but
		/// does not rethrow.
		/// </summary>
		private static TraceSource pfExtractTraceSource(string source)
		{
			string sourceToUse = null;

			try
			{
				sourceToUse = pf_GetSourceNameToUse(source);
			}
			catch (Exception e)
			{
				throw new ConfigurationErrorsException("Exception occurred looking for the trace source" , e);
			}

			TraceSource traceSource = pf_GetTraceSource(sourceToUse);
			return traceSource;
		}

		/// <summary>
		/// Changing these settings affects every later line in the process, because TraceData reads
		/// them each time ToString runs.
		/// </summary>
		internal static string TraceNestingString
		{
			get{return _traceNestingString;}
			set{_traceNestingString = value;}
		}

		internal static string TraceStartMessage
		{
			get{return _traceStartMessage;}
			set{_traceStartMessage = value;}
		}

		internal static string TraceEndMessage
		{
			get{return _traceEndMessage;}
			set{_traceEndMessage = value;}
		}

		internal static int TraceStartPad
		{
			get{return _traceStartPad;}
			set{_traceStartPad = value;}
		}

		internal static int TracePrefixPad
		{
			get{return _tracePrefixPad;}
			set{_tracePrefixPad = value;}
		}

		internal static int TraceMessageLimit
		{
			get{return _traceMessageLimit;}
			set{_traceMessageLimit = value;}
		}

		/// <summary>
		/// Setting ShowPaddings here does not change TracePadChar; set both to keep them
		/// consistent.
		/// </summary>
		internal static bool ShowPaddings
		{
			get{return _showPaddings;}
			set{_showPaddings = value;}
		}

		internal static char TracePadChar
		{
			get{return _tracePadChar;}
			set{_tracePadChar = value;}
		}
	}
}
