/*
 * Stores a tree of named sections holding key/value items in one XML file, saving the file again
 * after each change. The constructor loads the file and saves it back at once. If the file is
 * missing or is not well-formed XML, it starts instead from a document with one empty root
 * element. Every lookup walks _xmlSectionList, a cached list of all section elements at any depth,
 * so section names act as document-wide identifiers. CreateSection and the two delete methods
 * refresh that list after changing the tree. Most errors reach callers as ConfigurationException
 * wrapping the original one; the overloads taking a default value or a create flag catch that
 * exception to fall back.
 */
using System;
using System.Xml ;
using VALLAREX.Utils ;

namespace VALLAREX.Configuration
{
	public class XmlConfigStorage : IConfigStorage, IDisposable
	{
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}		
		

		#region Costanti
		
		/// <summary>
		/// Stored layout: a root element holds section elements with a name attribute. Sections may
		/// nest and hold item elements with key and value attributes, e.g. a section named db
		/// containing an item with key port and value 5432.
		/// </summary>
		private const string SECTION_TAG = "section" ;
		private const string NAME_ATTRIBUTE = "name" ;
		private const string KEY_TAG = "item";
		private const string KEY_ATTRIBUTE = "key" ;
		private const string VALUE_ATTRIBUTE = "value" ;
		
		#endregion

		#region Variabili locali
		
		private XmlDocument _xmlDoc;
		/// <summary>
		/// Holds every section element in the document at any depth. Each name lookup walks it, so
		/// UpdateSectionList must run after sections are added or removed.
		/// </summary>
		private XmlNodeList _xmlSectionList;
		private string _currentXmlFile;
		
		#endregion

		#region Funzioni pubbliche

		public XmlConfigStorage()
		{}

