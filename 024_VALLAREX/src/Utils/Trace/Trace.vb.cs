using System;
using System.Collections;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Xml;
using VALLAREX.Utils.Configuration;
using VALLAREX.Utils;

using TraceContext = VALLAREX.Utils.Trace.TraceContext;

namespace VALLAREX.Utils.Trace
{
	// Tracing facilities API provided for classes that provide general tracing services within a single assembly context.
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public class Trace
	{
		private const string CONFIGVALUE_TRACENESTINGSTRING = "traceNestingString";
		private const string DEFAULTVALUE_TRACENESTINGSTRING = "  ";
		private const string CONFIGVALUE_TRACESTARTPAD = "traceStartPad";
		private const int DEFAULTVALUE_TRACESTARTPAD = 0;
		private const string CONFIGVALUE_TRACEPREFIXPAD = "tracePrefixPad";
		private const int DEFAULTVALUE_TRACEPREFIXPAD = 70;
		private const string CONFIGVALUE_TRACEMESSAGELIMIT = "traceMessageLimit";
		private const int DEFAULTVALUE_TRACEMESSAGELIMIT = -1;
		private const string CONFIGVALUE_SHOWPADINGS = "showPaddings";
		private const bool DEFAULTVALUE_SHOWPADINGS = false;
		private const string CONFIGVALUE_NOTIFYOLDLISTENERS = "notifyOldListeners";
		private const bool DEFAULTVALUE_NOTIFYOLDLISTENERS = false;
		private const string CONFIGVALUE_TRACEFAILONEXCEPTION = "traceFailOnException";
		private const bool DEFAULTVALUE_TRACEFAILONEXCEPTION = true;
		private const string CONFIGVALUE_TRACESTARTMESSAGE = "traceStartMessage";
		private const string DEFAULTVALUE_TRACESTARTMESSAGE = "-> {static}{_className}.{_procedureName}";
		private const string CONFIGVALUE_TRACEENDMESSAGE = "traceEndMessage";
		private const string DEFAULTVALUE_TRACEENDMESSAGE = "<- (_elapsed sec.) {_className}.{_procedureName}";

		// _dicSources is a cache of TraceSource objects that have already been looked up
		// 16/03/2007: sostituito con Dictionary per rendere thread-safe
		private static Dictionary<string, TraceSource> _dicSources;

		//the list of sources in the configuration file
		private static Hashtable ms_AvailableSources = null;
		private static object _lockSources;

		private static string
			_traceNestingString,
			_traceStartMessage,
			_traceEndMessage;
		private static int
			_traceStartPad,
			_tracePrefixPad,
			_traceMessageLimit;
		private static bool _showPaddings,
			_notifyOldListeners,
			_traceFailOnException;
		private static char _tracePadChar;

		/// <summary>
		/// Defaults are assigned before the try so that a ConfigurationErrorsException partway
		/// through the reads leaves every setting not yet read at its default.
		/// </summary>
		static Trace()
		{
			ms_AvailableSources = null;
			_traceNestingString = DEFAULTVALUE_TRACENESTINGSTRING;
			_traceStartMessage = DEFAULTVALUE_TRACESTARTMESSAGE;
			_traceEndMessage = DEFAULTVALUE_TRACEENDMESSAGE;
			_traceStartPad = DEFAULTVALUE_TRACESTARTPAD;
			_tracePrefixPad = DEFAULTVALUE_TRACEPREFIXPAD;
			_traceMessageLimit = DEFAULTVALUE_TRACEMESSAGELIMIT;
			_showPaddings = DEFAULTVALUE_SHOWPADINGS;
			_notifyOldListeners = DEFAULTVALUE_NOTIFYOLDLISTENERS;
			_traceFailOnException = DEFAULTVALUE_TRACEFAILONEXCEPTION;
			_tracePadChar = ' ';
			
			try
			{
				_dicSources = new Dictionary<string, TraceSource>();
				_lockSources = new Object();
				_traceNestingString = ConfigurationManager2.GetAppSetting<Trace, string>(CONFIGVALUE_TRACENESTINGSTRING, DEFAULTVALUE_TRACENESTINGSTRING);
				_traceStartMessage = ConfigurationManager2.GetAppSetting<Trace, string>(CONFIGVALUE_TRACESTARTMESSAGE, DEFAULTVALUE_TRACESTARTMESSAGE);
				_traceEndMessage = ConfigurationManager2.GetAppSetting<Trace, string>(CONFIGVALUE_TRACEENDMESSAGE, DEFAULTVALUE_TRACEENDMESSAGE);
				_tracePrefixPad = ConfigurationManager2.GetAppSetting<Trace, int>(CONFIGVALUE_TRACEPREFIXPAD, DEFAULTVALUE_TRACEPREFIXPAD);
				_traceMessageLimit = ConfigurationManager2.GetAppSetting<Trace, int>(CONFIGVALUE_TRACEMESSAGELIMIT, DEFAULTVALUE_TRACEMESSAGELIMIT);
				_traceStartPad = ConfigurationManager2.GetAppSetting<Trace, int>(CONFIGVALUE_TRACESTARTPAD, DEFAULTVALUE_TRACESTARTPAD);
				_showPaddings = ConfigurationManager2.GetAppSetting<Trace, bool>(CONFIGVALUE_SHOWPADINGS, DEFAULTVALUE_SHOWPADINGS);
				_notifyOldListeners = ConfigurationManager2.GetAppSetting<Trace, bool>(CONFIGVALUE_NOTIFYOLDLISTENERS, DEFAULTVALUE_NOTIFYOLDLISTENERS);
				_traceFailOnException = ConfigurationManager2.GetAppSetting<Trace, bool>(CONFIGVALUE_TRACEFAILONEXCEPTION, DEFAULTVALUE_TRACEFAILONEXCEPTION);
				// Dashes make padding visible in the output when showPaddings is on; otherwise
				// padding is plain spaces.
				_tracePadChar = _showPaddings ? '-' : ' ';
			}
			catch (ConfigurationErrorsException err)
			{
				// accetto perche' non ho ancora inizializzato il TRACE
			}
		}

		/// <summary>
		/// A level set for the current logical call context with SetThreadSourceLevels overrides
		/// the configured switch level of the source.
		/// </summary>
		public static SourceLevels GetSourceLevels(string sourceName) {
			object sourceLevels = CallContext.GetData("threadSourceLevels");
			if (sourceLevels!=null && sourceLevels is SourceLevels) {
				return (SourceLevels)sourceLevels;
			} else {
				return pfExtractTraceSource(sourceName).Switch.Level;
			}
		}
		
		//20/10/2015 
		private static bool MustIgnoreLogDueThreadSourceLevels(TraceEventType pTraceEventType)
		{
			object sourceLevels = CallContext.GetData("threadSourceLevels");
			
			//Se non c'è niente settato sarà sempre default e quindi ignorerò solo se il source è spento del tutto 
			if (sourceLevels != null && sourceLevels is SourceLevels)
			{
				var lSourceLevelsSetted = (SourceLevels)sourceLevels;
				
				//Il mio verbose va solo sotto verbose o default
				if (((int)lSourceLevelsSetted & (int)pTraceEventType) != 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			
			// With no thread level set, nothing is filtered here and the TraceSource switch
			// decides.
			return false; 
		}
		
		public static void RemoveThreadSourceLevels()
		{
			// After this call GetSourceLevels falls back to the configured switch level again.
			CallContext.FreeNamedDataSlot("threadSourceLevels");
		}

		public static void SetSourceLevels(string sourceName, SourceLevels pSourceLevels) {
			pfExtractTraceSource(sourceName).Switch.Level = pSourceLevels;
		}

		public static void SetThreadSourceLevels(SourceLevels pSourceLevels) {
			CallContext.SetData("threadSourceLevels",pSourceLevels);
		}

		internal static string TraceNestingString {
			get { return _traceNestingString; }
			set { _traceNestingString = value; }
		}
		internal static string TraceStartMessage {
			get { return _traceStartMessage; }
			set { _traceStartMessage = value; }
		}
		internal static string TraceEndMessage {
			get { return _traceEndMessage; }
			set { _traceEndMessage = value; }
		}
		internal static int TraceStartPad {
			get { return _traceStartPad; }
			set { _traceStartPad = value; }
		}
		internal static int TracePrefixPad {
			get { return _tracePrefixPad; }
			set { _tracePrefixPad = value; }
		}
		internal static int TraceMessageLimit {
			get { return _traceMessageLimit; }
			set { _traceMessageLimit = value; }
		}
		internal static bool ShowPaddings {
			get { return _showPaddings; }
			set { _showPaddings = value; }
		}
		internal static char TracePadChar {
			get { return _tracePadChar; }
			set { _tracePadChar = value; }
		}

		/// <summary>
		/// Unknown source names map to "*", so every source not listed in the configuration shares
		/// one TraceSource.
		/// </summary>
		private static String pf_GetSourceNameToUse(String p_source)
		{
			XmlNode sources;

			// load the list of sources the first time
			if (ms_AvailableSources == null)
			{
				// 16/03/2007: inserito lock per singleton pattern
				lock (typeof(Trace))
				{
					// This is the second check inside the lock, so only one thread builds the
					// table; the table is assigned before it is filled, so another thread can see
					// a partly built table.
					if (ms_AvailableSources == null)
					{
						ms_AvailableSources = new Hashtable();
						// "*" is always present, so the fallback name resolves even when the
						// configuration has no sources node.
						ms_AvailableSources["*"] = null;

						// 16/03/2007: inserito try-catch perche' non necessario trappare l'errore di configurazione se non e' utilizzato
						sources = null;
						// A missing or unreadable sources section is ignored and leaves only "*"
						// available.
						try
						{
							sources = Config.XMLNodeEntry("#CONFIG#", "configuration/system.diagnostics/sources", false);
						}
						catch (Exception ex)
						{
							//Non faccio niente
						}

						// 16/03/2007: modificato da If a If.. per poter usare nuovo from con tipo in oggetto e usando la select della chiamata al DOMXmlDocument
						if ((sources != null))
						{
							foreach (XmlNode oSource in sources.SelectNodes("source"))
							{
								ms_AvailableSources[oSource.Attributes["name"].Value] = null;
							}
						}
					}
				}
			}

			// look if the desired source is available
			if (!ms_AvailableSources.ContainsKey(p_source))
			{
				return "*";
			}

			// return the desired source
			return p_source;
		}

		/// <summary>
		/// Sources are cached by name and created at most once; the first lookup also takes the lock,
		/// and a second lookup inside the lock catches a source added in the meantime.
		/// </summary>
		private static TraceSource pf_GetTraceSource(string l_sourcetoUse)
		{
			TraceSource oResult = null;

			// search in cache before creating another TraceSource object
			bool bFound;
			lock (_lockSources)
			{
				bFound = _dicSources.TryGetValue(l_sourcetoUse, out oResult);
			}
			if (!bFound)
			{
				lock (_lockSources)
				{
					// cerco di nuovo nel caso nel frattempo sia stato inserito nel dictionary
					bFound = _dicSources.TryGetValue(l_sourcetoUse, out oResult);
					if (!bFound)
					{
						oResult = new TraceSource(l_sourcetoUse);
						_dicSources.Add(l_sourcetoUse, oResult);
					}
				}
			}

			return oResult;
		}

		/// <summary>
		/// Gets the name of the assembly
		/// </summary>
		/// <param name="assembly">assembly for which get the source</param>
		/// <returns>the name of the source provided in the assembly attribute,
		/// the name of the assembly if not present</returns>
		public static string GetSourceName(Assembly assembly)
		{
			TraceSourceAttribute attribute =
				(TraceSourceAttribute)Attribute.GetCustomAttribute(
											   assembly, typeof(TraceSourceAttribute));

			// if the attribute is not present, I return the assembly name
			if (attribute == null)
				return assembly.GetName().Name;

			// I return the value
			return attribute.Name;
		}
		
		public static void Write(string source, Object data, DateTime DateTime_Now)
		{
			Write(null, source, data, DateTime_Now, TraceEventType.Verbose);
		}
		
		/// <summary>
		/// A null source falls back to the context's SourceName, and if there is still none an
		/// ArgumentNullException is thrown.
		/// </summary>
		public static void Write(TraceContext traceContext, string source, Object data, DateTime DateTime_Now, TraceEventType traceEventType)
		{
			try
			{
				//Ci pensiamo noi che se il mio source è settato ad un livello e il mio verbose ad uno più piccolo non scriva
				if (MustIgnoreLogDueThreadSourceLevels(traceEventType))
				{
					return;
				}
				
				if (source == null && traceContext != null)
					source = traceContext.SourceName;
					
				if (source == null)
					throw new ArgumentNullException("source");

				// Null data is logged as the text "null" rather than failing.
				if (data == null)
					data = "null";
				
				TraceSource oTraceSource = pfExtractTraceSource(source);

// sorgente di log
                var __dataToSend = new TraceData(traceContext, source, oTraceSource, data, traceEventType, DateTime_Now);
						
				oTraceSource.TraceData(traceEventType, 0, __dataToSend);
			}
			catch (ConfigurationErrorsException exc)
			{
				// accetto perche' non ho ancora inizializzato il TRACE
				// 16/03/2007: inserito try-catch perche' non necessario trappare l'errore di configurazione se non e' utilizzato
				try
				{
					// Configuration errors are only reported to the event log and never rethrown,
					// whatever traceFailOnException says.
					EventLog.WriteEntry("BPOINT", "Trace.Write ConfigurationErrorsException Error:" + exc.ToString(), EventLogEntryType.Error);
				}
				catch (Exception exc2)
				{
				}
			}
			catch (Exception exc)
			{
				// 16/03/2007: inserito try-catch perche' non necessario trappare l'errore di configurazione se non e' utilizzato
				try
				{
					EventLog.WriteEntry("BPOINT", "Trace.Write Exception Error:" + exc.ToString(), EventLogEntryType.Error);
				}
				catch (Exception exc2)
				{
				}

				// Other exceptions are rethrown only when traceFailOnException is true, which is
				// the default.
				if (_traceFailOnException)
				{
					throw;
				}	
			}  // continuo a gettare la eccezione perche' vorrei risalga fino allo stesso punto dove ho gettato la eccezione (fra la GESTIONE e l'APPLICAZIONE per evitare che il programma termini se .. ad esempio non riesco a loggare)
		}
		
		private static TraceSource pfExtractTraceSource(string source)
		{
			string sourcetoUse = null;
			try
			{
				sourcetoUse = pf_GetSourceNameToUse(source);
			}
			catch (Exception exc)
			{
				// Wrapping the lookup error here sends it to the ConfigurationErrorsException
				// handler in Write, where it is swallowed.
				throw new ConfigurationErrorsException("Exception occurred looking for the trace source", exc);
			}
			
			// cerco nel dictionary di cache
			TraceSource oTraceSource = pf_GetTraceSource(sourcetoUse);
			return oTraceSource;
		}
	}
}
