using System;
using System.Xml;
using System.IO;
using System.Threading;
using VALLAREX.Configuration.Win32;

namespace VALLAREX.Configuration
{
	/// <summary>
	/// One instance owns one document, one file path and one RTError. Only SaveDocument takes a
	/// lock, so Navigate and DeleteNode change _XMLDom without any synchronization of their own.
	/// </summary>
	public class LayerXML
	{
		/// <summary>
		/// Element and attribute names of the expected schema. Elements are found by comparing
		/// these names, and name values, case-insensitively.
		/// </summary>
		const string LC_PRODUCT		= "Product";
		const string LC_SECTION		= "Section";
		const string LC_KEY			= "Key";
		const string LC_ATTRIBUTE	= "Attribute";
		const string LC_NAME		= "name";
		const string LC_VALUE		= "value";

		/// <summary>
		/// Only top-level nodes with exactly this name are searched. Unlike product, section and
		/// key names, this match is case-sensitive.
		/// </summary>
		const string XML_ROOT		= "VallarexConfig";

		/// <summary>
		/// The tree that every read, edit and save works on. LoadDocument replaces it as a whole
		/// only after a load succeeds, so a failed load keeps the previous tree.
		/// </summary>
		private XmlDocument	_XMLDom = null;
		private RTError		_errorRT = null;
		/// <summary>
		/// Set by LoadDocument and used by SaveDocument and by the backup logic to build the .bck
		/// and .enablebck file names.
		/// </summary>
		private string		_documentName;
		private StreamWriter m_f;

		public LayerXML()
		{
			_XMLDom = new XmlDocument();
			_errorRT = new RTError();
		}

		public RTError errorRT{
			get{
				return _errorRT;
			}
		}

		internal string DocumentPath{
			get{
				return _documentName;
			}
		}

		/// <summary>
		/// Number of days added to each snapshot's last-write date before that snapshot counts as
		/// old. The backup settings in the loaded document overwrite it, and it is set to 20 when
		/// those settings fail to parse.
		/// </summary>
		int sevendays = 5;
		/// <summary>
		/// Lower bound on the number of files deleteoldthreads leaves in the snapshot folder.
		/// </summary>
		int keepminimumfilesbackup = 10;

		DateTime m_LastWriteTime = DateTime.MinValue;

		internal System.Threading.ReaderWriterLock ReaderWriterLock = new System.Threading.ReaderWriterLock();

		DateTime l_LastAccessIntoFunzion = DateTime.MinValue;