		public XmlConfigStorage(string pXmlFileName)
		{
			_xmlDoc = new XmlDocument();
			_xmlDoc.XmlResolver = null;
			_currentXmlFile = pXmlFileName;

			try
			{
				_xmlDoc.Load(pXmlFileName);
			}
			catch(System.IO.FileNotFoundException )
			{
				// A missing file and a file that is not well-formed XML both start over with an
				// empty root, and the finally block writes that empty document to the path.
				_xmlDoc = CreateXmlDocument();
			}
			catch(XmlException )
			{
				_xmlDoc = CreateXmlDocument();
			}
			catch(Exception e)
			{
				throw new ConfigurationException("Inner error", e);
			}
			finally 
			{
				// Saving right after loading creates the file when it was missing and rewrites it
				// in XmlDocument's own serialisation.
				if (_xmlDoc != null)
				{
					UpdateSectionList();
					_xmlDoc.Save(_currentXmlFile);
				}
			}
		}
	
		
		public void CreateSection(string pSectionName,string pRootSectionName)
		{
			XmlElement element = null;
			bool found = false;
			
			try
			{
				// Given a root name, the new section nests under the last section carrying that
				// name; given null or empty, it goes directly under the document root.
				if (pRootSectionName != null && pRootSectionName != "")
				{
					for (int i=0; i<_xmlSectionList.Count; i++)
						if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pRootSectionName) 
							element  = (XmlElement) _xmlSectionList.Item(i);
					
					if (element == null) throw new SectionException("Configuration storage section not found");
				}
				else
				{
					element = _xmlDoc.DocumentElement;
				}
					
				// Duplicates are checked against every section in the document, not just the
				// chosen parent. An existing name anywhere makes the call a no-op with no save.
				for (int i=0; i<_xmlSectionList.Count; i++)
					if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						found = true;
							
				if (found == false)
				{
					XmlElement newElement = _xmlDoc.CreateElement(SECTION_TAG);
					XmlAttribute newAtt = _xmlDoc.CreateAttribute(NAME_ATTRIBUTE);
					newAtt.Value = pSectionName;
					
					newElement.Attributes.Append(newAtt);
					
					element.AppendChild(newElement);

					_xmlDoc.Save(_currentXmlFile);
				}
				
				
			}
			catch(Exception e)
			{
				throw new ConfigurationException("Inner error", e);
			}
			finally
			{
				UpdateSectionList();
			}
		}
		
		
		public void DeleteSection(string pSectionName)
		{
			XmlElement element = null;

			if (pSectionName != null && pSectionName != "")
			{
				for (int i=0; i<_xmlSectionList.Count; i++)
					if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						element  = (XmlElement) _xmlSectionList.Item(i);
					
				if (element != null)
				{
					// Removes the section together with its items, but only when no section is
					// nested in it at any depth, since GetElementsByTagName searches all
					// descendants. Null or empty names do nothing, and errors are thrown directly,
					// not wrapped.
					if (element.GetElementsByTagName(SECTION_TAG).Count == 0)
					{
						XmlNode parentNode = element.ParentNode;
						parentNode.RemoveChild(element);
						
						_xmlDoc.Save(_currentXmlFile);
																		
						UpdateSectionList();
					}
					else
						throw new SectionException("Section non vuota");
				}
				else throw new SectionException("Configuration storage section not found");
			}
		}
		
		/// <summary>
		/// Removes the named section with every nested section and item; a null or empty name is
		/// ignored, as in DeleteSection.
		/// </summary>
		public void DeleteSectionTree(string pSectionName)
		{
			XmlElement element = null;
			
			if (pSectionName != null && pSectionName != "")
			{
				for (int i=0; i<_xmlSectionList.Count; i++)
					if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						element  = (XmlElement) _xmlSectionList.Item(i);
					
				if (element != null)
				{
					XmlNode parentNode = element.ParentNode;
					parentNode.RemoveChild(element);
						
					_xmlDoc.Save(_currentXmlFile);
																		
					UpdateSectionList();
				}
				else throw new SectionException("Configuration storage section not found");
			}
		}
		
		/// <summary>
		/// Returns pDefaultValue whenever the lookup raises ConfigurationException, which covers a
		/// missing section or key. E.g. GetKey("ui","theme","light") gives "light" when no such
		/// item exists.
		/// </summary>
		public object GetKey(string pSectionName,string pKeyName, object pDefaultValue)
		{
			try
			{
				return GetKey(pSectionName, pKeyName);
			}
			catch(ConfigurationException)
			{
				return pDefaultValue;
			}
		}
		
		/// <summary>
		/// Returns the value attribute's string, boxed as object. It uses the first section named
		/// pSectionName and searches items in nested sections too, taking the first match in
		/// document order.
		/// </summary>
		public object GetKey(string pSectionName,string pKeyName)
		{
			XmlElement sectionNode = null;
			XmlElement keyNode = null;
			XmlNodeList keyNodeList = null;
			
			if (pSectionName != null && pSectionName != "")
			{
				try
				{
					for (int i=0; i<_xmlSectionList.Count; i++)
						if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						{
							sectionNode  = (XmlElement) _xmlSectionList.Item(i);
							break;
						}
							
					if (sectionNode != null)
					{
						keyNodeList = sectionNode.GetElementsByTagName(KEY_TAG);
						
						for (int i=0; i<keyNodeList.Count; i++)
							if (keyNodeList.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName) 
							{
								keyNode  = (XmlElement) keyNodeList.Item(i);
								break;
							}
						
						if (keyNode != null)
							return keyNode.Attributes[VALUE_ATTRIBUTE].Value;
						else
							throw new KeyException("Configuration storage key not found");
					}
					else
						throw new SectionException("Configuration storage section not found");
				}
				catch(Exception ex)
				{
					// Section and key errors raised above are rewrapped here. Only a null or empty
					// section name escapes as a bare SectionException, since that check sits
					// outside the try.
					throw new ConfigurationException("Inner error", ex);
				}
			}
			else throw new SectionException("Section non specificata");
		}
		
		/// <summary>
		/// With pCreateSection, any ConfigurationException from the first attempt leads to creating
		/// the section at top level and retrying once. If the section already existed,
		/// CreateSection changes nothing and the retry fails the same way.
		/// </summary>
		public void SetKey(string pSectionName,string pKeyName, object pValue, bool pCreateSection)
		{
			if (pCreateSection)
			{
				try
				{
					SetKey(pSectionName, pKeyName, pValue);
				}
				catch(ConfigurationException)
				{
					CreateSection(pSectionName,"");
					SetKey(pSectionName,pKeyName, pValue);
				}
			}
			else
			{
				SetKey(pSectionName, pKeyName, pValue);
			}
		}
			
		/// <summary>
		/// Writes pValue.ToString() into the section's direct-child item with key pKeyName,
		/// creating the item when absent, then saves. The section must already exist.
		/// </summary>
		public void SetKey(string pSectionName,string pKeyName, object pValue)
		{
			XmlElement sectionNode = null;
			XmlElement keyNode = null;
			XmlNodeList keyNodeList = null;
			bool create = false;
			
			if (pSectionName != null && pSectionName != "")
			{
				try
				{
					//finchè non trova la section desiderata cicla nella list di sections
					for (int i=0; i<_xmlSectionList.Count; i++)
						if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						{
							sectionNode  = (XmlElement) _xmlSectionList.Item(i);
							break;
						}
					
					if (sectionNode == null)
					{
						Console.WriteLine(Locale.XMLCONFIGSTORAGE_MSG_SECTIONNODEKO);
						throw new ConfigurationException();
					}
					
					//prendo la lista dei nodi key di questa section
					keyNodeList = sectionNode.GetElementsByTagName(KEY_TAG);
					
					//e finchè non trova la key desiderata cicla in questa lista
					for (int i=0; i<keyNodeList.Count; i++)
						if (keyNodeList.Item(i).ParentNode == sectionNode && keyNodeList.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName) 
						{
							// The ParentNode test above limits matches to direct children, so an
							// item with the same key in a nested section is never overwritten.
							keyNode  = (XmlElement) keyNodeList.Item(i);
							break;
						}
					
					//se la key non è stata trovata la crea
					if (keyNode == null)
					{
						keyNode = _xmlDoc.CreateElement(KEY_TAG);
						XmlAttribute keySubNode1 = _xmlDoc.CreateAttribute(KEY_ATTRIBUTE);
						keySubNode1.Value = pKeyName;
						XmlAttribute keySubNode2 = _xmlDoc.CreateAttribute(VALUE_ATTRIBUTE);
						// The new item starts with an empty value attribute, so the assignment
						// below can index it exactly as it does an existing item.
						keySubNode2.Value = "";
						keyNode.Attributes.Append(keySubNode1);
						keyNode.Attributes.Append(keySubNode2);
						create = true;
					}

					//setta il valore recuperando il tag VALUE_ATTRIBUTE e settandogli il nuovo valore
					keyNode.Attributes[VALUE_ATTRIBUTE].Value = pValue.ToString();

					//se la key era nuova la inserisce nella sezione
					if (create)
						sectionNode.AppendChild(keyNode);
					
					//salva il documento
					_xmlDoc.Save(_currentXmlFile);
				}
				catch(Exception e)
				{
					throw new ConfigurationException("Inner error", e);
				}
			}
			else throw new SectionException("Section non specificata");
		}
		
		/// <summary>
		/// Removes the first direct-child item with that key. A missing key is not an error, and
		/// the file is saved either way.
		/// </summary>
		public void DeleteKey(string pSectionName,string pKeyName)
		{
			XmlElement sectionNode = null;
			XmlNodeList keyNodeList = null;
			
			if (pSectionName != null && pSectionName != "")
			{
				try
				{
					for (int i=0; i<_xmlSectionList.Count; i++)
						if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName) 
						{
							sectionNode  = (XmlElement) _xmlSectionList.Item(i);
							break;
						}
							
					if (sectionNode == null)
						throw new SectionException("Configuration storage section not found");
				
				
					keyNodeList = sectionNode.GetElementsByTagName(KEY_TAG);

					for (int i=0; i<keyNodeList.Count; i++)
						if (keyNodeList.Item(i).ParentNode == sectionNode && keyNodeList.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName) 
						{
							sectionNode.RemoveChild(keyNodeList.Item(i));
							break;
						}
			
					_xmlDoc.Save(_currentXmlFile);
				}
				catch(Exception e)
				{
					throw new ConfigurationException("Inner error", e);
				}
			}
			else throw new SectionException("Section non specificata");
		}
		
		#endregion
		
		#region Private Functions

		
		private void UpdateSectionList()
		{
			_xmlSectionList = _xmlDoc.GetElementsByTagName(SECTION_TAG);
		}
		
		private XmlDocument CreateXmlDocument()
		{
			XmlDocument doc = new XmlDocument();
				
			//creazione del root document
			XmlNode rootNode = doc.CreateElement("", "sections", ""); 
			doc.AppendChild(rootNode);	
					
			UpdateSectionList();
			
			return doc;
		}
		
		#endregion
		
		#region Overrides

		public override string ToString()
		{
			string info = this.GetType().ToString();
			if (_currentXmlFile != null)
				info += " on XML configuration file " + _currentXmlFile;
			else
				info += " on no XML configuration file";
			return info;
		}	

		#endregion

		private void Navigate()
		{}



	}
}
