using System;
using System.Collections;

namespace VALLAREX.Utils
{
    /// <summary> Utility class for computing computation times. </summary>
    public class Chrono
    {
        private ArrayList _times;
        private ArrayList _intervals;
        private ArrayList _labels;
        private Status _status;

        /// <summary> Readonly property to get number of computation times calculated.</summary>
        public int Count
        {
            get
            {
                // This counts intervals, not marks: start, one split and stop give 2, and an empty
                // instance gives -1.
                return _times.Count - 1;
            }
        }

        /// <summary> Readonly property to get total computation time. </summary>
        public TimeSpan TotalTime
        {
            get
            {
                // The total is available only after a completed Start/Stop cycle; otherwise an
                // exception is thrown.
                if ((_status == Status.Stopped) && (_times.Count > 1))
                {
                    return (DateTime) _times[_times.Count - 1] - (DateTime) _times[0];
                }
                else
                {
                    throw new Exception();
                }
            }
        }

        /// <summary> Readonly property to get all calculated times. </summary>
        public DateTime[] Times
        {
            get
            {
                return (DateTime[]) _times.ToArray(typeof(DateTime));
            }
        }

        /// <summary> Readonly property to get all calculated intervals. </summary>
        public TimeSpan[] Intervals
        {
            get
            {
                return (TimeSpan[]) _intervals.ToArray(typeof(TimeSpan));
            }
        }

        /// <summary> Readonly property to get all calculated labels. </summary>
        public string[] Labels
        {
            get
            {
                return (string[]) _labels.ToArray(typeof(string));
            }
        }

        /// <summary> Default constructor. </summary>
        public Chrono()
        {
            _times = new ArrayList();
            _intervals = new ArrayList();
            _labels = new ArrayList();
            _status = Status.Stopped;
        }

        /// <summary> Start time. </summary>
        /// <param name="pLabel"> Label of time. </param>
        public void Start(string pLabel)
        {
            // Start is ignored while running, and after Stop it appends to the previous marks
            // unless Clear is called first.
            if (_status == Status.Stopped)
            {
                _times.Add(DateTime.Now);
                _labels.Add(pLabel);
                _status = Status.Running;
            }
        }

        /// <summary> Mark a split time. </summary>
        /// <param name="pLabel"> Label of time. </param>
        public void Split(string pLabel)
        {
            if (_status == Status.Running)
            {
                _times.Add(DateTime.Now);
                _labels.Add(pLabel);
            }
        }

        /// <summary> Stop time and calculate computation times. </summary>
        /// <param name="pLabel"> Label of time. </param>
        public void Stop(string pLabel)
        {
            if (_status == Status.Running)
            {
                _times.Add(DateTime.Now);
                _labels.Add(pLabel);
                CalculateTimes();
                _status = Status.Stopped;
            }
        }

        /// <summary> Clear calculated computation times. </summary>
        public void Clear()
        {
            // Clear does nothing while running.
            if (_status == Status.Stopped)
            {
                _times.Clear();
                _intervals.Clear();
                _labels.Clear();
            }
        }

        /// <summary> Private method used to calculate computation times. </summary>
        private void CalculateTimes()
        {
            // Intervals are measured between consecutive marks; for example marks at 0s, 2s and 5s
            // give 2s and 3s.
            _intervals.Clear();
            DateTime lTime = (DateTime) _times[0];
            for (int k = 1; k <= _times.Count - 1; k++)
            {
                _intervals.Add((DateTime) _times[k] - lTime);
                lTime = (DateTime) _times[k];
            }
        }

        /// <summary> Enum of the status. </summary>
        public enum Status
        {
            Stopped = 0,

            Running = 1
        }
    }
}
