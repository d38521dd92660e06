/*
 * Waits a fixed number of milliseconds: Start records the start time and runs a 100 ms polling
 * timer, whose tick stops it and raises Elapsed once the span has passed. IsElapsed and the
 * elapsed and remaining properties all depend on the timer's Enabled flag, so before Start they
 * report the wait as finished.
 */
using System;
using System.Timers;

namespace VALLAREX.Conversions
{
    ///<summary>
    ///Gestisce tempi di attesa di sistema sincroni
    ///</summary>
    public class Elapser
    {
        /// <summary>
        /// Enabled is the only running or finished state the properties read.
        /// </summary>
        private System.Timers.Timer _timer;
        private DateTime start;
        private Double _elapsemills = 0;

        public Elapser(Double pElapseTime)
        {
            // Rejects zero and negative spans, so every instance has a timer and a positive span.
            if (pElapseTime > 0)
            {
                this._elapsemills = pElapseTime;
                this._timer = new System.Timers.Timer();
                this._timer.Interval = 100;
                this._timer.Elapsed += new ElapsedEventHandler(ElapsedTick);
            }
            else
                throw new ArgumentOutOfRangeException(Locale.CLSMAIN_MSG_NEGELAPSETIME);
        }

        ///<summary>
        ///Restituisce o imposta il tempo di attesa 
        ///</summary>
        public Double ElapseTime
        {
            get { return this._elapsemills; }
            set
            {
                // Ticks read this field each time, so changing it during a wait moves the stopping
                // point.
                if (value > 0)
                {
                    this._elapsemills = value;
                }
                else
                    throw new Exception(Locale.CLSMAIN_MSG_NEGELAPSETIME);
            }
        }

        ///<summary>
        ///Millisecondi trascorsi
        ///</summary>
        public double ElapsedMills
        {
            get
            {
                if (!this.IsElapsed)
                {
                    TimeSpan ts = DateTime.Now.Subtract(start);
                    return ts.TotalMilliseconds;
                }
                else return this._elapsemills;
            }
        }
        ///<summary>
        ///Millisecondi rimanenti
        ///</summary>
        public double RemainingMills
        {
            get
            {
                if (!IsElapsed)
                {
                    TimeSpan ts = DateTime.Now.Subtract(start);
                    // Past the span but before the next tick, Abs keeps the result positive: a
                    // span of 250 read at 280 ms gives 30.
                    return Math.Abs(this._elapsemills - ts.TotalMilliseconds);
                }
                else return 0;
            }
        }

        ///<summary>
        ///Restituisce true se l'intervallo di attesa è terminato
        ///</summary>
        public bool IsElapsed
        {
            get
            {
                return !_timer.Enabled;
            }
        }

        ///<summary>
        ///Inzializza e avvia il timer di conteggio
        ///</summary>
        public void Start()
        {
            try
            {
                this._timer.Stop();
                this.start = DateTime.Now;
                this._timer.Start();
            }
            catch (Exception xe)
            {
                Console.WriteLine(xe.ToString());

            }
        }

        //handles
        private void ElapsedTick(Object pSender, ElapsedEventArgs pArgs)
        {
            // Checked only every 100 ms, so a 250 ms span is detected at about the 300 ms tick.
            if (this.ElapsedMills >= this._elapsemills)
            {
                this._timer.Stop();
                // Raised on the timer's thread, with null event args.
                if (Elapsed != null) Elapsed(this, null);
            }
        }

        public event ElapsedEventHandler Elapsed;

    }

}
