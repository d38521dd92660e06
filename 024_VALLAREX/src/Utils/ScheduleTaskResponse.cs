/*
 * Result of a scheduling call; Token holds the schedule name to pass to Scheduler.RemoveSchedule.
 */
namespace VALLAREX.Utils
{
    public class ScheduleTaskResponse
    {
        public string Token = "";

        public ScheduleTaskResponse()
        {
        }
    }
}
