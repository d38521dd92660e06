using System;
using System.Collections;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{    
    /// <summary>
    /// Risultato del controllo di una serie di date.
    /// </summary>
    [Serializable()]
    public abstract class DatesCheckResultListBase
    {
        /// <summary>
        /// Risultato attuale.
        /// </summary>
        protected DatesCheckResultBase limitResult;

        /// <summary>
        /// Termine di confronto con la data attuale.
        /// </summary>
        /// <returns></returns>
        protected abstract bool CheckDates(DatesCheckResultBase newResult);
        

        /// <summary>
        /// Aggiunge elemento alla lista e restituisce limitResult
        /// </summary>
        /// <param name="newResult"></param>
        /// <returns></returns>
        public DatesCheckResultBase Add(DatesCheckResultBase newResult)
        {
            // A Code that is already in the list, or a null Code, makes Hashtable.Add throw. The
            // error is traced and rethrown before limitResult changes.
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    // Aggiunge la data alla lista
                    resultList.Add(newResult.Code, newResult);
                    ctx.TraceMessage(String.Format("New MinDatesCheckResult added to list: {0}", newResult.ToString()));

                    // Aggiorna il risultato limite
                    return UpdateCheckResult(newResult);
                }
                catch (Exception ex) { ctx.TraceError(ex); throw; }
            }
        }

        /// <summary>
        /// Aggiorna il risultato del check in base al diritto e la data di un nuovo risultato
        /// </summary>
        /// <param name="newResult"></param>
        /// <returns></returns>
        protected DatesCheckResultBase UpdateCheckResult(DatesCheckResultBase newResult)
        {
            // limitResult must already be set (the constructor of the derived class does this),
            // otherwise this line throws.
            using (TraceContext ctx = new TraceContext())
            {
                try
                {
                    // A NoLimits result leaves the limit untouched. Any other status overwrites
                    // the status even when the date is not chosen.
                    if (newResult.Status != DatesCheckStatus.NoLimits)
                    {
                        limitResult.Status = newResult.Status;
                        // Date and Code are replaced only when the subclass rule picks the new
                        // date. For the minimum list, this means the new date is earlier.
                        if (CheckDates(newResult))
                        {
                            limitResult.Date = newResult.Date;
                            limitResult.Code = newResult.Code;
                            ctx.TraceMessage(String.Format("MinResult updated: {0}", limitResult.ToString()));
                        }
                    }

                    return limitResult;
                }
                catch (Exception ex) { ctx.TraceError(ex); throw; }
            }
        }

        public DatesCheckResultBase LimitResult
        {
            get { return limitResult; }
            set { limitResult = value; }
        }

        /// <summary>
        /// Keyed by result Code. The values are DatesCheckResultBase.
        /// </summary>
        private Hashtable resultList = new Hashtable();

        public Hashtable ResultList
        {
          get { return resultList; }
            set { resultList = value; }
        }
    }

    /// <summary>
    /// Risultato del controllo di una serie di date (data minima). 
    /// </summary>
    [Serializable()]
    public class MinDatesCheckResultList : DatesCheckResultListBase
    {
        /// <summary>
        /// The starting limit has date MaxValue and status NoLimits, so the first limited result
        /// always replaces its date.
        /// </summary>
        public MinDatesCheckResultList()
        {
            limitResult = new MinDatesCheckResult();            
        }

        protected override bool CheckDates(DatesCheckResultBase newResult)
        {
            // True when the current limit is later than the new date. Equal dates keep the first
            // code. Example: limit 2024 ticks vs new 2023 ticks gives true.
            return limitResult.Date.CompareTo(newResult.Date) > 0;                     
        }
    }
}
