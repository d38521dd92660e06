/*
 * Provides small value types for years, year/number pairs, dates stored as tick counts, and
 * nullable numbers. AnnoNr and Anno parse strings, compare with null ordered first, and format
 * back; Anno.FromString2 completes short years against the current year. _Date converts between
 * DateTime? and a long tick count where 0 means no date, and can move a date to the start or end
 * of its day. Each Nullable* class keeps a value and a has-value flag and resets the value to zero
 * or false when empty; NullablePositiveInt and NullablePositiveNotZeroInt change which inputs
 * count as empty.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /////////////////////////
    // AnnoNr
    [Serializable]
    public class AnnoNr
    {
        private int _anno;
        private int _nr;

        public AnnoNr()
        {
        }

        public AnnoNr(int pAnno, int pNr)
        {
            _anno = pAnno;
            _nr = pNr;
        }

        /// <summary>
        /// Parse /97 or 27/97 (anno/nr)
        /// 
        /// </summary>
        /// <param name="pAnnoNr"></param>
        /// <returns></returns>
        public static AnnoNr CreateFromString(string pAnnoNr)
        {
            // Splits at the first '/', then parses the left part as Anno and the right part as Nr:
            // "27/97" gives Anno 27, Nr 97. Returns null for empty input, no slash, a slash at
            // position 0 (so "/97" gives null), a second slash, or a part that is not an integer;
            // TryParse accepts surrounding spaces and a sign.
            AnnoNr an = null;
            if (!string.IsNullOrEmpty(pAnnoNr))
            {
                int pos = pAnnoNr.IndexOf("/");
                if (pos > 0)
                {
                    int lAnno;
                    int lNr;
                    bool is1 = Int32.TryParse(pAnnoNr.Substring(0, pos), out lAnno);
                    bool is2 = Int32.TryParse(pAnnoNr.Substring(pos + 1), out lNr);
                    if (is1 && is2)
                    {
                        an = new AnnoNr(lAnno, lNr);
                    }
                }
            }
            return an;
        }

        public static AnnoNr CreateFromObjects(object year, object nr)
        {
            AnnoNr annoNr = null;
            // Both values must be boxed ints; a long, short, string, DBNull or null in either
            // argument gives null.
            if (year != DBNull.Value && year != null && year is int && nr != DBNull.Value && nr != null && nr is int)
            {
                annoNr = new AnnoNr((int)year, (int)nr);
            }
            return annoNr;
        }

        public int Anno
        {
            get { return _anno; }
            set { _anno = value; }
        }
        public int Nr
        {
            get { return _nr; }
            set { _nr = value; }
        }

        /// <summary>
        /// Orders by Anno, then by Nr, so 2022/90 sorts before 2023/1. A null sorts before any
        /// instance, and two nulls are equal, which fits the Comparison&lt;AnnoNr&gt; signature.
        /// </summary>
        public static int Compare(AnnoNr a1, AnnoNr a2)
        {
            int exitValue = 0;
            if (a1 != null && a2 != null)
            {
                if (a1.Anno < a2.Anno)
                {
                    exitValue = -1;
                }
                else
                {
                    if (a1.Anno > a2.Anno)
                    {
                        exitValue = 1;
                    }
                    else
                    {
                        if (a1.Nr < a2.Nr)
                        {
                            exitValue = -1;
                        }
                        else
                        {
                            if (a1.Nr > a2.Nr)
                            {
                                exitValue = 1;
                            }
                            else
                            {
                                exitValue = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                if (a1 == null && a2 == null)
                {
                    return 0;
                }
                else
                {
                    if (a1 == null)
                    {
                        exitValue = -1;
                    }
                    else
                    {
                        exitValue = 1;
                    }
                }
            }
            return exitValue;
        }

        /// <summary>
        /// Version to string for min fmts
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses no padding: Anno 2023, Nr 5 gives "2023/5", which CreateFromString parses back
            // to the same pair.
            return _anno + "/" + _nr;
        }

        public static string ToString(int year, int nr)
        {
            return year + "/" + nr;
        }

        public static string ToString(AnnoNr annonr)
        {
            // A null argument gives an empty string instead of throwing.
            if (annonr != null)
            {
                return annonr.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Both fields are ints, so the copy shares nothing with the original.
        /// </summary>
        public AnnoNr Clone()
        {
            return new AnnoNr() {Anno = Anno, Nr = _nr};
        }

    }

    ////////////////////
    /// Anno
    /// 
    [Serializable()]
    public class Anno
    {
        private int _value;

        public Anno()
        {
        }

        public Anno(int pAnno)
        {
            _value = pAnno;
        }

        /// <summary>
        ///  valido per anni 06, 2001, 06... 
        ///  l'anno 06 piu' prossimo a quello corrente ( e successivo), anni contigui.
        ///  
        /// </summary>
        /// <param name="pAnno">stringa che rappresenta l'anno</param>
        /// <returns>l'anno come numero: 2002, 2006, 1861, ...</returns>
        public static int FromString2(string pAnno)
        {
            // Uses a threshold of 0: a two-digit year above the last two digits of the current
            // year falls in the previous century.
            return FromString2(pAnno, 0);
        }

        /// <summary>
        /// Versione con soglia per considerare piu' o meno lontano l'anno corrente
        /// </summary>
        /// <param name="pAnno"></param>
        /// <param name="displFromCurrent">vale per es 2: 98 passa al secolo prossimo nel 2000</param>
        /// <returns></returns>
        public static int FromString2(string pAnno, int displFromCurrent)
        {
            // Returns -1 for empty or non-integer text. Values of 1000 or more are returned
            // unchanged, 100 to 999 are completed within the current millennium, and anything
            // below 100, negatives included, within the current century.
            int exitValue = -1;
            if (!string.IsNullOrEmpty(pAnno))
            {
                int lAnno;
                bool isNotNumber = Int32.TryParse(pAnno, out lAnno);
                if (isNotNumber)
                {
                    if (lAnno >= 1000)
                    {
                        exitValue = lAnno;
                    }
                    else
                    {
                        if (lAnno >= 100)
                        {
                            exitValue = FromString2CalcYear(lAnno, 1000, displFromCurrent);
                        }
                        else
                        {
                            exitValue = FromString2CalcYear(lAnno, 100, displFromCurrent);
                        }
                    }
                }
            }
            return exitValue;
        }


        private static int FromString2CalcYear(int anno, int div, int displFromCurrent)
        {
            int exitValue = -1;
            // hh is the current year's position inside a period of div years, 25 for 2025 with div
            // 100. If anno exceeds hh + displFromCurrent, it goes to the previous period. With div
            // 100: anno 30 and displ 0 give 1930, anno 30 and displ 5 give 2030, and anno 25 gives
            // 2025. With div 1000, anno 861 gives 1861.
            int hh = DateTime.Now.Year % div;
            if (hh < anno - displFromCurrent)
            {
                // anno prima secolo precedente !
                int mm = DateTime.Now.Year;
                exitValue = ((mm / div) - 1) * div + anno;
            }
            else
            {
                exitValue = (DateTime.Now.Year / div) * div + anno;
            }
            return exitValue;
        }


        /// <summary>
        /// Stores the integer as parsed, without FromString2's expansion: "06" gives Value 6.
        /// Returns null for empty or non-integer text.
        /// </summary>
        public static Anno CreateFromString(string pAnno)
        {
            Anno pana = null;
            if (!string.IsNullOrEmpty(pAnno))
            {
                int lAnno;
                bool isNotNumber = Int32.TryParse(pAnno, out lAnno);
                if (isNotNumber)
                {
                    pana = new Anno(lAnno);
                }
            }
            return pana;
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public static int Compare(Anno a1, Anno a2)
        {
            // Compares by Value, with the same null ordering as AnnoNr.Compare.
            int exitValue = 0;
            if (a1 != null && a2 != null)
            {
                if (a1.Value < a2.Value)
                {
                    exitValue = -1;
                }
                else
                {
                    if (a1.Value > a2.Value)
                    {
                        exitValue = 1;
                    }
                    else
                    {
                        exitValue = 0;
                    }
                }
            }
            else
            {
                if (a1 == null && a2 == null)
                {
                    return 0;
                }
                else
                {
                    if (a1 == null)
                    {
                        exitValue = -1;
                    }
                    else
                    {
                        exitValue = 1;
                    }
                }
            }
            return exitValue;
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        public static string ToString2(int year)
        {
            // Returns a two-digit form: 0 or a negative year gives "00", 7 gives "07", and both
            // 2006 and 1906 give "06", since only the last two digits remain.
            if (year <= 0)
            {
                return "00";
            }
            else
            {
                if (year < 100)
                {
                    return year.ToString("00");
                }
                else
                {
                    return (year % 100).ToString("00");
                }
            }
        }

    }

    /////////////////////////
    // ErrorClassList
    [Serializable()]
    public class ErrorClassList : ArrayList
    {
        public void AddList(ErrorClassList pErrorClassList)
        {
            // A null list is ignored; otherwise its items are appended in order.
            if (pErrorClassList != null)
            {
                AddRange(pErrorClassList);
            }
        }

        /// <summary>
        /// new hides the ArrayList indexer only when the static type is ErrorClassList; through an
        /// ArrayList reference any object can be stored, and this getter then throws
        /// InvalidCastException.
        /// </summary>
        public new ErrorClass this[int index]
        {
            get { return (ErrorClass) base[index]; }
            set { base[index] = value; }
        }

        public void AddError(ErrorClass err)
        {
            base.Add(err);
        }
    }


    /////////////////////////
    // WarningClassList
    [Serializable()]
    public class WarningClassList : ArrayList
    {
        public void AddList(WarningClassList pWarningClassList)
        {
            if (pWarningClassList != null)
            {
                AddRange(pWarningClassList);
            }
        }

        /// <summary>
        /// Follows the same hiding rule as ErrorClassList's indexer, with a cast to WarningClass.
        /// </summary>
        public new WarningClass this[int index]
        {
            get { return (WarningClass) base[index]; }
            set { base[index] = value; }
        }

        public void AddWarning(WarningClass err)
        {
            base.Add(err);
        }
    }


    /////////////////////////
    // _Date
    public class _Date
    {
        /// <summary>
        /// This tick count means no date; it is also DateTime.MinValue's tick count, so MinValue
        /// and null are stored the same way.
        /// </summary>
        public const long NULLVALUE = 0;

        #region data and time

        public static DateTime? Get(long pValue)
        {
            // The comparison is strict, so 0 and negative ticks give null.
            if (pValue > NULLVALUE)
            {
                return new DateTime(pValue);
            }
            else
            {
                return null;
            }
        }

        public static DateTime GetNotNull(long pValue)
        {
            // Negative ticks become DateTime.MinValue, and 0 gives MinValue too; ticks above
            // DateTime.MaxValue.Ticks make the constructor throw ArgumentOutOfRangeException.
            if (pValue >= NULLVALUE)
            {
                return new DateTime(pValue);
            }
            else
            {
                return new DateTime(NULLVALUE);
            }
        }

        public static long Set(DateTime? pValue)
        {
            // Round-trips with Get for every date except DateTime.MinValue, which comes back as
            // null.
            if (pValue.HasValue)
            {
                return pValue.Value.Ticks;
            }
            else
            {
                return NULLVALUE;
            }
   
        }
#endregion

        #region only date

        /// <summary>
        /// Drops the time part, so 14:30 on a given day stores the ticks of 00:00:00.000 on that
        /// day.
        /// </summary>
        public static long SetDa(DateTime? pValue)
        {
            if (pValue.HasValue)
            {
                DateTime dt = pValue.Value;
                DateTime dt2 = new DateTime(dt.Year, pValue.Value.Month, pValue.Value.Day, 0, 0, 0, 0);
                return dt2.Ticks;
            }
            else
            {
                return NULLVALUE;
            }
        }

        /// <summary>
        /// Stores 23:59:59.999, so SetDa and SetA together bound the whole day inclusively; 9999
        /// ticks remain before midnight.
        /// </summary>
        public static long SetA(DateTime? pValue)
        {
            if (pValue.HasValue)
            {
                DateTime dt = pValue.Value;
                DateTime dt2 = new DateTime(dt.Year, pValue.Value.Month, pValue.Value.Day, 23, 59, 59, 999);
                return dt2.Ticks;
            }
            else
            {
                return NULLVALUE;
            }
        }

        public static DateTime FmtDataMin(DateTime pData)
        {
            return new DateTime(pData.Year, pData.Month, pData.Day, 0, 0, 0, 0);
        }

        /// <summary>
        /// Uses 998 milliseconds, one less than SetA.
        /// </summary>
        public static DateTime FmtDataMax(DateTime pData)
        {
            return new DateTime(pData.Year, pData.Month, pData.Day, 23, 59, 59, 998);
        }
        #endregion

    }

    #region NullableInt

    /// <summary>
    /// Keeps an int and a flag; the empty state always sets _value to 0. Subclasses change which
    /// inputs count as empty by overriding SetValue.
    /// </summary>
    [Serializable()]
    public class NullableInt
    {
        protected int _value;
        protected bool _hasValue;

        public NullableInt()
        {
            SetNullValue();
        }

        /// <summary>
        /// SetValue is virtual, so this constructor already applies a subclass override;
        /// NullablePositiveNotZeroInt(0) starts empty.
        /// </summary>
        public NullableInt(int? pValue)
        {
            SetValue(pValue);
        }


        public int? Get()
        {
            if (_hasValue)
            {
                return _value;
            }
            return null;
        }

        public void Set(int? value)
        {
            SetValue(value);
        }


        public bool HasValue
        {
            get { return _hasValue; }
        }

        protected virtual void SetValue(int? pValue)
        {
            if (pValue.HasValue)
            {
                SetNotNullValue(pValue.Value);
            }
            else
            {
                SetNullValue();
            }
        }

        protected void SetNullValue()
        {
            _value = 0;
            _hasValue = false;
        }

        protected void SetNotNullValue(int pValue)
        {
            _value = pValue;
            _hasValue = true;
        }

        public override string ToString()
        {
            if (_hasValue)
            {
                return _value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// null equals null, and a value equals the same value; null and a value are unequal.
        /// </summary>
        public static bool Equal(int? v1, int? v2)
        {
            return BothNull(v1, v2) || EqualNotNull(v1, v2);
        }

        public static bool BothNull(int? v1, int? v2)
        {
            return v1 == null && v2 == null;
        }

        public static bool EqualNotNull(int? v1, int? v2)
        {
            return v1 != null && v2 != null && v1 == v2;
        }

    }
    #endregion

    #region NullablePositiveInt

    [Serializable()]
    public class NullablePositiveInt : NullableInt
    {
        /// <summary>
        /// SetInt treats values at or below this bound as empty, and GetInt returns the bound for
        /// the empty state; the default is -1.
        /// </summary>
        private int _nullValueBound = -1;


        /// <summary>
        /// The initial value goes through the inherited SetValue, which keeps any non-null int, so
        /// (-5, -1) holds -5; the bound applies only to later SetInt calls.
        /// </summary>
        public NullablePositiveInt(int? pValue, int nullValueAlias)
            : base(pValue)
        {
            _nullValueBound = nullValueAlias;
        }

        /// <summary>
        /// Starts empty, because the base parameterless constructor clears the value.
        /// </summary>
        public NullablePositiveInt(int nullValueBound)
        {
            _nullValueBound = nullValueBound;
        }

        


        // Specific get and sets
        public int GetInt()
        {
            // The empty state returns the bound, such as -1, so callers can work with a plain int.
            if (_hasValue)
            {
                return _value;
            }
            else
            {
                return _nullValueBound;
            }
        }

        public void SetInt(int value)
        {
            // With bound -1, -1 empties the value and 0 is stored.
            if (value <= _nullValueBound)
            {
                SetNullValue();
            }
            else
            {
                SetNotNullValue(value);
            }
        }
    }
    #endregion

    #region NullablePositiveNotZeroInt

    /// <summary>
    /// can't be 0
    /// </summary>
    [Serializable()]
    public class NullablePositiveNotZeroInt : NullableInt
    {
        public NullablePositiveNotZeroInt()
        {

        }

        public NullablePositiveNotZeroInt(int? pValue)
            : base(pValue)
        {

        }

        /// <summary>
        /// Only positive values are kept; 0, negatives and null all give the empty state. Set and
        /// the int? constructor go through this override.
        /// </summary>
        protected override void SetValue(int? pValue)
        {
            if (pValue != null && pValue > 0 && pValue != null)
            {
                SetNotNullValue(pValue.Value);
            }
            else
            {
                SetNullValue();
            }
        }

    }

    #endregion

    #region NullableBool
    [Serializable()]
    public class NullableBool
    {
        private bool _value;
        private bool _hasValue;

        public NullableBool()
        {
            SetNullValue();
        }

        public NullableBool(bool? pValue)
        {
            SetValue(pValue);
        }


        public bool? Get()
        {
            if (_hasValue)
            {
                return _value;
            }
            return null;
        }

        public void Set(bool? value)
        {
            SetValue(value);
        }


        public bool HasValue
        {
            get { return _hasValue; }
        }

        private void SetValue(bool? pValue)
        {
            if (pValue.HasValue)
            {
                SetBoolValue(pValue.Value);
            }
            else
            {
                SetNullValue();
            }
        }

        private void SetNullValue()
        {
            _value = false;
            _hasValue = false;
        }

        private void SetBoolValue(bool pValue)
        {
            _value = pValue;
            _hasValue = true;
        }

        public static bool Equal(bool? v1, bool? v2)
        {
            return BothNull(v1, v2) || EqualNotNull(v1, v2);
        }

        public static bool BothNull(bool? v1, bool? v2)
        {
            return v1 == null && v2 == null;
        }

        public static bool EqualNotNull(bool? v1, bool? v2)
        {
            return v1 != null && v2 != null && v1 == v2;
        }

        public override string ToString()
        {
            if (_hasValue)
            {
                return _value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Negates a value and keeps null as null.
        /// </summary>
        public static bool? Not(bool? v)
        {
            if (v != null)
            {
                return !v;
            }
            else
            {
                return null;
            }
        }



    }
    #endregion

    #region NullableDouble

    [Serializable()]
    public class NullableDouble
    {
        private double _value;
        private bool _hasValue;

        public NullableDouble()
        {
            SetNullValue();
        }

        public NullableDouble(double? pValue)
        {
            SetValue(pValue);
        }


        public double? Get()
        {
            if (_hasValue)
            {
                return _value;
            }
            return null;
        }

        public void Set(double? value)
        {
            SetValue(value);
        }


        public bool HasValue
        {
            get { return _hasValue; }
        }

        private void SetValue(double? pValue)
        {
            if (pValue.HasValue)
            {
                SetLongValue(pValue.Value);
            }
            else
            {
                SetNullValue();
            }
        }

        private void SetNullValue()
        {
            _value = 0;
            _hasValue = false;
        }

        private void SetLongValue(double pValue)
        {
            _value = pValue;
            _hasValue = true;
        }

        public override string ToString()
        {
            if (_hasValue)
            {
                // double.ToString uses the current culture, so the decimal separator depends on
                // the running thread's culture.
                return _value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

    }
    #endregion

    #region NullableFloat

    /// <summary>
    /// Follows the same value and flag pattern, but without a ToString override, so ToString
    /// returns the type name.
    /// </summary>
    [Serializable()]
    public class NullableFloat
    {
        private float _value;
        private bool _hasValue;

        public NullableFloat()
        {
            SetNullValue();
        }

        public NullableFloat(float? pValue)
        {
            SetValue(pValue);
        }


        public float? Get()
        {
            if (_hasValue)
            {
                return _value;
            }
            return null;
        }

        public void Set(float? value)
        {
            SetValue(value);
        }


        public bool HasValue
        {
            get { return _hasValue; }
        }

        private void SetValue(float? pValue)
        {
            if (pValue.HasValue)
            {
                SetFloatValue(pValue.Value);
            }
            else
            {
                SetNullValue();
            }
        }

        private void SetNullValue()
        {
            _value = 0;
            _hasValue = false;
        }

        private void SetFloatValue(float pValue)
        {
            _value = pValue;
            _hasValue = true;
        }

    }
    #endregion

}
