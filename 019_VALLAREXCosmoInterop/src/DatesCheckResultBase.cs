using System;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Risultato del controllo di una data.
    /// </summary>    
    [Serializable()]
    public abstract class DatesCheckResultBase
    {
        /// <summary>
        /// Stato del diritto.
        /// </summary>
        protected DatesCheckStatus status;

        /// <summary>
        /// Data in forma numerica.
        /// </summary>
        protected long date;

        /// <summary>
        /// Codice della data in esame (questo codice andrà correlato ad una lista esterna
        /// ove verranno indicati i codici validi, per indicare una data minima valida).
        /// </summary>
        protected string code;


        public DatesCheckStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public long Date
        {
            get { return date; }
            set { date = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public override string ToString()
        {
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    // date holds ticks. MaxValue ticks still forms a valid DateTime.
                    DateTime tempDate = new DateTime(date);
                    // The Italian short date pattern is used, so the trace output does not depend
                    // on the machine culture.
                    string cultureDatePattern = new System.Globalization.CultureInfo("it-IT").DateTimeFormat.ShortDatePattern.ToString();
                    string valueDate = tempDate.ToString(cultureDatePattern);
                    return String.Format("- DatesCheckResult: Code = '{0}'- Status = '{1}'- Date ({2}) = '{3}'", 
                        code, status, cultureDatePattern, valueDate);
                }
                catch (Exception ex) { ctx.TraceError(ex); return base.ToString(); }
            }
        }

        /// <summary>
        /// Starts with no limit and the latest possible date, so any real date compares as earlier.
        /// </summary>
        protected DatesCheckResultBase()
        {
            status = DatesCheckStatus.NoLimits;
            date = DateTime.MaxValue.Ticks;
            code = string.Empty;
        }
    }
    
    
    /// <summary>
    /// Risultato del controllo sulla data minima  
    /// </summary>    
    [Serializable()]
    public class MinDatesCheckResult : DatesCheckResultBase
    {
        public MinDatesCheckResult() : base()
        {
            status = DatesCheckStatus.NoLimits;
            date = DateTime.MaxValue.Ticks;
            code = string.Empty;
        }

        /// <summary>
        /// This constructor does not call a base constructor explicitly. The base defaults run
        /// first and are then overwritten here.
        /// </summary>
        public MinDatesCheckResult(string code, DatesCheckStatus status, DateTime date)
        {
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    this.code = code;
                    this.status = status;
                    // Only the ticks are kept, and DateTime.Kind is lost.
                    this.date = date.Ticks;
                    ctx.TraceMessage(ToString());
                }
                catch (Exception ex) { ctx.TraceError(ex); throw; }
            }
        }
    }
}
