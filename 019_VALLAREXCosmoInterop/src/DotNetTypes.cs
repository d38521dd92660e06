using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using VALLAREX.Utils;
using System.Collections;


namespace VALLAREX.Cosmo.Interop
{   
    /// <summary>
    /// Nullable Decimal
    /// </summary>
    [Serializable()]
    public class NullableDecimal
    {
        private Decimal _value;
        private bool _hasValue;

        // constructors

        public NullableDecimal()
        {
            SetNullValue();
        }
        public NullableDecimal(Nullable<Decimal> pValue)
        {
            SetValue(pValue);
        }


        // methods


        /// <summary>
        /// Get the value (or null)
        /// </summary>
        /// <returns>a nullable value</returns>
        public Nullable<Decimal> Get()
        {
            if (_hasValue == true)
            {
                return _value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the value (or null)
        /// </summary>
        /// <param name="value">a nullable value</param>
        public void Set(Nullable<Decimal> value)
        {
            SetValue(value);
        }


        /// <summary>
        /// Is the instance of this object valorized or has a null value ?
        /// </summary>
        public bool HasValue
        {
            get
            {
                return _hasValue;
            }
        }



        private void SetValue(Nullable<Decimal> pValue)
        {
            if (pValue.HasValue)
            {
                SetDecimalValue(pValue.Value);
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

        private void SetDecimalValue(Decimal pValue)
        {
            _value = pValue;
            _hasValue = true;

        }



    }




    /// <summary>
    /// Nullable Long (Int-64)
    /// </summary>
    [Serializable()]
    public class NullableLong
    {
        private Int64 _value;
        private bool _hasValue;

        // constructors

        public NullableLong()
        {
            SetNullValue();
        }

        public NullableLong(Nullable<Int64> pValue)
        {
            SetValue(pValue);
        }


        // methods


        /// <summary>
        /// Get the value (or null)
        /// </summary>
        /// <returns>a nullable value</returns>
        public Nullable<Int64> Get()
        {
            if (_hasValue == true)
            {
                return _value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the value (or null)
        /// </summary>
        /// <param name="value">a nullable value</param>
        public void Set(Nullable<Int64> value)
        {
            SetValue(value);
        }


        /// <summary>
        /// Is the instance of this object valorized or has a null value ?
        /// </summary>
        public bool HasValue
        {
            get
            {
                return _hasValue;
            }
        }



        private void SetValue(Nullable<Int64> pValue)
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

        private void SetLongValue(Int64 pValue)
        {
            _value = pValue;
            _hasValue = true;

        }


    }







    /// <summary>
    /// Nullable datetime. Ready for the SQL DBMS.
    /// </summary>
    [Serializable()]
    public class NullableDatetime
    {
        private Int64 _value;
        private bool _hasValue;

        // constructors

        public NullableDatetime()
        {
            SetNullValue();
        }
        public NullableDatetime(Nullable<DateTime> pValue)
        {
            SetValue(pValue);
        }


        // methods


        /// <summary>
        /// Get the value (or null)
        /// </summary>
        /// <returns>a nullable value</returns>
        public Nullable<DateTime> Get()
        {
            if (_hasValue == true)
            {
                // _value holds DateTime ticks; Kind is not stored, so a UTC or local value comes
                // back as Unspecified.
                return new DateTime(_value);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the value (or null)
        /// </summary>
        /// <param name="value">a nullable value</param>
        public void Set(Nullable<DateTime> value)
        {
            SetValue(value);
        }


        /// <summary>
        /// Is the instance of this object valorized or has a null value ?
        /// </summary>
        public bool HasValue
        {
            get
            {
                return _hasValue;
            }
        }



        private void SetValue(Nullable<DateTime> pValue)
        {
            if (pValue.HasValue)
            {
                SetDateTimeValue(pValue.Value);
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

        private void SetDateTimeValue(DateTime pValue)
        {
            // Ticks rather than the DateTime itself are kept, which drops the Kind as noted in
            // Get.
            _value = pValue.Ticks;
            _hasValue = true;

        }

        /// <summary>
        /// Return the value as a short string or the default "..."
        /// </summary>
        /// <param name="d"></param>
        /// <param name="txt4Null"></param>
        /// <returns></returns>
        public static string ToShortDateString(DateTime? d)
        {
            return ToShortDateString(d, "...");
        }
        public static string ToShortDateString(DateTime? d, string txt4Null)
        {
            if (!d.HasValue)
                return txt4Null;
            return d.Value.ToShortDateString();
        }

        /// <summary>
        /// Return the value as a given format or the default text for null value
        /// </summary>
        /// <param name="d"></param>
        /// <param name="format"></param>
        /// <param name="txt4Null"></param>
        /// <returns></returns>
        public static string ToString(DateTime? d, string format, string txt4Null)
        {
            if (!d.HasValue)
                return txt4Null;
            return d.Value.ToString(format);
        }

        public string ToShortDateString()
        {
            return ToShortDateString(this.Get());
        }

        #region comparison - equal and compare

        /// <summary>
        /// Checks if two dates are equal - works with null references
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool Equal(DateTime? v1, DateTime? v2)
        {
            return BothNull(v1, v2) || EqualNotNull(v1, v2);
        }


        /// <summary>
        /// true iff v1 and v2 are null
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool BothNull(DateTime? v1, DateTime? v2)
        {
            return (!v1.HasValue && !v2.HasValue);
        }


        /// <summary>
        /// true iff v1 and v2 are NOT null and refer to tne same time
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool EqualNotNull(DateTime? v1, DateTime? v2)
        {
            return v1.HasValue && v2.HasValue && v1.Value == v2.Value;
        }



        /// <summary>
        /// Comparison between two nullable dates. --> if v1 < v2 then return -1, if v1 == v2 then return 0, if v1 > v2 then return 1.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static int Compare(DateTime? v1, DateTime? v2)
        {
            return NullableDatetime.Compare(v1, v2, true);
        }

        /// <summary>
        /// Comparison between two nullable dates. --> if v1 < v2 then return -1, if v1 == v2 then return 0, if v1 > v2 then return 1.
        /// If nullMajor true then null are greater than date defined.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="nullMajor"></param>
        /// <returns></returns>
        public static int Compare(DateTime? v1, DateTime? v2, bool nullMajor)
        {
            if (Equal(v1, v2))
            {
                return 0;
            }
            else if (!v1.HasValue)
            {
                // With nullMajor true, null sorts after every date; false puts it before. Two
                // nulls are already caught as equal above.
                return (nullMajor) ? 1 : -1;
            }
            else if (!v2.HasValue)
            {
                return (nullMajor) ? -1 : 1;
            }
            else if (v1.Value < v2.Value)
            {
                return -1;
            }
            else
            {
                return 1;
            }
            
        }



        #endregion


        #region aritmetiche


        /// <summary>
        /// Return  v2 - v1 in days
        /// Manage null values.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Nullable<int> DifferenceInDays(DateTime? v1, DateTime? v2)
        {
            if (v1.HasValue && v2.HasValue)
                return new TimeSpan(v2.Value.Date.Ticks - v1.Value.Date.Ticks).Days;

            if (!v1.HasValue && !v2.HasValue)
                return null;

            // One-sided null returns a sentinel: missing v1 gives int.MinValue, missing v2 gives
            // int.MaxValue; only both missing yields null.
            if (!v1.HasValue)
                return int.MinValue;
            else
                return int.MaxValue;
        }


        #endregion


        #region valori standard

        public static DateTime MinDate
        {
            get 
            {
                // Lowest date accepted by the SQL Server datetime type, which the class summary
                // refers to.
                return new DateTime(1753, 1, 1);
            }
        }

        #endregion

    }




    /// <summary>
    /// Nullable enum
    /// </summary>
    [Serializable()]
    public class NullableEnum
    {
        private String _value;
        private bool _hasValue;
        private Type _enumType;

        // constructors

        public NullableEnum(Type enumType)
        {
            _enumType = enumType;
            SetNullValue();
        }

        public NullableEnum(Type enumType, Object pValue)
        {
            _enumType = enumType;
            SetValue(pValue);
        }


        // methods


        /// <summary>
        /// Get the value (or null)
        /// </summary>
        /// <returns>a nullable value</returns>
        public Object Get()
        {
            if (_hasValue == true)
            {
                // The value is held as the enum's name text and parsed back on each read; a value
                // whose ToString is not a name or number of _enumType throws here.
                return Enum.Parse(_enumType, _value);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the value (or null)
        /// </summary>
        /// <param name="value">a nullable value</param>
        public void Set(Object value)
        {
            SetValue(value);
        }


        /// <summary>
        /// Is the instance of this object valorized or has a null value ?
        /// </summary>
        public bool HasValue
        {
            get
            {
                return _hasValue;
            }
        }



        private void SetValue(Object pValue)
        {
            if (pValue != null)
            {
                SetDateTimeValue(pValue);
            }
            else
            {
                SetNullValue();
            }
        }


        private void SetNullValue()
        {
            _value = null;
            _hasValue = false;

        }

        private void SetDateTimeValue(Object pValue)
        {
            // No check is made that pValue belongs to _enumType; any non-null object is accepted
            // and only fails on Get.
            _value = pValue.ToString();
            _hasValue = true;

        }

        /// <summary>
        /// Return the value as a short string or the default "..."
        /// </summary>
        /// <param name="d"></param>
        /// <param name="txt4Null"></param>
        /// <returns></returns>
        public static string ToShortDateString(DateTime? d)
        {
            return ToShortDateString(d, "...");
        }
        public static string ToShortDateString(DateTime? d, string txt4Null)
        {
            if (!d.HasValue)
                return txt4Null;
            return d.Value.ToShortDateString();
        }


        #region comparison - equal and compare

        /// <summary>
        /// Checks if two dates are equal - works with null references
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool Equal(DateTime? v1, DateTime? v2)
        {
            return BothNull(v1, v2) || EqualNotNull(v1, v2);
        }


        /// <summary>
        /// true iff v1 and v2 are null
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool BothNull(DateTime? v1, DateTime? v2)
        {
            return (!v1.HasValue && !v2.HasValue);
        }


        /// <summary>
        /// true iff v1 and v2 are NOT null and refer to tne same time
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool EqualNotNull(DateTime? v1, DateTime? v2)
        {
            return v1.HasValue && v2.HasValue && v1.Value == v2.Value;
        }



        /// <summary>
        /// Comparison between two nullable dates. --> if v1 < v2 then return -1, if v1 == v2 then return 0, if v1 > v2 then return 1.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static int Compare(DateTime? v1, DateTime? v2)
        {
            // These date helpers mirror NullableDatetime and do not use the enum value.
            return NullableEnum.Compare(v1, v2, true);
        }

        /// <summary>
        /// Comparison between two nullable dates. --> if v1 < v2 then return -1, if v1 == v2 then return 0, if v1 > v2 then return 1.
        /// If nullMajor true then null are greater than date defined.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="nullMajor"></param>
        /// <returns></returns>
        public static int Compare(DateTime? v1, DateTime? v2, bool nullMajor)
        {
            if (Equal(v1, v2))
            {
                return 0;
            }
            else if (!v1.HasValue)
            {
                return (nullMajor) ? 1 : -1;
            }
            else if (!v2.HasValue)
            {
                return (nullMajor) ? -1 : 1;
            }
            else if (v1.Value < v2.Value)
            {
                return -1;
            }
            else
            {
                return 1;
            }

        }



        #endregion


        #region aritmetiche


        /// <summary>
        /// Return  v2 - v1 in days
        /// Manage null values.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Nullable<int> DifferenceInDays(DateTime? v1, DateTime? v2)
        {
            if (v1.HasValue && v2.HasValue)
                return new TimeSpan(v2.Value.Date.Ticks - v1.Value.Date.Ticks).Days;

            if (!v1.HasValue && !v2.HasValue)
                return null;

            if (!v1.HasValue)
                return int.MinValue;
            else
                return int.MaxValue;
        }


        #endregion


        #region valori standard

        public static DateTime MinDate
        {
            get
            {
                return new DateTime(1753, 1, 1);
            }
        }

        #endregion

    }




    #region ListInt,  ListString

    [Serializable()]
    public class ListInt : ArrayList
    {
        public new int this[int index]
        {
            get
            {
                return (int)base[index];
            }
            set
            {
                base[index] = value;
            }

        }


        public List<int> ToList()
    {
        List<int> l = new List<int>();
        // ToArray with typeof(int) throws InvalidCastException if any element is not a boxed int,
        // since ArrayList.Add accepts any object.
        int[] a =(int[]) base.ToArray(typeof(int));
        l = new List<int>(a);
        return l;
    }

    }



    [Serializable()]
    public class ListString : ArrayList
    {
        public new string this[int index]
        {
            get
            {
                return (string)base[index];
            }
            set
            {
                base[index] = value;
            }

        }

        public ListString()
        {
        }


        /// <summary>
        /// A null list throws on foreach, unlike the params constructor, which checks for null.
        /// </summary>
        public ListString(List<string> l)
        {
            foreach (string s in l)
            {
                base.Add(s);
            }
        }


        public ListString(params string[] l)
        {
            // Passing a null array explicitly gives an empty list instead of throwing.
            if (l != null)
            {
                foreach (string s in l)
                {
                    base.Add(s);
                }
            }

        }
 


        public List<string> ToList()
        {
            List<string> l = new List<string>();
            // A non-string element throws here; null elements are copied as null.
            string[] a = (string[])base.ToArray(typeof(string));
            l = new List<string>(a);
            return l;
        }

    }








    #endregion









    #region _ double - float - bool

    /// <summary>
    /// Namespace per valori double.
    /// 
    /// L'idea è di definire un valore NULL che non possa essere confuso con un valore reale.
    /// 
    /// Ad esempio se abbiamo un valore double il cui contenuto può significare un valore nullo (anziché 0), allora per separare i valori nulli da quelli reali  per il valore nullo NON utiliziamo lo 0 (questo per evitare errori logici del tipo if (val1 < val2) then -> alla fine l'estrazione di dati andrebbe comunque a buon fine se utilizziamo questi valori non reali, ma l'estrazione fornirebbe dati incongruenti se si ne deduce ad esempio posizioni relative tra range di valori. Ad esempio se ho un range tra A = deb = 100 e fin = 200, (dove deb e fin sono double), se io ho una condizione di questo tipo: at >= deb && at <= fin, se io estraggo un valore che:
    /// 
    ///			- È un valore NON nullo allora per questo valore posso affermare tempo lecito nel range: lo estraggo
    ///			- È un valore valore Null che ho usato il valore 0 (e non il valore NaN) sicurametne estraggo un valore illecito, in quanto Nullo è considerato come in qualsiasi posizione di un range.
    ///
    /// Oppure se uso per comodità o per condizioni di flusso una sentinella, se utilizzo il valore 0 allora evemtualmente devo controllarlo spesso e impostare un flusso che tratti i valori 0 e dopo separatamente gli altri. Se invece utilizzo il valore NaN ho un flusso di elaborazione più pulito
    ///			if (X == 0) {...} else {...} -> if (double.IsNaN(X)) {...} else {...}
    /// </summary>
    public static class _Double
    {
        /// <summary>
        /// NaN marks a missing value because 0 is a real value and would wrongly pass range tests;
        /// test with double.IsNaN, since NaN == NaN is false.
        /// </summary>
        public const double NULLVALUE = double.NaN;


        /// <summary>
        /// Gets the pValue as a nullable.
        /// 
        /// Consider the value NaN as null
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static Nullable<double> Get(double pValue)
        {
            if (double.IsNaN(pValue))
                return null;
            else
                return pValue;
        }


        /// <summary>
        /// sets the value to a nullable pValue
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static double Set(Nullable<double> pValue)
        {
            return (pValue.HasValue) ? pValue.Value : _Double.NULLVALUE;
        }

    }




    /// <summary>
    /// Namespace per valori float. (vedi _Double per maggiori informazioni)
    /// </summary>
    public static class _Float
    {
        public const float NULLVALUE = float.NaN;


        /// <summary>
        /// Gets the pValue as a nullable.
        /// 
        /// Consider the value NaN as null
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static Nullable<float> Get(float pValue)
        {
            if (float.IsNaN(pValue))
                return null;
            else
                return pValue;
        }


        /// <summary>
        /// sets the value to a nullable pValue
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static float Set(Nullable<float> pValue)
        {
            return (pValue.HasValue) ? pValue.Value : _Float.NULLVALUE;
        }

    }







    /// <summary>
    /// namespace statico per i valori booleani
    /// </summary>
    public static class _Bool
    {
        public const string True = "TRUE";
        public const string False = "FALSE";


        /// <summary>
        /// Gets the pValue as a nullable.
        /// 
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static Nullable<bool> Get(string pValue)
        {
            if (pValue == null)
                return null ;
            else            
                return (pValue == _Bool.True) ? true : false;
        }


        /// <summary>
        /// sets the value to a nullable pValue
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static string Set(Nullable<bool> pValue)
        {
            if (pValue == null)
                return null;
            else
                return (pValue.Value) ? True : False;
        }

    }



    #endregion




    /// <summary>
    /// Cronometro elapsed time calculator
    /// </summary>
    [Serializable()]
    public class ElapsedTimeCalc
    {
    	private DateTime _timeStart;
    	private DateTime _timeEnd;
    	private TimeSpan _currentChrono;

    	public DateTime TimeStart
    	{
    		get { return _timeStart; }
    		set { _timeStart = value; }
    	}

    	public DateTime TimeEnd
    	{
    		get { return _timeEnd; }
    		set { _timeEnd = value; }
    	}

    	public TimeSpan CurrentChrono
    	{
    		get { return _currentChrono; }
    		set { _currentChrono = value; }
    	}


    	public void StartChrono()
    	{
    		_timeStart = DateTime.Now;
    	}

    	public TimeSpan StopChrono()
    	{
    		_timeEnd = DateTime.Now;

    		// Uses local wall-clock time, so a clock or daylight-saving change between start and
    		// stop skews the result; StopChrono without StartChrono measures from
    		// DateTime.MinValue.
    		_currentChrono = new TimeSpan(_timeEnd.Ticks - _timeStart.Ticks);

    		return _currentChrono;
    	}

    }




    /// <summary>
    /// Clase per gestire la promozione
    /// </summary>
    public class PromoteClass
    {


        /// <summary>
        /// Copies the public properties and fields of the source into the destination
        /// </summary>
        /// <param name="pSource">source object</param>
        /// <param name="pDestination">destination object</param>
        public void Promote(Object pSource, Object pDestination)
        {
            // A null source leaves the destination untouched; a null destination with a non-null
            // source throws on the first GetType call.
            if (pSource != null)
            {
                Type t = pSource.GetType();
                MemberInfo[] mi = t.GetProperties();
                foreach (MemberInfo m in mi)
                {
                    PropertyInfo pDst = pDestination.GetType().GetProperty(m.Name.ToString());
                    if (pDst != null)
                    {
                        // Only value types, enums and strings are copied by reference-free
                        // assignment; a readable and writable destination property is required,
                        // and the value is read from the source through the destination's
                        // PropertyInfo, so the source must be of a type that declares that
                        // property too, or GetValue throws.
                        if (pDst.PropertyType.IsValueType || pDst.PropertyType.IsEnum || pDst.PropertyType.Equals(typeof(String)))
                        {
                            if (pDst.CanWrite == true && pDst.CanRead == true)
                            {
                                pDst.SetValue(pDestination, pDst.GetValue(pSource, null), null);
                            }
                        }
                        else
                        {
                            // special cases
                            Object v = pDst.GetValue(pSource, null);
                            if (v is ArrayList)
                            {
                                if (pDst.CanWrite == true)
                                {
                                    // The clone is shallow: the destination gets a new list, but
                                    // the items in it are the same objects as in the source list.
                                    pDst.SetValue(pDestination, ((ArrayList)v).Clone(), null);
                                }
                                else
                                {
                                    // With no setter, the destination's existing list is emptied
                                    // and refilled; this throws if the destination getter returns
                                    // null.
                                    ArrayList vdst = (ArrayList)pDst.GetValue(pDestination, null);
                                    vdst.Clear();
                                    vdst.AddRange((System.Collections.ArrayList)v);
                                }
                            }
                            else if (v is AnnoNr)
                            {
                                pDst.SetValue(pDestination, ((AnnoNr)v).Clone(), null);
                            }                            
                        }
                    }
                }

                // Fields are copied with no type filter; public source fields that the
                // destination type does not declare are skipped, and reference fields end up
                // shared between the two objects.
                mi = t.GetFields();
                foreach (MemberInfo m in mi)
                {
                    FieldInfo fDst = pDestination.GetType().GetField(m.Name.ToString());
                    if (fDst != null)
                        fDst.SetValue(pDestination, fDst.GetValue(pSource));
                }

            }
        }
    }









    /// <summary>
    /// Print data in csv format
    /// </summary>
    public class PrintDataCsv<T>
    {
        #region constructors

        /// <summary>
        /// A null separator makes BoundCsv append nothing, so the values run together.
        /// </summary>
        public PrintDataCsv(List<Field<T>> pFields, string pCsvSep)
        {
            _fields = pFields;
            _csvSep = pCsvSep;
        }

        /// <summary>
        /// _csvSep keeps its initializer of ";" when no separator is passed.
        /// </summary>
        public PrintDataCsv(List<Field<T>> pFields)
        {
            _fields = pFields;
        }

        #endregion

        #region methods

        /// <summary>
        /// return a record of definitions of titles with pad lengt
        /// </summary>
        public string GetTitlePad()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Field<T> f in _fields)
            {
                sb.Append(this.TitleBoundPad(f));
            }
            return sb.ToString();
        }

        /// <summary>
        /// return a record of value with pad length
        /// </summary>
        public string GetValuePad(T o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Field<T> f in _fields)
            {
                sb.Append(this.ValueBoundPad(f,o));
            }
            return sb.ToString();
        }


        /// <summary>
        /// return a csv record of definitions of titles
        /// </summary>
        public string GetTitleCsv()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Field<T> f in _fields)
            {
                sb.Append(this.TitleCsv(f));
            }
            return sb.ToString();
        }

        /// <summary>
        /// return a csv record of value
        /// </summary>
        public string GetValueCsv(T o)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Field<T> f in _fields)
            {
                sb.Append(this.ValueCsv(f,o));
            }
            return sb.ToString();
        }



        #endregion


        #region privates and protected


        /// <summary>
        /// returns a string value padded
        /// </summary>
        private string ValueBoundPad(Field<T> pField, T o)
        {
            string value = pField.GetValue(o);
            return BoundPad(value, pField.Pad);           
        }

        /// <summary>
        /// returns a string title padded
        /// </summary>
        private string TitleBoundPad(Field<T> pField)
        {
            string value = pField.GetTitle();
            return BoundPad(value, pField.Pad);
        }

        /// <summary>
        /// returns a csv value 
        /// </summary>
        private string ValueCsv(Field<T> pField, T o)
        {
            string value = pField.GetValue(o);
            return BoundCsv(value);
        }

        /// <summary>
        /// returns a csv title
        /// </summary>
        private string TitleCsv(Field<T> pField)
        {
            string value = pField.GetTitle();
            return BoundCsv(value);
        }



        /// <summary>
        /// A positive pad left-aligns into a fixed width, a negative pad right-aligns, zero leaves
        /// the text as it is. Longer text is cut, never wrapped: "ABCDEFG" with pad 4 gives "ABCD",
        /// "AB" with pad -4 gives "  AB".
        /// </summary>
        private string BoundPad(string value, int pad)
        {
            if (value == null)
                value = string.Empty;

            if (pad > 0)
            {
                if (value.Length < pad)
                    return value.PadRight(pad);
                else
                    return value.Substring(0, pad);
            }
            else if (pad < 0)
            {
                // pad must not be int.MinValue here, since negating it overflows and stays
                // negative.
                pad = -pad;
                if (value.Length < pad)
                    return value.PadLeft(pad);
                else
                    return value.Substring(0, pad);
            }
            else
            {
                return value;
            }
        }
        private string BoundCsv(string value)
        {
            if (value == null)
                value = string.Empty;
            
            // The separator follows every field, the last one included, so a record of three
            // fields reads "a;b;c;". Values containing the separator are not quoted or escaped.
            return value + _csvSep;
        }


        #endregion
        #region nested classes



        /// <summary>
        /// A specialized kind of field given in a object.
        /// </summary>
        public abstract class Field<T1>
        {
            /// <summary>
            /// Width used only by the padded output; its sign picks the alignment as described in
            /// BoundPad.
            /// </summary>
            public int Pad = 0;

            public abstract string GetTitle();

            public abstract string GetValue(T1 o);
        }


        #endregion

        #region variables

        private List<Field<T>> _fields;
        private string _csvSep = ";";

        #endregion

    }





    #region String searching params



    /// <summary>
    /// Some parameters to be holding in to search engine
    /// </summary>
    [Serializable()]
    public class StringSearchParams
    {



        public String Value;

        public String Value2ForBounded;

        public SearchModeEnum SearchMode;

        private bool _ignoreCase = true;


        public enum SearchModeEnum
        {
            exact, 		// exact match
            begins, 	// begins with
            ends, 		// end with
            contains, 	// contains
            bounded	    // begins with first value and ends with second value
        }


        // _____ constructor


        public StringSearchParams()
        {
        }

        public StringSearchParams(SearchModeEnum pSearchMode, String pValue)
        {
            Init(pSearchMode, pValue);
        }


        // _____ public methods

        public void Init(SearchModeEnum pSearchMode, string pValue)
        {
            this.SearchMode = pSearchMode;
            this.Value = pValue;
            // Each Init by mode and value resets IgnoreCase to true, discarding an earlier false.
            this._ignoreCase = true;

        }

        public void Init(string pValue, string pValue2ForBounded)
        {
            this.Init(SearchModeEnum.bounded, pValue);
            this.Value2ForBounded = pValue2ForBounded;
        }

        /// <summary>
        /// A null query leaves every field unchanged.
        /// </summary>
        public void Init(SingleFieldQry pQuery)
        {
            if (pQuery != null)
            {
                IgnoreCase = pQuery.IgnoreCase;
                SearchMode = pQuery.SearchMode;
                Value = pQuery.Value;
                Value2ForBounded = pQuery.Value2ForBounded;
            }
        }


        /// <summary>
        /// IgnoreCase and Value2ForBounded are left as they were.
        /// </summary>
        public void Clear()
        {
            Value = null;
            SearchMode = SearchModeEnum.exact;
        }


        public bool IgnoreCase
        {
            get
            {
                return this._ignoreCase;
            }
            set
            {
                this._ignoreCase = value;
            }
        }

        public override string ToString()
        {
            return "SearchMode=" + SearchMode + ", IgnoreCase=" + IgnoreCase + ", Value=" + Value + ", Value2ForBounded=" + Value2ForBounded;
        }

        public bool HasValue
        {
            get
            {
                return (!String.IsNullOrEmpty(this.Value));
            }
        }
        public bool HasValue2ForBounded
        {
            get
            {
                return (!String.IsNullOrEmpty(this.Value2ForBounded));
            }
        }
        /// <summary>
        /// Mirrors the preconditions in StringSearch.Check: an empty search here always makes Check
        /// return false.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (string.IsNullOrEmpty(this.Value))
                    return true;


                if (SearchMode == SearchModeEnum.bounded && string.IsNullOrEmpty(this.Value2ForBounded))
                    return true;

                return false;
            }
        }



    }


    #endregion


    #region String Searching params



    [Serializable()]
    public class StringSearch
    {


        /// <summary>
        /// Returns false, never throws, when the text, the parameters or the search value are null
        /// or empty, and when bounded mode has no second value.
        /// </summary>
        public static bool Check(String pText, StringSearchParams pStringSearchParams)
        {
            // _any
            bool any = false;

            // _searching not empty
            if (!string.IsNullOrEmpty(pText) && pStringSearchParams != null && !string.IsNullOrEmpty(pStringSearchParams.Value))
            {
                // _bounded with no second values -> not valid
                if (pStringSearchParams.SearchMode != StringSearchParams.SearchModeEnum.bounded || !String.IsNullOrEmpty(pStringSearchParams.Value2ForBounded))
                {
                    // _ text to compare and value to compare
                    String textValue = (pStringSearchParams.IgnoreCase) ? pText.ToLower() : pText;
                    // ToLower uses the current culture, so case-insensitive results can vary with
                    // the thread culture.
                    String searchValue = (pStringSearchParams.IgnoreCase) ? pStringSearchParams.Value.ToLower() : pStringSearchParams.Value;

                    switch (pStringSearchParams.SearchMode)
                    {
                        case StringSearchParams.SearchModeEnum.begins:
                            {
                                any = textValue.StartsWith(searchValue);
                                break;
                            }

                        case StringSearchParams.SearchModeEnum.contains:
                            {
                                // IndexOf(string) is a culture-sensitive comparison, unlike the
                                // ordinal == used for exact mode.
                                any = (textValue.IndexOf(searchValue) >= 0);
                                break;
                            }

                        case StringSearchParams.SearchModeEnum.ends:
                            {
                                any = textValue.EndsWith(searchValue);
                                break;
                            }

                        case StringSearchParams.SearchModeEnum.exact:
                            {
                                any = (textValue == searchValue);
                                break;
                            }

                        case StringSearchParams.SearchModeEnum.bounded:
                            {
                                // _ text to compare and value to compare
                                String v2 = (pStringSearchParams.IgnoreCase) ? pStringSearchParams.Value2ForBounded.ToLower() : pStringSearchParams.Value2ForBounded;
                                // The start and end matches may overlap: "abc" matches begins "ab"
                                // and ends "bc", and "ab" matches begins "ab" and ends "b".
                                any = (textValue.StartsWith(searchValue) && textValue.EndsWith(v2));
                                break;
                            }

                    }
                }
            }

            // _ return value
            return any;

        }
    }


    #endregion





    #region ContractQry


    [Serializable()]
    public class ContractQry
    {
        #region properties



        public ContractQry() { }
        public ContractQry(int pId)
        {
            this.Id = pId;
        }

        NullableInt _id = new NullableInt();

        public Nullable<Int32> Id
        {
            get { return _id.Get(); }
            set { _id.Set(value); }
        }



        AnnoNr _yearNrFrom;

        public AnnoNr YearNrFrom
        {
            get { return _yearNrFrom; }
            set { _yearNrFrom = value; }
        }

        AnnoNr _yearNrTo;

        public AnnoNr YearNrTo
        {
            get { return _yearNrTo; }
            set { _yearNrTo = value; }
        }








        NullableInt _yearFrom = new NullableInt();

        public Nullable<int> YearFrom
        {
            get { return _yearFrom.Get(); }
            set { _yearFrom.Set(value); }
        }




        NullableInt _yearTo = new NullableInt();

        public Nullable<int> YearTo
        {
            get { return _yearTo.Get(); }
            set { _yearTo.Set(value); }
        }





        /// <summary>
        /// Kept as given; the setter does not check the CC/code layout.
        /// </summary>
        string _customerSubjectTypeAndCode;

        /// <summary>
        /// Customer Type and Code
        /// Internal Format: CC/SSSSSSSSSSSSSSSSSSSS
        /// Where CC: customer and SSSS....: Subject Code
        /// 
        /// Example: 
        ///      Customer aaaaa
        ///      Subject bbbbb
        ///      
        /// CC/aaaaabbbbb
        /// 
        /// </summary>
        public string CustomerSubjectTypeAndCode
        {
            get { return _customerSubjectTypeAndCode; }
            set { _customerSubjectTypeAndCode = value; }
        }


        string _iiSubjectTypeAndCode;

        /// <summary>
        /// Invoice Issuer Type and Code
        /// Internal Format: CC/SSSSSSSSSSSSSSSSSSSS
        /// Where CC: customer and SSSS....: Subject Code
        /// 
        /// Example: 
        ///      INVOICE ISSUER aaaaa
        ///      Subject bbbbb
        ///      
        /// CC/aaaaabbbbb
        /// 
        /// </summary>
        public string IISubjectTypeAndCode
        {
            get { return _iiSubjectTypeAndCode; }
            set { _iiSubjectTypeAndCode = value; }
        }


        /// <summary>
        /// Created with the query and exposed without a setter, so callers change it in place
        /// instead of replacing it.
        /// </summary>
        ValidityQryAt _validityAtII = new ValidityQryAt();

        /// <summary>
        /// Validity at Entity Invoice Issuer
        /// </summary>
        public ValidityQryAt ValidityAtInvoiceIssuer
        {
            get { return _validityAtII; }
        }

        ValidityQryAt _validityAtCustomer = new ValidityQryAt();

        /// <summary>
        /// Validity at Entity Customer
        /// </summary>
        public ValidityQryAt ValidityAtCustomer
        {
            get { return _validityAtCustomer; }
        }











        private bool _includiClientiCessati;

        public bool IncludiClientiCessati
        {
            get { return _includiClientiCessati; }
            set { _includiClientiCessati = value; }
        }


        #endregion


    }


    #endregion


    #region reportables

    public class Reportable
    {


        public class R
        {
            public string Name;
            public object Sortkey;
            public object GroupKey;

            public R(string name) : this(name, null,null)
            { 
            }

            public R(string name, object sortkey) : this(name, sortkey, null)
            {
            }

            public R(string name, object sortkey, object groupKey)
            {
                this.Name = name;
                this.Sortkey = sortkey;
                this.GroupKey = groupKey;

            }
        }



        public static List<IReportableColumn> ColumnsGet(Type t, List<R> props)
        {
            List<IReportableColumn> colonne = new List<IReportableColumn>();

            PropertyInfo[] pinfos = t.GetProperties();
            foreach (PropertyInfo pinfo in pinfos)
            {
                // Only the first matching R is used when names repeat; result order follows the
                // type's properties, not the order of props.
                List<R> lResult = props.FindAll(e => e.Name == pinfo.Name);
                
                if (lResult.Count > 0)
                {
                    colonne.Add(new ReportableColumn(pinfo.Name, lResult[0].Sortkey, lResult[0].GroupKey));
                }
            }

            return colonne;

        }

    }



    // _____ columns



    public class ReportableColumn : IReportableColumn
    {

        public ReportableColumn() { }
        public ReportableColumn(string name, object sortKey, object groupKey)
        {
            _name = name;
            _sortKey = sortKey;
            _groupKey = groupKey;
        }


        string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        object _sortKey;

        public object SortKey
        {
            get { return _sortKey; }
            set { _sortKey = value; }
        }

        /// <summary>
        /// A column is sortable only when a sort key was given; same rule for GroupKey and
        /// Groupable.
        /// </summary>
        public bool Sortable
        {
            get { return (_sortKey != null); }
        }

        private object _groupKey;

        public object GroupKey
        {
            get { return _groupKey; }
            set { _groupKey = value; }
        }

        public bool Groupable
        {
            get { return (_groupKey != null); }
        }



    }

    #endregion






    #region KeyValuePairItem

    [Serializable()]
    public class KeyValuePairItem
    {
        object _key;
        object _value;


        public KeyValuePairItem(object key, object value)
        {
            _key = key;
            _value = value;
        }

        public object Key
        {
            get
            {
                return _key;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }


    }




    #endregion



    [Serializable()]
    public class GenericDataQuery : ExtendedProp
    {

        #region Properties
        public GenericDataQuery() { }
        string _key;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        #endregion

    }


}
