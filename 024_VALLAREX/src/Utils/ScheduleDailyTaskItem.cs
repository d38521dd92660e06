/*
 * Serializable time of day (hour, minute, second) that Scheduler uses as the moment a daily or
 * weekly task fires.
 */
using System;

namespace VALLAREX.Utils
{
    [Serializable()]
    public class ScheduleDailyTaskItem
    {
        public int Hour;
        public int Minute;
        public int Second;

        public ScheduleDailyTaskItem()
        {
        }
        
        public ScheduleDailyTaskItem(int pHour, int pMinute, int pSecond)
            :this()
        {
            Hour = pHour;
            Minute = pMinute;
            Second = pSecond;
        }
        
        /// <summary>
        /// Checks 0-23 hours and 0-59 minutes and seconds. Scheduler builds a DateTime from these
        /// fields without calling this, and that constructor throws ArgumentOutOfRangeException for
        /// out-of-range values.
        /// </summary>
        public virtual bool IsValid()
        {
            if (Hour < 0 || Hour > 23)
            {
                return false;
            }
            if (Minute < 0 || Minute > 59)
            {
                return false;
            }
            if (Second < 0 || Second > 59)
            {
                return false;
            }
            return true;
        }

        public override String ToString()
        {
            return " ScheduledHour=" + Hour + " ScheduledMinutes=" + Minute + " ScheduledSeconds=" + Second;
        }
    }
}
