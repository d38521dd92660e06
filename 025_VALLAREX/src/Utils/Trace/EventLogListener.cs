/*
 * Trace listener that writes formatted trace output to the Windows event log. The first write
 * reads the eventLogName attribute, registers the event source if needed and caches an EventLog
 * for it. Later TraceData, TraceEvent and Write calls reuse that cached log, and Dispose closes
 * every cached log. Trace event types map onto Error, Warning or Information entries.
 */
#define TRACE

using System;
using System.Collections;
using System.Diagnostics;
using System.Security.Permissions;

using VALLAREX.Utils.Configuration;
using VALLAREX.Utils.Trace;


namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// Summary description for EventLogListener.
	/// </summary>
	public class EventLogListener : BaseListener
	{
		protected string				m_eventLogName;
		protected string				m_eventSource;
		/// <summary>
		/// Maps a source name to its EventLog. LoadAttributes fills it and Dispose closes its
		/// entries. Each listener instance has its own table.
		/// </summary>
		protected Hashtable			eventLogHT = Hashtable.Synchronized(new Hashtable());

		public EventLogListener() : base()
		{
		}

		/// <summary>
		/// Listener attributes from configuration are only filled in after construction, so this
		/// runs on the first write instead of in the constructor.
		/// </summary>
		private void LoadAttributes()
		{
			if (this.Attributes.ContainsKey("eventLogName"))
			{
				m_eventLogName = this.Attributes["eventLogName"];
			}
			// The #PRODUCTNAME# value is replaced by a public static PRODUCT_CONFIG field, read by
			// reflection from a type loaded by name. GetType is called with throwOnError true, so
			// it throws if that type cannot be loaded.
			if (m_eventLogName == "#PRODUCTNAME#")
			{
				// Invoke value of PRODUCT_CONFIG
				Type productsType = System.Type.GetType("vallarex.cosmo.Interop.SystemParameters, vallarex.cosmo.interop, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", true, true);
				m_eventLogName = m_eventLogName.Replace("#PRODUCTNAME#" , productsType.InvokeMember("PRODUCT_CONFIG", System.Reflection.BindingFlags.Static|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.GetField, null, null, null) as string);
			}
			// Source and log share one name, so entries land in a log named after the source.
			m_eventSource = m_eventLogName;

			// The source is registered with the log only when the name is not yet registered
			// anywhere.
			if (!EventLog.SourceExists(m_eventSource))
			{
				EventLog.CreateEventSource(m_eventSource, m_eventLogName);
			}
			if (eventLogHT[m_eventSource] == null)
			{
				EventLog eventLog = new EventLog();
				eventLog.Source = m_eventSource;
				eventLogHT[m_eventSource] = eventLog;
			}

			// The flag is set last, so an exception above leaves it false and the next write tries
			// loading again.
			this.attributesLoaded = true;
		}

		/// <summary>
		/// Critical and Error map to Error, and Warning maps to Warning. Every other type, such as
		/// Information, Verbose, Start or Stop, maps to Information.
		/// </summary>
		public EventLogEntryType GetEventLogEntryType(TraceEventType traceEventType)
		{
			EventLogEntryType eventLogEntryType;

			switch (traceEventType)
			{
				case TraceEventType.Critical:
				case TraceEventType.Error:
					eventLogEntryType = EventLogEntryType.Error;
					break;
				case TraceEventType.Warning:
					eventLogEntryType = EventLogEntryType.Warning;
					break;
				default:
					eventLogEntryType = EventLogEntryType.Information;
					break;
			}
			return eventLogEntryType;
		}

		protected override string[] GetSupportedAttributes()
		{
			return new string[] {"eventLogName"};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (EventLog eventLog in eventLogHT.Values)
				{
					eventLog.Close();
				}
			}
		}

		/// <summary>
		/// The filter is checked before attributes load, so events that are filtered out never
		/// register the source.
		/// </summary>
		public override void TraceData(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, object pars)
		{
			if (this.Filter != null && !this.Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, null, null, pars, null))
			{
				return;
			}

			if (!attributesLoaded)
			{
				LoadAttributes();
			}
			string				message;

			message = TextFormat(eventCache, pars);

			((EventLog)eventLogHT[m_eventSource]).WriteEntry(message, GetEventLogEntryType(currentEventType));
		}

		public override void TraceEvent(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, string msgString)
		{
			if (this.Filter != null && !this.Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, msgString, null, null, null))
			{
				return;
			}

			if (!attributesLoaded)
			{
				LoadAttributes();
			}
			string				message;

			message = TextFormat(eventCache, msgString);

			((EventLog)eventLogHT[m_eventSource]).WriteEntry(message, GetEventLogEntryType(currentEventType));
		}

		/// <summary>
		/// Write skips Filter and always logs at Information.
		/// </summary>
		public override void Write(string message)
		{
			if (!attributesLoaded)
			{
				LoadAttributes();
			}
			((EventLog)eventLogHT[m_eventSource]).WriteEntry(message, EventLogEntryType.Information);
		}

		public override void WriteLine(string message)
		{
			Write(message + System.Environment.NewLine);
		}

		/// <summary>
		/// Returning false makes System.Diagnostics tracing serialize calls into this listener.
		/// </summary>
		public override bool IsThreadSafe
		{
			get
			{
				return false;
			}
		}
	}
}
