/*
 * Writes messages and exceptions to the Windows Application event log under one fixed source,
 * through a single shared EventLog set up once by the static constructor. Each write method
 * swallows any exception, so a failed log write never reaches the caller.
 */
using System;
using System.Diagnostics;

public class LogManager
{
    #region Fields

    private static EventLog _eventLog;

    #endregion

    #region Constructors

    static LogManager()
    {
        _eventLog = new EventLog();
        _eventLog.Log = "Application";
        // Every entry written below carries this source name. If the source cannot be used, each
        // write fails and is silently ignored.
        _eventLog.Source = "TelvoRia";
    }

    #endregion

    #region Public methods

    public static void WriteErrorMsg(string pMsg)
    {
        try
        {
            _eventLog.WriteEntry(pMsg, EventLogEntryType.Error);
        }
        catch
        {
        }
    }
    
    public static void WriteWarningMsg(string pMsg)
    {
        try
        {
            _eventLog.WriteEntry(pMsg, EventLogEntryType.Warning);
        }
        catch
        {
        }
    }

    public static void WriteInfoMsg(string pMsg)
    {
        try
        {
            _eventLog.WriteEntry(pMsg, EventLogEntryType.Information);
        }
        catch
        {
        }
    }
    
    public static void WriteException(Exception pEx)
    {
        try
        {
            // Message and stack trace are joined with a line break. Inner exceptions are not
            // written.
            string message = pEx.Message + Environment.NewLine + pEx.StackTrace;
            _eventLog.WriteEntry(message, EventLogEntryType.Error);
        }
        catch
        {
        }
    }

    #endregion

    #region Private methods

    private static string GetTime()
    {
        return string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now);
    }

    #endregion
}
