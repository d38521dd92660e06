/*
 * One trace event as passed to listeners: source, payload, event type, time and nesting depth,
 * plus a property bag created on demand. ToString lays the event out as a tab-separated line of
 * timestamp, source, process and thread ids, and event type. It pads to the prefix column, indents
 * by depth and appends the payload, formatting exceptions through ExceptionManager. All layout
 * settings are read from Trace's internal properties at the moment ToString runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;

using VALLAREX.Utils.Exceptions;
using VALLAREX.Utils.Configuration;

namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// Summary description for TraceData.
	/// </summary>
	public class TraceData
	{
		private TraceContext _traceContext;
		private string _source;
		private TraceSource _traceSource;
		private object _data;
		private TraceEventType _traceEventType;
		private DateTime _time;
		private Dictionary<string, object> _properties;

		private int _nestingLevel;
		/// <summary>
		/// Read once for the process and shared by every instance.
		/// </summary>
		private static readonly int _pid = Process.GetCurrentProcess().Id;

		public TraceData(TraceContext traceContext, string source, TraceSource traceSource, object data, TraceEventType traceEventType, DateTime time)
		{
			_traceContext = traceContext;
			_source = source;
			_traceSource = traceSource;
			_data = data;
			_traceEventType = traceEventType;
			_time = time;
			// Depth is fixed at construction. It is the context's recorded level, or the thread's
			// current depth for writes without a context.
			_nestingLevel = traceContext != null ? traceContext.NestingLevel : TraceContext.CurrentNestingLevel;
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.Append(_time.ToString("yyyy-MM-dd HH.mm.ss fff"));
			// The timestamp format is always 23 characters long, so this pad adds nothing.
			int pad = 23 - stringBuilder.Length;
			if(pad>0)
				stringBuilder.Append(' ', pad);
			stringBuilder.Append("\t");
			// The source is padded to 40 characters with the pad char; longer names are not cut.
			stringBuilder.Append(_source.PadRight(40, Trace.TracePadChar));
			stringBuilder.Append("\t");
			// The "####" and "###" formats add no zero padding and print every digit. For example,
			// pid 812 gives "812", and a value of 0 would print as empty.
			stringBuilder.Append("pid: " + _pid.ToString("####"));
			stringBuilder.Append("\t");
			stringBuilder.Append("tid: " + Thread.CurrentThread.ManagedThreadId.ToString("###"));
			stringBuilder.Append("\t");

			stringBuilder.Append(_traceEventType.ToString().PadRight(11, Trace.TracePadChar));
			stringBuilder.Append("\t");
			// Pads up to TracePrefixPad, 70 by default, so messages line up in one column. A
			// prefix already longer than that gets no padding.
			pad = Trace.TracePrefixPad-stringBuilder.Length;
			if (pad > 0)
				stringBuilder.Append(Trace.TracePadChar, pad);
			if (Trace.ShowPaddings)
			{
				stringBuilder.Append("| ");
			}

			if (Trace.TraceNestingString != null && Trace.TraceNestingString.Length > 0)
			{
				try
				{
					int iNestingLevel = _nestingLevel;
					// Capped at 20 repeats. With the default two spaces, depth 3 adds 6 characters
					// and depth 25 adds 40. A negative depth makes Insert throw, and the empty
					// catch then leaves the line unindented.
					if (iNestingLevel > 20)
						iNestingLevel = 20;
					stringBuilder.Insert(stringBuilder.Length, Trace.TraceNestingString, iNestingLevel);
				}
				catch
				{
				}
			}

			// Exceptions get the full ExceptionManager text with stack traces; other data uses its
			// own ToString.
			if (_data is Exception)
			{
				stringBuilder.Append(_data != null ? ExceptionManager.FormatException((Exception)_data) : ("null"));
			}
			else
			{
				stringBuilder.Append(_data != null ? _data.ToString() : ("null"));
			}

			if (Trace.TraceStartPad > 0)
			{
				// The shift is based on the resolved source name, not _source. For example,
				// TraceStartPad 40, resolved name "*" and type "Verbose" give 40 - (1 + 7 + 3) =
				// 29 pad chars at the very start of the line, placed before the optional "| ".
				pad = Trace.TraceStartPad - (_traceSource.Name.Length + _traceEventType.ToString().Length + 3);
				if (pad > 0)
				{
					if (Trace.ShowPaddings)
					{
						try
						{
							stringBuilder.Insert(0, "| ");
						}
						catch
						{
						}
					}
					try
					{
						stringBuilder.Insert(0, Trace.TracePadChar.ToString(), pad);
					}
					catch
					{
					}
				}
			}

			// The limit applies to the finished line, padding included. A longer line is cut to
			// the limit and "..." is appended, so it ends up at the limit plus three characters. A
			// limit of 0 leaves just "...".
			if (Trace.TraceMessageLimit >= 0)
			{
				if (stringBuilder.Length > Trace.TraceMessageLimit)
				{
					stringBuilder.Length = Trace.TraceMessageLimit;
					stringBuilder.Append("...");
				}
			}

			return stringBuilder.ToString();
		}

		#region Properties
		public TraceContext TraceContext
		{
			get{return _traceContext;}
			set{_traceContext = value;}
		}
		public int ProcessID
		{
			get { return _pid; }
		}
		public string Source
		{
			get{return _source;}
			set{_source = value;}
		}

		public TraceSource TraceSource
		{
			get{return _traceSource;}
			set{_traceSource = value;}
		}

		public object Data
		{
			get{return _data;}
			set{_data = value;}
		}

		public TraceEventType TraceEventType
		{
			get{return _traceEventType;}
			set{_traceEventType = value;}
		}

		public DateTime Time
		{
			get{return _time;}
			set{_time = value;}
		}

		public int NestingLevel
		{
			get {return _nestingLevel ;}
			set {_nestingLevel = value ;}
		}

		public Dictionary<string, object> Properties
		{
			get
			{
				// Created on first access, so events that never use properties carry no
				// dictionary.
				if (_properties == null)
				{
					_properties = new Dictionary<string, object>();
				}
				return _properties;
			}
		}
		#endregion
	}
}
