/*
 * Callback for a scheduled task, receiving one untyped state object to cast.
 */
namespace VALLAREX.Utils
{
    public delegate void ScheduledTaskDelegate(object state);
}
