/*
 * Provides two separate XML configuration stores. LayerXML keeps a VallarexConfig document of
 * Product, Section, Key and Attribute elements; Navigate reads or writes one value by its four
 * names, creating the missing levels on a write, and DeleteNode removes a subtree. Neither throws:
 * failures are reported through a false result and the RTError object in errorRT. LoadDocument
 * must run first, because both methods start from the root it loads, and each change is written
 * back through SaveDocument. XmlConfigStorage keeps a document of nested section elements holding
 * item key/value elements, loads or creates its file in the constructor, saves the whole file
 * after each change and reports failures by throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Xml;
   

namespace VALLAREX.Configuration {
    /// <summary>
    /// Wraps one XML document whose root element is VallarexConfig, nested as Product, Section, Key
    /// and Attribute elements, each matched by its "name" attribute. Errors are recorded in errorRT
    /// instead of being thrown, so callers must check the boolean result and then read errorRT.
    /// </summary>
    public class LayerXML
    {
        /// <summary>
        /// The Product, Section and Key tag names are used only when Navigate creates elements.
        /// Lookups never check those tag names: any child element with children and a matching name
        /// attribute counts, and only the Attribute tag name is compared, ignoring case.
        /// </summary>
        private const string LC_PRODUCT = "Product";
        private const string LC_SECTION = "Section";
        private const string LC_KEY = "Key";
        private const string LC_ATTRIBUTE = "Attribute";
        private const string LC_NAME = "name";
        private const string LC_VALUE = "value";

       
        /// <summary>
        /// Compared with an exact, case-sensitive match against the document's top-level nodes, so
        /// a root spelled in any other case makes every lookup fail.
        /// </summary>
        private const string XML_ROOT = "VallarexConfig";
 
        
        /// <summary>
        /// Starts as an empty document and is replaced only after a load succeeds, so a failed
        /// LoadDocument leaves the previous content in place.
        /// </summary>
        private System.Xml.XmlDocument _XMLDom;
        /// <summary>
        /// Shared by every call and never reset, so a field that a later failure does not overwrite
        /// keeps the value left by an earlier failure.
        /// </summary>
        private RTError _errorRT; 
        private string _documentName;
        public RTError errorRT
        {
            get
            {
                return _errorRT;
            }

        }


        /// <summary>
        /// Set at the start of LoadDocument before the file is read, so it holds the last path
        /// asked for even if that load failed, and SaveDocument writes there.
        /// </summary>
        internal string DocumentPath
        {
            get
            {
                return _documentName;
            }
        }

        // StreamWriter per la scrittura sul file di debug.
        StreamWriter m_f;

        // memonizza l'ultima volta che il file di configurazione è variato
        DateTime m_LastWriteTime = DateTime.MinValue;
      
        // usato per la lettura/scrittura syncronizzata del flie di configurazione
        internal System.Threading.ReaderWriterLock ReaderWriterLock = new System.Threading.ReaderWriterLock();

        DateTime l_LastAccessIntoFunzion = DateTime.MinValue;

    

        /// <summary>
        /// The document starts empty, so until LoadDocument succeeds Navigate finds no
        /// VallarexConfig root and returns false with errorCode -3001, even for a write.
        /// </summary>
        public LayerXML(){

            pf_Write("costruttore");
            _XMLDom = new System.Xml.XmlDocument();
            _errorRT = new RTError();

        }

        /// <summary>
        /// The body is empty, so nothing is written; callers still build their argument strings,
        /// including the full OuterXml in Navigate.
        /// </summary>
        void pf_Write(string msg)
        {
        }

        /// <summary>
        /// Closes the log writer opened by pf_open and clears the field, so a second call does
        /// nothing.
        /// </summary>
        void pf_close()
        {
            if (m_f != null)
            {
                m_f.Close();
                m_f = null;
            }
        }

        /// <summary>
        /// The relative name resolves against the process's current directory; an existing log is
        /// appended to, otherwise a new one is created.
        /// </summary>
        void pf_open()
        {
            string nomeFile;
            nomeFile = "VALLAREX.Configuration.debug.log";

            if (System.IO.File.Exists(nomeFile))
            {

                m_f = System.IO.File.AppendText(nomeFile);
            }
            else
            { 
                m_f = System.IO.File.CreateText(nomeFile); 
            }

        }



        /// <summary>
        /// Holds the file's timestamp taken right after the last successful load or SaveDocument;
        /// SaveDocumentAs leaves it unchanged, and it is DateTime.MinValue until one of those
        /// succeeds.
        /// </summary>
        internal DateTime LastWriteTime
        {
            get
            {
                return m_LastWriteTime;
            }
        }

        /// <summary>
        /// Makes up to three attempts to read the file, waiting 100 ms and then 1000 ms between
        /// them, so one call can block for a little over a second. It returns false only when the
        /// third attempt fails, with the details of that last exception in errorRT.
        /// </summary>
        public bool LoadDocument(string documentPathname)
        {

            bool returnCode = true;
            
            pf_Write("Enter load document");

            try
            {
                // The file is parsed into a new document and swapped in only once parsing
                // succeeds, so readers of _XMLDom never see a half-loaded tree.
                System.Xml.XmlDocument XX = new System.Xml.XmlDocument();
                // Whitespace between elements is kept as nodes, so saving preserves the file's
                // layout; those nodes have no children, which is why the lookup loops test
                // HasChildNodes before reading Attributes.
                XX.PreserveWhitespace = true;
                _documentName = documentPathname;

                try
                {
                    XX.Load(_documentName);
                    _XMLDom = XX;
                    pf_Write("xmldoc loaded 1");
                   
                    m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
                   
                }
                catch (System.Exception e)
                {
                    // First failure: any exception, not only a parse error, leads to a short pause
                    // and a second attempt.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        XX.Load(_documentName);
                        _XMLDom = XX;
                        pf_Write("xmldoc loaded 2");

                        m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
      
                    }
                    catch (System.Exception eRetry)
                    {
                        // Second failure: a longer pause, and this third attempt is not guarded
                        // here, so its exception goes to the outer catch blocks below.
                        System.Threading.Thread.Sleep(1000);
                        XX.Load(_documentName);
                        _XMLDom = XX;
                        pf_Write("xmldoc loaded 3");

                        m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);

                    }

                }


                pf_Write("End FSW");
            }

            catch (System.Xml.XmlException exc2)
            { //Errore relativo all'XML
                // Parse errors also record the line and position in the file; errorCode is left as
                // it was.
                _errorRT.errorMessage = exc2.ToString();
                _errorRT.errorSource = exc2.Source;
                _errorRT.errorLineNumber = exc2.LineNumber;
                _errorRT.errorLinePosition = exc2.LinePosition;
                // With a false result the path is already stored, so a later SaveDocument would
                // write the in-memory document over the file that failed to load.
                returnCode = false;
            }
            catch (System.Exception exc)
            {
                //Errore generico
                _errorRT.errorMessage = exc.ToString();
                _errorRT.errorSource = exc.Source;
                returnCode = false;
            }
            return returnCode;
        }


        // lock verifica
        public bool SaveDocument()
        {
            // Returns false on failure with the details in errorRT; callers that ignore the result
            // lose the error.
            bool returnCode = true;
            try
            {
                // The lock object belongs to VALLAREXConfigStorage, so saves from all instances
                // are serialised against each other, not just saves from this one.
                lock (VALLAREXConfigStorage._lockObject2) 
                {
                    // Writes to the path from the last LoadDocument; without one the path is null
                    // and the failure is recorded by the generic catch.
                    _XMLDom.Save(_documentName);
                    // Taking the timestamp inside the lock keeps it paired with this save and not
                    // with another thread's save.
                    m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
                }
           
            }

            catch (System.Xml.XmlException exc2)
            { //Errore relativo all'XML
                _errorRT.errorMessage = exc2.ToString();
                _errorRT.errorSource = exc2.Source;
                _errorRT.errorLineNumber = exc2.LineNumber;
                _errorRT.errorLinePosition = exc2.LinePosition;
                returnCode = false;
            }
            catch (System.Exception exc)
            {
                //Errore generico
                _errorRT.errorMessage = exc.ToString();
                _errorRT.errorSource = exc.Source;
                returnCode = false;
            }
            return returnCode;
        }

        /// <summary>
        /// Writes a copy to another path without taking the shared lock and without changing
        /// DocumentPath or LastWriteTime, so later SaveDocument calls still target the loaded file.
        /// </summary>
        public bool SaveDocumentAs(string documentName)
        {
            bool returnCode = true;
            try
            {
                _XMLDom.Save(documentName);

            }

            catch (System.Xml.XmlException exc2)
            { //Errore relativo all'XML
                _errorRT.errorMessage = exc2.ToString();
                _errorRT.errorSource = exc2.Source;
                _errorRT.errorLineNumber = exc2.LineNumber;
                _errorRT.errorLinePosition = exc2.LinePosition;
                returnCode = false;
            }
            catch (System.Exception exc)
            {
                //Errore generico
                _errorRT.errorMessage = exc.ToString();
                _errorRT.errorSource = exc.Source;
                returnCode = false;
            }
            return returnCode;
        }


        public bool ValidateDocument(string schemaPathname, string documentPathname)
        {
            bool returnCode = true;
            return returnCode;
        }

        /// <summary>
        /// Deletes at the deepest level whose name argument is non-empty: an empty section name
        /// removes the whole Product, an empty key name removes a Section, an empty attribute name
        /// removes a Key. For example ("App","Db","","") removes the Section named Db under Product
        /// App with all its Keys. Name matching ignores case, and the document is saved right after
        /// a removal.
        /// </summary>
        public bool DeleteNode(string lpProductName,string lpSectionName,string lpKeyName, string lpAttributeName)
        {

            XmlNode product;
            XmlNode section;
            XmlNode key;
            XmlNode attribute;

            try
            {
                for (int j = 0; j <= _XMLDom.ChildNodes.Count - 1; j++)
                {
                    //Ciclo per trovare VallarexConfig
                    product = _XMLDom.ChildNodes[j];
                    if (product.Name == XML_ROOT)
                    {
                        // Only the product name is checked up front; a null name throws on Trim,
                        // and that is caught below as a false result.
                        if (lpProductName.Trim() == "")
                        {
                            return false;
                        }

                        for (int k = 0; k <= product.ChildNodes.Count - 1; k++)
                        {
                            //Ciclo per trovare il prodotto
                            section = product.ChildNodes[k];
                            // The local names are shifted one level: section holds a Product
                            // element here, key will hold a Section and attribute a Key. An
                            // element with children but no name attribute throws here, which also
                            // ends in false.
                            if (section.HasChildNodes && section.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpProductName.ToUpper())
                            {
                                // An empty section name means the matched Product itself is the
                                // target.
                                if (lpSectionName.ToString().Trim() == "")
                                {
                                    // The XPath re-selects the Product from the root by its exact
                                    // name and removes the first match.
                                    string xPath = "/VallarexConfig/Product[@name='" + lpProductName + "']";
                                    section = _XMLDom.SelectSingleNode(xPath);
                                    section.ParentNode.RemoveChild(section);

                                    this.SaveDocument();

                                    return true;
                                }
                            
                                for (int l = 0; l <= section.ChildNodes.Count - 1; l++)
                                {
                                    //Ciclo per trovare la Sezione
                                    key = section.ChildNodes[l];
                                    if (key.HasChildNodes && key.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpSectionName.ToUpper())
                                    {
                                        if (lpKeyName.Trim() =="")
                                        {
                                            // Relative XPath under the matched Product, so a
                                            // Section of the same name under another Product is
                                            // untouched.
                                            string xPath = "Section[@name='" + lpSectionName + "']"; 
                                            key = section.SelectSingleNode(xPath);
                                            key.ParentNode.RemoveChild(key);

                                            this.SaveDocument();
                                            
                                            return true;
                                        }

                                        for (int m = 0; m <= key.ChildNodes.Count - 1; m++)
                                        {
                                            //Ciclo per trovare la Key
                                            attribute = key.ChildNodes[m];
                                            if (attribute.HasChildNodes && attribute.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpKeyName.ToUpper())
                                            {
                                                if (lpAttributeName.Trim() == "")
                                                {
                                                    // Removes the Key found by its exact name under the
                                                    // current Section.
                                                    string xPath = "Key[@name='" + lpKeyName + "']";
                                                    attribute = key.SelectSingleNode(xPath);
                                                    attribute.ParentNode.RemoveChild(attribute);

                                                    this.SaveDocument();
                                                
                                                    return true;
                                                }

                                                int z;
                                                // Scans the Key's children for Attribute elements
                                                // and, inside each, for a name attribute equal to
                                                // the requested attribute name, ignoring case.
                                                for ( z = 0; z <= attribute.ChildNodes.Count - 1; z++)
                                                {
                                                    //Ciclo per trovare l'Attribute 
                                                    if (attribute.ChildNodes[z].Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                       
                                                        for (int n = 0; n <= attribute.ChildNodes[z].Attributes.Count - 1; n++)
                                                        {
                                                            if (attribute.ChildNodes[z].Attributes[n].Value.ToUpper() == lpAttributeName.ToUpper() && attribute.ChildNodes[z].Attributes[n].Name.ToUpper() == LC_NAME.ToUpper())
                                                            {
                                                                // The method returns right after the removal, so the
                                                                // loops never continue over the changed child list.
                                                                attribute.ChildNodes[z].ParentNode.RemoveChild(attribute.ChildNodes[z]);

                                                                // The save result is not checked: true is returned
                                                                // even if writing the file failed, and that failure
                                                                // is only in errorRT.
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
            catch (System.Exception exc)
            {
                //Errore generico
                return false;
            }

        // Reached when no level matched; errorRT is not updated on this path or in the catch
        // above.
        return false;

        }

        /// <summary>
        /// modality 1 reads the value into attributeValue, modality 2 writes attributeValue,
        /// creating any missing Product, Section, Key or Attribute element, and saves.
        /// errorRT.errorCode tracks how deep the path matched: -3001 no Product, -3002 no Section,
        /// -3003 no Key, -3004 no Attribute, -3005 Attribute without value, 1 success. The blocks
        /// after each loop read that code back to decide what to create, so nothing else may change
        /// it during the call.
        /// </summary>
        public bool Navigate(int modality, string productName, string sectionName, string keyName, string attributeName, ref string attributeValue)
        {
            pf_Write("Enter navigate attributeValue=" + attributeValue + " productName=" + productName + " sectionName=" + sectionName + " keyName=" + keyName + " attributeName=" + attributeName);
           
            bool returnCode;
            int h, j, k, l, m;
        
            bool attributeFound;
            bool valueFound;
            XmlNode product;
            XmlNode section;
            XmlNode key;
            XmlNode attribute;
            // Set only when an Attribute with the right name exists but lacks a value, so the
            // write path can add the value to that element in place.
            XmlNode newNode = null;
            XmlAttribute Attributes = default(XmlAttribute);

            attributeFound = false;
            valueFound = false;
            returnCode = false;

            // Start of the depth marker; errorMessage is not set for this level and keeps its
            // previous content.
            _errorRT.errorCode = -3001;

            // 20/07/2007 in debug start
            pf_Write("_XMLDom.ChildNodes.Count=" + _XMLDom.ChildNodes.Count.ToString());
            pf_Write("_XMLDom.OuterXml=" + _XMLDom.OuterXml);

            
            try
            {
                // The loop walks the document's top-level nodes looking for the VallarexConfig
                // root; declarations and comments before it are skipped by the name test.
                for (h = 0; h < _XMLDom.ChildNodes.Count; h++)
                {
                    product = _XMLDom.ChildNodes.Item(h);
                    
                    if (product.Name == XML_ROOT)
                    {
                        for (j = 0; j < product.ChildNodes.Count; j++)
                        {
                            section = product.ChildNodes.Item(j);
                            // Here section is a Product element. Whitespace nodes are skipped by
                            // HasChildNodes, but an element with children and no name attribute
                            // throws and ends the call with false.
                            if (section.HasChildNodes && section.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == productName.ToUpper())
                            {
                                // Product found; from here a failure means the Section is missing.
                                _errorRT.errorCode = -3002;
                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_SECTIONKO;

                                for (k = 0; k < section.ChildNodes.Count; k++)
                                {
                                    key = section.ChildNodes.Item(k);
                                    // key holds a Section element; the Section name is compared
                                    // ignoring case.
                                    if (key.HasChildNodes && key.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == sectionName.ToUpper())
                                    {
                                        _errorRT.errorCode = -3003;
                                        _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_KEYKO;

                                        for (m = 0; m < key.ChildNodes.Count; m++)
                                        {
                                            attribute = key.ChildNodes.Item(m);
                                            // attribute holds a Key element; the same
                                            // case-insensitive test against keyName.
                                            if (attribute.HasChildNodes && attribute.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == keyName.ToUpper())
                                            {
                                                _errorRT.errorCode = -3004;
                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEKO;

                                                int z;
                                                for (z = 0; z < attribute.ChildNodes.Count; z++)
                                                {
                                                    // Only children whose tag is Attribute, in any case,
                                                    // are examined for the requested attribute name.
                                                    if (attribute.ChildNodes.Item(z).Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                        
                                                        for (l = 0; l < attribute.ChildNodes.Item(z).Attributes.Count; l++)
                                                        {
                                                           
                                                            // Both the attribute's value and its name must
                                                            // match: the XML attribute called name must equal
                                                            // attributeName, ignoring case.
                                                            if (attribute.ChildNodes.Item(z).Attributes.Item(l).Value.ToUpper() == attributeName.ToUpper() && attribute.ChildNodes.Item(z).Attributes.Item(l).Name.ToUpper() == LC_NAME.ToUpper())
                                                            {
                                                               
                                                                _errorRT.errorCode = -3005;
                                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO;
                                                                attributeFound = true;
                                                                // Distinguishes an Attribute element that has a
                                                                // value attribute (-3005 is then superseded by
                                                                // success) from one that does not (kept in newNode).
                                                                if (attribute.ChildNodes.Item(z).Attributes.GetNamedItem(LC_VALUE) != null)
                                                                {
                                                                    valueFound = true;
                                                                }
                                                                else
                                                                {
                                                                    newNode = attribute.ChildNodes.Item(z);
                                                                }
                                                            }

                                                            // Checked on each inner step, so the method returns
                                                            // on the first match that carries a value; a match
                                                            // without a value lets the scan go on.
                                                            if (attributeFound)
                                                            {
                                                                if (valueFound)
                                                                {
                                                                    _errorRT.errorCode = 1;
                                                                    _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_NOERRORS;

                                                                    // modality 1 copies the stored string out; the
                                                                    // document is not changed or saved.
                                                                    if (modality == 1)
                                                                    {
                                                                        pf_Write("goint to set attributeValue  " );
                                                                        attributeValue = attribute.ChildNodes.Item(z).Attributes.GetNamedItem(LC_VALUE).Value;
                                                                        pf_Write("attributeValue  set");
                                                                    }
                                                                    
                                                                    // modality 2 overwrites the stored value and saves
                                                                    // the whole file, ignoring the save result.
                                                                    if (modality == 2)
                                                                    {
                                                                        attribute.ChildNodes.Item(z).Attributes.GetNamedItem(LC_VALUE).Value = attributeValue;
                                                                        SaveDocument();
                                                                    }

                                                                    // Any other modality value still returns true here,
                                                                    // without reading or writing anything.
                                                                    returnCode = true;
                                                                    pf_Write("exit ok 1");
                                                                    return returnCode;
                                              
                                                                }

                                                        
                                                            }
                                                        }
                                                    }
                                                }
                                                 
                                                 
                                                // Se non trovo il nodo del dato lo creo.
                                                if (_errorRT.errorCode == -3004 || _errorRT.errorCode == -3005)
                                                {
                                                    // Without modality 2 nothing is created and the
                                                    // search continues through any later Key elements,
                                                    // ending with false and the deepest code reached.
                                                    if (modality == 2)
                                                    {
                                                        if (attributeFound == false)
                                                        {
                                                            // No Attribute with that name exists, so a new one
                                                            // is built with the name and, below, the value.
                                                            newNode = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_ATTRIBUTE, "");

                                                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                                            Attributes.Value = attributeName;
                                                            newNode.Attributes.SetNamedItem(Attributes);
                                                        }

                                                        // The value attribute is added both to a new element
                                                        // and to an existing Attribute that had none.
                                                        if (attributeFound == false || valueFound == false)
                                                        {
                                                            Attributes = _XMLDom.CreateAttribute(LC_VALUE);
                                                            Attributes.Value = attributeValue;
                                                            newNode.Attributes.SetNamedItem(Attributes);
                                                        }
                                                        
                                                        // Only a new element needs appending; an existing
                                                        // one was changed in place inside the Key.
                                                        if (attributeFound == false)
                                                        {
                                                            attribute.AppendChild(newNode);
                                                        }

                                                        // Example: writing (App, Db, Conn, Host, "srv") when
                                                        // Key Conn exists without a Host Attribute adds an
                                                        // Attribute element with name Host and value srv
                                                        // under Conn and saves.
                                                        SaveDocument();

                                                        returnCode = true;
                                                        pf_Write("exit ok 2");
                                                        return returnCode;

                                                    }
                                                }
                                            
                                            }
                                        }

                                        // aggiungo se non esiste 
                                        if (_errorRT.errorCode == -3003 && modality == 2)
                                        {
                                            // The Section matched (held in key) has no Key with
                                            // this name, so a Key and its Attribute are created
                                            // under it together.
                                            attribute = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_KEY, "");

                                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                            Attributes.Value = keyName;
                                            attribute.Attributes.SetNamedItem(Attributes);

                                            key.AppendChild(attribute);

                                            // starting set section attributes
                                            XmlNode newXMLNode = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_ATTRIBUTE, "");
                                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                            Attributes.Value = attributeName;
                                            newXMLNode.Attributes.SetNamedItem(Attributes);

                                            Attributes = _XMLDom.CreateAttribute(LC_VALUE);
                                            Attributes.Value = attributeValue;
                                            newXMLNode.Attributes.SetNamedItem(Attributes);

                                            attribute.AppendChild(newXMLNode);

                                            SaveDocument();

                                            returnCode = true;
                                            
                                            pf_Write("exit ok 3");
                                            return returnCode;

                                        }
                                    }
                                }

                                // The Product matched but no Section did, so Section, Key and
                                // Attribute are created under the Product in one step.
                                if (_errorRT.errorCode == -3002 && modality == 2)
                                {
                                    key = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_SECTION, "");

                                    Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                    Attributes.Value = sectionName;
                                    key.Attributes.SetNamedItem(Attributes);

                                    section.AppendChild(key);

                                    attribute = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_KEY, "");

                                    Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                    Attributes.Value = keyName;
                                    attribute.Attributes.SetNamedItem(Attributes);

                                    key.AppendChild(attribute);

                                    // starting set section attributes
                                    XmlNode newXMLNode = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_ATTRIBUTE, "");
                                    Attributes = _XMLDom.CreateAttribute(LC_NAME);
                                    Attributes.Value = attributeName;
                                    newXMLNode.Attributes.SetNamedItem(Attributes);

                                    Attributes = _XMLDom.CreateAttribute(LC_VALUE);
                                    Attributes.Value = attributeValue;
                                    newXMLNode.Attributes.SetNamedItem(Attributes);

                                    attribute.AppendChild(newXMLNode);

                                    SaveDocument();

                                    returnCode = true;
                                    
                                    pf_Write("exit ok 4");
                                    return returnCode;
                                }
                            }
                        }

                        // The root exists but no Product matched, so the whole Product, Section,
                        // Key, Attribute chain is created under the root.
                        if (_errorRT.errorCode == -3001 && modality == 2)
                        {
                            section = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_PRODUCT, "");

                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                            Attributes.Value = productName;
                            section.Attributes.SetNamedItem(Attributes);

                            product.AppendChild(section);

                            key = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_SECTION, "");

                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                            Attributes.Value = sectionName;
                            key.Attributes.SetNamedItem(Attributes);

                            section.AppendChild(key);

                            attribute = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_KEY, "");

                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                            Attributes.Value = keyName;
                            attribute.Attributes.SetNamedItem(Attributes);

                            key.AppendChild(attribute);

                            // starting set section attributes
                            XmlNode newXMLNode = _XMLDom.CreateNode(System.Xml.XmlNodeType.Element, LC_ATTRIBUTE, "");
                            Attributes = _XMLDom.CreateAttribute(LC_NAME);
                            Attributes.Value = attributeName;
                            newXMLNode.Attributes.SetNamedItem(Attributes);
                            Attributes = _XMLDom.CreateAttribute(LC_VALUE);
                            Attributes.Value = attributeValue;
                            newXMLNode.Attributes.SetNamedItem(Attributes);

                            attribute.AppendChild(newXMLNode);

                            SaveDocument();

                            returnCode = true;
                            pf_Write("exit ok 5");
                            return returnCode;

                        }

                    }
                }
            }
            catch (System.Xml.XmlException exc2)
            {  // Errore relativo all'XML
                // The exception text is recorded in errorRT; errorCode keeps the depth reached
                // before the failure.
                pf_Write(exc2.ToString());

                _errorRT.errorMessage = exc2.ToString();
                _errorRT.errorSource = exc2.Source;
                _errorRT.errorLineNumber = exc2.LineNumber;
                _errorRT.errorLinePosition = exc2.LinePosition;
                returnCode = false;
            }
            catch (System.Exception exc)
            {
                // Errore generico
                pf_Write(exc.ToString());

                _errorRT.errorMessage = exc.ToString();
                _errorRT.errorSource = exc.Source;
                returnCode = false;
            }

            // 20/07/2007 in debug
            pf_Write("attributeValue=" + attributeValue);
            pf_Write("returnCode=" + returnCode.ToString());
            return returnCode;

        }



    }

    /// <summary>
    ///              RTError
    /// 
    ///              - Classe standarizzata generica per la segnalazione degli errori run time
    /// </summary>
    public class RTError
    {
        /// <summary>
        /// Strings start empty and integers at zero. LayerXML sets only the fields that fit each
        /// failure, so fields from an earlier failure can still be present.
        /// </summary>
        private string _debugParam = "";
        public string debugParam
        {
            get
            {
                return this._debugParam;
            }

            set
            {
                this._debugParam = value;
            }

        }

        private string _errorModule = "";
        public string errorModule
        {
            get
            {
                return this._errorModule;
            }

            set
            {
                this._errorModule = value;
            }

        }

        private string _errorProcedure = "";
        public string errorProcedure
        {
            get
            {
                return this._errorProcedure;
            }

            set
            {
                this._errorProcedure = value;
            }

        }

        private string _errorMessage = "";
        public string errorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this._errorMessage = value;
            }

        }
        
        private string _errorSource = "";
        public string errorSource
        {
            get
            {
                return this._errorSource;
            }

            set
            {
                this._errorSource = value;
            }

        }

        /// <summary>
        /// LayerXML.Navigate uses 1 for success and -3001 to -3005 for how far the lookup got;
        /// LoadDocument and the save methods never set it.
        /// </summary>
        private int _errorCode;
        public int errorCode
        {
            get
            {
                return this._errorCode;
            }

            set
            {
                this._errorCode = value;
            }

        }

        /// <summary>
        /// Filled only from XmlException, together with errorLinePosition; other failures leave
        /// both as they were.
        /// </summary>
        private int _errorLineNumber;
        public int errorLineNumber
        {
            get
            {
                return this._errorLineNumber;
            }

            set
            {
                this._errorLineNumber = value;
            }

        }

        private int _errorLinePosition;
        public int errorLinePosition
        {
            get
            {
                return this._errorLinePosition;
            }

            set
            {
                this._errorLinePosition = value;
            }

        }
    }

    /// <summary>
    /// XmlConfigStorage
    /// </summary>
    /// 

    
    public class XmlConfigStorage : IConfigStorage, IDisposable
    {
        /// <summary>
        /// The store uses a root element, nested section elements named by their name attribute,
        /// and item elements carrying key and value attributes.
        /// </summary>
        private const string SECTION_TAG = "section";
        private const string NAME_ATTRIBUTE = "name";
        private const string KEY_TAG = "item";
        private const string KEY_ATTRIBUTE = "key";
        private const string VALUE_ATTRIBUTE = "value";

        private System.Xml.XmlDocument _xmlDoc;
        /// <summary>
        /// Every section element in the document at any depth, in document order, so a name lookup
        /// also finds nested sections; it is refreshed with UpdateSectionList after sections are
        /// added or removed.
        /// </summary>
        private System.Xml.XmlNodeList _xmlSectionList;
        private string _currentXmlFile;
        
        /////////////////////////////////////////////////////////////////////////////////////
        // IDisposable.Dispose Implementation
        // 
        #region IDisposable implementation

        public
        void
        Dispose()
        {
            //
            // Supress the finalizer for "this".
            //
            System.GC.SuppressFinalize( /*to this*/this);
        }
        #endregion


        //--------------------------------------------------------
        // Costructors
        //--------------------------------------------------------
        public XmlConfigStorage()
        {
        }

        /// <summary>
        /// Loads the file, or builds a new empty document with a sections root when the file is
        /// missing or not readable XML; any other load error is wrapped in ConfigurationException.
        /// The finally block then rewrites the file, so constructing on a new path creates it.
        /// </summary>
        public
        XmlConfigStorage(
            string
            pXmlFileName
            )
        {
            _xmlDoc = new System.Xml.XmlDocument();
            _currentXmlFile = pXmlFileName;

            // startup
            try
            {
                // A file that exists but does not parse is replaced on disk by the empty document
                // written in finally, losing its old content.
                _xmlDoc.Load(pXmlFileName);
            }
            catch (System.IO.FileNotFoundException)
            {
                // se il file non c'e', lo creo
                _xmlDoc = CreateXmlDocument();
            }
            catch (System.Xml.XmlException)
            {
                // se il file c'e', ma non e' in formato leggibile,
                // crea un nuovo file XML con parametri di default
                _xmlDoc = CreateXmlDocument();
            }
            catch (System.Exception exc)
            {
                throw new ConfigurationException("Inner error", exc);
            }
            finally
            {

                if (_xmlDoc != null)
                {
                    // Aggiorno la lista delle sezioni
                    UpdateSectionList();

                    // Saving here also normalises an existing file to the document's own
                    // formatting.
                    _xmlDoc.Save(_currentXmlFile);
                }
            } // finally
        } // XmlConfigStorage


        /// <summary>
        /// Adds a section named pSectionName under the section named pRootSectionName, or under the
        /// document root when that is null or empty. If a section with that name already exists
        /// anywhere, nothing is added and the file is not saved. All errors, including a missing
        /// parent, reach the caller as ConfigurationException.
        /// </summary>
        public
        void
        CreateSection(
            string
            pSectionName,
            string
            pRootSectionName
            )
        {

            System.Xml.XmlElement curSection = null;
            bool sectionFound = false;

            try
            {
                // Recupero la sezione padre (se indicata)
                if ((pRootSectionName != null) && (pRootSectionName != string.Empty))
                {
                    //looking for root section
                    for (int i = 0; i < _xmlSectionList.Count; i++)
                    {
                        // There is no break, so if several sections share the parent name, the
                        // last one in document order becomes the parent.
                        if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pRootSectionName)
                        {
                            curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                        }
                    }
                    if (curSection == null)
                    {
                        // Caught by the catch below and rethrown as the inner exception of a
                        // ConfigurationException.
                        throw new SectionException("Configuration storage section not found");
                    }
                }
            else
            {
             curSection = _xmlDoc.DocumentElement;
		        }

         // vedo se la nuova sezione non esiste
        for (int i = 0; i < _xmlSectionList.Count; i++)
        {
            // Names are checked across the whole document, so a name used by a section under any
            // parent blocks adding it elsewhere.
            if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
            {
                sectionFound = true;
            }
        }

        if (sectionFound == false)
        {
            System.Xml.XmlElement newSection = _xmlDoc.CreateElement(SECTION_TAG);

      System.Xml.XmlAttribute newNameAttribute =  _xmlDoc.CreateAttribute(NAME_ATTRIBUTE);

            newNameAttribute.Value = pSectionName;

            newSection.Attributes.Append(newNameAttribute);

            // The new section goes after the parent's existing children.
            curSection.AppendChild(newSection);

            _xmlDoc.Save(_currentXmlFile);
        }
    }
    catch (System.Exception exc)
    {
        throw new ConfigurationException("Inner error", exc);
    }
    finally
    {
        // Aggiorno la lista delle sezioni
        UpdateSectionList();
    }

    return;
}
        /// <summary>
        /// Removes a section that has no nested sections; its items go with it. A null or empty
        /// name returns without doing anything. A name shared by several sections selects the last
        /// one. Errors here are thrown directly and not wrapped.
        /// </summary>
        public
        void
        DeleteSection(
            string
            pSectionName
            )
        {
            System.Xml.XmlElement curSection = null;
            if ((pSectionName != null) && (pSectionName != string.Empty))
            {
                for (int i = 0; i < _xmlSectionList.Count; i++)
                {
                    if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
                    {
                        curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                    }
                }
                if (curSection != null)
                {
                    // Counts descendant section elements only, so a section holding items but no
                    // subsections is removed.
                    if (curSection.GetElementsByTagName(SECTION_TAG).Count == 0)
                    {
                        System.Xml.XmlNode parentNode = curSection.ParentNode;
                        parentNode.RemoveChild(curSection);

                        _xmlDoc.Save(_currentXmlFile);

                        // Aggiorno la lista delle sezioni
                        UpdateSectionList();

                        return;
                    }
                    else
                    {
                        // Example: deleting a section that holds one subsection raises this;
                        // DeleteSectionTree would remove both.
                        throw new SectionException("Section non vuota");
                    }
                }
                else
                {
                    throw new SectionException("Configuration storage section not found");
                }
            }
        }

        // cancella sezione con tutte le sottosezioni
        public
        void
        DeleteSectionTree(
            string
            pSectionName
            )
        {
            // Same lookup as DeleteSection, but removes the section together with all its nested
            // sections and items.
            System.Xml.XmlElement curSection = null;
            if ((pSectionName != null) && (pSectionName != string.Empty))
            {
                for (int i = 0; i < _xmlSectionList.Count; i++)
                {
                    if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
                    {
                        curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                    }
                }
                if (curSection != null)
                {
                    System.Xml.XmlNode parentNode = curSection.ParentNode;
                    parentNode.RemoveChild(curSection);

                    _xmlDoc.Save(_currentXmlFile);

                    // Aggiorno la lista delle sezioni
                    UpdateSectionList();

                    return;
                }
                else
                {
                    throw new SectionException("Configuration storage section not found");
                }
            }
        }


        /// <summary>
        /// Returns pDefaultValue for any ConfigurationException from GetKey, such as a missing
        /// section or key. A null or empty section name raises SectionException outside GetKey's
        /// wrapping try, so that case is not turned into ConfigurationException there.
        /// </summary>
        public
        object
        GetKey(
            string
            pSectionName,
            string
            pKeyName,
            object
            pDefaultValue
            )
        {
            try
            {
                return GetKey(pSectionName, pKeyName);
            }
            catch (ConfigurationException)
            {
                return pDefaultValue;
            }
        }

        /// <summary>
        /// Returns the value attribute of the first matching item as a string typed as object.
        /// Inside the try, a missing section or key and any other error surface as
        /// ConfigurationException with the cause as inner exception.
        /// </summary>
        public
        object
        GetKey(
            string
            pSectionName,
            string
            pKeyName
            )
        {
            System.Xml.XmlElement curSection = null;
            System.Xml.XmlElement curKey = null;
            System.Xml.XmlNodeList curKeys = null;

            if ((pSectionName != null) && (pSectionName != string.Empty))
            {
                try
                {
                    for (int i = 0; i < _xmlSectionList.Count; i++)
                    {
                        // Stops at the first section with this name in document order, possibly a
                        // nested one.
                        if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
                        {
                            curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                            break;
                        }
                    }
                    if (curSection != null)
                    {
                        // This list includes items of nested sections as well, and there is no
                        // parent check here, so an item of a subsection can answer a lookup on its
                        // parent.
                        curKeys = curSection.GetElementsByTagName(KEY_TAG);

                        for (Int32 i = 0; i < curKeys.Count; i++)
                        {
                            if (curKeys.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName)
                            {
                                curKey = (System.Xml.XmlElement)curKeys.Item(i);
                                break;
                            }
                        }
                        if (curKey != null)
                        {
                            // An item without a value attribute throws here, which surfaces as
                            // ConfigurationException.
                            return curKey.Attributes[VALUE_ATTRIBUTE].Value;
                        }
                        else
                        {
                            throw new KeyException("Configuration storage key not found");
                        }
                    }
                    else
                    {
                        throw new SectionException("Configuration storage section not found");
                    }
                }
                catch (System.Exception exc)
                {
                    throw new ConfigurationException("Inner error", exc);
                }
            }
            else
            {
                throw new SectionException("Section non specificata");
            }
        }


        /// <summary>
        /// With pCreateSection true, any ConfigurationException from the first attempt leads to
        /// creating a section of that name under the root and trying once more; a failure on the
        /// retry goes to the caller.
        /// </summary>
        public
        void
        SetKey(
            string
            pSectionName,
            string
            pKeyName,
            object
            pValue,
            bool
            pCreateSection
            )
        {
            if (pCreateSection)
            {
                try
                {
                    SetKey(pSectionName, pKeyName, pValue);
                }
                catch (ConfigurationException exc)
                {
                    // CreateSection adds nothing if a section of that name exists anywhere, so a
                    // retry after a failure other than a missing section meets the same failure
                    // again.
                    CreateSection(pSectionName, "");
                    SetKey(pSectionName, pKeyName, pValue);
                }
            }
            else
            {
                SetKey(pSectionName, pKeyName, pValue);
                return;
            }

            return;
        }

        /// <summary>
        /// Updates the value of the item with pKeyName directly under the named section, or appends
        /// a new item, then saves the whole file. The value is stored as pValue.ToString(), so 42
        /// is stored as "42"; a null pValue throws, which surfaces as ConfigurationException.
        /// </summary>
        public
        void
        SetKey(
            string
            pSectionName,
            string
            pKeyName,
            object
            pValue
            )
        {
            System.Xml.XmlElement curSection = null;
            System.Xml.XmlElement curKey = null;
            System.Xml.XmlNodeList curKeys = null;
            bool _NewKey = false;

            if ((pSectionName != null) && (pSectionName != string.Empty))
            {
                try
                {
                    for (Int32 i = 0; i < _xmlSectionList.Count; i++)
                    {
                        // First section with the name in document order, the same one GetKey uses.
                        if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
                        {
                            curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                            break;
                        }
                    }
                    if (curSection == null)
                    {
                        // The message goes to the console and the exception thrown next is caught
                        // below and wrapped again, so the caller sees a ConfigurationException
                        // whose inner exception is another ConfigurationException.
                        System.Console.WriteLine(Locale.XMLCONFIGSTORAGE_MSG_SECTIONNODEKO);
                        throw new ConfigurationException();
                    }

                    // This list includes items in nested sections, but only items directly under
                    // this section are matched and updated in place.
                    curKeys = curSection.GetElementsByTagName(KEY_TAG);

                    for (Int32 i = 0; i < curKeys.Count; i++)
                    {
                        if (curKeys.Item(i).ParentNode == curSection && curKeys.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName)
                        {
                            curKey = (System.Xml.XmlElement)curKeys.Item(i);
                            break;
                        }
                    }

                    if (curKey == null)
                    {
                        // A new item starts with an empty value attribute, which is filled below
                        // by the same line that updates existing items.
                        curKey = _xmlDoc.CreateElement(KEY_TAG);

                        System.Xml.XmlAttribute newKeyAttribute = _xmlDoc.CreateAttribute(KEY_ATTRIBUTE);
                        newKeyAttribute.Value = pKeyName;

                        System.Xml.XmlAttribute newValueAttribute = _xmlDoc.CreateAttribute(VALUE_ATTRIBUTE);
                        newValueAttribute.Value = string.Empty;

                        curKey.Attributes.Append(newKeyAttribute);
                        curKey.Attributes.Append(newValueAttribute);

                        _NewKey = true;
                    }
                    curKey.Attributes[VALUE_ATTRIBUTE].Value = pValue.ToString();

                    if (_NewKey)
                    {
                        // Appended only after its value is set, so the new item goes after the
                        // section's existing children.
                        curSection.AppendChild(curKey);
                    }

                    // Each SetKey rewrites the whole file.
                    _xmlDoc.Save(_currentXmlFile);
                }
                catch (System.Exception exc)
                {
                    throw new ConfigurationException("Inner error", exc);
                }
            }
            else
            {
                throw new SectionException("Section non specificata");
            }
        }

        /// <summary>
        /// Removes the first item with pKeyName directly under the named section. A missing key is
        /// not an error, while a missing section is, and every failure inside the try surfaces as
        /// ConfigurationException.
        /// </summary>
        public
        void
        DeleteKey(
            string
            pSectionName,
            string
            pKeyName
            )
        {
            System.Xml.XmlElement curSection = null;
            System.Xml.XmlNodeList curKeys = null;

            if ((pSectionName != null) && (pSectionName != string.Empty))
            {
                try
                {
                    for (int i = 0; i < _xmlSectionList.Count; i++)
                    {
                        if (_xmlSectionList.Item(i).Attributes[NAME_ATTRIBUTE].Value == pSectionName)
                        {
                            curSection = (System.Xml.XmlElement)_xmlSectionList.Item(i);
                            break;
                        }
                    }

                    if (curSection == null)
                    {
                        throw new SectionException("Configuration storage section not found");
                    }

                    curKeys = curSection.GetElementsByTagName(KEY_TAG);

                    for (Int32 i = 0; i < curKeys.Count; i++)
                    {
                        if (curKeys.Item(i).ParentNode == curSection && curKeys.Item(i).Attributes[KEY_ATTRIBUTE].Value == pKeyName)
                        {
                            // Only items directly under this section are matched, so RemoveChild
                            // never meets an item of a nested section.
                            curSection.RemoveChild(curKeys.Item(i));
                            break;
                        }
                    }

                    // The file is saved even when no item was removed.
                    _xmlDoc.Save(_currentXmlFile);
                }
                catch (System.Exception exc)
                {
                    throw new ConfigurationException("Inner error", exc);
                }
            }
            else
            {
                throw new SectionException("Section non specificata");
            }
        }


        //--------------------------------------------------------
        // Private Routines
        //--------------------------------------------------------
        private
        void
        UpdateSectionList()
        {
            // Re-reads the list from the current _xmlDoc, so it must run after _xmlDoc is
            // replaced.
            _xmlSectionList = _xmlDoc.GetElementsByTagName(SECTION_TAG);
        }

        /// <summary>
        /// Builds a document holding only an empty sections root element and no XML declaration.
        /// </summary>
        private
        System.Xml.XmlDocument
        CreateXmlDocument()
        {
            System.Xml.XmlDocument tempDoc = new System.Xml.XmlDocument();

            System.Xml.XmlNode rootNode = tempDoc.CreateElement("", "sections", "");

            tempDoc.AppendChild(rootNode);

            // This reads _xmlDoc, not tempDoc, so the list must be rebuilt after the caller
            // assigns the result, as the constructor's finally does.
            UpdateSectionList();

            return tempDoc;
        }


        /// -----------------------------------------------------------------------------------
        /// <summary>
        ///     Get the object name identification string
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        ///     The method returns a atring that describes the currenct object.
        ///     In this can the object type and the configuration file is returned.
        ///     <p>If exists the configuration file it shall be follow the ":" preceded by a whitespace char.</p>
        /// </remarks>

        public override
        string
        ToString()
        {
            // define type name
            string typeName = this.GetType().ToString();

            // The default constructor leaves the path null, which gives the no-file wording.
            if (_currentXmlFile != null)
            {
                typeName = typeName + " on XML configuration file " + _currentXmlFile;
            }
            else
            {
                typeName += " on no XML configuration file";
            }

            return typeName;
        }


        private void Navigate()
        {
        }

    }
}
