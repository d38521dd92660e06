/*
 * Reads and writes a fixed-width text record made of typed fields. A subclass registers Field
 * objects with AddField in layout order, and each one gets a start offset equal to the sum of the
 * lengths registered before it. Import passes the whole record string to each field, which cuts
 * out its own slice and parses it. Export joins each field's text and pads with spaces up to an
 * optional record length, and ExportLayout lists each field's position. Nested Field subclasses
 * handle the formats for dates, integers, implied-decimal numbers, text and a year-plus-number
 * pair, and the Fld classes fix their widths.
 */
using System;
using System.Collections;
using System.Text;

using VALLAREX;
using VALLAREX.Cosmo.Interop;


namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Abstract record base; the order of AddField calls is the record layout, so register every
  /// field before calling Import or Export.
  /// </summary>
  [Serializable]
  public abstract class RigoParcellazioneFields : ExtendedProp
  {
    // fields lists
    private System.Collections.ArrayList _fieldList = new ArrayList();
    protected string _decimalSeparator;
    /// <summary>
    /// Running offset where the next added field will start; after all fields are added it equals
    /// the total record width reported by Len.
    /// </summary>
    private int _currentIndex = 0;

    /// <summary>
    /// Holds the last string passed to Import; it stays null until Import runs.
    /// </summary>
    private string __sourceString;
    public string _sourceString
    { 
      get 
      {
        return this.__sourceString;
      }
    }

    /// <summary>
    /// The field's Len is read at the moment it is added, so set its length first; changing Len
    /// later does not move the fields after it.
    /// </summary>
    public void AddField(Field pField)
    {
      this._fieldList.Add(pField);
      // Example: adding fields of lengths 9 and 1 gives start indexes 0 and 9, leaving
      // _currentIndex at 10.
      pField.StartIndex = this._currentIndex;
      this._currentIndex += pField.Len;
    }

    /// <summary>
    /// Each field reads only its own slice of the same string, so fields can be imported in any
    /// order; a record shorter than the layout leaves the missing fields at their empty value.
    /// </summary>
    public virtual void Import(string pRec)
    {
      // keeps the source string of the imported fields
      this.__sourceString = pRec;

      foreach (Field field in this._fieldList)
      {
        field.Import(pRec);
      }
    }

    /// <summary>
    /// The base returns null; subclasses may override this virtual method.
    /// </summary>
    public virtual Array ExportDesc(IExportToParcFieldsOptions pOptions)
    {
      return null;
    }

    // export the content to a parcelling string
    public virtual string Export(IExportToParcFieldsOptions pOptions, int? pRecordDataLen)
    {
      // Fields are written in the order they were added, each at the width its own Export
      // produces.
      StringBuilder res = new StringBuilder();
      foreach (Field field in this._fieldList)
      {
        res.Append(field.Export(pOptions));
      }

      // space adding (to complete the record data len)
      if (pRecordDataLen.HasValue && pRecordDataLen.Value > res.Length)
      {
        // Padding only lengthens the result: a record already as long as pRecordDataLen, or
        // longer, is returned unchanged and never truncated.
        res.Append(new string(' ', pRecordDataLen.Value - res.Length));
      }

      return res.ToString();
    }

    /// <summary>
    /// Builds one line per field from its full type name and [start,length,end], using the position
    /// counted here rather than the stored StartIndex.
    /// </summary>
    public virtual string ExportLayout(int? pRecordDataLen)
    {
      StringBuilder res = new StringBuilder();

      int fieldPos = 0;
      string separator = "";
      foreach (Field field in this._fieldList)
      {
        // The separator is empty before the first field and a newline before each later one, so no
        // newline leads or trails the field lines.
        res.Append(separator + field.ExportLayout(fieldPos));
        fieldPos += field.Len;
        separator = System.Environment.NewLine;
      }

      if (pRecordDataLen.HasValue)
      {
        // Appended straight after the last field line as [used, remaining, total]; with fields of
        // lengths 9 and 1 and a record length of 20 it reads "Free space: [10,10,20]", and the
        // middle value goes negative if the fields exceed the record length.
        res.Append("Free space: [" + fieldPos.ToString() + "," + (pRecordDataLen.Value - fieldPos).ToString() + "," + pRecordDataLen.Value.ToString() + "]");
      }

      return res.ToString();
    }

    /// <summary>
    /// Sum of the lengths of all added fields, which is also where a further field would start.
    /// </summary>
    public int Len
    {
      get
      {
        return this._currentIndex;
      }
    }

    #region implementing fields type

    /// <summary>
    /// One slice of the record: StartIndex and Len locate it, and each subclass converts between
    /// that slice and a typed value.
    /// </summary>
    [Serializable]
    public abstract class Field
    {
      /// <summary>
      /// -1 marks a field that has not been given a position or length; ExtractField returns an
      /// empty string while either is negative.
      /// </summary>
      protected int _startindex = -1;
      protected int _len = -1;
      protected TypeEnum _type = TypeEnum._undef;

      public enum TypeEnum : int
      {
        _integer = 0,
        _decimal = 1,
        _text = 2,
        _date = 3,
        yearNr = 4,

        _undef = 5
      }


      public Field(TypeEnum pType)
      {
        this._type = pType;
      }

      public Field(TypeEnum pType, int pLen) : this(pType)
      {
        this._len = pLen;
      }

      public int StartIndex
      {
        get
        {
          return this._startindex;
        }
        set
        {
          this._startindex = value;
        }
      }

      public int Len
      {
        get
        {
          return this._len;
        }
        set
        {
          this._len = value;
        }
      }
      
      public TypeEnum Type
      {
        get
        {
          return this._type;
        }
        set
        {
          this._type = value;
        }
      }

      /// <summary>
      /// Returns exactly _len characters, or an empty string when the record is null, the field is
      /// unpositioned, or the record ends before the slice does; it never returns null, so the
      /// Import methods treat a short record like an empty slice.
      /// </summary>
      protected string ExtractField(string pRec)
      {
        if (pRec != null && 
          this._startindex >= 0 &&
          this._len >= 0 &&
          pRec.Length >= this._startindex + this._len)
        {
          return pRec.Substring(this._startindex, this._len);
        }

        return string.Empty;
      }

      public abstract string Export(IExportToParcFieldsOptions pExportOptions);
      public abstract void Import(string pRec);

      /// <summary>
      /// The end is inclusive: position 9 with Len 1 gives [9,1,9].
      /// </summary>
      public virtual string ExportLayout(int? position)
      {
        return this.GetType().ToString() + "[" + position.ToString() + "," + Len + "," + (position + Len - 1).ToString() + "]";
      }
    }

    /// <summary>
    /// Eight-character date written as yyyyMMdd, with blank meaning no value.
    /// </summary>
    [Serializable]
    public class DateField : Field
    {
      private NullableDatetime _value = new NullableDatetime();

      public DateField()
        : base(TypeEnum._date)
      {
        this._len = 8;
      }

      public DateTime? Value
      {
        get
        {
          return this._value.Get();
        }
        set
        {
          this._value.Set(value);
        }
      }

      /// <summary>
      /// A missing date is written as eight spaces so the width stays at 8.
      /// </summary>
      public override string Export(IExportToParcFieldsOptions pOptions)
      {
        if (Value.HasValue)
        {
          return this.Value.Value.ToString("yyyyMMdd");
        }
        else
        {
          // viene riempita di soli spazi, nell'ordine AAAAMMGG
          return new string(' ', 8);
        }
      }

      public override void Import(string pRec)
      {
        string fieldValue = this.ExtractField(pRec);

        // Blank or empty slices, including the empty string from a short record, become null
        // before any parsing is tried.
        if (string.IsNullOrEmpty(fieldValue.Trim()))
        {
          // vuoto (spazi)
          this._value.Set(null);
        }
        else
        {
          // The value is trimmed first, so a trimmed value shorter than eight characters that is
          // not all zeros makes the Substring calls in ConvDateTime throw.
          this._value.Set(ConvDateTime(fieldValue.Trim()));
        }
      }

      /// <summary>
      /// Parses fixed positions: year from characters 0-3, month from 4-5, day from 6-7; non-digits
      /// make int.Parse throw and an impossible date makes the DateTime constructor throw.
      /// </summary>
      public static DateTime? ConvDateTime(string pDate)
      {
        // A string of zeros of any length, such as "00000000", is read as no date rather than
        // being parsed.
        if (pDate == new string('0', pDate.Length))
          return null;

        DateTime res = new DateTime(
          int.Parse(pDate.Substring(0, 4)),
          int.Parse(pDate.Substring(4, 2)),
          int.Parse(pDate.Substring(6, 2))
          );
        return res;
      }

    }

    /// <summary>
    /// Integer written right-aligned with leading zeros to the field length.
    /// </summary>
    [Serializable]
    public class IntField : Field
    {
      public int _value;

      public IntField() : base(TypeEnum._integer) { }

      public IntField(int pLen)
        : base(TypeEnum._integer, pLen)
      {
      }

      public int Value
      {
        get { return this._value; }
        set { this._value = value; }
      }

      protected string GetNumFormat()
      {
        return IntField.GetNumFormat(this._len);
      }

      /// <summary>
      /// The D specifier gives a minimum digit count: with length 9, the value 42 becomes
      /// "000000042"; a value with more digits than the length is written in full, and a negative
      /// value gets a leading minus sign.
      /// </summary>
      public static string GetNumFormat(int pLen)
      {
        return "{0:D" + pLen + "}";
      }

      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        return string.Format(this.GetNumFormat(), this._value);
      }

      public override void Import(string pRec)
      {
        string numStr = this.ExtractField(pRec);

        // ExtractField returns an empty string for a short record, which is read here as 0.
        if (string.IsNullOrEmpty(numStr))
        {
          this._value = 0;
        }
        else
        {
          this._value = IntField.ConvInteger(numStr);
        }
      }

      /// <summary>
      /// int.Parse accepts surrounding spaces and a sign but throws on a slice that is entirely
      /// blank or holds other characters.
      /// </summary>
      public static int ConvInteger(string pNum)
      {
        if (pNum == null)
          return 0;

        return int.Parse(pNum);
      }
    }

    /// <summary>
    /// Integer that can be null; null is written as all zeros, so it reads back as 0, not as null.
    /// </summary>
    [Serializable]
    public class NullableIntField : Field
    {
      public NullableInt _value = new NullableInt();

      public NullableIntField() :
        base(TypeEnum._integer)
      {
      }

      public NullableIntField(int pLen)
        : base(TypeEnum._integer, pLen)
      {
      }

      public int? Value
      {
        get { return this._value.Get(); }
        set { this._value.Set(value); }
      }

      protected string GetNumFormat()
      {
        return "{0:D" + this._len + "}";
      }

      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (this._value.HasValue)
        {
          return string.Format(this.GetNumFormat	(), this._value.Get());
        }
        else
        {
          return string.Format(this.GetNumFormat(), 0);
        }
      }

      /// <summary>
      /// Only an empty slice, meaning a record too short for this field, gives null; a zero-filled
      /// slice gives 0.
      /// </summary>
      public override void Import(string pRec)
      {
        string numStr = this.ExtractField(pRec);

        if (string.IsNullOrEmpty(numStr))
        {
          this._value.Set(null);
        }
        else
        {
          this._value.Set(ConvInteger(numStr));
        }
      }

      public static int ConvInteger(string pNum)
      {
        if (pNum == null)
          return 0;

        return int.Parse(pNum);
      }
    }

    /// <summary>
    /// Implied-decimal number: the digits are written with no separator, and the last
    /// _decimalDigits of them are the fraction.
    /// </summary>
    [Serializable]
    public class DecimalField : Field
    {
      protected decimal _value;

      private int _intDigits = -1;
      private int _decimalDigits = -1;

      internal DecimalField()
        : base(TypeEnum._decimal)
      {
      }

      internal DecimalField(int pIntDigits, int pDecimalDigits)
        : base(TypeEnum._integer, pIntDigits + pDecimalDigits)
      {
        this._intDigits = pIntDigits;
        this._decimalDigits = pDecimalDigits;
      }

      public decimal Value
      {
        get { return this._value; }
        set { this._value = value; }
      }

      /// <summary>
      /// Rounds to _decimalDigits with the default midpoint-to-even rule, scales to a whole number
      /// and pads to _len; with 11 integer and 2 decimal digits, 12.345 rounds to 12.34, scales to
      /// 1234, and is written as "0000000001234".
      /// </summary>
      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        return string.Format(this.GetNumFormat(),
          (long)(Math.Round(this._value, this._decimalDigits) * (decimal)Math.Pow(10, this._decimalDigits)));
      }

      public override void Import(string pRec)
      {
        string numStr = this.ExtractField(pRec);

        if (string.IsNullOrEmpty(numStr))
        {
          this._value = 0;
        }
        else
        {
          this._value = ConvDecimal(numStr);
        }
      }

      /// <summary>
      /// Puts a point back before the last _decimalDigits characters: "0000000001234" with 2
      /// decimals becomes "00000000012.34", which parses as 12.34.
      /// </summary>
      private decimal ConvDecimal(string pNum)
      {
        if (pNum == null)
          return 0;

        string decimalValue = pNum;
        // ExtractField gives exactly _len characters, so when there is at least one integer digit
        // the slice is longer than _decimalDigits and the point is always inserted on import.
        if (pNum.Length > this._decimalDigits)
        {
          decimalValue = pNum.Insert(pNum.Length - this._decimalDigits, ".");
        }

        // A fresh NumberFormatInfo with "." as the separator makes parsing independent of the
        // current culture's decimal symbol.
        System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
        format.NumberDecimalSeparator = ".";
        return decimal.Parse(decimalValue, format);
      }

      protected string GetNumFormat()
      {
        return "{0:D" + this._len + "}";
      }
    }

    /// <summary>
    /// Same implied-decimal format as DecimalField, but the value can be null.
    /// </summary>
    [Serializable]
    public class NullableDecimalField : Field
    {
      protected NullableDecimal _value = new NullableDecimal();

      private int _intDigits = -1;
      private int _decimalDigits = -1;

      internal NullableDecimalField()
        : base(TypeEnum._decimal)
      {
      }

      internal NullableDecimalField(int pIntDigits, int pDecimalDigits)
        : base(TypeEnum._integer, pIntDigits + pDecimalDigits)
      {
        this._intDigits = pIntDigits;
        this._decimalDigits = pDecimalDigits;
      }

      public decimal? Value
      {
        get { return this._value.Get(); }
        set { this._value.Set(value); }
      }

      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (this._value.HasValue)
        {
          return string.Format(this.GetNumFormat(),
            (long)(Math.Round(this._value.Get().Value, this._decimalDigits) * (decimal)Math.Pow(10, this._decimalDigits)));
        }
        else
        {
          // Null is written as zeros of the full width, so it reads back as 0, not as null.
          return string.Format(this.GetNumFormat(), 0L);
        }
      }

      public override void Import(string pRec)
      {
        string numStr = this.ExtractField(pRec);
        // Only an empty slice, meaning a record too short for this field, gives null.
        if (string.IsNullOrEmpty(numStr))
        {
          this._value.Set(null);
        }
        else
        {
          this._value.Set(ConvDecimal(numStr));
        }
      }

      private decimal ConvDecimal(string pNum)
      {
        if (pNum == null)
          return 0;

        string decimalValue = pNum;
        if (pNum.Length > this._decimalDigits)
        {
          decimalValue = pNum.Insert(pNum.Length - this._decimalDigits, ".");
        }

        System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
        format.NumberDecimalSeparator = ".";
        return decimal.Parse(decimalValue, format);
      }

      protected string GetNumFormat()
      {
        return "{0:D" + this._len + "}";
      }
    }

    /// <summary>
    /// Free text padded on the right with spaces.
    /// </summary>
    [Serializable]
    public class TextField : Field
    {
      protected string _value = null;

      public TextField() : base(TypeEnum._text) { }

      public TextField(int pLen)
        : this()
      {
        this._len = pLen;
      }

      public string Value
      {
        get { return this._value; }
        set { this._value = value; }
      }

      /// <summary>
      /// A null or empty value is written as _len spaces.
      /// </summary>
      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (string.IsNullOrEmpty(this._value))
          return new string(' ', this._len);

        // replace \r\n with dots
        string value = this._value.Replace("\r\n", ".");
        // replace System.Environment.Newline (varies depending on windows or unix) with the "alert" \n slashes;
        // the number of slashes depends on the len of the string of System.Environment.Newline (2 on windows, 1 on unix).
        value = value.Replace(System.Environment.NewLine, new string('/', System.Environment.NewLine.Length));
        // replace remaining \r and \n with the above slashes
        value = value.Replace('\r', '/');
        value = value.Replace('\n', '/');

        // PadRight only lengthens the text, so a value longer than _len is written in full, which
        // moves every field after it in the exported record.
        return value.PadRight(this._len);
      }

      /// <summary>
      /// The slice is stored as read, trailing padding spaces included; only an empty slice becomes
      /// null.
      /// </summary>
      public override void Import(string pRec)
      {
        string value = this.ExtractField(pRec);
        if (string.IsNullOrEmpty(value))
        {
          this._value = null;
        }
        else
        {
          // no need to replace back the \n alert character to \r\n on text fields that are not description

          this._value = value;
        }
      }

    }

    /// <summary>
    /// Text field whose export can be converted by the caller and is always cut or padded to
    /// exactly _len characters.
    /// </summary>
    [Serializable]
    public class DescriptionField : TextField
    {
      public DescriptionField() : base() { }

      public DescriptionField(int pLen)
        : this()
      {
        this._len = pLen;
      }

      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (string.IsNullOrEmpty(this._value))
          return new string(' ', this._len);

        // replace \r\n with dots
        string value = this._value.Replace("\r\n", ".");
        // replace System.Environment.Newline (varies depending on windows or unix) with the "alert" \n slashes;
        // the number of slashes depends on the len of the string of System.Environment.Newline (2 on windows, 1 on unix).
        value = value.Replace(System.Environment.NewLine, new string('/', System.Environment.NewLine.Length));
        // replace remaining \r and \n with the above slashes
        value = value.Replace('\r', '/');
        value = value.Replace('\n', '/');

        // converte e adatta il testo della descrizione come richiesto da chi esporta

        if (pExportOptions != null && pExportOptions.DescConverter != null)
        {
          // The caller's converter runs on the text after newlines are replaced and before
          // truncation, so whatever it returns still ends up at the field width.
          value = pExportOptions.DescConverter(value);
        }

        // tronca la stringa se è oltre la lunghezza consentita
        if (value.Length > this._len)
        {
          // Cutting here, unlike in TextField, keeps the following fields at their layout
          // positions.
          value = value.Substring(0, this._len);
        }

        return value.PadRight(this._len);
      }
    }

    /// <summary>
    /// Nine-digit zero-padded integer.
    /// </summary>
    [Serializable]
    public class FldIdRigoBozza : IntField
    {
      public const int LEN = 9;

      public FldIdRigoBozza() : base(LEN) { }
    }

    [Serializable]
    public class FldTrademark : TextField
    {
      public const int LEN = 1;

      public FldTrademark() : base(LEN) { }
    }

    [Serializable]
    public class FldSoggettoFatturante : TextField
    {
      public const int LEN = 7;

      public FldSoggettoFatturante() : base(LEN) { }
    }

    [Serializable]
    public class FldCliente : TextField
    {
      public const int LEN = 7;

      public FldCliente() : base(LEN) { }
    }

    [Serializable]
    public class FldIdRigpar : TextField
    {
      public const int LEN = 9;

      public FldIdRigpar() : base(LEN) { }
    }

    [Serializable]
    public class FldParcellaNr : TextField
    {
      public const int LEN = 5;

      public FldParcellaNr() : base(LEN) { }
    }

    /// <summary>
    /// Uses DateField's fixed width of 8.
    /// </summary>
    [Serializable]
    public class FldParcellaData : DateField
    {
      public FldParcellaData() { }
    }

    [Serializable]
    public class FldEsercizioIva : IntField
    {
      public const int LEN = 2;

      public FldEsercizioIva() : base(LEN) { }
    }

    [Serializable]
    public class FldSezionale : IntField
    {
      public const int LEN = 2;

      public FldSezionale() : base(LEN) { }
    }

    [Serializable]
    public class FldCheck : TextField
    {
      public const int LEN = 1;

      public FldCheck() : base(LEN) { }
    }

    /// <summary>
    /// 255-character text field that is padded but, being a plain TextField, not cut.
    /// </summary>
    [Serializable]
    public class FldCheckDesc : TextField
    {
      public const int LEN = 255;

      public FldCheckDesc() : base(LEN) { }
    }

    [Serializable]
    public class FldStato : TextField
    {
      public const int LEN = 1;

      public FldStato() : base(LEN) { }
    }

    [Serializable]
    public class FldDataMovimento : DateField
    {

      public FldDataMovimento()
        : base()
      {
      }
    }

    [Serializable]
    public class FldCodPrestazione : TextField
    {
      public const int LEN = 5;

      public FldCodPrestazione() : base(LEN) { }
    }

    /// <summary>
    /// 255-character description, cut and padded to exactly that width.
    /// </summary>
    [Serializable]
    public class FldDescrizione : DescriptionField
    {
      public const int LEN = 255;

      public FldDescrizione() : base(LEN) { }
    }

    [Serializable]
    public class FldOver3000 : TextField
    {
      public const int LEN = 29;

      public FldOver3000() : base(LEN) { }
    }

    /// <summary>
    /// Seven characters: a two-digit year followed by a five-digit number.
    /// </summary>
    [Serializable]
    public class FldPracticeYrNr : Field
    {
      public const int LEN = 7;

      private AnnoNr _value = null;

      public FldPracticeYrNr() : base(TypeEnum.yearNr, LEN) { }

      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (this._value != null)
        {
          // Only the last two digits of the year are kept and Nr is zero-padded to five digits; an
          // Nr above 99999 would make the text longer than seven characters.
          int yr = this._value.Anno % 100;
          return yr.ToString("00") + this._value.Nr.ToString(new string('0', 5));
        }
        else
        {
          // A missing value is written as seven zeros, which Import reads back as null.
          return new string('0', 7);
        }
      }

      public override void Import(string pRec)
      {
        // This reads the slice at StartIndex. Only a seven-character slice is considered, and on a
        // failed parse the previous value is kept. Seven zeros, as Export writes a missing value,
        // read back as no value.
        string fieldValue = this.ExtractField(pRec);
        if (fieldValue == new string('0', 7))
        {
          this._value = null;
        }
        else if (fieldValue != null && fieldValue.Length == 7)
        {
          int yr = 0;
          int nr = 0;
          if (int.TryParse(fieldValue.Substring(0, 2), out yr) && int.TryParse(fieldValue.Substring(2, 5), out nr))
          {
            // The two-digit year Export wrote is widened by the invariant calendar's window
            // (1930-2029), so "9800042" gives 1998/42 again.
            this._value = new AnnoNr(System.Globalization.CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(yr), nr);
          }
        }
      }

      public AnnoNr Value
      {
        get { return this._value; }
        set { this._value = value; }
      }
    }

    /// <summary>
    /// 50-character text whose export is cut to the field width.
    /// </summary>
    [Serializable]
    public class FldPracticeDesc : TextField
    {
      public const int LEN = 50;

      public FldPracticeDesc() : base(LEN) { }

      /// <summary>
      /// if the string is too long, it cuts the last chars to fit the _len size (see class TextField)
      /// </summary>
      /// <param name="pExportOptions"></param>
      /// <returns></returns>
      public override string Export(IExportToParcFieldsOptions pExportOptions)
      {
        if (this._value == null)
        { 
          return base.Export(pExportOptions);
        }
        else
        {
          // The base export pads but does not cut, so a longer value is trimmed here to 50
          // characters; a null value goes to the base and comes back as 50 spaces.
          string value = base.Export(pExportOptions);
          if (value.Length > this._len)
            return value.Substring(0, this._len);
          
          return value;
        }
      }
    }

    [Serializable]
    public class FldPracticeStartDate : DateField
    {
      public FldPracticeStartDate() { }
    }

    /// <summary>
    /// Eight-digit implied decimal with 3 decimal places: 1.5 is written as "00001500".
    /// </summary>
    [Serializable]
    public class FldQuantity : NullableDecimalField
    {
      protected const int INTDIGITS = 5;
      protected const int DECIMALDIGITS = 3;

      public FldQuantity() : base(INTDIGITS, DECIMALDIGITS)
      {}
    }

    /// <summary>
    /// Thirteen-digit implied decimal with 2 decimal places.
    /// </summary>
    [Serializable]
    public class FldTotalAmount : NullableDecimalField
    {
      protected const int INTDIGITS = 11;
      protected const int DECIMALDIGITS = 2;

      public FldTotalAmount() : base(INTDIGITS, DECIMALDIGITS) { }
    }

    /// <summary>
    /// Eleven-digit implied decimal with 2 decimal places.
    /// </summary>
    [Serializable]
    public class FldRicavoUnitario : NullableDecimalField
    {
      protected const int INTDIGITS = 9;
      protected const int DECIMALDIGITS = 2;

      public FldRicavoUnitario() : base(INTDIGITS, DECIMALDIGITS) { }
    }

    [Serializable]
    public class FldTcr : TextField
    {
      protected const int LEN = 30;

      public FldTcr() : base(LEN) { }
    }

    /// <summary>
    /// Seven-digit zero-padded integer.
    /// </summary>
    [Serializable]
    public class FldBozzaNr : IntField
    {
      protected const int LEN = 7;

      public FldBozzaNr() : base(LEN) { }
    }

    [Serializable]
    public class FldBozzaDate : DateField
    {
      public FldBozzaDate() { }
    }

    /// <summary>
    /// Three-digit zero-padded integer.
    /// </summary>
    [Serializable]
    public class FldProg : IntField
    {
      protected const int LEN = 3;

      public FldProg() : base(LEN) { }
    }

    #endregion

  }
}
