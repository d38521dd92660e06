/*
 * Reads and writes a configuration XML document shaped as VallarexConfig > Product > Section > Key
 * > Attribute, where each level is found by its name attribute. LoadDocument parses a file into a
 * private XmlDocument, retrying on failure, and its path becomes the target of SaveDocument.
 * Navigate and DeleteNode walk that DOM in memory and call SaveDocument after every change, so the
 * file is rewritten on each successful write or delete. Failures give a false return and leave
 * details in the RTError exposed by errorRT, which keeps values from earlier calls until they are
 * overwritten. LoadDocument should succeed first, because later saves reuse its path.
 */
using System;
using System.Xml;
using System.IO;
using System.Threading;

namespace VALLAREX.Configuration
{
    /// <summary>
    /// Classe che effettua l'accesso al file di configurazione Xml
    /// mediante Dom con navigazione
    /// </summary>
    public class LayerXML 
	{
		#region declarations


        /// <summary>
        /// Element names written when Navigate creates nodes. When searching, only LC_ATTRIBUTE is
        /// compared against element names; the Product, Section and Key levels are matched by their
        /// name attribute alone.
        /// </summary>
        private const string LC_PRODUCT   = "Product";
        private const string LC_SECTION   = "Section";
        private const string LC_KEY       = "Key";
        private const string LC_ATTRIBUTE = "Attribute";


        /// <summary>
        /// Attribute names used on every element: name identifies the node, and value holds the
        /// setting on Attribute elements.
        /// </summary>
        private const string LC_NAME      = "name";
        private const string LC_VALUE     = "value";
        /// <summary>
        /// Name of the root element, compared case-sensitively, unlike all the names below it.
        /// </summary>
        private const string XML_ROOT     = "VallarexConfig";


		/// <summary>
		/// Current DOM; only a successful LoadDocument replaces it.
		/// </summary>
		private XmlDocument _XMLDom;
		/// <summary>
		/// One error object for the instance's whole lifetime; each failure overwrites some of its
		/// fields.
		/// </summary>
		private RTError     _errorRT;
		/// <summary>
		/// Path of the last successful load and the file SaveDocument writes to; null until a load
		/// succeeds.
		/// </summary>
		private string      _documentName;

		#endregion declaration

		/// <summary>
		/// Starts with an empty DOM, so a Navigate call before any load finds no root and returns
		/// false with ecProductNotFound.
		/// </summary>
		public LayerXML()
        {
            pf_Write("costruttore");
			_XMLDom = new XmlDocument();
            _errorRT = new RTError();
        }

        /// <summary>
        /// Returns the same instance every time, so a reference kept earlier also shows later
        /// errors.
        /// </summary>
        public RTError errorRT
        {
            get
            {
                return _errorRT;
            }
        }

		private System.IO.StreamWriter m_f;

		private void pf_Write(string msg)
		{
		}   


		private void pf_close()
		{
			if (m_f != null)
			{
				m_f.Close();
				m_f = null;    
			}
		}   

		private void pf_open()
		{        
			string sFile = "VALLAREX.Configuration.debug.log";
					       
			if (System.IO.File.Exists(sFile))
			{
				m_f = System.IO.File.AppendText(sFile);
			}
			else
			{
				m_f = System.IO.File.CreateText(sFile);
			}        
		}       
		
		#region loader/write XML file & error message engine

		/// <summary>
		/// Stays DateTime.MinValue until a load or a SaveDocument succeeds.
		/// </summary>
		private DateTime m_LastWriteTime = DateTime.MinValue;
		internal DateTime LastWriteTime
		{
			get
			{
				return m_LastWriteTime;
			}
		}
		
		/// <summary>
		/// Same path that SaveDocument writes to; it changes only on a successful load.
		/// </summary>
		internal String DocumentPath
		{
			get
			{
				return _documentName;
			}
		}

		internal ReaderWriterLock ReaderWriterLock = new ReaderWriterLock();

