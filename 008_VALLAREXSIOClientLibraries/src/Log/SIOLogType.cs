/*
 * Lists the categories a log message is tagged with, numbered from one.
 */
namespace VALLAREX.SIO.Client.Libraries.Log
{
    public enum SIOLogType
    {
        BASE = 1,
        TIMERECORDINGWRITE = 2,
        TIMERECORDINGSEND = 3,
        PERFORMANCE = 4
    }
}
