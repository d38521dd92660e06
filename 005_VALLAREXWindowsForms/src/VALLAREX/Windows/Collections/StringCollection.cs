using System;
using System.Xml;
using VALLAREX.Windows;
namespace VALLAREX.Windows.Collections {
	/// <summary>
	/// This file contains the declaration of class StringCollections, This collection
	/// differs from System.Collections.StringCollection in that it implements
	/// event's members that WinForm uses.
	/// </summary>

	/// <summary>
	/// StringCollection class implementation (Reuse)
	///		Implements: CollectionWithEvents.
	/// </summary>
	public class StringCollection : CollectionWithEvents {
		/// <summary>
		/// Adds a string value
		/// </summary>
		public string Add(string value) {
			// Call InnerList with checking function after insertion
			List.Add(value);
			return value;
		}
		/// <summary>
		/// Adds a range of string values
		/// </summary>
		public void AddRange(string[] values) {
			// Cicle values and invoke Add
			foreach(string v in values) Add(v);
		}
		/// <summary>
		/// Removes a string value
		/// </summary>
		public void Remove(string value) {
			// Call InnerList with checking function before Remove
			List.Remove(value);
		}
		/// <summary>
		/// Inserts a string
		/// </summary>
		public void Insert(int index, string value) {
			// Call InnerList with checking function before Insert
			List.Insert(index, value);
		}
		/// <summary>
		/// Returns true if given string is contained in StringCollection
		/// </summary>
		public bool Contains(string value) {
			// Compares with value.Equals, so a null value throws NullReferenceException even when
			// the list holds a null entry; matching is ordinal and case-sensitive.
			foreach(string s in List) {
				if (value.Equals(s))	return true;
			}
			// Reached when the list is empty or no element equals value.
			return false;
		}
		/// <summary>
		/// Returns true if given StringCollection contains any one of 
		/// list strings
		/// </summary>
		public bool Contains(StringCollection values) {
			// True as soon as any one string of values is present; an empty values collection
			// always yields false.
			foreach(string s in values) {
				if (Contains(s)) return true;
			}
			// Reached when values is empty or none of its strings is present.
			return false;
		}
		/// <summary>
		/// Returns a string value at the given index
		/// </summary>
		public string this[int index] {
			get {
				// The "as" cast returns null rather than throwing if a non-string was stored
				// through the untyped base list.
				return List[index] as string;
			}
		} // Indexer
		/// <summary>
		/// Return the index of given value
		/// </summary>
		public int IndexOf(string value) {
			// Returns -1 when value is absent; the base list uses Equals, so the first equal
			// string wins.
			return List.IndexOf(value);
		}
		/// <summary>
		/// Save StringCollection to an XML
		/// </summary>
		public void SaveToXml(string name,XmlTextWriter xmlOut) {
			// Write <name xml node
			xmlOut.WriteStartElement(name);
			// Write Count
			xmlOut.WriteAttributeString("Count",Count.ToString());
			// Cicle object and save string to xml
			foreach (string s in List) {
				// Each string becomes an Item element whose Name attribute holds the text, so
				// LoadFromXml can read it back with GetAttribute(0).
				xmlOut.WriteStartElement("Item");
				xmlOut.WriteAttributeString("Name",s);
				xmlOut.WriteEndElement();
			}			
			// Write </name> end element
			xmlOut.WriteEndElement();
		}
		/// <summary>
		/// Load StringCollection from an XML
		/// </summary>
		public void LoadFromXml(string name,XmlTextReader xmlIn) {
			// Read a node
			if (!xmlIn.Read())
				throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_COULDNOTREADY);
			// Compare node's name
			if (xmlIn.Name != name)
				throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_NODENAMEKO);
			// Clear whole collection
			Clear();
			// Get Count from attributes
			string val = xmlIn.GetAttribute(0); // 0-> Count
			// Reads attribute 0 by position, so Count must stay the first attribute written by
			// SaveToXml; a missing or non-numeric value throws from int.Parse.
			int count = int.Parse(val);
			// Cicle "count" to load data
			for (int i=0; i<count; i++) {				
				// Read children <Item>
				if (!xmlIn.Read())	
					throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_COULDNOTREADY);
				// Compare node's name
				if (xmlIn.Name != "Item")
					throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_NODENAMEKO);
				// Add the item's string
				Add(xmlIn.GetAttribute(0));
			}
			// If count > 0 then EndElement </name> must be read
			if (count > 0) {	
				// Reads children <... 
				if (!xmlIn.Read())	
					throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_COULDNOTREADY);
				// Compare node's name
				if (xmlIn.Name != name)
					throw new ArgumentException(Locale.STRINGCOLLECTION_MSG_NODENAMEKO);
			}
		}
	} // StringCollection
} //namespace