		private DateTime l_LastAccessIntoFunzion = DateTime.MinValue;

        /// <summary>
        /// Carica il documento XML specificato nel parametro
        /// </summary>
        /// <param name="documentPathname">percorso dove si trova il file .xml</param>
        public bool LoadDocument(string documentPathname)
        {
			// _documentName is overwritten before the load attempts, so previousDocumentName lets
			// both catch blocks put back the last good path when loading fails.
			bool     returnCode = true;
			string   previousDocumentName = _documentName;
 
            pf_Write("Enter load document");

			try
            {

				// Parsing into a separate document means a failed load leaves the current DOM and
				// its data untouched.
				XmlDocument docMore = new XmlDocument();
				// With whitespace preserved, indentation text nodes stay in the tree and Save
				// writes them back, which keeps the file layout. The navigation loops skip these
				// nodes because they have no children.
				docMore.PreserveWhitespace=true;

                //try to load
                _documentName = documentPathname;
				// Up to three attempts, 100 ms and then 1000 ms apart, so a file briefly held by
				// another process can still be read; at most about 1.1 s is spent sleeping.
				try
				{
					docMore.Load(_documentName);
                    _XMLDom = docMore;
                    pf_Write("xmldoc loaded 1");

                    // The file timestamp is read only after a successful parse and is exposed
                    // through LastWriteTime.
                    this.m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
				}
				catch (Exception)
				{
					//wait for a while 
					
					System.Threading.Thread.Sleep(100);

					//re-try
					
					try 
					{
						// Second attempt, made after the 100 ms pause.
						docMore.Load(_documentName);
                        _XMLDom = docMore;
                        pf_Write("xmldoc loaded 2");
                        this.m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
					}
					catch(Exception)
					{
						System.Threading.Thread.Sleep(1000);
						
						// A third failure is not caught here. It reaches the outer handlers, which
						// return false.
						docMore.Load(_documentName);
                        _XMLDom = docMore;
                        pf_Write("xmldoc loaded 3");
                        this.m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
					}
				}

                pf_Write("End FSW");
            }
            catch(XmlException xmlE)
            {   
                // Restores the last good path, so later saves still go to the file the current DOM
                // came from. An XmlException also carries the line and position of the parse
                // error.
                _documentName = previousDocumentName;
                this._errorRT.errorMessage = xmlE.ToString();
                this._errorRT.errorSource = xmlE.Source;
                this._errorRT.errorLineNumber = xmlE.LineNumber;
                this._errorRT.errorLinePosition = xmlE.LinePosition;       
                returnCode = false;
            }
            catch(Exception e)
            {
                // File-system and other errors carry no position, so errorLineNumber and
                // errorLinePosition keep their earlier values.
                _documentName = previousDocumentName;
                this._errorRT.errorMessage     = e.ToString();
                this._errorRT.errorSource      = e.Source;
                returnCode = false;
            }

            return returnCode;

        }

		/// <summary>
		/// Writes the DOM back to the path of the last successful LoadDocument call. The write
		/// happens under the shared static lock of VALLAREXConfigStorage, so saves from different
		/// instances do not overlap.
		/// </summary>
		public bool SaveDocument()
		{
			bool returnCode = true;
			try
			{
				lock(VALLAREXConfigStorage._lockObject2)
				{
                    _XMLDom.Save(this._documentName);
                    // Records the file time after this instance's own write, so LastWriteTime
                    // matches the file it just produced.
                    this.m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
				}
			}
			catch(XmlException xmlE)
			{
				// Parse and write errors from XmlDocument fill in position data as well as the
				// message.
				this._errorRT.errorMessage      = xmlE.ToString();
				this._errorRT.errorSource       = xmlE.Source;
                this._errorRT.errorLineNumber   = xmlE.LineNumber;
                this._errorRT.errorLinePosition = xmlE.LinePosition;
				returnCode = false;
			}
			catch(Exception e)
			{
				this._errorRT.errorMessage = e.ToString();
				this._errorRT.errorSource = e.Source;
				returnCode = false;
			}
			return returnCode;
		}

