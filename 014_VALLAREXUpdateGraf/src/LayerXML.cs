/*
 * Keeps one XML settings document in memory, reads and writes single values in it through
 * Navigate, removes parts of it through DeleteNode, and writes the whole document back to its file
 * after every change. LoadDocument must run first: it records the path that SaveDocument and the
 * reload use, and it starts a FileSystemWatcher on that file. When the file is rewritten
 * elsewhere, the watcher's Changed handler calls pf_UpdateFile, which parses the file again under
 * the writer lock and swaps the result into _XMLDom. Failures are reported through a false return
 * plus the shared errorRT object, whose errorCode Navigate steps through ErrorCodes values as it
 * descends.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;

namespace VALLAREX.UpdateGraf
{
	/// <summary>
	/// Keeps settings in an XML file shaped as VallarexConfig &gt; Product &gt; Section &gt; Key
	/// &gt; Attribute. Each level matches on its "name" attribute, ignoring case, and an Attribute
	/// element carries the setting in its "value" attribute.
	/// </summary>
	public class LayerXML
	{
        //Constants
        private const string LC_PRODUCT     = "Product";
        /// <summary>
        /// Matching at the Product, Section and Key levels reads only each element's name
        /// attribute, never its element name, so these three names are used only when Navigate
        /// creates new elements.
        /// </summary>
        private const string LC_SECTION     = "Section";
        private const string LC_KEY         = "Key";
        private const string LC_ATTRIBUTE   = "Attribute";
        /// <summary>
        /// GetNamedItem with these names is case-sensitive, so only attributes spelled exactly
        /// "name" and "value" are read that way, while the Attribute-level scans compare the
        /// attribute's name ignoring case.
        /// </summary>
        private const string LC_NAME        = "name";
        private const string LC_VALUE       = "value";
        /// <summary>
        /// Compared with ==, so the root element must be spelled exactly like this; if the root
        /// differs, Navigate and DeleteNode return false without changing anything.
        /// </summary>
        private const string XML_ROOT       = "VallarexConfig";

        #region fields

        /// <summary>
        /// pf_UpdateFile takes the writer lock, and VALLAREXConfigStorage holds this lock around
        /// each Navigate and DeleteNode, so a reload from the watcher thread cannot swap _XMLDom
        /// while one of them is walking the document.
        /// </summary>
        internal ReaderWriterLock ReaderWriterLock = new ReaderWriterLock();
        /// <summary>
        /// Replaced as a whole object by pf_UpdateFile rather than edited there, so a node taken
        /// from it before a reload belongs to the discarded document afterwards.
        /// </summary>
        private XmlDocument     _XMLDom;                      //reference to XMLDOM document used
        /// <summary>
        /// Single instance handed out by errorRT; its fields are overwritten one by one and never
        /// cleared, so values such as errorLineNumber can be left over from an earlier failure.
        /// </summary>
        private RTError         _errorRT;						//reference to RTError used
        /// <summary>
        /// Target of SaveDocument and of every reload; LoadDocument sets it even when loading then
        /// fails.
        /// </summary>
        private string          _documentName;					//Name of the document loaded
        /// <summary>
        /// Set up by LoadDocument to report last-write changes to the loaded file; SaveDocument
        /// turns its events off while it writes.
        /// </summary>
        private FileSystemWatcher m_FileSystemWatcher = new FileSystemWatcher();
        private DateTime        l_LastAccessIntoFunzion = DateTime.Now;
        #endregion fields

        #region properties

        /// <summary>
        /// Always the same RTError instance; read it after a method returns false to learn why.
        /// </summary>
        public RTError errorRT
		{
			get
			{
				return this._errorRT; 
			}
		}

		#endregion properties

		/// <summary>
		/// Starts with an empty document, so until LoadDocument succeeds Navigate returns false
		/// with ecProductNotFound even in write mode, because there is no root element to add a
		/// product to.
		/// </summary>
		public LayerXML()
		{
            pf_Write("costruttore");
            _XMLDom = new XmlDocument();
            _errorRT = new RTError();
		}


        private StreamWriter m_f;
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
            string pathName = "VALLAREX.Configuration.debug.log";
            if (File.Exists(pathName))
            {
                m_f = File.AppendText(pathName);
            }
            else
            {
                m_f = File.CreateText(pathName);
            }
 
        }

        #region XML-DATATOOLS
        /// <summary>
        /// Returns true when the file parsed; on false, errorRT holds the exception text and
        /// source. The watcher is configured only after Load succeeds.
        /// </summary>
        public bool LoadDocument(string documentPathname)
		{
            bool loadDocument = true;

            pf_Write("Enter load document");
            try
            {
                // Keeps the file's whitespace so Save keeps its layout; the whitespace also
                // becomes text nodes among the children, which the HasChildNodes tests in Navigate
                // and DeleteNode step over.
                _XMLDom.PreserveWhitespace = true;
                // Recorded before Load, so the path is kept even when Load throws.
                _documentName = documentPathname;
                _XMLDom.Load(_documentName);
                pf_Write("xmldoc loaded ");

                // Set the FileSystemWatcher properties.
                m_FileSystemWatcher.Path = Path.GetDirectoryName(Path.GetFullPath(_documentName));
                m_FileSystemWatcher.Filter = Path.GetFileName(_documentName);
                // Only changes to the last-write time raise Changed; one save by another program
                // can raise it more than once, and each one causes a full reload.
                m_FileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;

                // Add event handlers.
                m_FileSystemWatcher.Changed += new FileSystemEventHandler(m_FileSystemWatcher_Changed);
                // From here on, Changed fires on a thread pool thread, which is why pf_UpdateFile
                // takes the writer lock.
                m_FileSystemWatcher.EnableRaisingEvents = true;
                pf_Write("End FSW");
            }
            catch (XmlException xe)		
            {
                _errorRT.errorMessage = xe.ToString();
                _errorRT.errorSource = xe.Source;
                _errorRT.errorLineNumber = xe.LineNumber;
                _errorRT.errorLinePosition = xe.LinePosition;  
                loadDocument = false;		
            }
            catch (Exception e)		
            {
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;
                loadDocument = false;		
            }
            return loadDocument;
		}

        /// <summary>
        /// Runs for each Changed event the watcher raises, allowing one retry.
        /// </summary>
        private void m_FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            pf_UpdateFile(true);
        }

        /// <summary>
        /// Reparses _documentName into a new XmlDocument and swaps it in under the writer lock, so
        /// no holder of the reader lock sees the document replaced mid-walk. Nothing is reported:
        /// on failure the previous document stays in use.
        /// </summary>
        private void pf_UpdateFile(bool p_retry)
        {
            try
            {
                // A timeout of -1 waits without limit, until every reader lock on this object is
                // released.
                ReaderWriterLock.AcquireWriterLock(-1);
                // The new document uses the default PreserveWhitespace of false, unlike
                // LoadDocument; _XMLDom changes only after Load succeeds, so a failed parse leaves
                // the old document in place.
                System.Xml.XmlDocument xd = new XmlDocument();
                xd.Load(_documentName);
                _XMLDom = xd;
                l_LastAccessIntoFunzion = DateTime.Now;
                return;
            }
            catch (IOException)
            {
                // Raised for example while the file is still open in another process. The
                // one-second wait happens while this thread holds the writer lock, so readers wait
                // too.
                Thread.Sleep(1000);
                if (p_retry)
                {
                    // The retry calls back in with p_retry false, so at most two attempts are
                    // made; ReaderWriterLock lets the thread that holds the writer lock take it
                    // again, and each finally releases one level.
                    pf_UpdateFile(false);
                }
                return;
            }
            catch (Exception)
            {
                // Other failures, such as a half-written file that does not parse, are dropped and
                // errorRT is not touched; the old document stays.
                return;
            }
            finally
            {
                ReaderWriterLock.ReleaseWriterLock();
            }
       }


        /// <summary>
        /// Writes _XMLDom over the loaded file; Navigate and DeleteNode call it after every change,
        /// so each edit reaches the disk before they return. Returns false with errorRT filled when
        /// the write fails.
        /// </summary>
        public bool SaveDocument()
		{
            bool saveDocument = true;
     		try
            {
                //EVITARE IL FILE WATCHER
                m_FileSystemWatcher.EnableRaisingEvents = false;
                // With events off during this write, this object's own save does not come back as
                // a Changed event that would reload what it just wrote.
                _XMLDom.Save(_documentName); 
            }
            catch (XmlException xe)		
            {
                _errorRT.errorMessage = xe.ToString();
                _errorRT.errorSource = xe.Source;
                _errorRT.errorLineNumber = xe.LineNumber;
                _errorRT.errorLinePosition = xe.LinePosition;  
                saveDocument = false;		
            }
            catch (Exception e)		
            {
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;
                saveDocument = false;		
            }
            finally
            {
                // Re-enabled in finally, so a failed save still leaves the watcher running.
                m_FileSystemWatcher.EnableRaisingEvents = true;
            }

            return saveDocument;
        }

        /// <summary>
        /// Writes a copy to documentName without changing _documentName or pausing the watcher, so
        /// later saves and reloads still use the loaded path.
        /// </summary>
        public bool SaveDocumentAs(string documentName)
		{
            bool saveDocument = true;
     		try
            {
                _XMLDom.Save(documentName); 
            }
            catch (XmlException xe)		
            {
                _errorRT.errorMessage = xe.ToString();
                _errorRT.errorSource = xe.Source;
                _errorRT.errorLineNumber = xe.LineNumber;
                _errorRT.errorLinePosition = xe.LinePosition;  
                saveDocument = false;		
            }
            catch (Exception e)		
            {
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;
                saveDocument = false;		
            }

            return saveDocument;
        }

        public bool ValidateDocument(string schemaPathname, string documentPathname)
		{
            return true;
		}

        #endregion XML-DATATOOLS

        #region INI-EmulationTools

        /// <summary>
        /// An empty section name deletes the whole product, an empty key deletes the section, and
        /// an empty attribute deletes the key. Otherwise it deletes the first matching Attribute
        /// element. Each delete saves at once, and a failed save returns false. Returns false when
        /// nothing matched, and also on any exception, including a null argument or a child without
        /// a name attribute, with errorRT left untouched.
        /// </summary>
        public bool DeleteNode(string lpProductName, string lpSectionName, string lpKeyName, string lpAttributeName)
        {
            try
            {
                XmlNode nodeVallarexConfig, nodeProduct, nodeSection, nodeKey;
                // Only a top-level node named exactly VallarexConfig is searched; with no such
                // root the method returns false without checking any argument.
                for (int rootIndex = 0; rootIndex < _XMLDom.ChildNodes.Count; rootIndex++)
                {
                    #region VallarexConfiguration
                    nodeVallarexConfig = _XMLDom.ChildNodes[rootIndex];
                    if (nodeVallarexConfig.Name == XML_ROOT)
                    {
                        // A product name that is blank after trimming is refused before any
                        // search; a null name throws here and the catch turns it into false.
                        if (lpProductName.Trim() == "")
                        {
                            return false;
                        }
                        for (int productIndex = 0; productIndex < nodeVallarexConfig.ChildNodes.Count; productIndex++)
                        {
                            #region Product
                            nodeProduct = nodeVallarexConfig.ChildNodes[productIndex];
                            // Any child with child nodes whose name attribute matches, ignoring
                            // case, counts as the product, whatever its element name; text and
                            // whitespace nodes fail HasChildNodes first, so their missing
                            // Attributes are never read.
                            if (nodeProduct.HasChildNodes && (nodeProduct.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpProductName.ToUpper()))
                            {
                                #region deleteProduct
                                // Blank is checked after trimming while names are compared
                                // untrimmed, so DeleteNode("P", " ", "K", "A") removes the whole
                                // product P.
                                if (lpSectionName.ToString().Trim() == "")
                                {
                                    // The product matched by the loop above, ignoring case, is
                                    // the one removed.
                                    nodeProduct.ParentNode.RemoveChild(nodeProduct);
                                    return SaveDocument();
                                }
                                #endregion deleteProduct
                                // When no section under this product matches, the loop goes on to
                                // any later product with the same name before returning false.
                                for (int sectionIndex = 0; sectionIndex < nodeProduct.ChildNodes.Count; sectionIndex++)
                                {
                                    #region Section
                                    nodeSection = nodeProduct.ChildNodes[sectionIndex];
                                    if (nodeSection.HasChildNodes && (nodeSection.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpSectionName.ToUpper()))
                                    {
                                        #region deleteSection
                                        if (lpKeyName.Trim() == "")
                                        {
                                            // The section matched by the loop above, ignoring case,
                                            // is the one removed.
                                            nodeSection.ParentNode.RemoveChild(nodeSection);
                                            return SaveDocument();
                                        }
                                        #endregion deleteSection
                                        for (int keyIndex = 0; keyIndex < nodeSection.ChildNodes.Count; keyIndex++)
                                        {
                                            #region Key
                                            nodeKey = nodeSection.ChildNodes[keyIndex];
                                            if (nodeKey.HasChildNodes && (nodeKey.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpKeyName.ToUpper()))
                                            {
                                                // Blank attribute name: the key is removed together
                                                // with every Attribute element under it.
                                                if (lpAttributeName.Trim() == "")
                                                {
                                                    nodeKey.ParentNode.RemoveChild(nodeKey);
                                                    return SaveDocument();
                                                }
                                                #region deleteAttribute
                                                // Here the element name must be Attribute, compared
                                                // ignoring case; text nodes in between fail that
                                                // test before their Attributes is read.
                                                for (int j = 0; j <= nodeKey.ChildNodes.Count - 1; j++)
                                                {
                                                    if (nodeKey.ChildNodes[j].Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                        for (int i = 0; i <= nodeKey.ChildNodes[j].Attributes.Count - 1; i++)
                                                        {
                                                            // Any attribute spelled name in any case, holding
                                                            // the requested value in any case, selects the
                                                            // element: for lpAttributeName "port", an Attribute
                                                            // element with Name="PORT" is removed.
                                                            if (nodeKey.ChildNodes[j].Attributes[i].Value.ToUpper() == lpAttributeName.ToUpper() && nodeKey.ChildNodes[j].Attributes[i].Name.ToUpper() == LC_NAME.ToUpper())
                                                            {
                                                                nodeKey.ChildNodes[j].ParentNode.RemoveChild(nodeKey.ChildNodes[j]);
                                                                // Returning right after RemoveChild keeps the index
                                                                // loops from running over the now shorter ChildNodes
                                                                // lists.
                                                                return SaveDocument();
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion deleteAttribute
                                            }
                                            #endregion Key
                                        }
                                    }
                                    #endregion Section
                                }
                            }
                            #endregion Product
                        }
                    }
                    #endregion VallarexConfiguration
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Walks the document by name, ignoring case at each level. With modality nmRead (1) it
        /// copies the matched value into attributeValue and returns true, or returns false. With
        /// nmWrite (2) it sets the value if it exists, otherwise creates whichever Product,
        /// Section, Key and Attribute elements are missing, and then saves. On false,
        /// errorRT.errorCode shows how deep the walk got.
        /// </summary>
        public bool Navigate(int modality, 
								string productName, 
								string sectionName, 
								string keyName, 
								string attributeName,
								ref string attributeValue)
		{
            pf_Write("Enter navigate attributeValue=" + attributeValue  + " productName=" + productName + " sectionName=" + sectionName + " keyName=" + keyName + " attributeName=" + attributeName);
            bool returnCode;
            int i, j, k, p, r, inou;
            bool mgfwLocalFindAttribute, mgfwLocalFindValue;
            
            XmlNode nodeVallarexConfig, nodeProduct, nodeSection, nodeKey, nodeNewAttribute;
            XmlNode localNodeAttribute = null;

            mgfwLocalFindAttribute = false;
            mgfwLocalFindValue = false;
            returnCode = false;
            // The code is raised step by step as each level matches, so a failed read tells the
            // caller where it stopped: product P found but section S not gives ecSectionNotFound.
            // errorMessage is not set for this first stage and keeps whatever it held.
            _errorRT.errorCode = (int)ErrorCodes.ecProductNotFound;

            pf_Write("_XMLDom.ChildNodes.Count=" + _XMLDom.ChildNodes.Count.ToString());
            pf_Write("_XMLDom.OuterXml=" + _XMLDom.OuterXml);

            try
            {
                for (i = 0; i < _XMLDom.ChildNodes.Count; i++)
                {
                    #region VallarexConfiguration
                    nodeVallarexConfig = _XMLDom.ChildNodes.Item(i);
                    if (nodeVallarexConfig.Name == XML_ROOT)
                    {
                        for (j = 0; j < nodeVallarexConfig.ChildNodes.Count; j++)
                        {
                            #region Product
                            nodeProduct = nodeVallarexConfig.ChildNodes.Item(j);
                            // Any child that has children but no name attribute makes GetNamedItem
                            // return null and the walk throw, which the catch below turns into
                            // false.
                            if (nodeProduct.HasChildNodes && (nodeProduct.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == productName.ToUpper()))
                            {
                                // Each level sets the code and the matching Locale message for the
                                // next level down before searching it.
                                _errorRT.errorCode = (int)ErrorCodes.ecSectionNotFound;
                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_SECTIONKO;
                                for (k = 0; k < nodeProduct.ChildNodes.Count; k++)
                                {
                                    #region Section
                                    nodeSection = nodeProduct.ChildNodes.Item(k);
                                    if (nodeSection.HasChildNodes && (nodeSection.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == sectionName.ToUpper()))
                                    {
                                        _errorRT.errorCode = (int)ErrorCodes.ecKeyNotFound;
                                        _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_KEYKO;
                                        for (p = 0; p < nodeSection.ChildNodes.Count; p++)
                                        {
                                            #region Key
                                            nodeKey = nodeSection.ChildNodes.Item(p);
                                            if (nodeKey.HasChildNodes && (nodeKey.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == keyName.ToUpper()))
                                            {
                                                _errorRT.errorCode = (int)ErrorCodes.ecAttributeNotFound;
                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEKO;
                                                for (r = 0; r < nodeKey.ChildNodes.Count; r++)
                                                {
                                                    // Only at this level is the element name checked, as
                                                    // Attribute in any case.
                                                    if (nodeKey.ChildNodes.Item(r).Name.ToUpper() == LC_ATTRIBUTE.ToUpper())
                                                    {
                                                        for (inou = 0; inou < nodeKey.ChildNodes.Item(r).Attributes.Count; inou++)
                                                        {
                                                            // Matches when an attribute named name in any case
                                                            // holds attributeName in any case;
                                                            // mgfwLocalFindAttribute then stays true for the
                                                            // rest of this key's scan.
                                                            if (nodeKey.ChildNodes.Item(r).Attributes.Item(inou).Value.ToUpper() == attributeName.ToUpper() && nodeKey.ChildNodes.Item(r).Attributes.Item(inou).Name.ToUpper() == LC_NAME.ToUpper())
                                                            {
                                                                _errorRT.errorCode = (int)ErrorCodes.ecAttributeValueNotFound;
                                                                _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO;
                                                                mgfwLocalFindAttribute = true;
                                                                // An Attribute element with a name but no value
                                                                // attribute is remembered in localNodeAttribute, so
                                                                // write mode can add the value to it instead of
                                                                // creating a second element.
                                                                if (nodeKey.ChildNodes.Item(r).Attributes.GetNamedItem(LC_VALUE) != null)
                                                                {
                                                                    mgfwLocalFindValue = true;
                                                                }
                                                                else
                                                                {
                                                                    localNodeAttribute = nodeKey.ChildNodes.Item(r);
                                                                }
                                                            }
                                                            // Checked inside the attribute loop, so success
                                                            // returns as soon as the matching element has a
                                                            // value; a match without a value lets the scan go on
                                                            // to later Attribute elements.
                                                            if (mgfwLocalFindAttribute)
                                                            {
                                                                if (mgfwLocalFindValue)
                                                                {
                                                                    _errorRT.errorCode = (int)ErrorCodes.ecNoError;
                                                                    _errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_NOERRORS;
                                                                    // A modality other than 1 or 2 still lands here and
                                                                    // returns true with ecNoError, leaving
                                                                    // attributeValue and the document unchanged.
                                                                    if (modality == (int)NavigationModality.nmRead)
                                                                    {
                                                                        pf_Write("goint to set attributeValue  ");
                                                                        attributeValue = nodeKey.ChildNodes.Item(r).Attributes.GetNamedItem(LC_VALUE).Value;
                                                                        pf_Write("attributeValue  set");
                                                                    }
                                                                    if (modality == (int)NavigationModality.nmWrite)
                                                                    {
                                                                        nodeKey.ChildNodes.Item(r).Attributes.GetNamedItem(LC_VALUE).Value = attributeValue;
                                                                        // On a failed save the method returns false; the new
                                                                        // value stays in _XMLDom and errorRT gets the save
                                                                        // error's text while errorCode keeps ecNoError.
                                                                        if (!SaveDocument())
                                                                        {
                                                                            return false;
                                                                        }
                                                                    }
                                                                    returnCode = true;

                                                                    pf_Write("exit ok 1");
                                                                    return returnCode;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Reached when this key had no Attribute element
                                                // with a value. In read mode the walk goes on with
                                                // later keys of the same name and may end with
                                                // ecAttributeNotFound or ecAttributeValueNotFound.
                                                if (_errorRT.errorCode == (int)ErrorCodes.ecAttributeNotFound || (_errorRT.errorCode == (int)ErrorCodes.ecAttributeValueNotFound))
                                                {
                                                    if (modality == (int)NavigationModality.nmWrite)
                                                    {
                                                        // Example: writing "port" = "80" where the key has
                                                        // no such element appends a new Attribute element
                                                        // with name port and value 80; where it has an
                                                        // Attribute named port with no value, only
                                                        // value="80" is added to that element.
                                                        if (!mgfwLocalFindAttribute)
                                                        {
                                                            localNodeAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                                            XmlAttribute mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                                            mgfwLocalAttribute.Value = attributeName;
                                                            localNodeAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);
                                                        }
                                                        if (!mgfwLocalFindAttribute || !mgfwLocalFindValue)
                                                        {
                                                            XmlAttribute mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_VALUE);
                                                            mgfwLocalAttribute.Value = attributeValue;
                                                            localNodeAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);
                                                        }

                                                        if (!mgfwLocalFindAttribute)
                                                        {
                                                            nodeKey.AppendChild(localNodeAttribute);
                                                        }
                                                        returnCode = SaveDocument();

                                                        pf_Write("exit ok 2");
                                                        return returnCode;
                                                    }
                                                }
                                            }
                                            #endregion Key
                                        }
                                        // Only a matched section reaches here, so nodeSection is
                                        // that section; in write mode the missing key is built
                                        // with its single Attribute and appended to it.
                                        if (_errorRT.errorCode == (int)ErrorCodes.ecKeyNotFound)
                                        {//create xml for key/value	
                                            if (modality == (int)NavigationModality.nmWrite)
                                            {
                                                nodeKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
                                                XmlAttribute mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                                mgfwLocalAttribute.Value = keyName;
                                                nodeKey.Attributes.SetNamedItem(mgfwLocalAttribute);
                                                nodeSection.AppendChild(nodeKey);

                                                nodeNewAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                                mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                                mgfwLocalAttribute.Value = attributeName;
                                                nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);

                                                mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_VALUE);
                                                mgfwLocalAttribute.Value = attributeValue;
                                                nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);
                                                nodeKey.AppendChild(nodeNewAttribute);

                                                returnCode = SaveDocument();

                                                pf_Write("exit ok 3");
                                                return returnCode;
                                            }
                                        }
                                    }
                                    #endregion Section
                                }
                                // nodeProduct is still the matched product here, since the inner
                                // loops never assign it; write mode adds Section, Key and
                                // Attribute under it in one go.
                                if (_errorRT.errorCode == (int)ErrorCodes.ecSectionNotFound && (modality == (int)NavigationModality.nmWrite))
                                {//crea xml x key/value	
                                    nodeSection = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
                                    XmlAttribute mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                    mgfwLocalAttribute.Value = sectionName;
                                    nodeSection.Attributes.SetNamedItem(mgfwLocalAttribute);
                                    nodeProduct.AppendChild(nodeSection);

                                    nodeKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
                                    mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                    mgfwLocalAttribute.Value = keyName;
                                    nodeKey.Attributes.SetNamedItem(mgfwLocalAttribute);
                                    nodeSection.AppendChild(nodeKey);

                                    nodeNewAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                                    mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                                    mgfwLocalAttribute.Value = attributeName;
                                    nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);

                                    mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_VALUE);
                                    mgfwLocalAttribute.Value = attributeValue;
                                    nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);
                                    nodeKey.AppendChild(nodeNewAttribute);

                                    returnCode = SaveDocument();

                                    pf_Write("exit ok 4");
                                    return returnCode;
                                }
                            }
                            #endregion Product
                        }
                        // Reached when no product matched: in write mode the whole Product,
                        // Section, Key and Attribute chain is built under this root and saved.
                        if (_errorRT.errorCode == (int)ErrorCodes.ecProductNotFound && (modality == (int)NavigationModality.nmWrite))
                        {//crea xml x section,key/value	
                            nodeProduct = _XMLDom.CreateNode(XmlNodeType.Element, LC_PRODUCT, "");
                            XmlAttribute mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                            mgfwLocalAttribute.Value = productName;
                            nodeProduct.Attributes.SetNamedItem(mgfwLocalAttribute);
                            nodeVallarexConfig.AppendChild(nodeProduct);

                            nodeSection = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
                            mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                            mgfwLocalAttribute.Value = sectionName;
                            nodeSection.Attributes.SetNamedItem(mgfwLocalAttribute);
                            nodeProduct.AppendChild(nodeSection);

                            nodeKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
                            mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                            mgfwLocalAttribute.Value = keyName;
                            nodeKey.Attributes.SetNamedItem(mgfwLocalAttribute);
                            nodeSection.AppendChild(nodeKey);

                            nodeNewAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
                            mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_NAME);
                            mgfwLocalAttribute.Value = attributeName;
                            nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);

                            mgfwLocalAttribute = _XMLDom.CreateAttribute(LC_VALUE);
                            mgfwLocalAttribute.Value = attributeValue;
                            nodeNewAttribute.Attributes.SetNamedItem(mgfwLocalAttribute);
                            nodeKey.AppendChild(nodeNewAttribute);

                            returnCode = SaveDocument();

                            pf_Write("exit ok 5");
                            return returnCode;
                        }
                    }
                    #endregion VallarexConfiguration
                }
            }
            catch (XmlException xe)
            {
                pf_Write(xe.ToString());
                _errorRT.errorMessage = xe.ToString();
                _errorRT.errorSource = xe.Source;
                _errorRT.errorLineNumber = xe.LineNumber;
                _errorRT.errorLinePosition = xe.LinePosition;
                returnCode = false;
            }
            catch (Exception e)
            {
                pf_Write(e.ToString());
                _errorRT.errorMessage = e.ToString();
                _errorRT.errorSource = e.Source;
                returnCode = false;
            }
            pf_Write("attributeValue=" + attributeValue);
            pf_Write("returnCode=" + returnCode.ToString());
            // Read misses end here with false; write mode gets here only when there is no
            // VallarexConfig root or an exception was caught.
            return returnCode;
        }

        #endregion INI-EmulationTools	
    }
}
