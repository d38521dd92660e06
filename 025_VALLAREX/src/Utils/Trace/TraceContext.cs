/*
 * Scoped tracing helper meant to be created in a using block inside a method. Construction works
 * out the calling assembly, class and method, taking any that are not given from the stack. It
 * then writes a start line and raises a per-thread nesting depth. Dispose lowers the depth and
 * writes an end line. Between the two, TraceMessage, TraceValue, TraceCall and TraceError pass
 * text or exceptions to the same source through Trace.Write, carrying this context so TraceData
 * can indent by its depth. The static members forward source-level changes to Trace.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;



namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// El traceContext esta pensado para ser usado de la siguiente forma.
	/// using(TraceContext traceContext = new TraceContext())
	/// {
	///		traceContext.TraceMessage("******* procesando");
	///		traceContext.TraceCall("call()", pars, ret, TraceEventType.Information);
	/// }
	/// Dentro del metodo.
	///			el using se encarga de producir valores de traceo a la entrada y a la salida.
	/// </summary>
	public sealed class TraceContext : IDisposable
	{
		/// <summary>
		/// Class name used when there is no type and the procedure name has no dot.
		/// </summary>
		private const string S_UNKNOWNCLASS	= "unknownclass";
		private const string S_UNKNOWNMETHOD	= "unknownmethod";
		private const string S_BREAK			= "...";

		private string _sourceName;
		private string _className;
		private string _procedureName;
		/// <summary>
		/// Event type for the start and end lines only. The Trace methods take their own type.
		/// </summary>
		private TraceEventType _TraceEventType;
		private Assembly _assembly;
		private Type _type;
		private int _nestingLevel;
		/// <summary>
		/// When false, Init and Dispose skip the start and end lines, but the depth still rises and
		/// falls.
		/// </summary>
		private bool _traceEnterExit = true;
		private DateTime _start;

		/// <summary>
		/// Depth shared by every context on one thread. Contexts must be disposed in reverse order
		/// of creation, on the thread that created them, for it to return to its starting value.
		/// </summary>
		[ThreadStatic] private static int _currentNestingLevel;


		/// <summary>
		/// Both methods forward to Trace, where the name resolves to the shared source it maps to.
		/// </summary>
		public static SourceLevels GetSourceLevels(string sourceName)
		{
			return Trace.GetSourceLevels(sourceName);
		}

		public static void SetSourceLevels(string sourceName, SourceLevels pSourceLevels)
		{
			Trace.SetSourceLevels(sourceName, pSourceLevels);
		}

		/// <summary>
		/// Level of every source for the current logical call (see Trace.GetSourceLevels).
		/// </summary>
		public static void SetThreadSourceLevels(SourceLevels pSourceLevels)
		{
			Trace.SetThreadSourceLevels(pSourceLevels);
		}

		public static void RemoveThreadSourceLevels()
		{
			Trace.RemoveThreadSourceLevels();
		}

		#region Constructors
		/// <summary>
		/// NoInlining keeps each constructor as its own stack frame, which Init's frame index
		/// relies on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext()
		{
			Init(null, null, null, TraceEventType.Verbose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(TraceEventType traceEventType)
		{
			Init(null, null, null, traceEventType);
		}

		/// <summary>
		/// traceEnterExit false: no start and end lines (message inspectors, encoders).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(bool traceEnterExit)
		{
			// Set before Init, because Init reads it when deciding whether to write the start
			// line.
			_traceEnterExit = traceEnterExit;
			Init(null, null, null, TraceEventType.Verbose);
		}

		/// <summary>
		/// Writes to the named source instead of the caller's assembly source.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(string sourceName)
		{
			// Set before Init so that Init does not replace it with the assembly's source name.
			_sourceName = sourceName;
			Init(null, null, null, TraceEventType.Verbose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(Assembly assembly)
		{
			Init(assembly, null, null, TraceEventType.Verbose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(Assembly assembly, Type type)
		{
			Init(assembly, type, null, TraceEventType.Verbose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(Assembly assembly, Type type, string procedureName)
		{
			Init(assembly, type, procedureName, TraceEventType.Verbose);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(Assembly assembly, Type type, string procedureName, TraceEventType traceEventType)
		{
			Init(assembly, type, procedureName, traceEventType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public TraceContext(Assembly assembly, Type type, string procedureName, bool traceEnterExit)
		{
			_traceEnterExit = traceEnterExit;
			Init(assembly, type, procedureName, TraceEventType.Verbose);
		}
		#endregion

		/// <summary>
		/// Explicit arguments win, and only missing pieces come from the stack. Any exception is
		/// written to the console and the event log and then swallowed, so the constructor never
		/// throws. If the failure happens before the increment, the depth is not raised.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void Init(Assembly assembly, Type type, string procedureName, TraceEventType traceEventType)
		{
			try
			{
				if (assembly != null)
				{
					_assembly = assembly;
				}
				if (type != null)
				{
					_type = type;
				}
				if (procedureName != null)
				{
					_procedureName = procedureName;
				}

				bool bStaticProcedure = false;

				// The stack is walked only when at least one piece is missing.
				if (_assembly == null || _type == null || _procedureName == null)
				{
					StackTrace stackTrace = null;
					StackFrame stackFrame = null;
					MethodBase methodBase = null;

					stackTrace = new StackTrace();
					if (stackTrace != null)
					{
						// Frame 0 is Init, frame 1 the constructor, and frame 2 the method that
						// created the context.
						stackFrame = stackTrace.GetFrame(2);
					}
					if (stackFrame != null)
					{
						methodBase = stackFrame.GetMethod();
					}
					if (methodBase != null)
					{
						// Whether the method is static is known only from the stack. With all
						// three arguments given, the start line never shows "static ".
						bStaticProcedure = methodBase.IsStatic;

						if (_assembly == null)
						{
							_assembly = methodBase.Module.Assembly;
						}
						if (_type == null)
						{
							_type = methodBase.DeclaringType;
						}
						if (_procedureName == null)
						{
							_procedureName = methodBase.Name;
						}
					}
				}
				// Only filled in when no source name was given; it needs a non-null assembly at
				// this point.
				if (_sourceName == null)
					_sourceName = Trace.GetSourceName(_assembly);
				if (_type != null)
				{
					_className = _type.Name;
				}

				// With no type, a dotted procedure name is split. "Orders.Save" gives class
				// "Orders" and procedure "Save". Only the first two parts are kept, so "A.B.C"
				// gives "A" and "B".
				if (_className == null)
				{
					if (_procedureName.Contains("."))
					{
						String[] strings = _procedureName.Split('.');
						_className = strings[0];
						_procedureName = strings[1];
					}
					else
					{
						_className = S_UNKNOWNCLASS;
					}
				}
				_TraceEventType = traceEventType;
				// The start line uses the depth before entry. For example, at depth 0 the start
				// line is at 0, lines inside the block are at 1, and after Dispose the end line is
				// back at 0.
				_nestingLevel = _currentNestingLevel;
				_start = DateTime.Now;

				if (_traceEnterExit)
				Trace.Write(this, _sourceName,
					Trace.TraceStartMessage
					.Replace("{static}", bStaticProcedure ? "static " : "")
					.Replace("{_className}", _className)
					.Replace("{_procedureName}", _procedureName)
				, DateTime.Now, _TraceEventType);
				_nestingLevel = ++_currentNestingLevel;
			}
			catch(Exception ex)
			{
				// Both outputs are best effort; a failing event log write is ignored.
				System.Console.WriteLine("Error in Init" + ex.ToString());
				try
				{
					// EventLog error
					System.Diagnostics.EventLog.WriteEntry("BPOINT" , "TraceContext.Init. Error=" + ex.ToString());
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Decrements the depth of the thread it runs on, so it must run once, on the creating
		/// thread.
		/// </summary>
		public void Dispose()
		{
			_nestingLevel = --_currentNestingLevel;
			// The bare text _elapsed, which has no braces, becomes seconds with three decimals:
			// 2.5 seconds gives "2.500". The default end message has no _elapsed in it.
			if (_traceEnterExit)
			Trace.Write(this, _sourceName, 
				Trace.TraceEndMessage
				.Replace("_elapsed", (DateTime.Now - _start).TotalSeconds.ToString("0.000"))
				.Replace("{_className}", _className)
				.Replace("{_procedureName}", _procedureName)
				, DateTime.Now, _TraceEventType);
		}

		public void TraceCall(string call, object[] parameters, object returnValue)
		{
			TraceCall(call, parameters, returnValue, TraceEventType.Verbose);
		}

		public void TraceCall(string call, object[] parameters, object returnValue, TraceEventType traceEventType)
		{

			// The array is wrapped in a one-element object array, so Format sees the whole
			// parameter list as argument 0.
			string parametersString = StringBuilder2.Format("{0:Value2}", new object[] { parameters });
			string returnValueString = StringBuilder2.Format("{0:Value2}", new object[] { returnValue });

			// Tokens are replaced in order, so a call text that itself contains "{parameters}" or
			// "{returnValue}" also gets those tokens replaced.
			Trace.Write(this, _sourceName, 
				"{call}({parameters}) returned '{returnValue}'"
					.Replace("{call}"		, call)
					.Replace("{parameters}"	, parametersString)
					.Replace("{returnValue}", returnValueString)
				, DateTime.Now, traceEventType);
		}

		public void TraceError(Exception e)
		{
			// Without an explicit type, exceptions are logged at Information, not Error.
			TraceError(e, TraceEventType.Information);
		}

		public void TraceError(Exception e, TraceEventType traceEventType)
		{
			Trace.Write(this, _sourceName, e, DateTime.Now, traceEventType);
		}

		public void TraceMessage(string message)
		{
			TraceMessage(message, TraceEventType.Verbose);
		}

		public void TraceMessage(string message, TraceEventType traceEventType)
		{
			Trace.Write(this, _sourceName, message, DateTime.Now, traceEventType);
		}

		public void TraceValue(string name, object value)
		{
			TraceValue(name, value, TraceEventType.Verbose);
		}

		public void TraceValue(string name, object value, TraceEventType traceEventType)
		{
			string strValue			= StringBuilder2.Format("{0:Value2}", new object[] { value });
			string strValueType		= value != null ? value.GetType().Name : "null";

			// Replacing "{type}" inside "{{type}}" leaves the outer braces. An int named count
			// therefore shows as "{Int32} count: '…'" with its formatted value. A null value shows
			// the type as null.
			Trace.Write(this, _sourceName,
				"{{type}} {name}: '{value}'"
					.Replace("{type}"		, strValueType	)
					.Replace("{name}"		, name			)
					.Replace("{value}"		, strValue		)
				, DateTime.Now, traceEventType);
		}
		#region Properties
		public string ProcedureName
		{
			get{return _procedureName;}
			set{_procedureName = value;}
		}

		public string ClassName
		{
			get{return _className;}
			set{_className = value;}
		}

		public string SourceName
		{
			get{return _sourceName;}
			set{_sourceName = value;}
		}

		public Assembly Assembly
		{
			get{return _assembly;}
			set{_assembly = value;}
		}

		/// <summary>
		/// TraceData copies this value when it is built, so changing it affects only later lines
		/// from this context.
		/// </summary>
		public int NestingLevel
		{
			get {return _nestingLevel;}
			set {_nestingLevel = value;}
		}

		/// <summary>
		/// Setting this changes the depth for every context on the current thread.
		/// </summary>
		public static int CurrentNestingLevel
		{
			get {return _currentNestingLevel ;}
			set {_currentNestingLevel = value;}
		}
		#endregion
	}
}