        /// <summary>
        /// Writes the DOM to another path without the shared lock. It changes neither DocumentPath
        /// nor LastWriteTime, so later SaveDocument calls still target the loaded file.
        /// </summary>
        public bool SaveDocumentAs(string documentName)
        {
            bool returnCode = true;
            try
            {
                _XMLDom.Save(documentName);
            }
            catch (XmlException xmlE)
            {
                this._errorRT.errorMessage = xmlE.ToString();
                this._errorRT.errorSource = xmlE.Source;
                this._errorRT.errorLineNumber = xmlE.LineNumber;
                this._errorRT.errorLinePosition = xmlE.LinePosition;
                returnCode = false;
            }
            catch (Exception e)
            {
                this._errorRT.errorMessage = e.ToString();
                this._errorRT.errorSource = e.Source;
                returnCode = false;
            }
            return returnCode;
        }


        public bool ValidateDocument(string schemaPathname, string documentPathname)
        {
            bool returnCode = true;
			return returnCode;
		}

        #endregion loader/write XML file & error message engine

		#region navigation engine

        /// <summary>
        /// Removes the node at the depth of the last non-blank argument, saves, and returns true.
        /// For example, ("App","Db","","") removes the Section named Db under Product App together
        /// with all its keys, while four names remove one Attribute element. Names match
        /// case-insensitively against the name attribute, and the first full match is removed.
        /// Every exception is swallowed into a false return and errorRT is never touched, so a
        /// false result does not say why.
        /// </summary>
        public bool DeleteNode( string lpProductName,string lpSectionName,
                                string lpKeyName,   string lpAttributeName)
        {
            try
            {
                XmlNode root;        
                XmlNode section;     
                XmlNode key;         
                XmlNode attribute;   

                for (int node = 0; node <= this._XMLDom.ChildNodes.Count-1 ; node++)
                {
                    root = this._XMLDom.ChildNodes[node];
                    if (root.Name == XML_ROOT)
                    {
                        //prodotto

                        if (lpProductName.Trim()=="")
                        {
                            // Only the product name may not be blank. Blank means empty after
                            // Trim, but non-blank names are compared untrimmed, so " Db" does not
                            // match "Db".
                            return false;
                        }
                    
                        for (int level1 = 0; level1 <= root.ChildNodes.Count-1 ; level1++)
                        {
                            section = root.ChildNodes[level1];
                            // HasChildNodes is tested first so that text and whitespace nodes are
                            // skipped before Attributes is read. Elements with no children can
                            // never be found or deleted.
                            if (section.HasChildNodes && section.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpProductName.ToUpper())
                            {
                                //sezione

                                if (lpSectionName.ToString().Trim()=="")
                                {   
                                    // A blank section name removes the whole Product element.
                                    section.ParentNode.RemoveChild(section);
                                    // SaveDocument's result is ignored here and in the branches
                                    // below; true is returned once the DOM has changed.
                                    this.SaveDocument();
                                    return true;
                                }
                    
                                for (int level2 = 0; level2 <= section.ChildNodes.Count-1  ; level2++)
                                {
                                    key = section.ChildNodes[level2];
                                    if (key.HasChildNodes && key.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpSectionName.ToUpper())
                                    {
                                        //chiave
                                        
                                        if (lpKeyName.Trim()=="")
                                        {
                                            // A blank key name removes the matched Section
                                            // element.
                                            key.ParentNode.RemoveChild(key);
                                            this.SaveDocument();
                                            return true;
                                        }

                                        for (int level3 = 0; level3 <= key.ChildNodes.Count-1  ; level3++)
                                        {
                                            attribute = key.ChildNodes[level3];
                                            if (attribute.HasChildNodes && attribute.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpKeyName.ToUpper())
                                            {
                                                //attributo

                                                if (lpAttributeName.Trim()=="")
                                                {
                                                    // A blank attribute name removes the matched Key
                                                    // element together with every Attribute inside it.
                                                    attribute.ParentNode.RemoveChild(attribute);
                                                    this.SaveDocument();
                                                    return true;                                    
                                                }

                                                for (int level5 = 0; level5 <= attribute.ChildNodes.Count-1 ; level5++)
                                                {                                                
                                                    // Only children named Attribute (in any case) are
                                                    // examined, and unlike the upper levels they need no
                                                    // children of their own.
                                                    if (attribute.ChildNodes[level5].Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                        for (int level4 = 0; level4 <= attribute.ChildNodes[level5].Attributes.Count-1 ; level4++)
                                                        {
                                                            if (attribute.ChildNodes[level5].Attributes[level4].Value.ToUpper() == lpAttributeName.ToUpper() &&
                                                                attribute.ChildNodes[level5].Attributes[level4].Name.ToUpper() == LC_NAME.ToUpper() )
                                                            {
                                                                // Removes the matched Attribute element from its
                                                                // Key. Returning at once keeps the loops from
                                                                // indexing the shortened child list.
                                                                attribute.ChildNodes[level5].ParentNode.RemoveChild(attribute.ChildNodes[level5]);
                                                                this.SaveDocument();
                                                                return true;                                    
                                                            }     
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
            // Reached when nothing matched or when an exception was caught.
            return false;

        }


		/// <summary>
		/// Walks the four levels, matching names case-insensitively. In read mode it copies the
		/// value attribute of the matching Attribute element into attributeValue. In write mode it
		/// sets that value, or creates whichever levels are missing below the deepest match, and
		/// then saves. errorCode records the deepest level reached, and that code decides what
		/// write mode creates. Example: a write to App/Db/Conn/Timeout when App and Db exist but
		/// Conn does not leaves ecKeyNotFound, so a new Key named Conn holding Attribute Timeout is
		/// appended to Db. Any other modality value returns true on a found value without reading
		/// or writing.
		/// </summary>
		public bool Navigate(int modality, 
                             string productName, 
                             string sectionName, 
                             string keyName,
                             string attributeName,
                             ref string attributeValue)
		{
			//parametri. 
			//in lettura(modality==1): 
			//		in: productName, sectionName, keyName, attributeName.
			//		out: attributeValue
			//in scrittura(modality==2): 
			//		in: productName, sectionName, keyName, attributeName, attributeValue.        
			//la funzione ritorna true se l'aggiornamento è andato a buon fine
		
		
		
			//ci si aspetta che il file non sia vuoto
            //
            pf_Write("Enter navigate attributeValue=" + attributeValue +
                " productName=" + productName +
                " sectionName=" + sectionName +
                " keyName=" + keyName +
                " attributeName=" + attributeName);

			// These variables are one level off from the element names: section holds a Product
			// element, key a Section element, attribute a Key element and newAttribute an
			// Attribute element.
			XmlNode root;        
            XmlNode section;     
            XmlNode key;         
            XmlNode attribute;   
            XmlNode newAttribute = null;
            XmlAttribute attr;

            // Find is set once an Attribute element with the requested name is seen. FindValue is
            // set when that element also carries a value attribute.
            bool Find = false;
            bool FindValue = false;

			//operations return codes

			bool returnCode = false;
			
			// Each deeper match overwrites this code, so after the loops it shows how far the path
			// matched. Only errorCode is reset here; errorMessage keeps its previous text until a
			// product matches.
			this._errorRT.errorCode = (int)ErrorCodes.ecProductNotFound;

            pf_Write("_XMLDom.ChildNodes.Count=" + _XMLDom.ChildNodes.Count);
            pf_Write("_XMLDom.OuterXml=" + _XMLDom.OuterXml);
			try
			{
                for (int node = 0; node < _XMLDom.ChildNodes.Count; node++)
                {
                    //attenzione è un node e non un childNode
                    root = _XMLDom.ChildNodes.Item(node);
                    // A document without this root makes every call return false, even in write
                    // mode, because all the create branches sit inside this block.
                    if (root.Name == XML_ROOT)
                    {
                        //prodotto

                        for (int level1 = 0; level1 < root.ChildNodes.Count; level1++)
                        {
                            section = root.ChildNodes.Item(level1);
                            // The element name itself is not checked, only its name attribute. A
                            // child element with no name attribute throws a NullReferenceException
                            // that ends in the generic catch. A childless element never matches,
                            // so write mode then appends a new element with the same name.
                            if (section.HasChildNodes && section.Attributes.GetNamedItem(LC_NAME).Value.ToUpper()
                                == productName.ToUpper())
                            {
                                // A product has matched, so any failure from here on is at least
                                // at section level; the Locale text is paired with the code.
                                _errorRT.errorCode = (int)ErrorCodes.ecSectionNotFound;
                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_SECTIONKO;
                                //sezione

                                for (int level2 = 0; level2 < section.ChildNodes.Count; level2++)
                                {
                                    key = section.ChildNodes.Item(level2);
                                    if (key.HasChildNodes && key.Attributes.GetNamedItem(LC_NAME).Value.ToUpper()
                                        == sectionName.ToUpper())
                                    {
                                        //chiave

                                        _errorRT.errorCode = (int)ErrorCodes.ecKeyNotFound;
                                        _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_KEYKO;


                                        for (int level3 = 0; level3 < key.ChildNodes.Count; level3++)
                                        {
                                            attribute = key.ChildNodes.Item(level3);
                                            // Same matching rules as at the Product level, applied
                                            // to the Key elements under the matched Section.
                                            if (attribute.HasChildNodes && attribute.Attributes.GetNamedItem(LC_NAME).Value.ToUpper()
                                                == keyName.ToUpper())
                                            {
                                                //attributo

                                                _errorRT.errorCode = (int)ErrorCodes.ecAttributeNotFound;
                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEKO;


                                                for (int level5 = 0; level5 < attribute.ChildNodes.Count; level5++)
                                                {
                                                    if (attribute.ChildNodes.Item(level5).Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                        for (int level4 = 0; level4 < attribute.ChildNodes.Item(level5).Attributes.Count; level4++)
                                                        {
                                                            // Scans every XML attribute of the element. A match
                                                            // needs one whose name is "name" in any case and
                                                            // whose value equals attributeName ignoring case,
                                                            // whereas the upper levels use the case-sensitive
                                                            // GetNamedItem lookup.
                                                            if (attribute.ChildNodes.Item(level5).Attributes.Item(level4).Value.ToUpper()
                                                                == attributeName.ToUpper() &&
                                                                attribute.ChildNodes.Item(level5).Attributes.Item(level4).Name.ToUpper() == LC_NAME.ToUpper())
                                                            {
                                                                _errorRT.errorCode = (int)ErrorCodes.ecAttributeValueNotFound;
                                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO;


                                                                Find = true;
                                                                if (attribute.ChildNodes.Item(level5).Attributes.GetNamedItem(LC_VALUE) != null)
                                                                {
                                                                    FindValue = true;
                                                                }
                                                                else
                                                                {
                                                                    // Remembered so that write mode can add the missing
                                                                    // value attribute to this existing element instead
                                                                    // of appending a duplicate.
                                                                    newAttribute = attribute.ChildNodes.Item(level5);
                                                                }
                                                            }

                                                            // Checked on every inner iteration, so the method
                                                            // returns right after a match that has a value. With
                                                            // Find true but FindValue false the scan continues,
                                                            // and a later same-named Attribute element that has
                                                            // a value can still succeed.
                                                            if (Find)
                                                            {
                                                                if (FindValue)
                                                                {
                                                                    _errorRT.errorCode = (int)ErrorCodes.ecNoError;
                                                                    _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_NOERRORS;

                                                                    if (modality == (int)NavigationModality.nmRead)
                                                                    {
                                                                        pf_Write("goint to set attributeValue  ");

                                                                        // attributeValue is assigned only here; on every
                                                                        // false return the caller's value is left as it was.
                                                                        attributeValue = attribute.ChildNodes.Item(level5).Attributes.GetNamedItem(LC_VALUE).Value;

                                                                        pf_Write("attributeValue  set");

                                                                    }

                                                                    if (modality == (int)NavigationModality.nmWrite)
                                                                    {
                                                                        attribute.ChildNodes.Item(level5).Attributes.GetNamedItem(LC_VALUE).Value = attributeValue;
                                                                        // The result of SaveDocument is not checked, here or
                                                                        // in the create branches below, so true is returned
                                                                        // even if the file was not written; the save error
                                                                        // stays in errorRT.
                                                                        this.SaveDocument();
                                                                    }

                                                                    returnCode = true;
                                                                    pf_Write("exit ok 1");
                                                                    return returnCode;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Reached after scanning the matched Key's children.
                                                // ecAttributeNotFound means no Attribute element has
                                                // the name; ecAttributeValueNotFound means one
                                                // exists without a value. Read mode creates nothing
                                                // here and moves on to the next Key element.
                                                if (_errorRT.errorCode == (int)ErrorCodes.ecAttributeNotFound ||
													_errorRT.errorCode == (int)ErrorCodes.ecAttributeValueNotFound)
                                                {
                                                    if (modality == (int)NavigationModality.nmWrite)
                                                    {
                                                        if (!Find)
                                                        {
                                                            // No element has that name, so a new Attribute
                                                            // element is built carrying it; the value is added
                                                            // just below in both cases.
                                                            newAttribute = _XMLDom.CreateNode(XmlNodeType.Element,LC_ATTRIBUTE ,"");
                                                            attr = _XMLDom.CreateAttribute(LC_NAME);
                                                            attr.Value = attributeName;
                                                            newAttribute.Attributes.SetNamedItem(attr);
                                                        }                                            

                                                        // FindValue is always false at this point, since a
                                                        // found value has already returned, so the value
                                                        // attribute is always added, either to the new
                                                        // element or to the remembered one.
                                                        if (!Find || !FindValue)
                                                        {
                                                            attr = _XMLDom.CreateAttribute(LC_VALUE);
                                                            attr.Value = attributeValue;
                                                            newAttribute.Attributes.SetNamedItem(attr);
                                                        }
                                                        if (!Find)
                                                        {
                                                            // Only a newly built element is appended; the
                                                            // remembered one is already in the tree.
                                                            attribute.AppendChild(newAttribute);
                                                        }
                                                        this.SaveDocument();
                                                        returnCode = true;
                                                        pf_Write("exit ok 2");
                                                        return returnCode;
                                                    }
                                                }

                                            }
                                        } 

                                        // The Section matched but no Key did, so write mode
                                        // appends a Key and an Attribute with the value beneath
                                        // the matched Section, which is held in the variable key.
                                        if (_errorRT.errorCode == (int)ErrorCodes.ecKeyNotFound) 
                                        {
                                            if (modality == (int)NavigationModality.nmWrite)
                                            {
                                                attribute = _XMLDom.CreateNode(XmlNodeType.Element,LC_KEY , "");
                                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                                attr.Value = keyName;
                                                attribute.Attributes.SetNamedItem(attr);
                                                key.AppendChild(attribute);

                                                newAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                                attr.Value = attributeName;
                                                newAttribute.Attributes.SetNamedItem(attr);
                                                attr = _XMLDom.CreateAttribute(LC_VALUE);
                                                attr.Value = attributeValue;
                                                newAttribute.Attributes.SetNamedItem(attr);
                                                attribute.AppendChild(newAttribute);
                                            
                                                this.SaveDocument();
                                                returnCode = true;
                                                pf_Write("exit ok 3");
                                                return returnCode;
                                                                                    
                                            }
                                        }                                         
                                    }
                                }

                                // The Product matched but no Section did, so write mode builds
                                // Section > Key > Attribute under that Product and saves.
                                if (_errorRT.errorCode == (int)ErrorCodes.ecSectionNotFound) 
                                {
                                    if (modality == (int)NavigationModality.nmWrite)
                                    {
                                        key = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
                                        attr = _XMLDom.CreateAttribute(LC_NAME);
                                        attr.Value=sectionName;
                                        key.Attributes.SetNamedItem(attr);
                                        section.AppendChild(key);

                                        attribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
                                        attr = _XMLDom.CreateAttribute(LC_NAME);
                                        attr.Value=keyName;
                                        attribute.Attributes.SetNamedItem(attr);
                                        key.AppendChild(attribute);

                                        newAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                        attr = _XMLDom.CreateAttribute(LC_NAME);
                                        attr.Value = attributeName;
                                        newAttribute.Attributes.SetNamedItem(attr);
                                        attr = _XMLDom.CreateAttribute(LC_VALUE);
                                        attr.Value = attributeValue;
                                        newAttribute.Attributes.SetNamedItem(attr);
                                        attribute.AppendChild(newAttribute);                                    

                                        this.SaveDocument();
                                        returnCode = true;  
                                        pf_Write("exit ok 4");
                                        return returnCode;                                    
                                    }
                                }
                            }
                        }                        

                        // No Product matched at all, so write mode builds the whole chain directly
                        // under the root element.
                        if (_errorRT.errorCode == (int)ErrorCodes.ecProductNotFound)  
                        {
                            if (modality == (int)NavigationModality.nmWrite)
                            {
                                section = _XMLDom.CreateNode(XmlNodeType.Element, LC_PRODUCT, "");
                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                attr.Value=productName;
                                section.Attributes.SetNamedItem(attr);
                                root.AppendChild(section);

                                key = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                attr.Value=sectionName;
                                key.Attributes.SetNamedItem(attr);
                                section.AppendChild(key);
                            
                                attribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                attr.Value=keyName;
                                attribute.Attributes.SetNamedItem(attr);
                                key.AppendChild(attribute);

                                newAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                attr = _XMLDom.CreateAttribute(LC_NAME);
                                attr.Value = attributeName;
                                newAttribute.Attributes.SetNamedItem(attr);
                                attr = _XMLDom.CreateAttribute(LC_VALUE);
                                attr.Value = attributeValue;
                                newAttribute.Attributes.SetNamedItem(attr);
                                attribute.AppendChild(newAttribute);

                                this.SaveDocument();
                                returnCode = true;
                                pf_Write("exit ok 5");
                                return returnCode;
                            }
                        }
                    }
                }
			}
			catch(XmlException xmlE)
			{
                // errorCode stays at whatever level had been reached when the exception was
                // thrown, so the false return and errorMessage are what signal the exception.
                pf_Write(xmlE.ToString());
				this._errorRT.errorMessage = xmlE.ToString();
				this._errorRT.errorSource = xmlE.Source;
				this._errorRT.errorLineNumber = xmlE.LineNumber;
				this._errorRT.errorLinePosition = xmlE.LinePosition;       
				returnCode = false;
			}
			catch(Exception e)
			{
                // Covers any other exception, such as a NullReferenceException from a null name
                // argument or from an element without a name attribute. The line fields keep their
                // earlier values.
                pf_Write(e.ToString());
				this._errorRT.errorMessage = e.ToString();
				this._errorRT.errorSource = e.Source;
				returnCode = false;
			}

            pf_Write("attributeValue=" + attributeValue);
			pf_Write("returnCode=" + returnCode);
			return returnCode;
        }

		#endregion navigation engine
    }
}
