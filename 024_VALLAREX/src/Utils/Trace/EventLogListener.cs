/*
 * Trace listener that writes each traced message as an entry in a Windows event log. Before a
 * write, whenever the base class reports the settings as not loaded, LoadAttributes reads the log
 * name from the "eventLogName" configuration attribute and uses it also as the event source name.
 * It then registers that source if the machine lacks it and caches one EventLog per source.
 * TraceData, TraceEvent and Write write through that cached EventLog, the first two after the
 * optional filter and with the entry type mapped from the trace severity.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;

namespace VALLAREX.Utils.Trace
{
    public class EventLogListener : BaseListener
    {

        #region members

        /// <summary>
        /// Keyed by source name; an entry is added once, reused across reloads, and closed only in
        /// Dispose.
        /// </summary>
        protected Hashtable eventLogHT = Hashtable.Synchronized(new Hashtable());
        protected string m_eventLogName;
        protected string m_eventSource;

        #endregion

        #region public functions

        public EventLogListener() : base()
        {
        }

        #endregion

        #region private functions

        private void LoadAttributes()
        {
            if (Attributes.ContainsKey("eventLogName"))
                m_eventLogName = Attributes["eventLogName"];
            // Replaced only when the whole value equals the token. The product name is read
            // through reflection from a static property of a type loaded by name, which throws if
            // that assembly is missing.
            if (m_eventLogName == "#PRODUCTNAME#")
            {
                var t_systemparam = Type.GetType("vallarex.cosmo.Interop.SystemParameters, vallarex.cosmo.interop, Version=1.0.0.0, Culture=neutral, PublicKeyToken=77ec0c72eb87afeb", true, true);
                m_eventLogName = m_eventLogName.Replace("#PRODUCTNAME#", t_systemparam.InvokeMember("PRODUCT_CONFIG", BindingFlags.GetProperty | BindingFlags.Static | BindingFlags.Public, null, null, null) as string);
            }
            // The source takes the log's name, so one source is registered per log.
            m_eventSource = m_eventLogName;

            // Checking for and registering an event source can need administrative rights; a
            // failure here propagates out of the trace call that triggered the load.
            if (!EventLog.SourceExists(m_eventSource))
                EventLog.CreateEventSource(m_eventSource, m_eventLogName);
            if (eventLogHT[m_eventSource] == null)
            {
                EventLog evt = new EventLog();
                evt.Source = m_eventSource;
                eventLogHT[m_eventSource] = evt;
            }

            attributesLoaded = true;
        }

        /// <summary>
        /// Critical and Error map to Error, Warning maps to Warning, and every other type, such as
        /// Start, Stop or Verbose, maps to Information.
        /// </summary>
        public EventLogEntryType GetEventLogEntryType(TraceEventType traceEventType)
        {
            switch (traceEventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    return EventLogEntryType.Error;
                case TraceEventType.Warning:
                    return EventLogEntryType.Warning;
                case TraceEventType.Information:
                case TraceEventType.Verbose:
                default:
                    return EventLogEntryType.Information;
            }
        }

        #endregion

        #region overrides

        /// <summary>
        /// System.Diagnostics rejects any configuration attribute for this listener that is not
        /// named in this list.
        /// </summary>
        protected override string[] GetSupportedAttributes()
        {
            return new string[] { "eventLogName" };
        }


        /// <summary>
        /// Frees all the resources needed.
        /// </summary>
        /// <param name="disposing">
        /// true if called from IDispose.Dispose; 
        /// false if called from the finalizer.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (EventLog evt in eventLogHT.Values)
                    evt.Close();
            }
        }

        public override void TraceData(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, object pars)
        {
            if (Filter != null)
            {
                // With no filter every event is written; the filter sees only the data object
                // here.
                if (!Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, null, null, pars, null))
                    return;
            }
            if (!attributesLoaded)
                LoadAttributes();

            string eventMessage = TextFormat(eventCache, pars);

            ((EventLog)eventLogHT[m_eventSource]).WriteEntry(eventMessage, GetEventLogEntryType(currentEventType));
        }

        public override void TraceEvent(TraceEventCache eventCache, string sourceName, TraceEventType currentEventType, int id, string msgString)
        {
            if (Filter != null)
            {
                if (!Filter.ShouldTrace(eventCache, sourceName, currentEventType, id, msgString, null, null, null))
                    return;
            }
            if (!attributesLoaded)
                LoadAttributes();

            string eventMessage = TextFormat(eventCache, msgString);

            ((EventLog)eventLogHT[m_eventSource]).WriteEntry(eventMessage, GetEventLogEntryType(currentEventType));
        }

        /// <summary>
        /// Write bypasses the filter and always logs at Information level.
        /// </summary>
        override public void Write(string message)
        {
            if (!attributesLoaded)
                LoadAttributes();

            ((EventLog)eventLogHT[m_eventSource]).WriteEntry(message, EventLogEntryType.Information);
        }

        override public void WriteLine(string message)
        {
            // Each call becomes a separate entry that ends in a newline.
            Write(message + Environment.NewLine);
        }

        /// <summary>
        /// False tells System.Diagnostics this listener is not safe for concurrent calls, so
        /// TraceSource locks around calls into it.
        /// </summary>
        override public bool IsThreadSafe
        {
            get { return false; }
        }

        #endregion

    }
}
