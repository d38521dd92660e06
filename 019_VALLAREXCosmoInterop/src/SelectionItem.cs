/*
 * Describes one extraction selection. It holds either raw text or structured values: a section, a
 * date range rounded to a precision, and a customer list where empty means all customers.
 * SplitByCustomer expands a selection into one item per customer using Clone, a BinaryFormatter
 * round trip, so every field must be serializable. The From and To setters round dates to day,
 * month or year bounds through DateGet, so the precision must be set before the dates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class SelectionItem : ISelectionItem, ICloneable
    {
	public enum DatePrecisonEnum {year, month, day};
	public enum StatusEnum { normal, notAvailable, elab };
	public enum FormatEnum { values, rawText };

	/// <summary>
	/// Status and Available are plain stored values, and no method here reads them.
	/// </summary>
	private StatusEnum _status;

	public StatusEnum Status
	{
	    get { return _status; }
	    set { _status = value; }
	}

	private ErrorClass _available;

	public ErrorClass Available
	{
	    get { return _available; }
	    set { _available = value; }
	}

	private FormatEnum _format;

	public FormatEnum Format
	{
	    get { return _format; }
	    set { _format = value; }
	}

	/// <summary>
	/// Only the values constructor sets Index; for a raw text item it stays 0.
	/// </summary>
	private int _index;

	public int Index
	{
	    get { return _index; }
	}

	private string _section;

	public string Section
	{
	    get { return _section; }
	    set { _section = value; }
	}

	private string _rawtext;

	public string RawText
	{
	    get { return _rawtext; }
	    set { _rawtext = value; }
	}

	

	/// <summary>
	/// There is no separate flag: an empty list means all customers, and adding any customer turns
	/// it off.
	/// </summary>
	public bool AllCustomers
	{
	    get { return _customers.Count == 0; }
	}
	public void AllCustomersSet()
	{
	    _customers.Clear();
	}

	private ArrayList _customers = new ArrayList();

	public ArrayList Customers
	{
	    get { return _customers; }
	}
	private DateTime _from;

	/// <summary>
	/// Date from
	/// </summary>
	public DateTime From
	{
	    get {
		// Rounding again on read lets a value set under another precision come out rounded to the
		// current one.
		return DateGet(_from, true);
	    }
	    set 
	    { 
		// The setter stores the date already rounded as a start bound, with the time of day
		// dropped.
		_from =DateGet(value,true); 
	    }
	}
	/// <summary>
	/// Date to
	/// </summary>
	private DateTime _to;
	public DateTime To
	{
	    get 
	    { 
		return DateGet(_to, false); 
	    }
	    set 
	    {
		// The setter stores the date rounded as an end bound.
		_to = DateGet(value,false);
	    }
	}

	/// <summary>
	/// Precisione delle date
	/// </summary>
	private DatePrecisonEnum _datePrecison = DatePrecisonEnum.day;

	/// <summary>
	/// fromDate chooses the start or end of the period. For day, the date keeps its day and drops
	/// the time. For month, it becomes the 1st or the last day; for example, February of a leap
	/// year gives the 29th. For year, it becomes 1 January or 31 December.
	/// </summary>
	private DateTime DateGet(DateTime d, bool fromDate)
	{
	    switch (_datePrecison)
	    {
	    case DatePrecisonEnum.day:
		return new DateTime(d.Year, d.Month, d.Day);
	    case DatePrecisonEnum.month:
		if (fromDate)
		{
		    return new DateTime(d.Year, d.Month, 1);
		}
		else
		{
		    return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
		}
	    case DatePrecisonEnum.year:
		if (fromDate)
		{
		    return new DateTime(d.Year, 1, 1);
		}
		else
		{
		    return new DateTime(d.Year, 12, 31);
		}
	    default:
		// Reached only for a value outside the three enum members, such as a cast integer.
		throw new NotImplementedException("DateGet: _datePrecison=" + _datePrecison);
	    }
	}

	public SelectionItem(string rawtext)
	{
	    // The precision stays at its field default of day, and the dates keep DateTime's default
	    // value.
	    _format = FormatEnum.rawText;
	    _rawtext = rawtext;
	}

	public SelectionItem(int index, DatePrecisonEnum datePrecison)
	{
	    _format = FormatEnum.values;
	    _index = index;
	    // The precision is set before From and To, because their setters round by it.
	    _datePrecison = datePrecison;
	    // Goes through the properties, so the current year is rounded at the chosen precision.
	    From = new DateTime(DateTime.Now.Year, 1, 1);
	    To = new DateTime(DateTime.Now.Year, 12, 31);
	}

	

	public override string ToString()
	{
	    StringBuilder sb = new StringBuilder();

	    sb.Append("Section: " + _section);
	    // Reads the stored fields, which the setters have already rounded.
	    sb.Append(" -From: " + _from);
	    sb.Append(" -To: " + _to);
	    if (AllCustomers)
	    {
		sb.Append(" ,");
		sb.Append("clienti: Tutti");
	    }
	    else
	    {
		sb.Append(" ,");
		sb.Append("clienti: " + Customers.Count);
	    }
	    return sb.ToString();
	}

	/// <summary>
	/// With no customers, the list holds this same instance, not a copy. Otherwise each customer
	/// gets a deep clone whose customer list contains only that one entry. For example, customers A
	/// and B give two clones, [A] and [B].
	/// </summary>
	public List<SelectionItem> SplitByCustomer()
	{
	    List<SelectionItem> lcsi = new List<SelectionItem>();
	    if (AllCustomers)
	    {
		lcsi.Add(this);
	    }
	    else
	    {
		SelectionItem c;
		// The loop casts each entry to string, so a non-string customer throws
		// InvalidCastException.
		foreach (string s in _customers)
		{
		    c = (SelectionItem)this.Clone();
		    c.Customers.Clear();
		    c.Customers.Add(s);
		    lcsi.Add(c);
		}
	    }
	    return lcsi;
	}
	/// <summary>
	/// Keeps the input order and any repeated or null sections.
	/// </summary>
	public static List<string> GetSectionList(List<SelectionItem> silist)
	{
	    List<string> l = new List<string>();
	    foreach (SelectionItem s in silist)
	    {
		l.Add(s.Section);
	    }
	    return l;
	}

	#region ICloneable Members

	/// <summary>
	/// Serializing and deserializing produces a deep copy: the customer list and ErrorClass are
	/// copied, not shared. The call fails if any field's type is not serializable.
	/// </summary>
	public object Clone()
	{
	    BinaryFormatter BinFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	    MemoryStream MemStream = new System.IO.MemoryStream();
	    BinFormat.Serialize(MemStream, this);
	    MemStream.Flush();
	    // The stream is rewound so that Deserialize reads from the start of what was just written.
	    MemStream.Position = 0;
	    return BinFormat.Deserialize(MemStream);
	}
	#endregion

    }
}
