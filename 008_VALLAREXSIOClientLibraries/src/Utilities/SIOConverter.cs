/*
 * Turns fixed-width text records into XML and typed arrays. ConvertLimboFile reads a file of
 * 180-byte records into a limbo XML document of menus and items, using CreateXmlDocument for the
 * root and CreateMnemonic for accelerator letters. It skips all work when CheckSumEquals finds the
 * existing XML already carries the same checksum. ConvertStateQuadriList and
 * ConvertLimboChangesList each cut a byte array into 4-character entries. The entries become
 * StateQuadro and LimboChanges objects.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	public class SIOConverter
	{
		// costanti per la creazione del file xml
		private const string LIMBO_NODE = "limbo";
		private const string LIMBO_CHKSUM_KEY = "checksum";
		private const string LIMBO_TOP_KEY = "top";
		private const string LIMBO_LEFT_KEY = "left";
		private const string LIMBO_WIDTH_KEY = "width";
		private const string LIMBO_HEIGHT_KEY = "height";
		private const string MENU_NODE = "menu";
		private const string ITEM_NODE = "item";
		private const string MENU_KEY = "key";
		private const string MENU_RESULT = "result";
		private const string MENU_TEXT = "text";
		private const string MENU_ENABLED = "enabled";
		private const string MENU_VISIBLE = "visible";
		private const string ITEM_BUTTON = "button";
		private const string ITEM_BUTTON_POS = "index";
		private	const string ITEM_PROGRAM = "application";
		/// <summary>
		/// Each read takes one record of this many bytes, and every offset used below is a position
		/// inside one record.
		/// </summary>
		private const int LIMBO_RECORD_SIZE = 180;
		/// <summary>
		/// Serves both as the byte offset of the height field in the first record and as the lowest
		/// button number that gets an application attribute.
		/// </summary>
		private const int EXTRA_BUTTON = 51;
		/// <summary>
		/// Items whose button number is at least this value are still tagged as buttons but marked
		/// invisible.
		/// </summary>
		private const int EXTRA_BUTTON_ONLY = 81;

		/// <summary>
		/// Throws when the source file is missing, returns without writing when the XML matches the
		/// checksum, and otherwise rewrites the XML at pPathFileXML.
		/// </summary>
		public static void ConvertLimboFile(string sPathFile,string pPathFileXML, byte[] pCheckSum) 
		{
			XmlDocument xmldoc = null;
			// The list starts with V, C, D, F and A so no menu gets those letters, and
			// CreateMnemonic adds each letter it picks so later menus choose different ones.
			ArrayList tmpList = new ArrayList();
			tmpList.AddRange(new string[]{"V", "C", "D", "F", "A"});
			// inizializzo l'oggetto per la codifica
			UTF8Encoding encoder = new UTF8Encoding(true);
			// converto il binario passato come parametro in stringa
			string strCheckSum = string.Empty;
			
			if (File.Exists(sPathFile)) 
			{
				strCheckSum = encoder.GetString(pCheckSum);

				// verifico che il file xml non esista oppure che esista e che abbia un attributo di check sum diverso
				if (!File.Exists(pPathFileXML) || !CheckSumEquals(pPathFileXML, strCheckSum) ) 
				{
					xmldoc = CreateXmlDocument(strCheckSum);
				} 
				else 
				{
					return;	
				}
				#region ciclo di definizione dei menu'
				// A parse error in any record propagates after the finally block closes the file,
				// so no XML is saved in that case.
				FileStream sFile = File.OpenRead(sPathFile);
				try
				{
				byte[] buffer = new byte[LIMBO_RECORD_SIZE];

				// The first record holds the window geometry and the first menu; an empty file
				// still yields a saved document with only the root and its checksum.
				if (sFile.Read(buffer,0,LIMBO_RECORD_SIZE)>0) 
				{
					// LastChild is the limbo root, because CreateXmlDocument appends the
					// declaration first and the root second.
					XmlNode limboNode = xmldoc.LastChild;

					XmlAttribute left;
					XmlAttribute top;
					XmlAttribute width;
					XmlAttribute height;
					left = xmldoc.CreateAttribute(LIMBO_LEFT_KEY);
					left.Value = int.Parse(encoder.GetString(buffer, 45, 2)).ToString();
					top = xmldoc.CreateAttribute(LIMBO_TOP_KEY);
					// The stored top value is shifted by 2, e.g. "10" becomes "12".
					top.Value = (int.Parse(encoder.GetString(buffer, 47, 2))+2).ToString();
					width = xmldoc.CreateAttribute(LIMBO_WIDTH_KEY);
					width.Value = int.Parse(encoder.GetString(buffer, 49, 2)).ToString();
					height = xmldoc.CreateAttribute(LIMBO_HEIGHT_KEY);
					height.Value = int.Parse(encoder.GetString(buffer, EXTRA_BUTTON, 2)).ToString();
					// These 8 characters become the application attribute of extra buttons,
					// uppercased and trimmed.
					string sLimbo = encoder.GetString(buffer, 53, 8);

					limboNode.Attributes.Append(left);
					limboNode.Attributes.Append(top);
					limboNode.Attributes.Append(width);
					limboNode.Attributes.Append(height);
					
					// cmenu is the current menu number: later records with the same or a lower
					// number become items, and a higher number starts a new menu.
					int cmenu = Int32.Parse(encoder.GetString(buffer, 0, 2));
					XmlElement menu = xmldoc.CreateElement(MENU_NODE);
					XmlAttribute key = xmldoc.CreateAttribute(MENU_KEY);
					key.Value = cmenu.ToString();
					XmlAttribute result = xmldoc.CreateAttribute(MENU_RESULT);
					result.Value = "";
					XmlAttribute text = xmldoc.CreateAttribute(MENU_TEXT);
					text.Value = CreateMnemonic(encoder.GetString(buffer, 15, 30).Trim(), tmpList);
					XmlAttribute visible = xmldoc.CreateAttribute(MENU_VISIBLE);
					visible.Value = true.ToString();
					XmlAttribute enabled = xmldoc.CreateAttribute(MENU_ENABLED);
					enabled.Value = true.ToString();
					menu.Attributes.Append(key);
					menu.Attributes.Append(result);
					menu.Attributes.Append(text);
					menu.Attributes.Append(visible);
					menu.Attributes.Append(enabled);
					limboNode.AppendChild(menu);

					while (sFile.Read(buffer, 0, LIMBO_RECORD_SIZE) > 0) 
					{
						// Records with G at offset 39 are skipped entirely.
						if (encoder.GetString(buffer, 39, 1) != "G") 
						{
							if (cmenu >= Int32.Parse(encoder.GetString(buffer, 0, 2))) 
							{
								// Only records with N at offset 40 and something other than D at
								// offset 8 become items, and only S at offset 8 makes them
								// enabled.
								if (encoder.GetString(buffer, 40, 1) == "N" && encoder.GetString(buffer, 8, 1) != "D") 
								{
									XmlElement item = xmldoc.CreateElement(ITEM_NODE);
									key = xmldoc.CreateAttribute(MENU_KEY);
									// Parsing drops leading zeros, so "07" is stored as "7".
									key.Value = Int32.Parse(encoder.GetString(buffer, 4, 2)).ToString();
									result = xmldoc.CreateAttribute(MENU_RESULT);
									// The raw two characters are kept and reused as the button
									// attribute value.
									result.Value = encoder.GetString(buffer, 6, 2);
									text = xmldoc.CreateAttribute(MENU_TEXT);
									text.Value = encoder.GetString(buffer, 9, 30).Trim();
									visible = xmldoc.CreateAttribute(MENU_VISIBLE);
									visible.Value = true.ToString();
									enabled = xmldoc.CreateAttribute(MENU_ENABLED);
									enabled.Value = (encoder.GetString(buffer, 8, 1) == "S").ToString();
									item.Attributes.Append(key);
									item.Attributes.Append(result);
									item.Attributes.Append(text);
									item.Attributes.Append(visible);
									item.Attributes.Append(enabled);
									int button;
									try 
									{
										// Non-numeric text such as blanks falls to 0, which means
										// no button.
										button = Int32.Parse(encoder.GetString(buffer, 177, 2));
									}
									catch 
									{
										button = 0;
									}
									if (button > 0) 
									{
										XmlAttribute bnt = xmldoc.CreateAttribute(ITEM_BUTTON);
										bnt.Value = result.Value;
										XmlAttribute bntPos = xmldoc.CreateAttribute(ITEM_BUTTON_POS);
										bntPos.Value = button.ToString().Trim();
										item.Attributes.Append(bnt);
										item.Attributes.Append(bntPos);
										// For example, button 60 gets an application attribute,
										// while 85 gets none and is hidden.
										if (button>=EXTRA_BUTTON && button<EXTRA_BUTTON_ONLY) 
										{
											XmlAttribute appKey = xmldoc.CreateAttribute(ITEM_PROGRAM);
											// Only this fixed title takes its application name
											// from offset 41; all other items use the limbo name
											// read from the first record.
											if (encoder.GetString(buffer, 9, 23) == "Guida Operativa Fiscale") 
											{
												appKey.Value = encoder.GetString(buffer, 41, 8);
											} 
											else 
											{
												appKey.Value = sLimbo.Trim().ToUpper();
											}
											item.Attributes.Append(appKey);
										}
										if (button >= EXTRA_BUTTON_ONLY) 
										{
											// The visible attribute is already appended, so
											// changing its value updates the item.
											visible.Value = false.ToString();
										}
									} 

									// A zero at bytes 2-3 appends the item to the current menu in
									// file order.
									if (Int32.Parse(encoder.GetString(buffer, 2, 2)) == 0) 
									{
										menu.AppendChild(item);
									} 
									else 
									{
										int subMenuKey = Int32.Parse(encoder.GetString(buffer, 0, 2));
										int subKey = Int32.Parse(encoder.GetString(buffer, 2, 2));
										XmlElement searchedNode = null;
										XmlNodeList childs = null;
										
										// Reassigning menu here also redirects later zero-position
										// items to the found menu until a new menu starts; if no
										// key matches, menu is left unchanged.
										if (Int32.Parse(menu.Attributes[MENU_KEY].Value) != subMenuKey) 
										{
											childs = limboNode.ChildNodes;
											foreach(XmlNode child in childs) 
											{
												if (Int32.Parse(child.Attributes[MENU_KEY].Value) == subMenuKey) 
												{
													menu = (XmlElement) child;
													break;
												}
											}
										}
										// Inserting before the first child with a larger key keeps
										// keys ascending, e.g. children 2, 5 and 9 with subKey 6
										// put the item before 9.
										childs = menu.ChildNodes;
										foreach(XmlNode child in childs) 
										{
											if (Int32.Parse(child.Attributes[MENU_KEY].Value) > subKey) 
											{
												searchedNode = (XmlElement) child;
												break;
											}
										}

										// The item's key becomes the position from bytes 2-3
										// instead of the value from bytes 4-5.
										key.Value = subKey.ToString();
										if (searchedNode != null) 
										{
											menu.InsertBefore(item, searchedNode);
										} 
										else 
										{
											menu.AppendChild(item);
										}
									}
								}
							} 
							else 
							{
								// A higher record number opens a new menu with the same attribute
								// set as the first one.
								cmenu = Int32.Parse(encoder.GetString(buffer, 0, 2));
								menu = xmldoc.CreateElement(MENU_NODE);
								key = xmldoc.CreateAttribute(MENU_KEY);
								key.Value = cmenu.ToString();
								result = xmldoc.CreateAttribute(MENU_RESULT);
								result.Value = "";
								text = xmldoc.CreateAttribute(MENU_TEXT);
								text.Value = CreateMnemonic(encoder.GetString(buffer, 15, 30).Trim(), tmpList);
								visible = xmldoc.CreateAttribute(MENU_VISIBLE);
								visible.Value = true.ToString();
								enabled = xmldoc.CreateAttribute(MENU_ENABLED);
								enabled.Value = true.ToString();
								menu.Attributes.Append(key);
								menu.Attributes.Append(result);
								menu.Attributes.Append(text);
								menu.Attributes.Append(visible);
								menu.Attributes.Append(enabled);
								limboNode.AppendChild(menu);
							}
						}
					}
				}
				}
				finally
				{
					sFile.Close();
				}
				#endregion
				Directory.CreateDirectory(Path.GetDirectoryName(pPathFileXML));
				xmldoc.Save(pPathFileXML);
			} 
			else 
			{
				throw new Exception("SIOLimbo non definito: "+sPathFile);
			}
		}

		/// <summary>
		/// Null input gives an empty array; a length that isn't a multiple of 4 makes GetString
		/// throw on the last partial slot.
		/// </summary>
		public static StateQuadro[] ConvertStateQuadriList(byte[] pByteArray) 
		{	
			ArrayList stateQuadri = new ArrayList();
			if (pByteArray != null) 
			{
				int i = 1;
				string tmpData = string.Empty;
				for(int j = 0; j<pByteArray.Length;j = j + 4)
				{	
					tmpData = Encoding.UTF8.GetString(pByteArray,j,4);
					if (tmpData != "    ") 
					{
						StateQuadro sq = new StateQuadro();
						// Id counts blank slots too, so "A01X", "    ", "B02Y" give Ids 1 and 3.
						sq.Id = i;
						// Character 0 is the state, characters 1-2 the number, and character 3 the
						// memorandum.
						sq.State = char.Parse(tmpData.Substring(0,1));
						sq.Number = tmpData.Substring(1,2);
						sq.Memorandum = char.Parse(tmpData.Substring(3,1));
						stateQuadri.Add(sq);
					}
					i++;
				}
			}
			StateQuadro[] result = new StateQuadro[stateQuadri.Count];
			for(int i=0; i < result.Length; i++) 
			{
				result[i] = (StateQuadro) stateQuadri[i];
			}
			return result;
		}

		/// <summary>
		/// Reads 4-character entries from the start until one begins with two blanks, so the array
		/// must contain such an entry or GetString throws at its end.
		/// </summary>
		public static LimboChanges[] ConvertLimboChangesList(byte[] pByteArray) 
		{	
			bool finished = false;
			ArrayList lChanges = new ArrayList();
			string tmpData = string.Empty;
			int offSet = 0;
			while(!finished) 
			{
				tmpData = Encoding.UTF8.GetString(pByteArray, offSet, 4);

				if (tmpData.Substring(0,2) == "  ") 
				{
					break;
				}
				LimboChanges change = new LimboChanges();
				change.Id = tmpData.Substring(0,2);
				// testo se posso modificare il programma: case insensitive
				if (tmpData.Substring(3,1).ToUpper() == "S" && tmpData.Substring(3,1) == " ") 
				{
					change.Disabled = SIOLimboEnabled.None;
				}
				else if (tmpData.Substring(2,1).ToUpper() == "N" && tmpData.Substring(3,1) == " ") 
				{
					change.Disabled = SIOLimboEnabled.Both;
				}
				else if (tmpData.Substring(2,1) == " " && tmpData.Substring(3,1).ToUpper() == "C") 
				{
					change.Disabled = SIOLimboEnabled.Character;
				}
				else if (tmpData.Substring(2,1) == " " && tmpData.Substring(3,1).ToUpper() == "G") 
				{
					change.Disabled = SIOLimboEnabled.Graphic;
				}
				else 
				{
					// Any other flag combination leaves the program fully enabled.
					change.Disabled = SIOLimboEnabled.None;
				}
				lChanges.Add(change);
				offSet += 4;
			}
			return (LimboChanges[]) lChanges.ToArray(typeof(LimboChanges));
		}

		/// <summary>
		/// Builds a declaration followed by a limbo root that carries the checksum attribute, and
		/// ConvertLimboFile fills the root with menus.
		/// </summary>
		private static XmlDocument CreateXmlDocument(string pEncodedCheckSum) 
		{
			XmlDocument document = new XmlDocument();
			XmlNode nodo = document.CreateNode(XmlNodeType.XmlDeclaration, "", "");
			document.AppendChild(nodo);
			
			XmlElement element = document.CreateElement("", LIMBO_NODE, "");
			XmlAttribute checkSum = document.CreateAttribute(LIMBO_CHKSUM_KEY);
			checkSum.Value = pEncodedCheckSum;
			element.Attributes.Append(checkSum);
			document.AppendChild(element);
			return document;
		}

		/// <summary>
		/// Puts &amp; before the first character whose uppercase form isn't listed and records that
		/// letter, e.g. "Carta" skips C and A and gives "Ca&amp;rta". When every letter is taken,
		/// or the text is empty, it returns "".
		/// </summary>
		private static string CreateMnemonic(string pString, ArrayList pMnemonicArray) 
		{
			string result = "";
			for (int i = 0; i<pString.Length; i++) 
			{
				if (!pMnemonicArray.Contains(pString.Substring(i,1).ToUpper())) 
				{
					if (i==0) 
					{
						result = "&" + pString;
					} 
					else 
					{
						result = pString.Substring(0,i) + "&" + pString.Substring(i, pString.Length-i);
					}
					pMnemonicArray.Add(pString.Substring(i,1).ToUpper());
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads only the root element's checksum attribute, and any read or parse error counts as
		/// not equal.
		/// </summary>
		private static bool CheckSumEquals(string pDocPathname, string pCheckSum) 
		{
			bool equal = false;
			XmlTextReader tReader = null;
			try 
			{
				tReader = new XmlTextReader(pDocPathname);
				// A null resolver stops external resources referenced by the document from being
				// fetched.
				tReader.XmlResolver = null;
				tReader.MoveToContent();
				if (tReader.GetAttribute(LIMBO_CHKSUM_KEY) == pCheckSum) 
				{
					equal = true;
				}
			} 
			catch 
			{
				Console.WriteLine("");
			}
			finally 
			{
				if (tReader != null) 
				{
					// The reader is closed here so the file is released before ConvertLimboFile
					// overwrites it.
					tReader.Close();
				}
			}
			return equal;
		}
	}
}