		/// <summary>
		/// File timestamp read right after the last successful load or save. It stays
		/// DateTime.MinValue until one of them succeeds.
		/// </summary>
		internal DateTime LastWriteTime
		{
			get { return m_LastWriteTime; }
		}


		
		/// <summary>
		/// Carica il file di configurazione
		/// </summary>
		/// <param name="documentPathname"></param>
		public void LoadDocument( string documentPathname )
		{
			using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext ()) 
			{
				try 
				{										
					XmlDocument	ptempdoc = new XmlDocument();
			
					// The path is stored before any load attempt, so even if every attempt fails,
					// later saves and backups use this new path.
					_documentName = documentPathname;

					try 
					{
						// First of up to three attempts. Each successful attempt runs the backup
						// check before the document is traced and adopted.
						ptempdoc.Load(_documentName);
						pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid(ref ptempdoc);
					
						tc.TraceMessage("loaded config=" + ptempdoc.OuterXml);

						_XMLDom = ptempdoc;

						// Read after pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid because that
						// method may have copied the .bck file over this path.
						m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);

					} 
					catch (Exception ex) 
					{
						// After a first failure the code waits 100 ms and loads the same path once
						// more.
						System.Threading.Thread.Sleep(100);  // magic

						try 
						{
							tc.TraceError(ex);
							ptempdoc.Load(_documentName);

							pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid(ref ptempdoc);

							tc.TraceMessage("loaded config=" + ptempdoc.OuterXml);

							_XMLDom = ptempdoc;

							m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);

						}
						catch( Exception exRetry ) 
						{
							tc.TraceError(exRetry);

							// Third attempt, after a one-second pause. It restores from backup
							// only when both the .enablebck marker and the .bck file exist next to
							// the configuration file.
							System.Threading.Thread.Sleep(1000); // magic

							// bck ?
							if (System.IO.File.Exists(_documentName + ".enablebck") 
								&& System.IO.File.Exists(_documentName + ".bck"))
							{
								// load backup file because xml is not well formed ?
								pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid(ref ptempdoc);
							}
							else
							{
								// Without an enabled backup the code loads the file one last time.
								// An exception here reaches the outer catch, which traces it and
								// rethrows it to the caller.
								ptempdoc.Load(_documentName);

								pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid(ref ptempdoc);
							}
							tc.TraceMessage("loaded config=" + ptempdoc.OuterXml);

							_XMLDom = ptempdoc;

							m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);

						}
					}
				}
				catch (Exception exLoad)
				{
					tc.TraceError(exLoad);

					// Rethrowing with a bare throw keeps the original stack trace. _XMLDom and
					// m_LastWriteTime then still hold their values from before this call.
					throw;
				}
			}
		}


		// n.b. ('ptempdoc' is passed by reference)
		/// <summary>
		/// Make sure that we can access always to the right config file
		///    - if the main config file is not well formed we will copy the content of the backup one
		///    - if the main config file is well formed we will refresh the backup one
		/// </summary>
		/// <param name="ptempdoc"></param>
		void pfUpdateBckFileOrLoadBckFileIfConfigIsInvalid(ref XmlDocument ptempdoc)
		{
			// Every failure in here, including failed copies, is traced and swallowed, so this
			// method never makes LoadDocument fail. The document is passed by ref so that a
			// reloaded backup replaces the caller's copy.
			try
			{	

				// n.b. se il file config non Ã¨ ben formatto proviamo a caricare il bck
				if (ptempdoc == null 
					|| ptempdoc.DocumentElement == null
					|| ptempdoc.DocumentElement.ChildNodes.Count == 0)
				{
					// The document counts as invalid when it is null, has no root element, or its
					// root has no child nodes, for example an empty VallarexConfig element.
					using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext ()) 
					{
						tc.TraceMessage("Try to load a bck file");

						if (File.Exists (_documentName + ".bck")) 
						{
							tc.TraceMessage("File bck esiste");

							// The backup overwrites the main file before it is loaded, so the file
							// on disk is also repaired. If no .bck exists, ptempdoc is returned
							// unchanged.
							File.Copy(_documentName + ".bck", _documentName, true);
			
							ptempdoc = new XmlDocument();

							ptempdoc.Load(_documentName);

							tc.TraceMessage("File bck loaded with content=" + ptempdoc.OuterXml );
						}
					}
				}
				else
				{
					// creo un backup good
					if (File.Exists (_documentName)) 
					{
                        // Copies the file on disk, not the in-memory tree, over the .bck file. For
                        // a valid document these two are the same content, because ptempdoc was
                        // just loaded from this path.
                        File.Copy (_documentName, _documentName + ".bck", true);

					// Leggiamo se ci sono impostazioni di backup

					XmlNode xn = null;
					bool keyUnreachable = false;

					// An exception from SelectSingleNode sets keyUnreachable, which skips the
					// backup settings and the snapshot copy. A missing node just returns null.
					try	{xn = ptempdoc.SelectSingleNode("/VallarexConfig/Product[@name='BPOINT']/Section[@name='Server']/Key[@name='PathCosmo']/Attribute[@name='Locale']/@value");}
					catch (Exception)
					{
						keyUnreachable = true;
						xn = null;
					}

					if (!keyUnreachable)
					{
						try
						{
							XmlNode xn2 = ptempdoc.SelectSingleNode("/VallarexConfig/Product[@name='BPOINT']/Section[@name='Server']/Key[@name='backup']/Attribute[@name='olddayfiles']/@value");
							// int.Parse throws on text that is not a number, and the catch then
							// sets sevendays to 20. For example, olddayfiles="abc" gives 20. A bad
							// keepminimumfilesbackup also sets sevendays to 20, even after a valid
							// olddayfiles value was read.
							if (xn2 != null) { sevendays = int.Parse(xn2.InnerText); }

							xn2 = ptempdoc.SelectSingleNode("/VallarexConfig/Product[@name='BPOINT']/Section[@name='Server']/Key[@name='backup']/Attribute[@name='keepminimumfilesbackup']/@value");
							if (xn2 != null) { keepminimumfilesbackup = int.Parse(xn2.InnerText); }
						}
						catch (Exception) { sevendays = 20; }

					}
					
					// A snapshot is copied only when the Locale attribute exists. Its value is
					// used as the base folder for the snapshots.
					if (xn != null)
					{
                        // noi sappiamo che l'achivio e' in produzione 
                        // ora copiamo verso server globale
                        // creiamo la cartella del dtb 

                        string srv = xn.InnerText;

                        // For a value of D:\Data this gives D:\Data\dtb\wkisuite.config\. Because
                        // of the trailing backslash, GetDirectoryName returns the folder itself,
                        // and CreateDirectory then creates every missing level.
                        srv += "\\dtb\\wkisuite.config\\";

                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(srv));

						string fullname = srv + dtbstringfilename();
						
						// salviamo il file nell'altra cartella
						try
						{
							// A failed snapshot copy is only traced as a warning, and pruning is
							// still queued for the folder.
							File.Copy(_documentName, fullname, true);
						}
						catch (Exception exx)
						{
							using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
							{
								tc.TraceError(exx, System.Diagnostics.TraceEventType.Warning);
							}
						}

                        // Pruning runs on a thread-pool thread after this method returns. It reads
                        // sevendays and keepminimumfilesbackup as they are when it runs.
                        System.Threading.ThreadPool.QueueUserWorkItem(deleteoldthreads, System.IO.Path.GetDirectoryName(fullname));
					}
                    else
                    {
                        using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
                        {
                            tc.TraceMessage("Server Key non esiste", System.Diagnostics.TraceEventType.Information);
                        }
                    }
					}
				}
			}
			catch (Exception ex)
			{
				using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
				}
			}
		}

        /// <summary>
        /// Sorts the array in place with the default string comparer and returns the same array. A
        /// null array passes through unchanged.
        /// </summary>
        private string[] Sorted(string[] a)
        {
            if (a != null)
                Array.Sort(a);
            return a;

        }

        /// <summary>
        /// All errors are swallowed. A failed delete skips that file, and a failed listing is
        /// traced as a warning.
        /// </summary>
        private void deleteoldthreads(object srvfolder)
        {
            try
            {
                // Files are sorted by name. For timestamped snapshot names this puts the oldest
                // first, so those are the first ones deleted.
                string[] files = Sorted(System.IO.Directory.GetFiles((string)srvfolder));

				DateTime oggi = DateTime.Today;
				oggi = new System.DateTime(oggi.Year, oggi.Month, oggi.Day);

				// Nothing is pruned unless the folder holds more than keepminimumfilesbackup
				// files.
				if (files.Length > keepminimumfilesbackup)
				{
					foreach (string mfile in files)
					{
                        // The last-write date is shifted by sevendays and cut to a date. With
                        // sevendays 5, a file last written on day 1 maps to day 6. On day 7, days
                        // is 1 and the file is deleted; on day 6, days is 0 and it is kept.
                        DateTime chi = System.IO.File.GetLastWriteTime(mfile).AddDays(sevendays);

                        chi = new System.DateTime(chi.Year, chi.Month, chi.Day);
						int days = (oggi - chi).Days;
						
						// older than X days
						if (days > 0)
						{
							try
							{
								// The folder is listed again before each delete, and deleting
								// stops once the count is at the minimum. With a minimum of 10 and
								// 12 old files, only the two first in sort order are removed.
								if (System.IO.Directory.GetFiles((string)srvfolder).Length <= keepminimumfilesbackup)
								{
									break;
								}

								System.IO.File.Delete(mfile);
							}
							catch (Exception)
							{ }
						}
					}
				}
            }
            catch (Exception exx) { using (var tc = new VALLAREX.Utils.Trace.TraceContext()) { try { tc.TraceError(exx, System.Diagnostics.TraceEventType.Warning); } catch (Exception) { } } }
        }

        private string dtbstringfilename()
        {
            // Local time to the second, for example a time of 14:05:09 gives the part _140509. Two
            // snapshots in the same second get the same name, and the later File.Copy overwrites
            // the earlier one.
            return "wkisuite.config.xml_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bck";
        }


		/// <summary>
		/// Salva sul file di configurazione.
		/// </summary>
		/// <returns></returns>
		public bool SaveDocument()
		{
			using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
			{
				bool ret = true;

				try
				{
                    // The lock orders saves with any other code that locks the same static object.
                    lock (VALLAREX.Configuration.VALLAREXConfigStorage._lockObject2)
                    {

                        tc.TraceMessage("Save OuterXml=" + _XMLDom.OuterXml);

                        // If this Save throws, the .bck file is not written and m_LastWriteTime
                        // keeps its old value.
                        _XMLDom.Save(_documentName);

                        if (File.Exists(_documentName + ".enablebck"))
                        {
                            // The backup copy is written only when the .enablebck marker exists
                            // and the root has children. A failed backup write is traced but does
                            // not turn the result to false.
                            try
                            {
                                // n.b.
                                if (_XMLDom.DocumentElement != null
                                    && _XMLDom.DocumentElement.ChildNodes.Count != 0)
                                {
                                    // save also backup if the xml is well formed
                                    _XMLDom.Save(_documentName + ".bck");
                                }
                            }
                            catch (Exception exx) { tc.TraceError(exx, System.Diagnostics.TraceEventType.Error); }
                        }

                        m_LastWriteTime = System.IO.File.GetLastWriteTime(_documentName);
                    }
				}
				catch( Exception ex) 
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Error);

					// Only the message and source are updated; errorCode keeps the value an
					// earlier call left there.
					_errorRT.errorMessage = ex.ToString();
					_errorRT.errorSource = ex.Source;
					ret =  false;
				}
				return ret;
			}
		}

		/// <summary>
		/// Writes the tree to another path without the lock. It does not change _documentName,
		/// m_LastWriteTime or any .bck file. An XmlException also records its line and position in
		/// errorRT.
		/// </summary>
		public bool SaveDocumentAs(string documentName )
		{
			bool ret =  true;
			try{
				_XMLDom.Save(documentName);
			}
			catch(XmlException xe) {
				_errorRT.errorMessage = xe.ToString();
				_errorRT.errorSource = xe.Source;
				_errorRT.errorLineNumber = xe.LineNumber;
				_errorRT.errorLinePosition = xe.LinePosition;
				ret =  false;
			}
			catch( Exception exc) {
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				ret =  false;
			}
			return ret;
		}
		
		/// <summary>
		/// The empty parameters choose what is removed: an empty section deletes the product, an
		/// empty key deletes the section, an empty attribute deletes the key, and otherwise the
		/// matching Attribute element is deleted. Only the first match is removed. Any exception,
		/// such as an element without a name attribute, makes the result false.
		/// </summary>
		public bool DeleteNode( string lpProductName, string lpSectionName,
			string lpKeyName, string lpAttributeName )
		{
			try
			{
				for(int iroot=0; iroot <= _XMLDom.ChildNodes.Count -1;iroot ++)
				{
					XmlNode xnRoot = _XMLDom.ChildNodes[iroot];
					if( xnRoot.Name == XML_ROOT  ) {
						if( (lpProductName.Trim()) == "" )  // senza prodotto non si va avanti
							return false;

						for(int iproduct=0;iproduct <= xnRoot.ChildNodes.Count -1;iproduct ++)
						{
							XmlNode xnProduct = xnRoot.ChildNodes[iproduct];

							// Elements with no children are skipped at the product, section and
							// key levels, so an empty element can never be matched or deleted
							// here.
							if( xnProduct.HasChildNodes ) {
								if( xnProduct.Attributes.GetNamedItem(LC_NAME).Value.ToUpper()  == lpProductName.ToUpper() ) {
									if( (lpSectionName.ToString() ).Trim() == "" ) {
										string lpSearchString = "/VallarexConfig/Product[@name='" + lpProductName + "']";
										// The loop matches names case-insensitively, but this
										// XPath compares the name with its exact case. A null
										// result then throws, and the catch returns false.
										xnProduct = _XMLDom.SelectSingleNode(lpSearchString);
										xnProduct.ParentNode.RemoveChild(xnProduct);
										this.SaveDocument();
										return true;
									}
									for(int isection=0; isection <=  xnProduct.ChildNodes.Count -1;isection ++)
									{
										XmlNode xnSection = xnProduct.ChildNodes[isection];

										if( xnSection.HasChildNodes && xnSection.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpSectionName.ToUpper() ) {
											if( (lpKeyName.Trim()) == "" ) {
												string lpstring = "Section[@name='" + lpSectionName + "']";
												xnSection = xnProduct.SelectSingleNode(lpstring);
												xnSection.ParentNode.RemoveChild(xnSection);
												this.SaveDocument();
												return true;
											}
											for(int ikey=0; ikey <= xnSection.ChildNodes.Count -1;ikey ++)
											{
												XmlNode xnKey = xnSection.ChildNodes[ikey];
													
												if( xnKey.HasChildNodes && xnKey.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == lpKeyName.ToUpper() ) {

													if( (lpAttributeName.Trim()) == "" ) {
														string lpstring = "Key[@name='" + lpKeyName + "']";
												
														xnKey = xnSection.SelectSingleNode(lpstring);
														xnKey.ParentNode.RemoveChild(xnKey);
														this.SaveDocument();
														return true;
													}
													
													// An Attribute element matches when any of its
													// attributes is called name and has the requested
													// value.
													for(int iattribute=0;iattribute <= xnKey.ChildNodes.Count -1;iattribute ++)
													{
														if( xnKey.ChildNodes[iattribute].Name.ToUpper() == LC_ATTRIBUTE.ToUpper() ) {
															for(int i=0; i <= xnKey.ChildNodes[iattribute].Attributes.Count -1;i++)
															{
																if( xnKey.ChildNodes[iattribute].Attributes[i].Value.ToUpper() == lpAttributeName.ToUpper() &&
																	xnKey.ChildNodes[iattribute].Attributes[i].Name.ToUpper() == LC_NAME.ToUpper() ) {
																	xnKey.ChildNodes[iattribute].ParentNode.RemoveChild(xnKey.ChildNodes[iattribute]);
																	// The return value of SaveDocument is not checked,
																	// so the result is true even when the write to disk
																	// fails.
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
			}			
			catch(Exception) 
			{}
			return false;
		}



		/// <summary>
		/// Modality 1 reads the value into attributeValue, and modality 2 writes it, creating any
		/// missing Product, Section, Key or Attribute element. Any other modality changes nothing.
		/// The errorCode records the deepest level matched, and that code later chooses which
		/// creation branch runs.
		/// </summary>
		public bool Navigate(int modality, string productName, string sectionName, string keyName, string attributeName, ref string attributeValue)
		{
			XmlNode xnOld = null;
			XmlNode xnProduct = null;
			XmlNode xnSection = null;
			XmlNode xnKey = null;
			bool isKeyInFile = false;
			bool isAttributeValueInFile = false;
			bool ret = false;
			
			// Progression: -3001 means no product, -3002 no section, -3003 no key, -3004 no
			// attribute, -3005 an attribute without a value, and 1 success. For example, a read
			// where the product exists but the section does not returns false with -3002 and the
			// SECTIONKO message.
			_errorRT.errorCode = -3001;
			try{
				for(int iroot=0; iroot < _XMLDom.ChildNodes.Count; iroot ++)
				{
					XmlNode xnRoot = _XMLDom.ChildNodes.Item(iroot);
					if( xnRoot.Name == XML_ROOT  ) {
						for(int iproduct=0;iproduct < xnRoot.ChildNodes.Count; iproduct ++)
						{
							xnProduct = xnRoot.ChildNodes.Item(iproduct);
							if( xnProduct.HasChildNodes && xnProduct.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == productName.ToUpper() ) {
								_errorRT.errorCode = -3002;
								_errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_SECTIONKO;
								for(int isection=0; isection < xnProduct.ChildNodes.Count; isection ++)
								{
									xnSection = xnProduct.ChildNodes.Item(isection);
									if( xnSection.HasChildNodes && xnSection.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == sectionName.ToUpper() ) {
										_errorRT.errorCode = -3003;
										_errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_KEYKO;
										for(int ikey=0; ikey < xnSection.ChildNodes.Count; ikey ++)						
										{
											xnKey = xnSection.ChildNodes.Item(ikey);									
											if( xnKey.HasChildNodes && xnKey.Attributes.GetNamedItem(LC_NAME).Value.ToUpper() == keyName.ToUpper() ) {
												_errorRT.errorCode = -3004;
												_errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEKO;
												for(int iattribute=0;iattribute < xnKey.ChildNodes.Count; iattribute ++)
												{
													if( xnKey.ChildNodes.Item(iattribute).Name.ToUpper() == LC_ATTRIBUTE.ToUpper() ) {
														for(int i=0; i < xnKey.ChildNodes.Item(iattribute).Attributes.Count; i++)
														{
															if( xnKey.ChildNodes.Item(iattribute).Attributes.Item(i).Value.ToUpper() == attributeName.ToUpper() && 
																xnKey.ChildNodes.Item(iattribute).Attributes.Item(i).Name.ToUpper() == LC_NAME.ToUpper() 
																) {
																_errorRT.errorCode = -3005;
																_errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_ATTRIBUTEVALUEKO;
																isKeyInFile = true;
																// An Attribute element without a value attribute is
																// kept in xnOld, so a write can add the value to it
																// instead of adding a second Attribute element.
																if( xnKey.ChildNodes.Item(iattribute).Attributes.GetNamedItem(LC_VALUE) != null ) {
																	isAttributeValueInFile = true;
																}
																else {
																	xnOld = xnKey.ChildNodes.Item(iattribute);
																}
															}
															if( isKeyInFile ) {
																if( isAttributeValueInFile ) {
																	_errorRT.errorCode = 1;
																	_errorRT.errorMessage = Locale.WKICONFIGSTORAGE_MSG_NOERRORS;
																	// A read overwrites attributeValue only on success;
																	// on failure the caller's value is left as it was.
																	if( modality == 1 )
																		attributeValue =  xnKey.ChildNodes.Item(iattribute).Attributes.GetNamedItem(LC_VALUE).Value;
																	if( modality == 2 ) {																		
																		xnKey.ChildNodes.Item(iattribute).Attributes.GetNamedItem(LC_VALUE).Value = attributeValue;
																		this.SaveDocument();
																	}
																	ret = true;
																	return ret;
																}
															}
														}
													}
												}
												//Attribute/value non trovato, lo creo se l'operativita' e' insert
												if( (_errorRT.errorCode == -3004 || _errorRT.errorCode == -3005) ) {
													// This runs inside the loop iteration of the matched
													// key, so creation happens under the first key with
													// a matching name. With -3004, a new Attribute
													// element with name and value is appended; with
													// -3005, only the value attribute is added to the
													// existing element.
													if( modality == 2 ) {
														if( !isKeyInFile ) {
															xnOld = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
															XmlAttribute xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
															xml3Intestazione.Value = attributeName;
															xnOld.Attributes.SetNamedItem(xml3Intestazione);
														}
														if( !isKeyInFile || !isAttributeValueInFile ) {
															XmlAttribute xml3Intestazione = _XMLDom.CreateAttribute(LC_VALUE);
															xml3Intestazione.Value = attributeValue;
															xnOld.Attributes.SetNamedItem(xml3Intestazione);
														}
														if( !isKeyInFile ) {
															xnKey.AppendChild(xnOld);
														}
														this.SaveDocument();
														ret = true;
														return ret;
													}
												}
											}
										}
										//Key non trovata, la creo
										if( _errorRT.errorCode == -3003 ) {
											// A missing key is created together with its Attribute
											// element, under the matched section, and saved.
											if( modality == 2 ) {
												xnKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
												XmlAttribute xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
												xml3Intestazione.Value =keyName;
												xnKey.Attributes.SetNamedItem(xml3Intestazione);
												xnSection.AppendChild(xnKey);
						
												XmlNode xnAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
												xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
												xml3Intestazione.Value = attributeName;
												xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
												xml3Intestazione = _XMLDom.CreateAttribute(LC_VALUE);
												xml3Intestazione.Value = attributeValue;
												xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
												xnKey.AppendChild(xnAttribute);
												this.SaveDocument();
												ret = true;
												return ret;
											}
										}
									}
								}
								// Reached after every section of the matched product was checked
								// with no match. A write then creates the section, key and
								// attribute in one step.
								if( _errorRT.errorCode == -3002 ) {
									if( modality == 2 ) {
										xnSection = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
										XmlAttribute xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
										xml3Intestazione.Value = sectionName;
										xnSection.Attributes.SetNamedItem(xml3Intestazione);
										xnProduct.AppendChild(xnSection);

										xnKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
										xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
										xml3Intestazione.Value = keyName;
										xnKey.Attributes.SetNamedItem(xml3Intestazione);
										xnSection.AppendChild(xnKey);

										XmlNode xnAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
										xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
										xml3Intestazione.Value = attributeName;
										xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
										xml3Intestazione = _XMLDom.CreateAttribute(LC_VALUE);
										xml3Intestazione.Value = attributeValue;
										xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
										xnKey.AppendChild(xnAttribute);
										this.SaveDocument();
										ret = true;
										return ret;
									}
								}
							}
						}
						// Only a document whose root element is named VallarexConfig can receive a
						// new product. Any other root leaves the result false.
						if( _errorRT.errorCode == -3001 ) {
							// Builds the full Product, Section, Key and Attribute chain under the
							// first root element, then saves. As in the other creation branches,
							// the result is true whatever SaveDocument reports.
							if( modality == 2 ) {
								xnProduct = _XMLDom.CreateNode(XmlNodeType.Element, LC_PRODUCT, "");
								XmlAttribute xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
								xml3Intestazione.Value = productName;
								xnProduct.Attributes.SetNamedItem(xml3Intestazione);
								xnRoot.AppendChild(xnProduct);

								xnSection = _XMLDom.CreateNode(XmlNodeType.Element, LC_SECTION, "");
								xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
								xml3Intestazione.Value = sectionName;
								xnSection.Attributes.SetNamedItem(xml3Intestazione);
								xnProduct.AppendChild(xnSection);

								xnKey = _XMLDom.CreateNode(XmlNodeType.Element, LC_KEY, "");
								xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
								xml3Intestazione.Value = keyName;
								xnKey.Attributes.SetNamedItem(xml3Intestazione);
								xnSection.AppendChild(xnKey);

								XmlNode xnAttribute = _XMLDom.CreateNode(XmlNodeType.Element, LC_ATTRIBUTE, "");
								xml3Intestazione = _XMLDom.CreateAttribute(LC_NAME);
								xml3Intestazione.Value = attributeName;
								xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
								xml3Intestazione = _XMLDom.CreateAttribute(LC_VALUE);
								xml3Intestazione.Value = attributeValue;
								xnAttribute.Attributes.SetNamedItem(xml3Intestazione);
								xnKey.AppendChild(xnAttribute);
								this.SaveDocument();
								ret = true;
								return ret;
							}
						}
					}
				}
			}
			catch(XmlException xe) {
				// Exceptions, such as an element without a name attribute, leave errorCode at the
				// level reached and put the exception text in errorMessage.
				_errorRT.errorMessage = xe.ToString();
				_errorRT.errorSource = xe.Source;
				_errorRT.errorLineNumber = xe.LineNumber;
				_errorRT.errorLinePosition = xe.LinePosition;
				ret =  false;
			}
			catch( Exception exc) {
				_errorRT.errorMessage = exc.ToString();
				_errorRT.errorSource = exc.Source;
				ret =  false;
			}
			return ret;
		}
	}
	/// <summary>
	/// A mutable record of the last error. LayerXML reuses one instance, so each field keeps its
	/// value until a later call overwrites it. The integer fields start at zero and the string
	/// fields start empty.
	/// </summary>
	public class RTError {
		int _errorCode;
		int _errorLineNumber;
		int _errorLinePosition;
		string _debugParam = "";
		string _errorModule = "";
		string _errorProcedure="";
		string _errorMessage="";
		string _errorSource="";

		public RTError()
		{}
		public string debugParam{
			get{
				return _debugParam;
			}
			set{
				_debugParam = value;
			}
		}
		public string errorModule{
			get{
				return _errorModule;
			}
			set{
				_errorModule = value;
			}
		}
		public string errorProcedure{
			get{
				return _errorProcedure;
			}
			set{
				_errorProcedure = value;
			}
		}
		public string errorMessage{
			get{
				return _errorMessage;
			}
			set{
				_errorMessage = value;
			}
		}
		public string errorSource{
			get{
				return _errorSource;
			}
			set{
				_errorSource = value;
			}
		}
		public int errorCode{
			get{
				return _errorCode;
			}
			set{
				_errorCode = value;
			}
		}
		public int errorLineNumber{
			get{
				return _errorLineNumber;
			}
			set{
				_errorLineNumber = value;
			}
		}
		public int errorLinePosition{
			get{
				return _errorLinePosition;
			}
			set{
				_errorLinePosition = value;
			}
		}
	}
	
	
	public static class WSIOTempManager
	{
		public const string SCHEMA_FILE_NAME = "WKISCHEMA";
		public const string CONFIG_FILE_NAME  = "WKICONFIG";

		public  const string VALLAREX_SUITE_JALDAREL = @"Software\Solritia Dalnovik Italia\SuiteJaldarel";

		
		public static string GetRootSupportPath()
		{
			return VALLAREX.Utils.Env.PreparePath(new string[] { GetRootTempPath (), "support" });
		}

		public static string GetRootTempPath()
		{
			return pf_GetTempPath(false);
		}

		public static string GetTempPath()
		{
			return pf_GetTempPath(true);
		}


		/// <summary>
		/// Builds the WSIOTEMP path under the drive root, optionally with the user name added, and
		/// tries to create the folder. A failure to create it is only printed to the console, and
		/// the path is still returned.
		/// </summary>
		static string pf_GetTempPath(bool p_AddUserNameInPath)
		{
			string retPath = 
				string.Empty;
			
			// The root of the system directory, for example C:\, with the temp path as the
			// fallback when the system directory is empty.
			string rootPath =
				Path.GetPathRoot(System.Environment.SystemDirectory.Length > 0 ? System.Environment.SystemDirectory : Path.GetTempPath());
			
			bool isWinVistaOrWin7 = false;
			System.OperatingSystem osInfo = System.Environment.OSVersion;
			if (osInfo.Platform == PlatformID.Win32NT)
			{
				OSVersionInfoEx osVersionInfoEx = OSInfo.GetWinOS();

				// The flag is set for NT version 5.1, and for 6.0 or 6.1 when the product type is
				// a workstation.
				if ((osVersionInfoEx.dwMajorVersion == 5 
						 && osVersionInfoEx.dwMinorVersion == 1) 
					 || 
						(((osVersionInfoEx.dwMajorVersion == 6 
						 && osVersionInfoEx.dwMinorVersion == 0 
						 && osVersionInfoEx.wProductType == OSVersionInfoEx.VER_NT_WORKSTATION)
						|| 
                        (osVersionInfoEx.dwMajorVersion == 6
                         && osVersionInfoEx.dwMinorVersion == 1
                         && osVersionInfoEx.wProductType == OSVersionInfoEx.VER_NT_WORKSTATION)
                        )
                       ))
				{
					isWinVistaOrWin7 = true;
				} 
			}

			try
			{
				// When the version flag is set, the user name is left out even if the caller asked
				// for it, so GetTempPath then returns the same folder as GetRootTempPath.
				if (isWinVistaOrWin7 || !p_AddUserNameInPath)
				{
					retPath = VALLAREX.Utils.SaaSConfig.ResolveDirForWSIOTEMP(rootPath + @"WSIOTEMP");
				}
				else // su win XP
				{
					retPath = VALLAREX.Utils.SaaSConfig.ResolveDirForWSIOTEMP(rootPath + @"WSIOTEMP") + @"\" + System.Environment.UserName;
				}
			}
			catch
			{
				// An exception in either branch falls back to the resolved folder without the user
				// name.
				retPath = VALLAREX.Utils.SaaSConfig.ResolveDirForWSIOTEMP(rootPath + @"WSIOTEMP"); // default path
			}


			if (!Directory.Exists(retPath ))
			{
				try
				{
					Directory.CreateDirectory(retPath);
				}
				catch(Exception ex)
				{
					// The message template receives the path as {0} and the full exception text as
					// {1}.
					string str =
						string.Format (Locale.WKICONFIGSTORAGE_MSG_ERRCREATEFOLDER,
							retPath, ex.ToString()
						);

					System.Console.WriteLine(str);
				}
			}

			return retPath;
		}


		public static string GetConfigDirectory()
		{
			// Takes the folder part of the registry path returned by GetConfigFullPath.
			return Path.GetDirectoryName(GetConfigFullPath());
		}

		/// <summary>
		/// Reads the WKICONFIG value under HKLM\Software\Solritia Dalnovik Italia\SuiteJaldarel. It returns an
		/// empty string when the key or value is missing or the read fails, so GetConfigDirectory
		/// then gets an empty string.
		/// </summary>
		public static string GetConfigFullPath()
		{
			string configPath = string.Empty;
			
			try
			{
				using (Microsoft.Win32.RegistryKey keyLocalMachine = Microsoft.Win32.Registry.LocalMachine)
				{
					using (Microsoft.Win32.RegistryKey subKeySetupSO = keyLocalMachine.OpenSubKey(VALLAREX_SUITE_JALDAREL ))
					{
						if (subKeySetupSO != null)
						{
							object subkeyValue = subKeySetupSO.GetValue(CONFIG_FILE_NAME);
							if (subkeyValue != null)
							{
								// ToString turns a non-string registry value, such as a number,
								// into its text form.
								configPath = subkeyValue.ToString();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				using (VALLAREX.Utils.Trace.TraceContext tc = new VALLAREX.Utils.Trace.TraceContext())
				{
					tc.TraceError(ex, System.Diagnostics.TraceEventType.Error);
				}
			}
			
			return configPath;
		}

	}
}
