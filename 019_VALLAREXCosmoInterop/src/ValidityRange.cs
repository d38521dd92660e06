/*
 * Stores an optional start and end date as a range, tests whether a day falls inside it, and
 * classifies how one range sits relative to another. A missing bound counts as unbounded on that
 * side. All comparisons use only the date part of each value, and both ends are inclusive. Compare
 * first reduces each range to one of four bound shapes through IntervalLimitGet. It then turns the
 * pair of shapes into a key and sends it to a helper written for that combination; some
 * combinations return a fixed result without reading any dates.
 */
using System;
using System.Linq;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ValidityRange : IValidityRange
    {
        /// <summary>
        /// Both bound holders are created here, so they always exist and the constructors can call
        /// Set on them at once. A bound with no value means that side of the range is unbounded.
        /// </summary>
        protected NullableDatetime _startDate = new NullableDatetime(); 
        protected NullableDatetime _endDate = new NullableDatetime();

        public ValidityRange()
        {

        }

        /// <summary>
        /// Copies both bounds from another range through its StartDate and EndDate properties.
        /// Passing null throws a NullReferenceException.
        /// </summary>
        public ValidityRange(IValidityRange pValidity)
        {
            Initialize(pValidity);
        }

        public ValidityRange(DateTime? pStart, DateTime? pEnd)
        {
            _startDate.Set(pStart);
            _endDate.Set(pEnd);
        }

        /// <summary>
        /// Overwrites both bounds, so it can also reset an existing instance to match another
        /// range.
        /// </summary>
        public void Initialize(IValidityRange pValidity)
        {
            _startDate.Set(pValidity.StartDate);
            _endDate.Set(pValidity.EndDate);
        }

        /// <summary>
        /// The accessors are virtual. Contains and IntervalLimit read through these properties, so
        /// overrides affect them, but ToString reads the fields directly.
        /// </summary>
        public virtual DateTime? StartDate { get { return _startDate.Get(); } set{ _startDate.Set(value);  } }
        public virtual DateTime? EndDate { get { return _endDate.Get(); } set { _endDate.Set(value); } }

        public virtual void Clear()
        {
            _startDate.Set(null);
            _endDate.Set(null);
        }

        /// <summary>
        /// The instance form delegates to the static overload and passes this range as the subject.
        /// </summary>
        public bool Contains(DateTime pDate, bool pAcceptStartDateNull)
        {
            return Contains(this, pDate, pAcceptStartDateNull);
        }

#region Static
        /// <summary>
        /// Both bounds are inclusive, and times of day are ignored. For example, for a range from
        /// day 10 to day 20, any time on day 20 is inside and day 21 is not. A null end always
        /// means no upper limit. A null start means no lower limit only when pAcceptStartDateNull
        /// is true; otherwise a range without a start contains no date at all.
        /// </summary>
        public static bool Contains(IValidityRange pValidityRange, DateTime pDate, bool pAcceptStartDateNull)
        {
            bool lReturn = false;
            if (pAcceptStartDateNull)
            {
                lReturn = (!pValidityRange.StartDate.HasValue || pValidityRange.StartDate.Value.Date <= pDate.Date)
                          && (!pValidityRange.EndDate.HasValue || pValidityRange.EndDate.Value.Date >= pDate.Date);
            }
            else
            {
                lReturn = pValidityRange.StartDate.HasValue
                           && pValidityRange.StartDate.Value.Date <= pDate.Date
                           && (!pValidityRange.EndDate.HasValue || pValidityRange.EndDate.Value.Date >= pDate.Date);
            }
            return lReturn;
        }

        /// <summary>
        /// Treats a missing start as open, so a fully unbounded range is valid on every date.
        /// </summary>
        public bool IsValidAt(DateTime pDate)
        {
            return (Contains(pDate, true));
        }

        /// <summary>
        /// Each value names the shape of the range by which bounds are missing: openEnd has only a
        /// start, openStart has only an end, closed has both, and open has neither.
        /// </summary>
        public enum IntervalLimitEnum
        {
            open = 0,
            openStart = 1,
            openEnd = 2,
            closed = 3
        }

        /// <summary>
        /// The names of these constants pair letters with shapes: C is closed, O is open, E is
        /// openEnd, S is openStart. Each value is the two enum names joined by an underscore, in
        /// the same form Compare builds with ToString. They are const so they can serve as case
        /// labels.
        /// </summary>
        const string CC = "closed" + "_" + "closed";
        const string CO = "closed" + "_" + "open";
        const string CE = "closed" + "_" + "openEnd";
        const string CS = "closed" + "_" + "openStart";

        const string OC = "open" + "_" + "closed";
        const string OO = "open" + "_" + "open";
        const string OE = "open" + "_" + "openEnd";
        const string OS = "open" + "_" + "openStart";

        const string ES = "openEnd" + "_" + "openStart";
        const string EC = "openEnd" + "_" + "closed";
        const string EO = "openEnd" + "_" + "open";
        const string EE = "openEnd" + "_" + "openEnd";

        const string SC = "openStart" + "_" + "closed";
        const string SO = "openStart" + "_" + "open";
        const string SE = "openStart" + "_" + "openEnd";
        const string SS = "openStart" + "_" + "openStart";

        public IntervalLimitEnum IntervalLimit
        {
            get { return IntervalLimitGet(this); }
        }

        /// <summary>
        /// A start-only range gives openEnd, and an end-only range gives openStart, because the
        /// name describes the side that is missing.
        /// </summary>
        public static IntervalLimitEnum IntervalLimitGet(IValidityRange v)
        {
            if (v.StartDate != null)
            {
                if (v.EndDate != null)
                {
                    return (IntervalLimitEnum.closed);
                }
                else
                {
                    return (IntervalLimitEnum.openEnd);
                }
            }
            else
            {
                if (v.EndDate != null)
                {
                    return (IntervalLimitEnum.openStart);
                }
                else
                {
                    return (IntervalLimitEnum.open);
                }
            }
        }

        /// <summary>
        /// Each value describes v1 relative to v2. The values run from v1 lying wholly before v2 up
        /// to v1 lying wholly after it. The "Near" values mean the two ranges touch with no gap
        /// day, and the "Far" values mean at least one day lies between them. intersectEnd means v1
        /// starts first and overlaps the start of v2; intersectStart is the mirror case.
        /// </summary>
        public enum CompareValueEnum
        {
            previousFar = 0,
            previousNear = 1,
            intersectStart = 2,
            containsAtStart = 3,
            containsAtEnd = 4,
            containsIn = 5,
            equal = 6,
            iscontainedAtStart = 7,
            iscontainedAtEnd = 8,
            iscontainedIn = 9,
            intersectEnd = 10,
            successiveNear = 11,
            successiveFar = 12
        }

        /// <summary>
        /// Builds a key such as "closed_openEnd" from the two shapes and switches on it. All
        /// sixteen shape pairs have a case. A range with neither bound is treated as holding the
        /// other range, or as equal to another unbounded range, with no dates compared.
        /// </summary>
        public static CompareValueEnum Compare(IValidityRange v1, IValidityRange v2)
        {
            switch (v1.IntervalLimit.ToString() + "_" + v2.IntervalLimit.ToString())
            {
                case CC:
                    return (CompareCC(v1, v2));
                case CO:
                    return (CompareValueEnum.iscontainedIn);
                case CE:
                    return (CompareCE(v1, v2));
                case CS:
                    return (CompareCS(v1, v2));
                case OC:
                    return (CompareValueEnum.containsIn);
                case OO:
                    return (CompareValueEnum.equal);
                case OE:
                    return (CompareValueEnum.containsIn);
                case OS:
                    return (CompareValueEnum.containsIn);
                case EC:
                    return (CompareEC(v1, v2));
                case EO:
                    return (CompareValueEnum.iscontainedIn);
                case EE:
                    return (CompareEE(v1, v2));
                case ES:
                    return (CompareES(v1,v2));
                case SC:
                    return (CompareSC(v1, v2));
                case SO:
                    return (CompareValueEnum.iscontainedIn);
                case SE:
                    return (CompareSE(v1,v2));
                case SS:
                    return (CompareSS(v1,v2));
            }
            // Reached only when the built key matches none of the sixteen labels.
            throw (new NotImplementedException(v1.IntervalLimit.ToString() + "_" + v2.IntervalLimit.ToString()));
        }

        /// <summary>
        /// The checks run in order, and each one relies on the earlier ones having failed. For
        /// example, with v1 covering days 1–5: if v2 covers days 6–9, the result is previousNear
        /// because 5 + 1 = 6. If v2 covers days 3–9, the result is intersectEnd. If v2 covers days
        /// 1–3, the result is containsAtStart. If v2 covers days 2–4, the result is containsIn.
        /// </summary>
        private static CompareValueEnum CompareCC(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date < v2.StartDate.Value.Date)
            {
                if (v1.EndDate.Value.Date.AddDays(1) == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.previousNear);
                }
                else
                {
                    return (CompareValueEnum.previousFar);
                }
            }
            else if ((v1.StartDate.Value.Date < v2.StartDate.Value.Date) && (v1.EndDate.Value.Date >= v2.StartDate.Value.Date) && (v1.EndDate.Value.Date < v2.EndDate.Value.Date))
            {
                return (CompareValueEnum.intersectEnd);
            }
            else if ((v1.StartDate.Value.Date == v2.StartDate.Value.Date) && (v1.EndDate.Value.Date == v2.EndDate.Value.Date))
            {
                return (CompareValueEnum.equal);
            }
            else if ((v1.StartDate.Value.Date <= v2.StartDate.Value.Date) && (v1.EndDate.Value.Date >= v2.EndDate.Value.Date))
            {
                if (v1.StartDate.Value.Date == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.containsAtStart);
                }
                else if (v1.EndDate.Value.Date == v2.EndDate.Value.Date)
                {
                    return (CompareValueEnum.containsAtEnd);
                }
                else
                {
                    return (CompareValueEnum.containsIn);
                }
            }
            else if ((v1.StartDate.Value.Date >= v2.StartDate.Value.Date) && (v1.EndDate.Value.Date <= v2.EndDate.Value.Date))
            {
                if (v1.StartDate.Value.Date == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.iscontainedAtStart);
                }
                else if (v1.EndDate.Value.Date == v2.EndDate.Value.Date)
                {
                    return (CompareValueEnum.iscontainedAtEnd);
                }
                else
                {
                    return (CompareValueEnum.iscontainedIn);
                }
            }
            else if ((v1.StartDate.Value.Date >= v2.StartDate.Value.Date) && (v1.StartDate.Value.Date <= v2.EndDate.Value.Date))
            {
                return (CompareValueEnum.intersectStart);
            }
            else if (v1.StartDate.Value.Date > v2.EndDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.EndDate.Value.Date.AddDays(1))
                {
                    return (CompareValueEnum.successiveNear);
                }
                else
                {
                    return (CompareValueEnum.successiveFar);
                }
            }
            throw (new NotImplementedException("CompareCC"));
        }

        /// <summary>
        /// v2 has only a start. v1 therefore lies before v2, overlaps v2's start, or lies inside v2
        /// from v2's start onward. Because v2 has no end, v1 can never contain it or follow it.
        /// </summary>
        private static CompareValueEnum CompareCE(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date < v2.StartDate.Value.Date)
            {
                if (v1.EndDate.Value.Date.AddDays(1) == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.previousNear);
                }
                else
                {
                    return (CompareValueEnum.previousFar);
                }
            }
            else if ((v1.StartDate.Value.Date < v2.StartDate.Value.Date) && (v1.EndDate.Value.Date >= v2.StartDate.Value.Date))
            {
                return (CompareValueEnum.intersectEnd);
            }
            else if (v1.StartDate.Value.Date >= v2.StartDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.iscontainedAtStart);
                }
                else
                {
                    return (CompareValueEnum.iscontainedIn);
                }
            }
            throw (new NotImplementedException("CompareCC"));
        }

        /// <summary>
        /// v2 has only an end. v1 is contained when it ends on or before that end. Otherwise v1
        /// overlaps or follows v2, depending on where v1 starts.
        /// </summary>
        private static CompareValueEnum CompareCS(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date <= v2.EndDate.Value.Date)
            {
                if (v1.EndDate.Value.Date == v2.EndDate.Value.Date)
                {
                    return (CompareValueEnum.iscontainedAtEnd);
                }
                else
                {
                    return (CompareValueEnum.iscontainedIn);
                }
            }
            else if (v1.StartDate.Value.Date <= v2.EndDate.Value.Date)
            {
                return (CompareValueEnum.intersectStart);
            }
            else if (v1.StartDate.Value.Date > v2.EndDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.EndDate.Value.Date.AddDays(1))
                {
                    return (CompareValueEnum.successiveNear);
                }
                else
                {
                    return (CompareValueEnum.successiveFar);
                }
            }
            throw (new Exception("CompareCS"));
        }

        /// <summary>
        /// Both ranges have only an end, so the earlier end gives the range that is contained in
        /// the other.
        /// </summary>
        private static CompareValueEnum CompareSS(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date < v2.EndDate.Value.Date)
            {
                return (CompareValueEnum.iscontainedIn);
            }
            else if (v1.EndDate.Value.Date > v2.EndDate.Value.Date)
            {
                return (CompareValueEnum.containsIn);
            }
            else
            {
                return (CompareValueEnum.equal);
            }
        }

        /// <summary>
        /// v1 has only an end and v2 is closed. If v1 reaches v2's end, v1 covers all of v2.
        /// Otherwise v1 either overlaps v2's start or ends before v2 begins. For example, v1 ending
        /// on day 4 and v2 starting on day 5 gives previousNear.
        /// </summary>
        private static CompareValueEnum CompareSC(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date >= v2.EndDate.Value.Date)
            {
                if (v1.EndDate.Value.Date == v2.EndDate.Value.Date)
                {
                    return (CompareValueEnum.containsAtEnd);
                }
                else
                {
                    return (CompareValueEnum.containsIn);
                }
            }
            else if ((v1.EndDate.Value.Date < v2.EndDate.Value.Date) && (v1.EndDate.Value.Date >= v2.StartDate.Value.Date))
            {
                return (CompareValueEnum.intersectEnd);
            }
            else if (v1.EndDate.Value.Date < v2.StartDate.Value.Date)
            {
                if (v1.EndDate.Value.Date.AddDays(1) == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.previousNear);
                }
                else
                {
                    return (CompareValueEnum.previousFar);
                }
            }
            throw (new Exception("CompareSC"));
        }

        /// <summary>
        /// v1 extends indefinitely backward and v2 extends indefinitely forward, so they either
        /// overlap or v1 ends before v2 begins.
        /// </summary>
        private static CompareValueEnum CompareSE(IValidityRange v1, IValidityRange v2)
        {
            if (v1.EndDate.Value.Date >= v2.StartDate.Value.Date)
            {
                return (CompareValueEnum.intersectEnd);
            }
            else if (v1.EndDate.Value.Date < v2.StartDate.Value.Date)
            {
                if (v1.EndDate.Value.Date.AddDays(1) == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.previousNear);
                }
                else
                {
                    return (CompareValueEnum.previousFar);
                }
            }
            throw (new Exception("CompareSE"));
        }



        /// <summary>
        /// v1 has only a start and v2 is closed. If v1 starts no later than v2, v1 holds v2.
        /// Otherwise v1 starts inside v2 or after it. For example, with v2 covering days 1–5, a v1
        /// starting on day 6 gives successiveNear.
        /// </summary>
        private static CompareValueEnum CompareEC(IValidityRange v1, IValidityRange v2)
        {
            if (v1.StartDate.Value.Date <= v2.StartDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.StartDate.Value.Date)
                {
                    return (CompareValueEnum.containsAtStart);
                }
                else
                {
                    return (CompareValueEnum.containsIn);
                }
            }
            else if ((v1.StartDate.Value.Date > v2.StartDate.Value.Date) && (v1.StartDate.Value.Date <= v2.EndDate.Value.Date))
            {
                return (CompareValueEnum.intersectStart);
            }
            else if (v1.StartDate.Value.Date > v2.EndDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.EndDate.Value.Date.AddDays(1))
                {
                    return (CompareValueEnum.successiveNear);
                }
                else
                {
                    return (CompareValueEnum.successiveFar);
                }
            }
            throw (new Exception("CompareEC"));
        }

        /// <summary>
        /// Both ranges have only a start, so the earlier start gives the range that holds the
        /// other.
        /// </summary>
        private static CompareValueEnum CompareEE(IValidityRange v1, IValidityRange v2)
        {
            if (v1.StartDate.Value.Date < v2.StartDate.Value.Date)
            {
                return (CompareValueEnum.containsIn);
            }
            else if (v1.StartDate.Value.Date > v2.StartDate.Value.Date)
            {
                return (CompareValueEnum.iscontainedIn);
            }
            else
            {
                return (CompareValueEnum.equal);
            }
        }

        /// <summary>
        /// v1 extends forward without end and v2 extends backward without start, so they overlap
        /// unless v1 starts after v2 ends.
        /// </summary>
        private static CompareValueEnum CompareES(IValidityRange v1, IValidityRange v2)
        {
            if (v1.StartDate.Value.Date <= v2.EndDate.Value.Date)
            {
                return (CompareValueEnum.intersectStart);
            }
            else if (v1.StartDate.Value.Date > v2.EndDate.Value.Date)
            {
                if (v1.StartDate.Value.Date == v2.EndDate.Value.Date.AddDays(1))
                {
                    return (CompareValueEnum.successiveNear);
                }
                else
                {
                    return (CompareValueEnum.successiveFar);
                }
            }
            throw (new Exception("CompareES"));
        }
#endregion 

        /// <summary>
        /// A missing bound prints as "...", so a range with only an end prints as "... - " followed
        /// by that date. Dates use the current culture's short date format.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(_startDate.HasValue ? _startDate.Get().Value.Date.ToShortDateString() : "...");
            sb.Append(" - ");
            sb.Append(_endDate.HasValue ? _endDate.Get().Value.Date.ToShortDateString() : "...");
            return sb.ToString();
        }
    }
}
