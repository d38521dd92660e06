/*
 * Runs delegates on a daily or weekly timetable with System.Threading.Timer. Each scheduling call
 * wraps the delegate so its exceptions are traced, then computes the delay until the next
 * occurrence of the requested time. It starts a timer with a one-day or one-week period and stores
 * it in a shared static table under the schedule name. Scheduling again under an existing name
 * stops and replaces the old timer, and RemoveSchedule stops and disposes a timer by name. The
 * returned token is that name, or a generated GUID when none is given.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Utils
{
  /// <summary>
  /// classe statica per eseguire job schedulati
  /// </summary>
  public static class Scheduler
  {
    #region Variables
    /// <summary>
    /// Maps schedule name to running Timer. Holding the Timer here keeps a reference to it while
    /// the schedule exists, and it is how RemoveSchedule finds it.
    /// </summary>
    static Hashtable m_TimerHashTable = new Hashtable();
    #endregion

    #region Construct
    /// <summary>
    /// Adapter between the caller's ScheduledTaskDelegate and TimerCallback, adding a trace context
    /// and error handling around each run.
    /// </summary>
    class ScheduledTaskWrapper
    {
      internal ScheduledTaskDelegate mScheduledTaskDelegate;

      internal ScheduledTaskWrapper(ScheduledTaskDelegate pScheduledTaskDelegate)
      {
        mScheduledTaskDelegate = pScheduledTaskDelegate;
      }

      public void ScheduledTask(object state)
      {
        using (TraceContext tc = new TraceContext())
        {
          // Exceptions from the task are traced and swallowed here, so a failing run does not
          // leave the timer callback with an unhandled exception.
          try
          {
            mScheduledTaskDelegate(state);
          }
          catch (Exception ex)
          {
            tc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
          }
        }
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// schedula un compito giornaliero
    /// </summary>
    /// <param name="pScheduleName">nome identificativo della schedulazione</param>
    /// <param name="pScheduleDailyTaskItem">orario di esecuzione del task</param>
    /// <param name="pScheduledTask">delegato cha contiene il codice da eseguire</param>
    /// <param name="pState">[null] stato del task da eseguire</param>
    /// <returns>restituisce il token ossia il nome della schedulazione </returns>
    public static ScheduleTaskResponse ScheduleDailyTask(string pScheduleName, ScheduleDailyTaskItem pScheduleDailyTaskItem, ScheduledTaskDelegate pScheduledTask, object pState)
    {
      using (TraceContext tc = new TraceContext())
      {
        try
        {
          //sentinel
          if (pScheduleDailyTaskItem == null)
          {
            throw new Exception("pScheduleDailyTaskItem");
          }

          //sentinel
          if (pScheduledTask == null)
          {
            throw new Exception("pScheduledTask");
          }

          tc.TraceMessage("state" + pState + " Delegate Method=" + pScheduledTask.Method.DeclaringType.FullName + " " + pScheduledTask.Method.Name);

          //istanzio la nuova classe che conterrà il delegare verso la routine da eseguire
          ScheduledTaskWrapper pScheduledTaskWrapper = new ScheduledTaskWrapper(pScheduledTask);
          // The callback is built from the wrapper's ScheduledTask method, not from the raw
          // delegate.
          TimerCallback callback = new TimerCallback(pScheduledTaskWrapper.ScheduledTask);

          // 86,400,000 ms, one day; used as the timer period and to compute the wait when today's
          // time has already passed.
          int lperiod = (1000 * 3600 * 24);  //24h * giorno

          if (String.IsNullOrEmpty(pScheduleName))
          {
            pScheduleName = System.Guid.NewGuid().ToString();
          }

          // Both instants are put on the same date (year 1, January 1), so only the time of day is
          // compared.
          DateTime lTimewhen = new DateTime(1, 1, 1, pScheduleDailyTaskItem.Hour, pScheduleDailyTaskItem.Minute, pScheduleDailyTaskItem.Second);
          tc.TraceMessage("lTimewhen=" + lTimewhen);
          DateTime Now = DateTime.Now;
          DateTime lNow = new DateTime(1, 1, 1, Now.Hour, Now.Minute, Now.Second);

          int lfirst = 0;
          if (lTimewhen > lNow)
          {
            TimeSpan ts = lTimewhen - lNow;
            lfirst = Convert.ToInt32(ts.TotalMilliseconds);
          }
          else if (lTimewhen < lNow)
          {
            TimeSpan ts = lNow - lTimewhen;
            // The time has already passed today, so the timer waits for the rest of the day.
            // Example: task at 02:00:00, now 14:00:00, elapsed 43,200,000 ms, first run in
            // 86,400,000 - 43,200,000 = 43,200,000 ms, tomorrow at 02:00.
            lfirst = Convert.ToInt32(lperiod - ts.TotalMilliseconds);
          }
          else
          {
            lfirst = 0;
          }
          tc.TraceMessage("lfirst=" + lfirst + " lperiod=" + lperiod);

          // The timer starts counting as soon as it is created: it fires first after lfirst ms,
          // then every lperiod ms, passing pState to each run.
          Timer timer = new Timer(callback, pState, lfirst, lperiod);

          // The new timer is already running when an old one with the same name is stopped and
          // disposed; the table entry is then overwritten.
          if (m_TimerHashTable.ContainsKey(pScheduleName))
          {
            tc.TraceMessage("timer " + pScheduleName + " already present. Replacing it with this new one", System.Diagnostics.TraceEventType.Information);

            RemoveSchedule(pScheduleName);
          }

          m_TimerHashTable[pScheduleName] = timer;

          ScheduleTaskResponse response = new ScheduleTaskResponse();
          response.Token = pScheduleName;
          return response;
        }
        catch (Exception ex)
        {
          tc.TraceError(ex);
          throw;
        }
      }
    }

    public static ScheduleTaskResponse ScheduleWeeklyTask(string pScheduleName, ScheduleDailyTaskItem pScheduleDailyTaskItem, ScheduledTaskDelegate pScheduledTask, DayOfWeek pDayofWeek, object pState)
    {
      using (TraceContext tc = new TraceContext())
      {
        try
        {
          //sentinel
          if (pScheduleDailyTaskItem == null)
          {
            throw new Exception("pScheduleDailyTaskItem");
          }

          //sentinel
          if (pScheduledTask == null)
          {
            throw new Exception("pScheduledTask");
          }

          tc.TraceMessage("state" + pState + " Delegate Method=" + pScheduledTask.Method.DeclaringType.FullName + " " + pScheduledTask.Method.Name);

          //istanzio la nuova classe che conterrà il delegare verso la routine da eseguire
          ScheduledTaskWrapper pScheduledTaskWrapper = new ScheduledTaskWrapper(pScheduledTask);
          TimerCallback callback = new TimerCallback(pScheduledTaskWrapper.ScheduledTask);

          // 604,800,000 ms, one week, still within the int range that this Timer constructor
          // takes.
          int lperiod = (60 * 60 * 24 * 7 * 1000);  // 1 settimana 

          if (String.IsNullOrEmpty(pScheduleName)) 
          {
            pScheduleName = System.Guid.NewGuid().ToString();
          }

          //calcolo il numero di giorni che mi separa dal giorno passato come parametro
          int lDayNumber = 0;
          DateTime Now = DateTime.Now;
          if (Now.DayOfWeek != pDayofWeek)
          {
            // Days forward to the requested weekday, 0-6. Example: today Wednesday (3), target
            // Monday (1): (7 + 1 - 3) % 7 = 5. The same weekday leaves 0.
            lDayNumber =  (7 + (int)pDayofWeek - (int)Now.DayOfWeek) % 7;
          }

          // Unlike the daily case, real dates are used so the gap can span days; AddDays also
          // rolls over month and year ends.
          DateTime lTimewhen = new DateTime(Now.Year, Now.Month, Now.Day, pScheduleDailyTaskItem.Hour, pScheduleDailyTaskItem.Minute, pScheduleDailyTaskItem.Second).AddDays(lDayNumber);
          tc.TraceMessage("lTimewhen=" + lTimewhen);
          DateTime lNow = new DateTime(Now.Year, Now.Month, Now.Day, Now.Hour, Now.Minute, Now.Second);

          int lfirst = 0;
          if (lTimewhen > lNow)
          {
            TimeSpan ts = lTimewhen - lNow;
            lfirst = Convert.ToInt32(ts.TotalMilliseconds);
          }
          else if (lTimewhen < lNow)
          {
            TimeSpan ts = lNow - lTimewhen;
            // Only reachable on the target weekday with the time already past. Example: task at
            // 08:00:00, now 10:00:00, first run in 604,800,000 - 7,200,000 = 597,600,000 ms, a
            // week from 08:00 today.
            lfirst = Convert.ToInt32(lperiod - ts.TotalMilliseconds);
          }
          else
          {
            lfirst = 0;
          }
          tc.TraceMessage("lfirst=" + lfirst + " lperiod=" + lperiod);

          Timer timer = new Timer(callback, pState, lfirst, lperiod);

          if (m_TimerHashTable.ContainsKey(pScheduleName))
          {
            tc.TraceMessage("timer " + pScheduleName + " already present. Replacing it with this new one", System.Diagnostics.TraceEventType.Information);

            RemoveSchedule(pScheduleName);
          }

          m_TimerHashTable[pScheduleName] = timer;

          ScheduleTaskResponse response = new ScheduleTaskResponse();
          response.Token = pScheduleName;
          return response;
        }
        catch (Exception ex)
        {
          tc.TraceError(ex);
          throw;
        }
      }
    }

    /// <summary>
    /// interrompe lìesecuzione del job schedulato
    /// </summary>
    /// <param name="pScheduleName">nome della schedulazione</param>
    public static void RemoveSchedule(string pScheduleName)
    {
      using (TraceContext tc = new TraceContext())
      {
        tc.TraceMessage("ScheduleName=" + pScheduleName);

        //recupero il timer
        Timer timer = m_TimerHashTable[pScheduleName] as Timer;
        // A missing name gives null from the Hashtable indexer, so the not-found trace runs
        // instead. A found timer is first set never to fire again, then disposed, then removed
        // from the table.
        if (timer != null)
        {
          //interrompo il timer ossia la schedulazione
          timer.Change(Timeout.Infinite, Timeout.Infinite);
          timer.Dispose();

          //elimino la schedulazione
          m_TimerHashTable.Remove(pScheduleName);
          return;
        }
        tc.TraceMessage("N timer named " + pScheduleName + " found");
        return;
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Rebuilds a delegate as delegate type T with the same targets and methods; a null source
    /// gives null.
    /// </summary>
    private static T Cast<T>(Delegate source) where T : class
    {
      return Cast(source, typeof(T)) as T;
    }
    private static Delegate Cast(Delegate source, Type type)
    {
      if (source == null)
        return null;

      // Delegate.CreateDelegate takes one target and one method, so each entry of a multicast
      // delegate is recreated separately. A single entry is returned directly; several are
      // recombined with Delegate.Combine in the same order.
      Delegate[] delegates = source.GetInvocationList();
      if (delegates.Length == 1)
        return Delegate.CreateDelegate(type,
            delegates[0].Target, delegates[0].Method);

      Delegate[] delegatesDest = new Delegate[delegates.Length];
      for (int nDelegate = 0; nDelegate < delegates.Length; nDelegate++)
        delegatesDest[nDelegate] = Delegate.CreateDelegate(type,
            delegates[nDelegate].Target, delegates[nDelegate].Method);
      return Delegate.Combine(delegatesDest);
    }
    #endregion
  }
}
