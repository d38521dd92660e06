/*
 * Holds the placeholder tokens, default message layouts and setting names shared by the tracing
 * code, as internal string constants.
 */
namespace VALLAREX.Utils.Trace
{
	/// <summary>
	/// TracingConstants contains constants used in tracing blocks.
	/// </summary>
	public class TracingConstants
	{
		#region Constants
		/// <summary>
		/// Tokens in braces are placeholders that a formatter substitutes in format strings such as
		/// the defaults below.
		/// </summary>
		internal const string ExceptionParameter = "{EXCEPTION}";
		internal const string StackParameter = "{STACK}";
		internal const string ProcessIDParameter = "{PROCESSID}";
		internal const string ThreadIDParameter = "{THREADID}";
		internal const string NowParameter = "{NOW}";
		internal const string SourceParameter = "{SOURCE}";
		internal const string MessageParameter = "{MESSAGE}";
		internal const string MethodNameParameter = "{METHODNAME}";
		internal const string ClassNameParameter = "{CLASSNAME}";
		internal const string AssemblyNameParameter = "{ASSEMBLYNAME}";
		internal const string VersionParameter = "{VERSION}";
		internal const string AppDomainParameter = "{APPDOMAIN}";
		internal const string ProcessNameParameter = "{PROCESSNAME}";
		internal const string MachineParameter = "{MACHINE}";
		internal const string ContextParameter = "{CONTEXT}";
		internal const string LogParameter = "LOG";
		/// <summary>
		/// The default layouts use the tokens above plus {BR}, which has no constant of its own
		/// here; the exception layout adds {EXCEPTION} and {STACK} before the process and thread
		/// IDs.
		/// </summary>
		internal const string DefaultTextFormatterFormat = "Module: {SOURCE}"
			+ " {PROCESSID} - {THREADID} - {NOW} - {MESSAGE}{BR}";
		internal const string DefaultExceptionFormatterFormat 
			= "Modulo: {SOURCE}"
			+ " {EXCEPTION}{STACK}{PROCESSID} - {THREADID} - {NOW} - {MESSAGE}{BR}";
		/// <summary>
		/// From here on the values are names of settings rather than placeholder tokens.
		/// </summary>
		internal const string TextFormatterParameter = "textFormatter";
		internal const string ExceptionFormatterParameter = "exceptionFormatter";
		internal const string EventLogNameParameter = "eventLogName";
		internal const string LogDirectoryParameter = "logDirectory";
		internal const string BaseFileNameParameter = "baseFileName";
		internal const string BufferSize = "bufferSize";
		internal const string MaxFileNumberParameter = "maxFileNumber";
		internal const string MaxFileSizeParameter = "maxFileSize";
		/// <summary>
		/// Semicolon-separated prefix of time, process ID, thread ID and source.
		/// </summary>
		internal const string DefaultPrefixTextFormatter = "{NOW};{PROCESSID};{THREADID};{SOURCE};";
		internal const string UseInterProcessSyncronizationParameter = "useInterProcessSyncronization";
		/// <summary>
		/// Ends with a colon and a space so a configuration file name can be appended.
		/// </summary>
		internal const string ExceptionMessage = "An exception occurred during Rolling File tracing Initializing. "
			+ "Check the configuration file: ";
		internal const string DontUseFormatPrefixParameter = "dontUseFormatPrefix";
		internal const string autoFlush = "autoFlush";
		internal const string logretentiondays = "logretentiondays";
		#endregion
	}
}
