/*
 * Builds a Windows Forms control tree from an XML layout description and records a field
 * descriptor for each data-bearing control. The constructor can first load logo and text settings
 * from a sisappli.xml file into static fields. It then treats the stream's text as the path of the
 * layout XML, loads it, collects every "Layout" element and calls GetGenericElements. That method
 * walks each element's children in document order, creates one control per GenericElement child,
 * and fills it through ReadCommonProperties, which hands unknown tags to SetNotCommonAttribute
 * (and from there to GetFont or SetImage). Controls are parented by looking up earlier-registered
 * names, so a container must appear in the XML before anything placed inside it.
 */
using System;
using VALLAREX.SIO.Client.Libraries.Utilities;
using System.Collections;

using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using System.Xml;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Log;
using VALLAREX.Windows.Forms;
using VALLAREX.Windows.Common;
using VALLAREX.Configuration;

namespace VALLAREX.SIO.Client.Layout
{
	/// <summary>
	/// Summary description for SispacXmlLayout.
	/// </summary>
	/// 
	#region SispacXmlLayout
	public class SispacXmlLayout :SispacLayout 
	{
		/// <summary>
		/// Layout id that turns on menu-specific behaviour: label texts for lb_jaldarel and
		/// lb_cliente, the configured background image on MAIN_PANEL, and the configured picture on
		/// PICTUREBOX_LOGO.
		/// </summary>
		protected const string FRM_MENUXML = "menuxml.xml";		//SPAC-50
		/// <summary>
		/// Panel name that, only when _id equals FRM_MENUXML, makes the backgroundimage property
		/// take its picture from configuration or _logoSfondo instead of the XML value.
		/// </summary>
		protected const string MAIN_PANEL = "pn_logo";
		/// <summary>
		/// One of three layout ids (with "bpoint.xml" and "csplus.xml") for which the constructor
		/// reads sisappli.xml; SetImage also uses it to choose _logo for the PICTUREBOX_LOGO
		/// picture box.
		/// </summary>
		protected const string FRM_LOGO = "sispac.xml";
		protected const string PICTUREBOX_LOGO = "pb_logo";
		/// <summary>
		/// Image names are static, so when a constructor overwrites them from sisappli.xml, every
		/// later layout in the process sees the new value, not the default shown here.
		/// </summary>
		protected static string _logo = "LogoSispac.jpg";
		protected static string _logoSfondo = "LogoJaldarel.jpg";
		protected static string _logoStudio = "businessman.ico";
	    /// <summary>
	    /// Static texts copied into the lb_jaldarel and lb_cliente labels of the FRM_MENUXML
	    /// layout; they stay empty unless some earlier constructor found the matching keys in
	    /// sisappli.xml.
	    /// </summary>
	    protected static string _jaldarelText = string.Empty;
        protected static string _clientText = string.Empty;

		/// <summary>
		/// Loaded layout document; UpdateSectionList fills _xmlSectionList from it, and
		/// GetGenericElements reads only that list.
		/// </summary>
		protected XmlDocument _xmlDoc = null;
		protected XmlNodeList _xmlSectionList = null;
		/// <summary>
		/// Holds the text read from the constructor stream, which is a file path; it appears only
		/// in the messages of the exceptions thrown when loading or parsing fails.
		/// </summary>
		protected string _currentXmlFile = null;
		/// <summary>
		/// Name-to-control registry rebuilt from scratch by each GetGenericElements call;
		/// containerName lookups read it, so a parent must be registered before its children.
		/// Hashtable.Add throws on a repeated name, which aborts the whole parse.
		/// </summary>
		protected Hashtable _controlsHashtable = null;
		/// <summary>
		/// Set only by a panel element whose externalContainer names a layout that
		/// SispacLayoutManager.GetLayout returns; _externalControl gets the matching controlId at
		/// the same moment.
		/// </summary>
		protected ILayout _externalContainer = null;
		protected string _externalControl = null;
		protected int _currentWidth = 0;
		protected int _currentHeight = 0;
		protected bool _leggiNuovaModalita = true;
		/// <summary>
		/// Assigned by the constructor only when the root control returned by GetGenericElements is
		/// a Form; otherwise it stays null.
		/// </summary>
		protected Form _form = null;
		protected Control _mainContainer = null;
		/// <summary>
		/// Next free slot in _fields; each field-bearing control writes at this index and then
		/// increments it, alongside _numcampi, so the two counts always match.
		/// </summary>
		protected int _indexField = 0;
		/// <summary>
		/// Exposes the registry built by the last GetGenericElements call; the Label,
		/// FieldLabel-only and GridToolbar extra buttons do not all appear here, so callers should
		/// look up only names the parser registers.
		/// </summary>
		public Hashtable ControlsHashtable
		{
			get {return _controlsHashtable;}
		}
		public ILayout ExternalContainer
		{
			get {return _externalContainer;}
			set {_externalContainer = value;}
		}
		public string ExternalControl
		{
			get {return _externalControl;}
			set {_externalControl = value;}
		}
		/// <summary>
		/// Backed by _wScaleFactor, declared further down; field initialisers run before any
		/// constructor body, so the value is 1 until a panel linked to a scaled external layout
		/// sets it to 0.
		/// </summary>
		public float WScaleFactor
		{
			get {return _wScaleFactor;}
			set {_wScaleFactor=value;}
		}
		public float HScaleFactor
		{
			get {return _hScaleFactor;}
			set {_hScaleFactor=value;}
		}
		public int CurrentWidth
		{
			get {return _currentWidth;}
			set {_currentWidth=value;}
		}
		public int CurrentHeight
		{
			get {return _currentHeight;}
			set {_currentHeight=value;}
		}
		/// <summary>
		/// Root control produced by parsing; the constructor stores whatever GetGenericElements
		/// returned, which is null if the XML declares no root-level container.
		/// </summary>
		public Control MainContainer
		{
			get {return _mainContainer;}
			set {_mainContainer=value;}
		}

		/// <summary>
		/// Tag searched by UpdateSectionList; GetElementsByTagName returns every element with this
		/// name at any depth, in document order, so nested Layout elements are parsed too.
		/// </summary>
		protected string _sectionTag = "Layout";
		/// <summary>
		/// Collects labels, link labels, field labels and text boxes placed inside named
		/// containers; after the parse they are brought to front only for layouts whose id starts
		/// with "tss", and the list is then emptied.
		/// </summary>
		protected ArrayList _controlsToAdd = new ArrayList();
        protected float _wScaleFactor = 1F;
		protected float _hScaleFactor = 1F;
        /// <summary>
        /// Default panel replaced by the constructor when the root control is a Panel, including a
        /// FlowLayoutPanel, which derives from Panel.
        /// </summary>
        protected Panel _panel = new Panel();

		/// <summary>
		/// Leaves _xmlDoc and _xmlSectionList null, so GetGenericElements on such an instance fails
		/// until a section list is assigned.
		/// </summary>
		public SispacXmlLayout() {}
		/// <summary>
		/// Crea un layout a partire da un filepath, effettua il parsing e mantiene
		/// le proprietà relative agli elementi che lo compongono
		/// </summary>
		/// <param name="pId">Identificativo univoco del layout</param>
		/// <param name="pStream">Stream del formato</param>
		public SispacXmlLayout(string pProject, string pId, string pVersion, Stream pStream)
		{
			// Stored first because GetGenericElements may overwrite _version and _project from the
			// version and project elements of the XML, and _id decides the logo and menu handling
			// during parsing.
			_project = pProject;
			_id = pId;
			_version = pVersion;
            string sispappli = null;
            string dir = null;
		
			// Only these three ids read sisappli.xml. Candidates are tried in turn:
			// DIR_TEMP_CLI_GRAF followed by "\..\", then DIR_TEMP_CLI_GRAF itself, then PathLocale
			// followed by "\..\bin\". If the variable is unset, GetEnvironmentVariable returns
			// null and the concatenation yields a path that starts with a backslash.
			if(pId.Equals(FRM_LOGO) || pId.Equals("bpoint.xml") || pId.Equals("csplus.xml"))
			{
				// Example: with the variable set to "D:\tmp\graf" the first candidate is
				// "D:\tmp\graf\..\sisappli.xml", which resolves to the parent folder.
				dir = System.Environment.GetEnvironmentVariable ("DIR_TEMP_CLI_GRAF") + "\\..\\";
				sispappli = dir + "sisappli.xml";
                if (!System.IO.File.Exists(sispappli))
                {
                    dir = System.Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + "\\";
                    sispappli = dir + "sisappli.xml";
                }

                if (!System.IO.File.Exists(sispappli))
                {
                    dir = SIOParameter.PathLocale;
                    sispappli = dir + "\\..\\bin\\sisappli.xml";
                }
                
				// When no candidate exists the static logo and text fields keep their defaults, or
				// whatever an earlier instance loaded.
				if (System.IO.File.Exists(sispappli))
				{
					XmlDocument XmlDoc = new XmlDocument();
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched while loading.
					XmlDoc.XmlResolver = null;
					
					try 
					{
						// Any failure while loading or walking the file, such as malformed XML or
						// an unreadable path, is swallowed by the outer catch; values already
						// assigned before the failure remain in place.
						XmlDoc.Load (sispappli);
						// Each direct child of every ConfigurationBody element is matched by
						// lower-cased name; unknown names are ignored, and a later duplicate key
						// overwrites an earlier one.
						XmlNodeList XmlSectionList = XmlDoc.GetElementsByTagName ("ConfigurationBody");
						XmlElement XmlSingleElement = null, XmlSingleElementKey = null;
						XmlNodeList _nodes = null;
						for (int h = 0; h < XmlSectionList.Count; h++) 
						{
							XmlSingleElement = (XmlElement) XmlSectionList.Item(h);
							_nodes = XmlSingleElement.ChildNodes;
							int _count = _nodes.Count;
							for (int k = 0; k < _count ; k++) 
							{
								try 
								{
									// Casting a comment or text node to XmlElement throws; the
									// inner catch skips only that child and the loop continues
									// with the next one.
									XmlSingleElementKey = (XmlElement) _nodes.Item(k);
									switch (XmlSingleElementKey.Name.ToLower()) 
									{
										case "logosispac":
											_logo = XmlSingleElementKey.InnerText;
											break;
										case "logosfondo":
											_logoSfondo = XmlSingleElementKey.InnerText;
											break;
										case "logostudio":
											_logoStudio = XmlSingleElementKey.InnerText;
											break;
										case "testoosra":
											_jaldarelText = XmlSingleElementKey.InnerText;
											break;
										case "testocliente":
											_clientText = XmlSingleElementKey.InnerText;
											break;
										case "informazioni":
											// Informazioni and Prodotti go into SIOParameter,
											// which is shared application state, not into this
											// instance.
											SIOParameter.Informazioni = XmlSingleElementKey.InnerText;
											break;
										case "prodotti":
											SIOParameter.Prodotti = XmlSingleElementKey.InnerText;
											break;
									}
								}
								catch{XmlSingleElementKey = null;}
							}
						}
					}
					catch {}
				}
			}
			
			// The stream must be a MemoryStream or the cast throws. Its bytes are turned into a
			// string with trailing whitespace trimmed, and that string is a file path, not XML:
			// for example, bytes spelling "layouts\form.xml" followed by a newline become
			// "layouts\form.xml", which XmlDocument.Load then opens.
			MemoryStream ms = (MemoryStream)pStream;
			byte [] buffer = Utils.StreamToByteArr(ms);
			string chunk = Utils.BAToString(buffer).TrimEnd();
			
			_xmlDoc = new XmlDocument();
			_xmlDoc.XmlResolver = null;
			_currentXmlFile = chunk;		
            
			try
			{
				// Load(string) reads from the given path; a missing file or malformed XML is
				// rethrown below with the path and the original message, and the original
				// exception is kept as inner.
				_xmlDoc.Load (chunk);
			}
			catch (Exception ex)
			{
				throw new Exception ("Errore nel parsing del formato " + _currentXmlFile + "\n" + ex.Message, ex);
			}
			if (_xmlDoc !=null)
			{
				// UpdateSectionList must run before GetGenericElements, because parsing reads only
				// _xmlSectionList.
				UpdateSectionList (_sectionTag);
			}
			
			//contenitore principale che viene aggiunto alla pagina padre
			Control ctlMainContainer = GetGenericElements();
			
			// è possibile che sia stato definito un panel come contenitore principale
			if(ctlMainContainer is Form)
			{
				// The root may be a Form or Popup, one of the panel kinds, a FlowLayoutPanel or a
				// Menu, depending on which element appeared without containerName last; only Form
				// and Panel roots are also kept in their dedicated fields.
				_form = (Form)ctlMainContainer;
			}
			else if (ctlMainContainer is Panel)
			{
				_panel = (Panel)ctlMainContainer;
			}
			
			// MainContainer is null when no element in the XML became a root.
			_mainContainer = ctlMainContainer;
		}
		/// <summary>
		/// Ritorna la parte di XML che definisce l'esatta configurazione
		/// degli elmenti del Layout. Dentro GenericElement debbono esserci 
		/// SOLO oggetti .Net presenti nel namespace System.Windows.Forms ad esclusione dei controlli MenuStripe che vengono
		/// gestiti altrove.
		/// L'attributo <container> definisce se l'elemento corrente è il contenitore
		/// che deve essere posizionato all'interno della finestra dati o il contenitore 
		/// delle informazioni da visualizzare nella finestra di info
		/// </summary>
		/// <returns>XML</returns>
		/// 
		public Control GetGenericElements()
		{
			// Walks every Layout element and builds controls as a side effect. Local strings such
			// as genericname, rif, layoutId and controlId act as pending state: id, containerName
			// and externalContainer elements fill them, and the next control element consumes
			// them. That is why these elements must come before the control they describe inside a
			// GenericElement.
			XmlElement	xmlSingleElement = null;
			XmlElement	xmlElementAttribute = null;
			XmlNodeList xmlElementAttributes = null;
			XmlElement	xmlSingleElementAttribute = null;

			int			attributesCount;

			// Id of the current Layout, passed to SetLayoutContainer on controls parsed after it;
			// controls seen before any id element receive an empty string.
			string		id = string.Empty;
			string		version = string.Empty;
			string		objectName;
			string		attribute;
			string		project = string.Empty;
			string		genericname = string.Empty;
			// Pending containerName: empty means the control becomes, or is added to, the root;
			// otherwise it names a control already in _controlsHashtable.
			string		rif = string.Empty;
			string		startcol = string.Empty;
			string		startlin = string.Empty;
			string		numcol = string.Empty;
			string		numlin = string.Empty;
		
			string		layoutId = string.Empty;
			string		controlId = string.Empty;
            
			// Each call discards the previous registry and field array. _fields has 6000 slots; a
			// layout with more field-bearing controls hits an index error, which the outer catch
			// rethrows as a parse error.
			_controlsHashtable = new Hashtable();
			_fields = new IField[6000];
			_indexField = 0;

			// Root control. Form, Popup, panel, FlowLayoutPanel and Menu elements without
			// containerName replace it; most other controls without containerName are added to its
			// Controls, so a root element must precede them or the parse fails with a null
			// reference.
			Control			GenericControl = null;
			// Timing and parse messages are written only when SIOParameter.ScriviLog is set; the
			// same Stopwatch is reset for every element.
			Stopwatch			Stopwatch = new System.Diagnostics.Stopwatch();
			Control			singleContainer = null;
			Form			newForm = null;
			Panel		newPanel = null;	
			FlowLayoutPanel		brDummy = null;
			GroupBox		newGroupBox = null;
			Label			newLabel = null;
			VALLAREXLinkLabel		newLinkLabel = null; 
			VALLAREXTextBox		newTextBox = null;
			VALLAREXCheckBox		newCheckBox = null;
			PictureBox		newPictureBox = null;
			VALLAREXButton		newButton = null;
			VALLAREXRadioButton		newRadioButton = null;
			VALLAREXListBox		newListBox = null;
			VALLAREXTabControl	newTabControl = null;
			VALLAREXDataGrid		newDataGrid = null;			
			VALLAREXDataGridView		newDataGridView = null;
			VALLAREXComboBox		newComboBox = null;
			VALLAREXChart		newChart = null;
			WebBrowser		newWebBrowser = null;
			TabPage		newTabPage = null;
			SispacField		newSispacField = null;
			ImageList		il = null;

			// Reset together with _indexField; every field-bearing case increments both, so
			// _numcampi equals the number of descriptors stored in _fields.
			_numcampi = 0;
			try
			{
				for (int j = 0; j < _xmlSectionList.Count; j++)
				{
					xmlSingleElement = (XmlElement) _xmlSectionList.Item(j);
					xmlElementAttributes = xmlSingleElement.ChildNodes;
					attributesCount = xmlElementAttributes.Count;

					for (int k = 0; k < attributesCount ; k++) 
					{
						try
						{
							// Comments and text nodes fail this cast and are skipped through the
							// null check, so they may appear freely between a Layout's direct
							// children.
							xmlSingleElementAttribute = (XmlElement) xmlElementAttributes.Item(k);
						}
						catch
						{
							xmlSingleElementAttribute = null;
						}
                        
						if (xmlSingleElementAttribute != null)
						{
							objectName = xmlSingleElementAttribute.Name;
                            switch (objectName)
                            {
                                case "id":
                                    id = xmlSingleElementAttribute.InnerText;
                                    break;

                                case "version":
                                    version = xmlSingleElementAttribute.InnerText;
                                    // The version text is kept both as a local, used to choose the
                                    // PanelQuadri variant, and in _version; a version element that
                                    // comes after a PanelQuadri does not affect that panel.
                                    _version = version;
                                    break;

                                case "project":
                                    _project = xmlSingleElementAttribute.InnerText;
                                    break;

                                case "SispacLayoutExtension":
                                    // Reads the grid extension: RCTop and RCLeft become zero-based
                                    // and RCWidth and RCHeight are kept as given, with unparsable
                                    // text giving 0. Example: RCTop 5 and RCLeft 1 give _startlin
                                    // 4 and _startcol 0. These values are copied into later
                                    // PanelQuadri and RoundPanel panels, so the extension must
                                    // come first.
                                    for (int l = 0; l < xmlSingleElementAttribute.ChildNodes.Count; l++)
                                    {
                                        // This cast has no local catch, so a comment inside
                                        // SispacLayoutExtension or GenericElement throws here and
                                        // aborts the whole parse through the outer catch.
                                        xmlElementAttribute = (XmlElement)xmlSingleElementAttribute.ChildNodes.Item(l);

                                        objectName = xmlElementAttribute.Name;

                                        switch (objectName)
                                        {
                                            case "RCTop":
                                                startlin = xmlElementAttribute.InnerText;
                                                try
                                                {
                                                    _startlin = int.Parse(startlin) - 1;
                                                }
                                                catch
                                                {
                                                    _startlin = 0;
                                                }
                                                break;

                                            case "RCLeft":
                                                startcol = xmlElementAttribute.InnerText;
                                                try
                                                {
                                                    _startcol = int.Parse(startcol) - 1;
                                                }
                                                catch
                                                {
                                                    _startcol = 0;
                                                }
                                                break;

                                            case "RCWidth":
                                                numcol = xmlElementAttribute.InnerText;
                                                try
                                                {
                                                    _numcol = int.Parse(numcol);
                                                }
                                                catch
                                                {
                                                    _numcol = 0;
                                                }
                                                break;
                                            case "RCHeight":
                                                numlin = xmlElementAttribute.InnerText;
                                                try
                                                {
                                                    _numlin = int.Parse(numlin);
                                                }
                                                catch
                                                {
                                                    _numlin = 0;
                                                }
                                                break;
                                        }
                                    }
                                    // The temporaries are cleared so their text does not leak into
                                    // the next Form or GridToolbar element that reuses them.
                                    startcol = string.Empty;
                                    startlin = string.Empty;
                                    numcol = string.Empty;
                                    numlin = string.Empty;
                                    break;

                                case "GenericElement":
                                    // Each child here either sets pending state (id,
                                    // containerName, externalContainer) or creates a control that
                                    // consumes it, in document order.
                                    for (int l = 0; l < xmlSingleElementAttribute.ChildNodes.Count; l++)
                                    {
                                        xmlElementAttribute = (XmlElement)xmlSingleElementAttribute.ChildNodes.Item(l);
                                        objectName = xmlElementAttribute.Name;

                                        // timer
                                        if (SIOParameter.ScriviLog)
                                        {
                                            Stopwatch.Reset();
                                            Stopwatch.Start();
                                            VALLAREX.SIO.Client.Libraries.Log.SIOLog.WriteMessage("parsing " + objectName);
                                        }


                                        switch (objectName)
										{
                                            case "id":
                                                genericname = (xmlElementAttribute.InnerText);
                                                if (SIOParameter.ScriviLog)
                                                    SIOLog.WriteMessage("id = " + genericname);
                                                break;

                                            case "containerName":
                                                rif = (xmlElementAttribute.InnerText);
                                                break;

                                            // Only layoutId and controlId are read from
                                            // externalContainer; they are consumed by the panel
                                            // cases and cleared by the panel and FlowLayoutPanel
                                            // cases.
                                            case "externalContainer":
                                                for (int m = 0; m < xmlElementAttribute.ChildNodes.Count; m++)
                                                {
                                                    objectName = ((XmlElement)xmlElementAttribute.ChildNodes.Item(m)).Name;
                                                    switch (objectName)
                                                    {
                                                        case "layoutId":
                                                            layoutId = ((XmlElement)xmlElementAttribute.ChildNodes.Item(m)).InnerText;
                                                            break;
                                                        case "controlId":
                                                            controlId = ((XmlElement)xmlElementAttribute.ChildNodes.Item(m)).InnerText;
                                                            break;
                                                    }
                                                }
                                                break;

                                            //FORM
                                            case "Form":
                                            case "Popup":
                                                // A plain Form is always created first; for Popup it
                                                // is disposed and replaced by a PopupForm whose Name
                                                // is fixed to "formModale", while the registry key
                                                // remains the id from the XML.
                                                newForm = new System.Windows.Forms.Form();
                                                if (objectName.Equals("ShadowPanel") || objectName.Equals("Popup"))
                                                {
                                                    newForm.Dispose();
                                                    newForm = new VALLAREX.SIO.Client.Libraries.Windows.Forms.PopupForm();
                                                    newForm.Name = "formModale";
                                                }
                                                else
                                                {
                                                    newForm.Name = genericname;
                                                }
                                                // Defaults are set before the property loop, so a
                                                // text or popuptitle element can still replace the
                                                // blank caption.
                                                newForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                                                newForm.BackColor = SIOParameter.DEFAULT_MAINFORM_BACKCOLOR;
                                                newForm.Text = " ";

                                                // Forms read only x, y, width, height, text,
                                                // popuptitle and enableclosebutton (names compared
                                                // in lower case); ReadCommonProperties is not
                                                // called, so colours, fonts and other tags on a Form
                                                // element have no effect.
                                                for (int n = 0; n < xmlElementAttribute.ChildNodes.Count; n++)
                                                {
                                                    attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).Name.ToLower();
                                                    switch (attribute)
                                                    {
                                                        case "x":
                                                            startcol = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;

                                                            try
                                                            {
                                                                newForm.Left = int.Parse(startcol);
                                                            }
                                                            catch
                                                            {
                                                                newForm.Left = 0;
                                                            }
                                                            break;

                                                        case "y":
                                                            startlin = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;

                                                            try
                                                            {
                                                                newForm.Top = int.Parse(startlin);
                                                            }
                                                            catch
                                                            {
                                                                newForm.Top = 0;
                                                            }
                                                            break;

                                                        case "width":
                                                            numcol = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newForm.Width = int.Parse(numcol);
                                                            }
                                                            catch
                                                            {
                                                                newForm.Width = 0;
                                                            }
                                                            break;
                                                        case "height":

                                                            numlin = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newForm.Height = int.Parse(numlin);
                                                                // The declared height is taken as the area below the
                                                                // caption: caption height and border height are
                                                                // added. Example: height 400 with a 23-pixel caption
                                                                // and 1-pixel border gives a window 424 pixels tall.
                                                                newForm.Height = newForm.Height + SystemInformation.CaptionHeight + SystemInformation.BorderSize.Height;
                                                            }
                                                            catch
                                                            {
                                                                newForm.Height = 0;
                                                            }
                                                            break;
                                                        case "text":
                                                            objectName = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            newForm.Text = objectName;
                                                            break;
                                                        case "popuptitle":
                                                            objectName = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            newForm.Text = objectName;
                                                            break;
                                                        case "enableclosebutton":
                                                            objectName = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            // On a Popup, text that bool.Parse rejects leaves
                                                            // the close button enabled.
                                                            try
                                                            {
                                                                ((VALLAREX.SIO.Client.Libraries.Windows.Forms.PopupForm)(newForm)).EnableCloseButton = (bool.Parse(objectName));
                                                            }
                                                            catch
                                                            {
                                                                ((VALLAREX.SIO.Client.Libraries.Windows.Forms.PopupForm)(newForm)).EnableCloseButton = true;
                                                            }
                                                            break;
                                                    }
                                                }
                                                // With a containerName that is not registered, the
                                                // form is neither parented nor made the root, yet it
                                                // is still added to the registry below.
                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newForm);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl = newForm;
                                                }
                                                // Hashtable.Add throws on a name that is already
                                                // registered, and the outer catch turns that into a
                                                // parse error for the whole layout.
                                                _controlsHashtable.Add(genericname, newForm);
                                                genericname = rif = startcol = startlin = numcol = numlin = objectName = string.Empty;
                                                break;

                                            //Control Panel
                                            case "Panel":
                                            case "PanelQuadri":
                                            case "RoundPanel":
                                            case "ShadowPanel":

                                                // Every panel kind starts as a SepPanel, which is
                                                // then disposed and replaced for PanelQuadri (only
                                                // in the project named here), RoundPanel and
                                                // ShadowPanel; replacements get the grid values last
                                                // read from SispacLayoutExtension.
                                                newPanel = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SepPanel();
                                                newPanel.Name = genericname;
                                                // _project may already have been overwritten by a
                                                // project element parsed earlier, so this test
                                                // follows the XML, not only the constructor
                                                // argument.
                                                if ((objectName.Equals("PanelQuadri")) && (_project.Equals("SISPAC.Formati.Dinamici")))
                                                {
                                                    // Only the exact version text "2.01" selects the
                                                    // fixed variant; any other text, including an empty
                                                    // one when no version element came first, selects
                                                    // SIOQuadriPanel.
                                                    if (version.Equals("2.01"))
                                                    {
                                                        newPanel.Dispose();
                                                        newPanel = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOQuadriFixedPanel();
                                                        ((SIOQuadriFixedPanel)newPanel).Startlin = _startlin;
                                                        ((SIOQuadriFixedPanel)newPanel).Startcol = _startcol;
                                                        ((SIOQuadriFixedPanel)newPanel).Numlin = _numlin;
                                                        ((SIOQuadriFixedPanel)newPanel).Numcol = _numcol;
                                                    }
                                                    else
                                                    {
                                                        newPanel.Dispose();
                                                        newPanel = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOQuadriPanel();
                                                        ((SIOQuadriPanel)newPanel).Startlin = _startlin;
                                                        ((SIOQuadriPanel)newPanel).Startcol = _startcol;
                                                        ((SIOQuadriPanel)newPanel).Numlin = _numlin;
                                                        ((SIOQuadriPanel)newPanel).Numcol = _numcol;

                                                    }
                                                    newPanel.Name = genericname;
                                                }

												// This test runs whatever the project is, so a
												// PanelQuadri outside that project stays a plain
												// SepPanel.
												if ((objectName.Equals("RoundPanel")))
												{
													newPanel.Dispose();
													newPanel = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIORoundPanel();
													newPanel.Name = genericname;
													((SIORoundPanel)newPanel).Startlin = _startlin;
													((SIORoundPanel)newPanel).Startcol = _startcol;
													((SIORoundPanel)newPanel).Numlin = _numlin;
													((SIORoundPanel)newPanel).Numcol = _numcol;
												}
												else if ((objectName.Equals("ShadowPanel")))
												{
													newPanel.Dispose();
													newPanel = new VALLAREX.Windows.Forms.ShadowPanel();
													newPanel.Name = genericname;
												}

                                                // AutoScroll is set before reading the XML so an
                                                // autoScroll tag can override it; a ShadowPanel is
                                                // then forced back to no scrolling whatever the XML
                                                // said.
                                                newPanel.AutoScroll = true;
                                                newPanel.TabIndex = 0;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newPanel, null);
                                                if ((newPanel is ShadowPanel))
                                                {
                                                    newPanel.AutoScroll = false;
                                                }
                                                // AutoSize panels get zero margin and padding after
                                                // the XML is read, overriding any padding given
                                                // there.
                                                if (newPanel.AutoSize)
                                                {
                                                    newPanel.Margin = new Padding(0);
                                                    newPanel.Padding = new Padding(0);
                                                }

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];

                                                    if (singleContainer != null)
                                                    {
                                                        // A SIOQuadriFixedPanel stacks child panels
                                                        // vertically, overriding any top read from the XML.
                                                        // Example: with ChildTop 0, a child 50 high gets Top
                                                        // 0 and ChildTop becomes 50; the next child, 30
                                                        // high, gets Top 50 and ChildTop becomes 80.
                                                        if (singleContainer is SIOQuadriFixedPanel)
                                                        {
                                                            newPanel.Top = ((SIOQuadriFixedPanel)singleContainer).ChildTop;
                                                            ((SIOQuadriFixedPanel)singleContainer).ChildTop += newPanel.Height;
                                                        }
                                                        singleContainer.Controls.Add((Control)newPanel);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl = newPanel;
                                                }
                                                _controlsHashtable.Add(genericname, newPanel);

                                                // The looked-up layout is cast to SispacXmlLayout,
                                                // so another layout type throws and aborts the
                                                // parse. When found, the panel fills its parent, and
                                                // each scale factor of the external layout that is
                                                // not 1 sets this layout's factor to 0. Example:
                                                // external WScaleFactor 0.8 and HScaleFactor 1 give
                                                // _wScaleFactor 0 and _hScaleFactor unchanged.
                                                if ((!layoutId.Equals(string.Empty)) || (!controlId.Equals(string.Empty)))
                                                {
                                                    SispacXmlLayout externalLayout = (SispacXmlLayout)SispacLayoutManager.GetLayout(layoutId);
                                                    if (externalLayout != null)
                                                    {
                                                        newPanel.Dock = DockStyle.Fill;
                                                        if (externalLayout.WScaleFactor != 1)
                                                            _wScaleFactor = 0;

                                                        if (externalLayout.HScaleFactor != 1)
                                                            _hScaleFactor = 0;

                                                        _externalContainer = externalLayout;
                                                        _externalControl = controlId;
                                                    }
                                                }
                                                genericname = rif = layoutId = controlId = string.Empty;
                                                break;

                                            //FlowLayoutPanel
                                            case "FlowLayoutPanel":
                                                // Same placement rule as the panels, without panel
                                                // variants or external containers; AutoScroll is on
                                                // by default and the XML may turn it off.
                                                brDummy = new FlowLayoutPanel();
                                                brDummy.Name = genericname;
                                                brDummy.AutoScroll = true;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, brDummy, null);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)brDummy);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl = brDummy;
                                                }
                                                _controlsHashtable.Add(genericname, brDummy);
                                                genericname = rif = layoutId = controlId = string.Empty;
                                                break;

                                            //GroupBox
                                            case "GroupBox":
                                                // The fore colour is a default applied before
                                                // reading the XML. Unlike other controls, an empty
                                                // containerName adds the group box to the root's
                                                // Controls, so a root must already exist.
                                                newGroupBox = new GroupBox();
                                                newGroupBox.Name = genericname;
                                                newGroupBox.ForeColor = SIOParameter.DEFAULT_NORMAL_FORECOLOR;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newGroupBox, null);

                                                if (rif.Equals(""))
                                                    GenericControl.Controls.Add((Control)newGroupBox);
                                                else
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newGroupBox);
                                                    }
                                                }

                                                _controlsHashtable.Add(genericname, newGroupBox);
                                                genericname = rif = string.Empty;
                                                break;

                                            //Label
                                            case "Label":
                                            case "VALLAREXLabel":
                                                // Labels start transparent with the normal label
                                                // colour. Neither Label nor VALLAREXLabel is added
                                                // to _controlsHashtable, so a label cannot be found
                                                // by name or used as a container.
                                                newLabel = new Label();
                                                newLabel.Name = genericname;
                                                newLabel.BackColor = Color.Transparent;
                                                newLabel.ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newLabel, null);

                                                // For this fixed set of heading texts, the font is
                                                // rebuilt 7 points larger than what the XML gave,
                                                // e.g. 8.25 becomes 15.25. The two-argument Font
                                                // constructor uses a regular style, so bold or
                                                // italic set in the XML is dropped.
                                                if (newLabel.Text.Equals("Gestione query") || newLabel.Text.Equals("Elenco Query di Estrazione Dati") ||
                                                    newLabel.Text.Equals("Elenco report estrazione dati") || newLabel.Text.Equals("Report - Estrazione dati in base a query") ||
                                                    newLabel.Text.Equals("Duplicazione Query") || newLabel.Text.Equals("Duplicazione report") ||
                                                    newLabel.Text.Equals("Report di estrazione dati") || newLabel.Text.Equals("Nuovo report estrazione dati in base a query") ||
                                                    newLabel.Text.Equals("Scheda riepilogativa cliente") || newLabel.Text.Equals("Statistiche di studio"))
                                                {
                                                    string labelFontName = newLabel.Font.FontFamily.Name;
                                                    float labelFontSize = newLabel.Font.Size;
                                                    newLabel.Font = new Font(labelFontName, labelFontSize + 7F);
                                                }

                                                // Applied after the XML so the static texts loaded
                                                // from sisappli.xml always replace any text the menu
                                                // layout declares for these two labels.
                                                if (_id.Equals(FRM_MENUXML) && newLabel.Name.Equals("lb_jaldarel"))
                                                {
                                                    newLabel.Text = _jaldarelText;
                                                }
                                                else if (_id.Equals(FRM_MENUXML) && newLabel.Name.Equals("lb_cliente"))
                                                {
                                                    newLabel.Text = _clientText;
                                                }

                                                newLabel.SendToBack();

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newLabel);
                                                    }
                                                    // Queued for the final BringToFront pass, which runs
                                                    // only for "tss" layouts.
                                                    _controlsToAdd.Add(newLabel);
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newLabel);
                                                }

                                                genericname = rif = string.Empty;
                                                break;
                                            //LinkLabel
                                            case "LinkLabel":
                                                newLinkLabel = new VALLAREXLinkLabel();
                                                newLinkLabel.Name = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newLinkLabel, null);


                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newLinkLabel);
                                                    }
                                                    _controlsToAdd.Add(newLinkLabel);
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newLinkLabel);
                                                }
                                                // SetLayoutContainer is called after parenting here,
                                                // while other controls receive the Layout id before
                                                // their properties are read.
                                                newLinkLabel.SetLayoutContainer(id);
                                                _controlsHashtable.Add(genericname, newLinkLabel);

                                                break;
                                            //FieldLabel
                                            case "FieldLabel":
                                                // A FieldLabel is a label paired with a SispacField.
                                                // After the XML is read, every descriptor value
                                                // except Len is forced to fixed defaults, so tipo,
                                                // specie and similar tags have no lasting effect.
                                                // Len, which a maxlength tag may set, becomes 18
                                                // when it is still 0.
                                                newLabel = new Label();
                                                newLabel.Name = genericname;
                                                newLabel.ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newLabel, newSispacField);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newLabel);
                                                    }
                                                    _controlsToAdd.Add(newLabel);
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newLabel);
                                                }

                                                if (newSispacField.Len == 0)
                                                {
                                                    newSispacField.Len = 18;
                                                }
                                                newSispacField.TabF = "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN";
                                                newSispacField.Decimali = 0;
                                                newSispacField.Chiusura = 0;
                                                newSispacField.Tipo = 1;
                                                newSispacField.Specie = 0;
                                                newSispacField.Segno = 0;
                                                newSispacField.Attributo = 0;
                                                // The descriptor goes into the next slot, so _fields
                                                // keeps the document order of field-bearing
                                                // controls.
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                _controlsHashtable.Add(genericname, newLabel);
                                                genericname = rif = string.Empty;
                                                break;

                                            //TextBox e SIOTextBox
                                            case "TextBox":
                                            case "SispacTextBox":
                                                // AutoSize is turned off so the height of 24 is
                                                // kept; a height tag in the XML still overrides it,
                                                // because the properties are read afterwards.
                                                newTextBox = new VALLAREXTextBox();
                                                newTextBox.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newTextBox.SetLayoutContainer(id);
                                                newTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                                                newTextBox.AutoSize = false;
                                                newTextBox.Height = 24;
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newTextBox, newSispacField);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newTextBox);
                                                    }
                                                    _controlsToAdd.Add(newTextBox);
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newTextBox);
                                                }

                                                _controlsHashtable.Add(genericname, newTextBox);

                                                // After this NuoveFunz is never null for a text box,
                                                // even when the XML had no nuovefunz tag.
                                                if (newSispacField.NuoveFunz == null)
                                                {
                                                    newSispacField.NuoveFunz = "";
                                                }
                                                // Descriptors of money fields are adjusted after the
                                                // XML. When SIOEndCall.UnitaInputEuro() is true,
                                                // ModificaCampiValuta handles them; otherwise,
                                                // fields with decimals have Tipo lowered by 2 and a
                                                // Specie of 0 raised to 1. Example: Tipo 5, Decimali
                                                // 2, Specie 0 become Tipo 3, Specie 1.
                                                if (SIOEndCall.UnitaInputEuro())
                                                {
                                                    if (newSispacField.IsNumValuta())
                                                    {
                                                        newSispacField.ModificaCampiValuta();
                                                    }
                                                }
                                                else
                                                {
                                                    if (newSispacField.IsNumValuta())
                                                    {
                                                        if (newSispacField.Decimali > 0)
                                                        {
                                                            newSispacField.Tipo = newSispacField.Tipo - 2;
                                                            if (newSispacField.Specie == 0)
                                                            {
                                                                newSispacField.Specie = 1;
                                                            }
                                                        }
                                                    }

                                                }
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //CheckBox e SIOCheckBox
                                            case "CheckBox":
                                            case "SispacCheckBox":
                                                // Check boxes start transparent so the container's
                                                // background shows through; the Layout id is stored
                                                // before the XML is read.
                                                newCheckBox = new VALLAREXCheckBox();
                                                newCheckBox.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newCheckBox.SetLayoutContainer(id);
                                                newCheckBox.BackColor = Color.Transparent;
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newCheckBox, newSispacField);


                                                // Defaults are applied only when the XML gave no
                                                // tabf; if tabf was given, the other descriptor
                                                // values keep what the XML set.
                                                if ((newSispacField.TabF == null) || (newSispacField.TabF.Equals(string.Empty)))
                                                {
                                                    newSispacField.Decimali = 0;
                                                    newSispacField.Chiusura = 0;
                                                    newSispacField.Tipo = 1;
                                                    newSispacField.Specie = 0;
                                                    newSispacField.Segno = 0;
                                                    newSispacField.Attributo = 0;
                                                    newSispacField.TabF = "NSNNNNNNNNNNNNNNNSNNNNNNNNNNNNNNNNN";
                                                }


                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newCheckBox);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newCheckBox);
                                                }
                                                _controlsHashtable.Add(genericname, newCheckBox);
                                                // NuoveFunz and Len are forced after parenting
                                                // whatever the XML said, so a nuovefunz or maxlength
                                                // tag on a check box has no lasting effect.
                                                newSispacField.NuoveFunz = "1";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //PictureBox
                                            case "PictureBox":
                                                newPictureBox = new System.Windows.Forms.PictureBox();
                                                newPictureBox.Name = genericname;
                                                // CenterImage is only the starting mode; when an
                                                // image tag loads a picture, SetImage switches to
                                                // StretchImage if the picture is wider than the box.
                                                newPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;

                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newPictureBox, null);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newPictureBox);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newPictureBox);
                                                }
                                                _controlsHashtable.Add(genericname, newPictureBox);
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //Button
                                            case "Button":

                                                // The image list is attached before reading the XML
                                                // so an imageIndex tag can select one of its
                                                // 12-by-12 cells. After reading, a button with an
                                                // image gets the standard style and system text
                                                // colour; otherwise the system style.
                                                newButton = new VALLAREXButton();
                                                newButton.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newButton.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                newSispacField.Len = 1;
                                                il = ResourceManager.LoadBitmapStrip(this.GetType(), "VALLAREX.SIO.Client.Layout.Images.SIOLimboHi.bmp",
                                                    new Size(12, 12), new Point(0, 0));
                                                newButton.ImageList = il;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newButton, newSispacField);
                                                if (newButton.Image != null)
                                                {
                                                    newButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                    newButton.UseVisualStyleBackColor = true;
                                                    newButton.ForeColor = System.Drawing.SystemColors.ControlText;
                                                }
                                                else
                                                {
                                                    newButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
                                                }

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newButton);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newButton);
                                                }
                                                _controlsHashtable.Add(genericname, newButton);

                                                // TabF and NuoveFunz are fixed after the XML is
                                                // read, overriding any tabf or nuovefunz tag on the
                                                // button.
                                                newSispacField.TabF = "NSSSSSSSSSSNNNNNNSNNNNNNNNNNNNNNNNN";
                                                newSispacField.NuoveFunz = "8";
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //RadioButton
                                            case "RadioButton":
                                                // Like the button, the radio button's TabF,
                                                // NuoveFunz and Len are fixed after parenting, so
                                                // XML values for them do not last.
                                                newRadioButton = new VALLAREXRadioButton();
                                                newRadioButton.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newRadioButton.SetLayoutContainer(id);

                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newRadioButton, newSispacField);



                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newRadioButton);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newRadioButton);
                                                }

                                                _controlsHashtable.Add(genericname, newRadioButton);
                                                newSispacField.TabF = "NSSSSSSSSSSNNNNNNSNNNNNNNNNNNNNNNNN";
                                                newSispacField.NuoveFunz = "5";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //ListBox
                                            case "ListBox":
                                                newListBox = new VALLAREXListBox();
                                                newListBox.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newListBox.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newListBox, newSispacField);

                                                // IntegralHeight is turned off after the XML so the
                                                // declared height is kept exactly, rather than being
                                                // cut down to a whole number of rows.
                                                newListBox.IntegralHeight = false;
                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newListBox);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newListBox);
                                                }

                                                _controlsHashtable.Add(genericname, newListBox);
                                                newSispacField.TabF = "NSSSSSSSSSSNNNNNNSNNNNNNNNNNNNNNNNN";
                                                newSispacField.NuoveFunz = "4";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //TabControl
                                            case "TabControl":
                                                // The image list is attached before the XML is read,
                                                // as for buttons; SelectedIndex is reset to the
                                                // first tab afterwards.
                                                newTabControl = new VALLAREXTabControl();
                                                newTabControl.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newTabControl.SetLayoutContainer(id);
                                                il = ResourceManager.LoadBitmapStrip(this.GetType(), "VALLAREX.SIO.Client.Layout.Images.SIOLimboHi.bmp",
                                                    new Size(12, 12), new Point(0, 0));
                                                newTabControl.ImageList = il;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newTabControl, null);
                                                newTabControl.SelectedIndex = 0;
                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newTabControl);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newTabControl);
                                                }

                                                _controlsHashtable.Add(genericname, newTabControl);
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //TabPage
                                            case "TabPage":
                                                // Colours are applied after the XML, so foreColor
                                                // and backColor tags on a tab page are overridden. A
                                                // tab page normally names its tab control in
                                                // containerName.
                                                newTabPage = new TabPage();
                                                newTabPage.Name = genericname;
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newTabPage, newSispacField);
                                                newTabPage.ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                                newTabPage.BackColor = SIOParameter.SIOMainformBackColor;
                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newTabPage);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newTabPage);
                                                }
                                                _controlsHashtable.Add(genericname, newTabPage);
                                                newSispacField.TabF = "NNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNNN";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //ComboBox
                                            case "ComboBox":
                                                // The fore colour is a default that the XML can
                                                // override. Like the other list controls, NuoveFunz
                                                // and Len are then fixed after parenting.
                                                newComboBox = new VALLAREXComboBox();
                                                newComboBox.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newComboBox.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                newComboBox.ForeColor = SIOParameter.SIOLabelNormalForeColor;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newComboBox, newSispacField);
                                                newComboBox.BringToFront();

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newComboBox);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newComboBox);
                                                }

                                                _controlsHashtable.Add(genericname, newComboBox);
                                                newSispacField.NuoveFunz = "3";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //Datagrid
                                            case "DataGrid":
                                                // The grid defaults are applied before the XML, so
                                                // each can be overridden by a tag; ImgPath comes
                                                // from SIOParameter.PathImg.
                                                newDataGrid = new VALLAREXDataGrid();
                                                newDataGrid.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newDataGrid.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                newDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                                newDataGrid.RowHeadersVisible = false;
                                                newDataGrid.AllowSorting = false;
                                                newDataGrid.BackgroundColor = Color.White;
                                                newDataGrid.ImgPath = SIOParameter.PathImg;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newDataGrid, newSispacField);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newDataGrid);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newDataGrid);
                                                }

                                                _controlsHashtable.Add(genericname, newDataGrid);
                                                newSispacField.TabF = "NSSSSSSSSSSSSSSSSSSNNNNNNNNNSSNNNNN";
                                                newSispacField.NuoveFunz = "6";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //DatagridView
                                            case "DataGridView":
                                                // Row sizing is fixed and the column header height
                                                // adjusts to its content; all of these defaults come
                                                // before the XML and can be overridden.
                                                newDataGridView = new VALLAREXDataGridView();
                                                newDataGridView.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newDataGridView.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                newDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                                newDataGridView.RowHeadersVisible = false;
                                                newDataGridView.BackgroundColor = Color.White;
                                                newDataGridView.AllowUserToResizeRows = false;
                                                newDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                                                newDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                                                newDataGridView.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newDataGridView, newSispacField);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newDataGridView);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newDataGridView);
                                                }

                                                _controlsHashtable.Add(genericname, newDataGridView);
                                                newSispacField.TabF = "NSSSSSSSSSSSSSSSSSSNNNNNNNNNSSNNNNN";
                                                newSispacField.NuoveFunz = "9";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //Chart
                                            case "Chart":
                                                // A chart gets a descriptor like the other data
                                                // controls; its TabF, NuoveFunz and Len are fixed
                                                // after parenting.
                                                newChart = new VALLAREX.Windows.Forms.VALLAREXChart();
                                                newChart.Name = genericname;
                                                // Memorizzo il container nella textbox
                                                newChart.SetLayoutContainer(id);
                                                newSispacField = new SispacField();
                                                newSispacField.Nome = genericname;
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newChart, newSispacField);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newChart);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newChart);
                                                }

                                                _controlsHashtable.Add(genericname, newChart);
                                                newSispacField.TabF = "NSSSSSSSSSSNNNNNNSNNNNNNNNNNNNNNNNN";
                                                newSispacField.NuoveFunz = "7";
                                                newSispacField.Len = 1;
                                                _fields[_indexField++] = (IField)newSispacField;
                                                _numcampi++;
                                                genericname = rif = startcol = objectName = string.Empty;
                                                break;

                                            //Menu
                                            case "Menu":
                                                // The menu control's Name and registry key are
                                                // lower-cased, so a containerName pointing to it
                                                // must be written in lower case. It is also stored
                                                // in SIOParameter.MenuXmlSectionBar, so the last
                                                // Menu parsed is the one kept there.
                                                VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar _SectionBar = new VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar();
                                                _SectionBar.Name = genericname.ToLower();
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, _SectionBar, null);
                                                // The six section colours are set after the XML, so
                                                // they always come from SIOParameter rather than
                                                // from the layout.
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionOut, SIOParameter.SIOLabelNormalForeColor);
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionIn, SIOParameter.SIOLabelNormalBackColor);
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionOutHover, SIOParameter.SIOLabelReverseForeColor);
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionInHover, SIOParameter.SIOLabelReverseBackColor);
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionOutPressed, SIOParameter.SIOLabelHighlightForeColor);
                                                _SectionBar.SetColors(VALLAREX.SIO.Client.Libraries.Windows.Forms.SIOutlookbar.ColorTypes.SectionInPressed, SIOParameter.SIOLabelHighlightBackColor);
                                                SIOParameter.MenuXmlSectionBar = _SectionBar;
                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)_SectionBar);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl = _SectionBar;
                                                }

                                                _controlsHashtable.Add(genericname.ToLower(), _SectionBar);
                                                break;

                                            //GridToolbar
                                            case "GridToolbar":
                                                // Builds a row of 30-by-30 buttons spaced 2 pixels
                                                // apart. Example: x of 10 places nuovo at 10,
                                                // modifica at 42 and cancella at 74.
                                                int offset = 2;
                                                bool newEnabled = true;
                                                System.Windows.Forms.Button bt_nuovo = new System.Windows.Forms.Button();
                                                System.Windows.Forms.Button bt_modifica = new System.Windows.Forms.Button();
                                                System.Windows.Forms.Button bt_cancella = new System.Windows.Forms.Button();
                                                System.Windows.Forms.Button bt_sequenziale = new System.Windows.Forms.Button();
                                                System.Windows.Forms.Button bt_excel = new System.Windows.Forms.Button();

                                                bt_nuovo.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                bt_nuovo.UseVisualStyleBackColor = true;
                                                bt_modifica.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                bt_modifica.UseVisualStyleBackColor = true;
                                                bt_cancella.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                bt_cancella.UseVisualStyleBackColor = true;
                                                bt_sequenziale.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                bt_sequenziale.UseVisualStyleBackColor = true;
                                                bt_excel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                                                bt_excel.UseVisualStyleBackColor = true;

                                                // Button names are derived from the pending id, e.g.
                                                // an id "grid1" gives "bt_grid1_nu", "bt_grid1_mo"
                                                // and "bt_grid1_ca"; these are also their registry
                                                // keys.
                                                bt_nuovo.Name = "bt_" + genericname + "_nu";
                                                bt_nuovo.Width = 30;
                                                bt_nuovo.Height = 30;
                                                Icon icon0 = ResourceManager.LoadIcon(GetType(),
                                                    "VALLAREX.SIO.Client.Layout.Images.window_add.ico");
                                                bt_nuovo.Image = (icon0.ToBitmap());

                                                bt_modifica.Name = "bt_" + genericname + "_mo";
                                                bt_modifica.Width = 30;
                                                bt_modifica.Height = 30;
                                                Icon icon = ResourceManager.LoadIcon(GetType(),
                                                    "VALLAREX.SIO.Client.Layout.Images.window_edit.ico");
                                                bt_modifica.Image = (icon.ToBitmap());

                                                bt_cancella.Name = "bt_" + genericname + "_ca";
                                                bt_cancella.Width = 30;
                                                bt_cancella.Height = 30;
                                                Icon icon1 = ResourceManager.LoadIcon(GetType(),
                                                    "VALLAREX.SIO.Client.Layout.Images.window_delete.ico");
                                                bt_cancella.Image = (icon1.ToBitmap());

                                                bt_sequenziale.Name = "bt_" + genericname + "_se";
                                                bt_sequenziale.Width = 30;
                                                bt_sequenziale.Height = 30;
                                                Icon icon2 = ResourceManager.LoadIcon(GetType(),
                                                    "VALLAREX.SIO.Client.Layout.Images.window_gear.ico");
                                                bt_sequenziale.Image = icon2.ToBitmap();

                                                bt_excel.Name = "bt_" + genericname + "_ex";
                                                bt_excel.Width = 30;
                                                bt_excel.Height = 30;
                                                string path = Path.Combine(SIOParameter.PathImg, "excel.ico");
                                                // The excel icon is loaded from the image folder; if
                                                // the file is missing, Image.FromFile throws and the
                                                // whole parse fails.
                                                bt_excel.Image = Image.FromFile(path);

                                                // Tag names are compared with their exact case here,
                                                // unlike the Form loop, so only lower-case x, left,
                                                // y, top and the *_visible names are recognised.
                                                for (int n = 0; n < xmlElementAttribute.ChildNodes.Count; n++)
                                                {
                                                    attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).Name;
                                                    switch (attribute)
                                                    {
                                                        case "x":
                                                        case "left":
                                                            startcol = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                bt_nuovo.Left = int.Parse(startcol);
                                                            }
                                                            catch
                                                            {
                                                                bt_nuovo.Left = 0;
                                                            }
                                                            bt_modifica.Left = bt_nuovo.Right + offset;
                                                            bt_cancella.Left = bt_modifica.Right + offset;
                                                            bt_sequenziale.Left = bt_cancella.Right + offset;
                                                            // Positions are recalculated only when an x or left
                                                            // tag appears, so without one all buttons stay at 0.
                                                            bt_excel.Left = bt_cancella.Right + offset;
                                                            break;

                                                        case "y":
                                                        case "top":
                                                            startlin = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                bt_nuovo.Top = int.Parse(startlin);
                                                            }
                                                            catch
                                                            {
                                                                bt_nuovo.Top = 0;
                                                            }
                                                            bt_modifica.Top = bt_nuovo.Top;
                                                            bt_cancella.Top = bt_nuovo.Top;
                                                            bt_sequenziale.Top = bt_nuovo.Top;
                                                            bt_excel.Top = bt_sequenziale.Top;
                                                            break;

                                                        // The *_visible tags set Enabled, not Visible; text
                                                        // that bool.Parse rejects leaves the button enabled.
                                                        case "bt_nuovo_visible":
                                                            attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newEnabled = bool.Parse(attribute);
                                                            }
                                                            catch
                                                            {
                                                                newEnabled = true;
                                                            }
                                                            bt_nuovo.Enabled = newEnabled;
                                                            break;

                                                        case "bt_modifica_visible":
                                                            attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newEnabled = bool.Parse(attribute);
                                                            }
                                                            catch
                                                            {
                                                                newEnabled = true;
                                                            }
                                                            bt_modifica.Enabled = newEnabled;
                                                            break;

                                                        case "bt_cancella_visible":
                                                            attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newEnabled = bool.Parse(attribute);
                                                            }
                                                            catch
                                                            {
                                                                newEnabled = true;
                                                            }
                                                            bt_cancella.Enabled = newEnabled;
                                                            break;

                                                        case "bt_sequenziale_visible":
                                                            attribute = ((XmlElement)xmlElementAttribute.ChildNodes.Item(n)).InnerText;
                                                            try
                                                            {
                                                                newEnabled = bool.Parse(attribute);
                                                            }
                                                            catch
                                                            {
                                                                newEnabled = true;
                                                            }
                                                            bt_sequenziale.Enabled = newEnabled;
                                                            break;
                                                    }
                                                }

                                                // Aggiunta tooltip ai quattro pulsanti di default inseriti nei grid.
                                                ToolTip ttip_nu = new ToolTip();
                                                // Tooltips are attached before the buttons are
                                                // parented, with the fixed texts shown.
                                                ttip_nu.SetToolTip(bt_nuovo, "Nuovo (Alt+N)");
                                                ToolTip ttip_mo = new ToolTip();
                                                ttip_mo.SetToolTip(bt_modifica, "Modifica (Alt+M)");
                                                ToolTip ttip_ca = new ToolTip();
                                                ttip_ca.SetToolTip(bt_cancella, "Cancella (Alt+C)");
                                                ToolTip ttip_se = new ToolTip();
                                                ttip_se.SetToolTip(bt_sequenziale, "Inserimento sequenziale");


                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)bt_nuovo);
                                                        singleContainer.Controls.Add((Control)bt_modifica);
                                                        singleContainer.Controls.Add((Control)bt_cancella);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)bt_nuovo);
                                                    GenericControl.Controls.Add((Control)bt_modifica);
                                                    GenericControl.Controls.Add((Control)bt_cancella);
                                                }
                                                // Only these three buttons are added to the
                                                // container and to the registry.
                                                _controlsHashtable.Add(bt_nuovo.Name, bt_nuovo);
                                                _controlsHashtable.Add(bt_modifica.Name, bt_modifica);
                                                _controlsHashtable.Add(bt_cancella.Name, bt_cancella);
                                                genericname = rif = startcol = startlin = string.Empty;
                                                break;
                                            //WebBrowser
                                            case "WebBrowser":
                                                // The control's Name is lower-cased, while the
                                                // registry key below keeps the id as written in the
                                                // XML.
                                                newWebBrowser = new WebBrowser();
                                                newWebBrowser.Name = genericname.ToLower();
                                                ReadCommonProperties(xmlElementAttribute.ChildNodes, newWebBrowser, null);

                                                if (!rif.Equals(""))
                                                {
                                                    singleContainer = (Control)_controlsHashtable[rif];
                                                    if (singleContainer != null)
                                                    {
                                                        singleContainer.Controls.Add((Control)newWebBrowser);
                                                    }
                                                }
                                                else
                                                {
                                                    GenericControl.Controls.Add((Control)newWebBrowser);
                                                }

                                                _controlsHashtable.Add(genericname, newWebBrowser);
                                                break;
                                        }
                                        // timer
                                        if (SIOParameter.ScriviLog)
                                        {
                                            Stopwatch.Stop();
                                            VALLAREX.SIO.Client.Libraries.Log.SIOLog.WriteElapsedTime("Tempo esecuzione: ", 0L,
                                                Stopwatch.ElapsedMilliseconds);
                                        }
                                    }
                                    break;
							}
						}
					}
				}
				// For layouts whose id starts with "tss", queued controls are brought to front in
				// parse order, so the last one queued ends on top; for other ids the queue is
				// cleared without effect.
				if (_id.StartsWith("tss"))
				{
					for (int i = 0; i < _controlsToAdd.Count; i++)
					{
						Control ctrl = ((Control)_controlsToAdd[i]);
						ctrl.BringToFront();
					}
				}
				_controlsToAdd.Clear();
			}
			catch (Exception ex)
			{
				// Any failure above, such as a duplicate name, a missing root or a bad cast, is
				// rethrown with the file path and the inner stack trace; the original exception is
				// kept as inner.
				throw new Exception("Errore nel parsing del formato " + _currentXmlFile + "\n" + ex.StackTrace, ex);
			}
			// Returns the last root-level container created, or null when none was declared.
			return GenericControl;

		}

		protected void UpdateSectionList(string pSectionTag)
		{
			// Replaces the section list; the next GetGenericElements call walks the new list.
			_xmlSectionList = _xmlDoc.GetElementsByTagName(pSectionTag);
		}

		protected Font GetFont(XmlElement pElement)
		{
			XmlElement xmlElement = null;

			string nodeName;
			// Defaults give Verdana, 8.25 points, regular style. Each recognised child tag
			// replaces one default; tag names are case-sensitive, and the id tag is read and
			// ignored.
			string fontName = "Verdana";
			string fontSize = "8,25";
			string fontUnit = "Point";
			string fontBold = "false";
			string fontItalic = "false";
			string fontStrikeout = "false";
			string fontUnderline = "false";

            for (int i = 0; i < pElement.ChildNodes.Count; i++) 
			{
				xmlElement = (XmlElement) pElement.ChildNodes.Item(i);
				nodeName = xmlElement.Name;

				switch(nodeName)
				{
					case "id":
						string _ = (xmlElement.InnerText);
						break;
					case "name":
						fontName = (xmlElement.InnerText);
						break;
					case "size":
						fontSize = (xmlElement.InnerText);	
						break;
					case "unit":		
						fontUnit = (xmlElement.InnerText);
						break;
					case "bold":
						fontBold = (xmlElement.InnerText);
						break;
					case "italic":
						fontItalic = (xmlElement.InnerText);
						break;
					case "strikeout":
						fontStrikeout = (xmlElement.InnerText);
						break;
					case "underline":
						fontUnderline = (xmlElement.InnerText);
						break;
				}
			}
			bool bold = false, italic = false, strikeout = false, underline = false;
			// Each style flag is parsed on its own; bool.Parse accepts "true" or "false" in any
			// case, and any other text counts as false.
			if(!fontBold.Equals(string.Empty))
			{
				try
				{
					bold = bool.Parse (fontBold);
				}
				catch
				{
					bold = false;
				}
			}
			if(!fontItalic.Equals(string.Empty))
			{
				try
				{
					italic = bool.Parse (fontItalic);
				}
				catch
				{
					italic = false;
				}
			}
			if(!fontStrikeout.Equals(string.Empty))
			{
				try
				{
					strikeout = bool.Parse (fontStrikeout);
				}
				catch
				{
					strikeout = false;
				}
			}
			if(!fontUnderline.Equals(string.Empty))
			{
				try
				{
					underline = bool.Parse (fontUnderline);
				}
				catch
				{
					underline = false;
				}
			}			
			// Flags are combined with OR. Example: bold "true" and underline "True" give
			// Bold|Underline.
			FontStyle fontStyle = FontStyle.Regular;
			if(bold)
			{
				fontStyle = fontStyle | FontStyle.Bold;
			}
			if(italic)
			{
				fontStyle = fontStyle | FontStyle.Italic;
			}
			if(strikeout)
			{
				fontStyle = fontStyle | FontStyle.Strikeout;
			}
			if(underline)
			{
				fontStyle = fontStyle | FontStyle.Underline;
			}			
			GraphicsUnit unit = GraphicsUnit.Point;
			// Unit names are case-sensitive; an unknown name such as "pixel" keeps Point.
			switch(fontUnit)
			{
				case "World":
					unit = GraphicsUnit.World;
					break;
				case "Pixel":
					unit = GraphicsUnit.Pixel;
					break;
				case "Point":
					unit = GraphicsUnit.Point;
					break;
				case "Inch":
					unit = GraphicsUnit.Inch;
					break;
				case "Document":
					unit = GraphicsUnit.Document;
					break;
				case "Millimeter":
					unit = GraphicsUnit.Millimeter;
					break;
			}
			// float.Parse follows the current culture, so the size text must use that culture's
			// decimal separator, as the default "8,25" does with a comma. Text that does not parse
			// throws, and ReadCommonProperties then stops reading the control's remaining tags.
			Font font = new Font (fontName, float.Parse (fontSize), fontStyle ,unit);
			return font;			
		}
		
		protected void ReadCommonProperties(XmlNodeList pNodes, Control pControl, SispacField pField)
		{
			// One try covers the whole loop, so the first tag that throws (a bad enum name, a font
			// that will not parse, an unknown colour in forecolor) stops all later tags for this
			// control without any error.
			try
			{
				XmlNode node;
				string value;

				for (int i = 0; i < pNodes.Count; i++) 
				{
					// Casting a comment node to XmlElement throws here, which also ends the loop
					// through the outer catch.
					node = (XmlElement) pNodes[i];
					value = (node.InnerText);

					switch (node.Name.ToLower())
					{
						case "accessibledescription":
							pControl.AccessibleDescription = value;
							break;
						case "accessiblename":
							pControl.AccessibleName = value;
							break;
						case "accessiblerole":
							pControl.AccessibleRole = (AccessibleRole) Enum.Parse(typeof(AccessibleRole), 
								value, true);
							break;    
						case "backcolor":
							// A backcolor of "0" is ignored for labels and check boxes, so they
							// keep the transparent background set when they were created.
							if (((pControl is Label) || (pControl is CheckBox)) && value.Equals("0"))
								break;
							// Indica il colore Fisso 1
							if (value.ToLower().Equals("color1"))
							{
                                // color1 and color2 take effect only on panels whose name starts
                                // with "pn_letfac", on shadow panels and on forms; other controls
                                // keep their current colour.
                                if (pControl.Name.StartsWith("pn_letfac") || (pControl is ShadowPanel) || (pControl is System.Windows.Forms.Form))
									pControl.BackColor = SIOParameter.Color1;
							}
								// Indica il colore Fisso 2
							else if (value.ToLower().Equals("color2"))
							{
								if (pControl.Name.StartsWith("pn_letfac") || (pControl is ShadowPanel) || (pControl is System.Windows.Forms.Form))
									pControl.BackColor = SIOParameter.Color2;
							}
							else
							{	
								try
								{
									// A number is read as a packed ARGB value, e.g. "-1" gives
									// opaque white. Other text is tried as a colour name; if that
									// also fails, the colour stays as it was.
									pControl.BackColor = Color.FromArgb(int.Parse(value));
								}
								catch
								{
									try
									{
										pControl.BackColor = Color.FromName(value);
									}
									catch{}
								}
							}
							break;
						case "backgroundimage":
							try
							{
								// Panels resolve bare file names against SIOParameter.PathImg and
								// stretch the image; other controls load the value as a path
								// exactly as written. Any load failure leaves the background
								// unchanged.
								if (pControl is Panel)
								{
                                    try
                                    {
                                        string picCfgPath = SIOParameter.PathImg;
                                        string img;
                                        string logoSfondo = string.Empty;
                                        if (_id.Equals(FRM_MENUXML) && pControl.Name.Equals(MAIN_PANEL))
                                        {
                                            // For the menu's main panel the image comes from the
                                            // LogoSfondo client parameter when it is set,
                                            // otherwise from the static _logoSfondo;
                                            // SIOParameter.ImgSfonfo is loaded from the image
                                            // folder as well.
                                            VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "Menu", "LogoSfondo", "Image", "", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref logoSfondo);
                                            if (logoSfondo.Equals(string.Empty))
                                                img = _logoSfondo;
                                            else
                                                img = logoSfondo;
                                            string path = picCfgPath + "\\" + _logoSfondo;
                                            SIOParameter.ImgSfonfo= Image.FromFile(path);
                                        }
                                        else
                                            img = value;

                                        // A name with no backslash is treated as a bare file name.
                                        // Example: "bg.jpg" becomes PathImg followed by "\bg.jpg",
                                        // while "D:\img\bg.jpg" is used unchanged.
                                        if (img.IndexOf("\\") < 0)
                                            img = picCfgPath + "\\" + img;

                                        ((Panel)pControl).BackgroundImage = Image.FromFile(img);
                                        ((Panel)pControl).BackgroundImageLayout = ImageLayout.Stretch;
                                    }
                                    catch { }
								}
								else
									pControl.BackgroundImage = Image.FromFile(value);
							}
							catch
							{
							}
							break;
						case "font":
							pControl.Font = GetFont ((XmlElement)node);
							break;
						case "forecolor":
							try
							{
								// Numeric text is an ARGB value; otherwise Color.FromName is used.
								// The fallback has no catch of its own, so a failure there stops
								// the remaining tags.
								pControl.ForeColor = Color.FromArgb(int.Parse(value));
							}
							catch
							{
								pControl.ForeColor = Color.FromName(value);
							}
							break;
						case "righttoleft":
							// Only the exact lower-case text "yes" gives right-to-left; any other
							// text gives No.
							pControl.RightToLeft = (value.Equals("yes") ? RightToLeft.Yes : RightToLeft.No);
							break;
						case "text":
							pControl.Text = value;
							break;
						
						//Comuni a quasi tutti i controlli
						case "allowdrop":
							// For this and the other true/false tags handled here, only the exact
							// text "False" gives false; "false", "0" or any other text gives true.
							pControl.AllowDrop = (value.Equals("False") ? false : true);
							break;
						case "enabled":
							pControl.Enabled= (value.Equals("False") ? false : true);
							break;
						case "imemode":
							pControl.ImeMode = (ImeMode)Enum.Parse(typeof(ImeMode), value, true);
							break;
						case "tabindex":
							try
							{
								// The value is applied only while TabIndex is still 0, so the
								// first non-zero tabindex or gruppo value wins and later ones are
								// ignored.
								if(pControl.TabIndex == 0)
								{
									pControl.TabIndex = int.Parse(value);
								}
							}
							catch
							{
								pControl.TabIndex = 0;
							}
							break;
						case "tabstop":
							pControl.TabStop= (value.Equals("False") ? false : true);
							break;
						case "visible":
								pControl.Visible = (value.Equals("False") ? false : true);
							break;
						
						//Comuni a tutti i controlli
						case "anchor":
							// Enum.Parse ignores case and accepts a comma-separated list of flags,
							// e.g. "Top, Left".
							pControl.Anchor = (AnchorStyles) Enum.Parse(typeof(AnchorStyles), value, true);
							break;
						case "dock":
								pControl.Dock = (DockStyle) Enum.Parse(typeof(DockStyle), value, true);
							break;
						case "y":
						case "top":
							try
							{
								// Unparsable coordinates or sizes give 0 instead of stopping the
								// loop.
								pControl.Top = int.Parse(value);
							}
							catch
							{
								pControl.Top = 0;
							}
							break;
						case "x":
						case "left":
							try
							{
								pControl.Left = int.Parse(value);
							}
							catch
							{
								pControl.Left = 0;
							}
							break;
						case "width":
							try
							{
								pControl.Width = int.Parse(value);
							}
							catch
							{
								pControl.Width = 0;
							}
							break;
						case "height":
							try
							{
								pControl.Height = int.Parse(value);
							}
							catch
							{
								pControl.Height = 0;
							}
							break;
						case "name":
							// Renames the control only; its registry key stays the id used when it
							// was registered.
							pControl.Name = value;
							break;

						case "causesvalidation":
							pControl.CausesValidation = (value.Equals("False") ? false : true);
							break;
                            
						default:
							// Every tag not listed above goes to SetNotCommonAttribute together
							// with the descriptor, which is null for controls that have none.
							SetNotCommonAttribute(pControl, node, value, pField);
							break;
					}
				}
			}
			catch
			{

			}
		}
	
		protected void SetNotCommonAttribute(Control pControl, XmlNode pNode, string pAttributeValue, 
			SispacField pField)
		{
			// Tag names are lower-cased for these tests. The descriptor tags return once applied;
			// without a descriptor they fall through to the property lookup further down. One
			// catch covers the whole method, so a parse failure leaves the target unchanged.
			string attributes = pNode.Name.ToLower();

			try
			{

				// Field Description
				if (attributes.Equals("chiusura"))
				{
					if (pField!=null)
					{
						// int.Parse failures for descriptor tags are swallowed by the catch at the
						// end, leaving the previous value in place.
						pField.Chiusura = int.Parse(pAttributeValue);
						return;
					}
				}
				else if (attributes.Equals("tipo"))
				{
					if (pField!=null)
					{
						pField.Tipo = int.Parse(pAttributeValue);
						return;
					}
				}
				else if (attributes.Equals("specie"))
				{
					if (pField!=null)
					{
						pField.Specie = int.Parse(pAttributeValue);
						return;
					}
				}
				else if (attributes.Equals("segno"))
				{
					if (pField!=null)
					{
						pField.Segno = int.Parse(pAttributeValue);
						return;
					}
				}
				else if (attributes.Equals("decimali"))
				{
					if (pField!=null)
					{
						pField.Decimali = int.Parse(pAttributeValue);
						return;
					}
				}
				else if (attributes.Equals("tabf"))
				{
					if (pField!=null)
					{
						// The TabF text is stored as given. When TestKeyListAllN accepts it, the
						// control is made read-only through a ReadOnly property if it has one,
						// otherwise disabled through Enabled. This branch returns whether or not a
						// descriptor was passed.
						pField.TabF = pAttributeValue;
                        if (pField.TestKeyListAllN(pAttributeValue))
                        {
							PropertyInfo _info = pControl.GetType().GetProperty("ReadOnly");
							if (_info != null)
							{
								_info.SetValue(pControl, true,null);	
							}
							else
							{
								_info = pControl.GetType().GetProperty("Enabled");
								if (_info != null)
								{
									_info.SetValue(pControl, false,null);
								}
							}
						}
					}
					return;
				}
				else if (attributes.Equals("attributo"))
				{
					// Text boxes with a descriptor use 0, 1 and 2, mapping to normal, highlight
					// and reverse colours. Other controls compare the text with "0", "2" and "4"
					// and never store it in the descriptor. Example: attributo 2 gives reverse
					// colours on a text box but only the highlight fore colour on a label.
					if (pControl is TextBox)
					{
						if (pField != null)
						{
							pField.Attributo = int.Parse(pAttributeValue);
							if (pField.Attributo == 0)
							{
								pControl.ForeColor = SIOParameter.SIOLabelNormalForeColor;
							}
							else if (pField.Attributo == 1)
							{
								pControl.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
								pControl.BackColor = SIOParameter.SIOLabelHighlightBackColor;
							}
							else if (pField.Attributo == 2)
							{
								pControl.ForeColor = SIOParameter.SIOLabelReverseForeColor;
								pControl.BackColor = SIOParameter.SIOLabelReverseBackColor;
							}
							else
							{
								pControl.ForeColor = SIOParameter.SIOLabelNormalForeColor;
							}
						}
					}
					else
					{
						if (pAttributeValue.Equals("0"))
						{
							pControl.ForeColor = SIOParameter.SIOLabelNormalForeColor;
						}
						else if (pAttributeValue.Equals("2"))
						{
							pControl.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
						}
						else if (pAttributeValue.Equals("4"))
						{
							pControl.ForeColor = SIOParameter.SIOLabelReverseForeColor;
							pControl.BackColor = SIOParameter.SIOLabelReverseBackColor;
						}
						else
						{
							pControl.ForeColor = SIOParameter.SIOLabelNormalForeColor;
						}
					}
					return;
				}
				else if (attributes.Equals("nuovefunz"))
				{
					if (pField != null)
					{
						pField.NuoveFunz = pAttributeValue;
						return;
					}
					
				}
				else if (attributes.Equals("retvalues"))
				{
					// A two-character value is split into checked and unchecked return values,
					// e.g. "SN" gives "S" and "N"; any other length uses "S" and "N". On a control
					// that is not a VALLAREXCheckBox the cast throws and the catch leaves it
					// unchanged.
					if (pAttributeValue.Length == 2)
					{
						((VALLAREXCheckBox)pControl).CheckRetValue = pAttributeValue.Substring(0, 1);
						((VALLAREXCheckBox)pControl).UncheckRetValue = pAttributeValue.Substring(1, 1);
					}
					else
					{
						((VALLAREXCheckBox)pControl).CheckRetValue = "S";
						((VALLAREXCheckBox)pControl).UncheckRetValue = "N";
					}
					return;
				}
				else if (attributes.Equals("gruppo"))
				{
					// A positive gruppo becomes the tab index, which also blocks a later tabindex
					// tag; non-numeric or non-positive values are ignored. The method does not
					// return here, so the property lookup below still runs.
					int ind = 0;
					try
					{
						ind = int.Parse(pAttributeValue);
					}
					catch 
					{
						ind = 0;
					}
						
					if (ind > 0)
					{
						pControl.TabIndex = ind;
					}
				}
				else if (attributes.Equals("tooltip"))
				{
					// Each tooltip tag creates its own ToolTip object; like gruppo, the method
					// continues to the property lookup afterwards.
					ToolTip _ttip = new ToolTip();
					_ttip.SetToolTip(pControl, pAttributeValue);
				}

				// Control common attributes
				if ((attributes.Equals("maxlenght"))||
					(attributes.Equals("maxlength")))
				{
					pField.Len = int.Parse(pAttributeValue);
				}
				
				// Only the first letter is upper-cased, and GetProperty matches names with their
				// exact case, so the XML tag must already carry the inner capitals. Example:
				// "readOnly" finds ReadOnly, while "readonly" looks for "Readonly" and sets
				// nothing.
				string propName = pNode.Name.Substring(0, 1).ToUpper() + pNode.Name.Substring(1);

				// The misspelt tag maxlenght is mapped to MaxLength, since upper-casing its first
				// letter gives no existing property.
				if (propName.ToLower().Equals("maxlenght"))
				{
					propName = "MaxLength";
				}
				
				//Se esiste la property esegue il settaggio dei parametri
				PropertyInfo info = pControl.GetType().GetProperty(propName);
				
				// When the control has no such property, nothing more happens; the switch below
				// only converts the text to the property's type.
				if (info != null)
				{
				switch (attributes)
					{
						case "autoellipsis":
						case "autosize":
						case "autoscroll":
						case "nuovoformato":
                        case "lettfac":
						case "usemnemonic":
						case "hottrack":
						case "hottracking":
						case "multiline":
						case "showtooltips":
						case "checked":
						case "autocheck":
						case "threestate":
						case "sizinggrip":
						case "showpanels":
						case "divider":
						case "dropdownarrows":
						case "wrappable":
						case "checkboxes":
						case "fullrowselect":
						case "hideselection":
						case "showlines":
						case "showplusminus":
						case "showrootlines":
						case "sorted":
						case "gridlines":
						case "allowcolumnreorder":
						case "autoArrange":
						case "hoverselection":
						case "labeledit":
						case "labelwrap":
						case "multiselect":
						case "scrollable":
						case "acceptsreturn":
						case "acceptstab":
						case "readonly":
						case "wordwrap":
						case "integralheight":
						case "horizontalscrollbar":
						case "multicolumn":
						case "scrollalwaysvisible":
						case "usetabstops":
						case "captionvisible":
						case "rowheadersvisible":
						case "usevisualstylebackcolor":
						case "allowSorting":
					    case "separatore":
							// bool.Parse ignores case but accepts only true or false; any other
							// text throws and is swallowed, so the property keeps its value.
							info.SetValue(pControl, bool.Parse(pAttributeValue), null);
							break;
						case "imageindex":
						case "maxlength":
						case "itemheight":
						case "selectedimageindex":
						case "indent":
						case "maximum":
						case "minimum":
						case "step":
						case "value":
						case "dropdownwidth":
						case "maxdropdownitems":
						case "columnwidth":
						case "horizontalextent":
							// Integer properties are parsed from the tag text; non-numeric text
							// leaves the property unchanged.
							info.SetValue(pControl, int.Parse(pAttributeValue), null);
							break;
						case "autoscrollmargin":
						case "autoscrollminsize":
						case "minimumsize":
						case "maximumsize":
						case "itemsize":
						case "buttonsize":
							// With two child elements the first is the height and the second the
							// width; with one child only the width is set and the height is 0.
							// Example: children 20 and 100 give a Size 100 wide and 20 high.
							Size size = new Size(0, 0);
							if (pNode.ChildNodes.Count > 1)
							{
								try
								{
									size.Height = int.Parse(pNode.ChildNodes[0].InnerText);
								}
								catch
								{
									size.Height = 0;
								}
								try
								{
									size.Width = int.Parse(pNode.ChildNodes[1].InnerText);
								}
								catch
								{
									size.Width = 0;
								}
							}
							else
							{
								try
								{
									size.Width = int.Parse(pNode.ChildNodes[0].InnerText);
								}
								catch
								{
									size.Width = 0;
								}
							}
							info.SetValue(pControl, size, null);
							break;
						case "borderstyle":
							// Border style names are matched ignoring case, e.g. "fixedsingle".
							info.SetValue(pControl, (BorderStyle) Enum.Parse(typeof(BorderStyle), pAttributeValue, true), null);
							break;
						case "textalign":
							// Text boxes take HorizontalAlignment names such as "Center"; other
							// controls take ContentAlignment names such as "MiddleCenter".
							if (pControl is TextBox)
								info.SetValue(pControl, (HorizontalAlignment) Enum.Parse(typeof(HorizontalAlignment), 
									pAttributeValue, true), null);
							else
								info.SetValue(pControl, (ContentAlignment) Enum.Parse(typeof(ContentAlignment), 
									pAttributeValue, true), null);
							break;
						case "imagealign":
						case "checkalign":
							info.SetValue(pControl, (ContentAlignment) Enum.Parse(typeof(ContentAlignment), 
								pAttributeValue, true), null);
							break;
						case "flatstyle":
							info.SetValue(pControl, (FlatStyle) Enum.Parse(typeof(FlatStyle), pAttributeValue, true), null);
							break;
						case "dialogresult":
							info.SetValue(pControl, (DialogResult) Enum.Parse(typeof(DialogResult), pAttributeValue, true), null);
							break;
						case "alignment":
							// Only tab controls and list views are handled; on any other control
							// this tag has no effect.
							if (pControl is TabControl)
								info.SetValue(pControl, (TabAlignment) Enum.Parse(typeof(TabAlignment), 
									pAttributeValue, true), null);
							else if (pControl is System.Windows.Forms.ListView)
								info.SetValue(pControl, (ListViewAlignment) Enum.Parse(typeof(ListViewAlignment), 
									pAttributeValue, true), null);

							break;
						case "drawmode":
							// Combo boxes take DrawMode names; every other control is given a
							// TabDrawMode value.
							if (pControl is ComboBox)
								info.SetValue(pControl, (DrawMode) Enum.Parse(typeof(DrawMode), pAttributeValue, true), null);
							else
								info.SetValue(pControl, (TabDrawMode) Enum.Parse(typeof(TabDrawMode), pAttributeValue, true), null);
							
							break;
						case "sizemode":
							// Only tab controls and picture boxes are handled; a sizeMode set here
							// on a picture box can later be replaced by SetImage.
							if (pControl is TabControl)
								info.SetValue(pControl, (TabSizeMode) Enum.Parse(typeof(TabSizeMode), pAttributeValue, true), null);
							else if (pControl is PictureBox)
								info.SetValue(pControl, (PictureBoxSizeMode)Enum.Parse(typeof(PictureBoxSizeMode), pAttributeValue, true), null);
							
							break;
						case "padding":
							Point padding = Point.Empty;
							try
							{
								padding.X = int.Parse(pNode.ChildNodes[0].InnerText);
							}
							catch
							{
								padding.X = 0;
							}
							try
							{
								padding.Y = int.Parse(pNode.ChildNodes[1].InnerText);
							}
							catch
							{
								padding.Y = 0;
							}
							info.SetValue(pControl, padding, null);
							break;
						case "tooltiptext":case "pathseparator":
						case "datasource":case "displaymember":case "valuemember":
							// These tags are assigned as plain strings without conversion.
							info.SetValue(pControl, pAttributeValue, null);
							break;
						case "appearance":
							if (pControl is TabControl)
								info.SetValue(pControl, (TabAppearance) Enum.Parse(typeof(TabAppearance), pAttributeValue, true), null);
							else
								info.SetValue(pControl, (Appearance) Enum.Parse(typeof(Appearance), pAttributeValue, true), null);
							break;
						case "checkstate":
							info.SetValue(pControl, (CheckState) Enum.Parse(typeof(CheckState), pAttributeValue, true), null);
							break;
						case "view":
							info.SetValue(pControl, (View) Enum.Parse(typeof(View), pAttributeValue, true), null);
							break;
						case "activation":
							info.SetValue(pControl, (ItemActivation) Enum.Parse(typeof(ItemActivation), pAttributeValue, true), null);
							break;
						case "headerstyle":
							info.SetValue(pControl, (ColumnHeaderStyle) Enum.Parse(typeof(ColumnHeaderStyle), pAttributeValue, true), null);
							break;
						case "sorting":
							info.SetValue(pControl, (SortOrder) Enum.Parse(typeof(SortOrder), pAttributeValue, true), null);
							break;
						case "scrollbars":
							info.SetValue(pControl, (ScrollBars) Enum.Parse(typeof(ScrollBars), pAttributeValue, true), null);
							break;
						case "charactercasing":
							info.SetValue(pControl, (CharacterCasing) Enum.Parse(typeof(CharacterCasing), pAttributeValue, true), null);
							break;
						case "passwordchar":
							info.SetValue(pControl, char.Parse(pAttributeValue), null);
							break;
						case "dropdownstyle":
							info.SetValue(pControl, (ComboBoxStyle) Enum.Parse(typeof(ComboBoxStyle), pAttributeValue, true), null);
							break;
						case "items":
							// Each child element becomes one item in order; for combo boxes an
							// empty child is added as a single space, and a failing child is
							// skipped while the others are still added.
							if (pControl is ComboBox)
								for (int j = 0; j <  pNode.ChildNodes.Count; j++)
								{
									try
									{
                                        //Aggiunto questo perchè lo inseriva comunque NULL
                                        if (pNode.ChildNodes.Item(j) == null || pNode.ChildNodes.Item(j).InnerText.Equals(string.Empty))
                                            ((VALLAREXComboBox)pControl).Items.Add(" ");
                                        else
                                            ((VALLAREXComboBox)pControl).Items.Add(pNode.ChildNodes.Item(j).InnerText);
									}
									catch { }
								}
							else if (pControl is ListBox)
								for (int j = 0; j <  pNode.ChildNodes.Count; j++)
								{
									((ListBox)pControl).Items.Add(pNode.ChildNodes.Item(j).InnerText);
								}
							break;
						case "selectionmode":
							if (pControl is DataGridView)
								info.SetValue(pControl, (DataGridViewSelectionMode) Enum.Parse(typeof(DataGridViewSelectionMode), 
									pAttributeValue, true), null);
							else
								info.SetValue(pControl, (SelectionMode) Enum.Parse(typeof(SelectionMode), 
									pAttributeValue, true), null);
							break;
						case "image":
							// Picture boxes go through SetImage; other controls always load from
							// PathImg followed by a backslash and the value, and a load failure
							// clears their image.
							if (pControl is PictureBox)
							{
								SetImage((PictureBox)pControl, pAttributeValue);
							}
							else
							{
								try
								{
									string imagename = pAttributeValue;
                                    string picCfgPath = SIOParameter.PathImg;
									imagename = picCfgPath + "\\" + imagename;
									Image img = Image.FromFile(imagename);
									info.SetValue(pControl, img, null);
								}
								catch
								{
									info.SetValue(pControl, null, null);
								}
							}
							break;
						case "url":
							// An invalid URL makes the Uri constructor throw, and the property
							// keeps its value.
							info.SetValue(pControl, new Uri(pAttributeValue), null);
							break;
						case "linkbehavior":
							info.SetValue(pControl, (LinkBehavior) Enum.Parse(typeof(LinkBehavior), pAttributeValue, true), null);
							break;
						case "linkcolor":
						case "activelinkcolor":
						case "visitedlinkcolor":
							// Text in the form produced by Color.ToString is reduced to the name
							// in brackets, e.g. "Color [Red]" becomes "Red"; text starting with
							// "Color" but without a bracket sets nothing. Other text is tried as
							// an ARGB number, then as a colour name.
							if (pAttributeValue.StartsWith("Color"))
							{
								if (pAttributeValue.Contains("["))
								{
									//Toglie la prima parte
									pAttributeValue = pAttributeValue.Substring(pAttributeValue.IndexOf("[") + 1);
									//Cancella l'ultima parentesi quadra
									pAttributeValue = pAttributeValue.Substring(0, pAttributeValue.Length - 1);
									info.SetValue(pControl, Color.FromName(pAttributeValue), null);
								}
							}
							else
							{
								try
								{
									info.SetValue(pControl, Color.FromArgb(int.Parse(pAttributeValue)), null);
								}
								catch
								{
									info.SetValue(pControl, Color.FromName(pAttributeValue), null);
								}
							}
							break;
					}
				}
			}
            catch { }
        }

		protected void SetImage(PictureBox pPictureBox, string pImage)
		{
			try
			{
                // Picks the image to load: the static _logo for the logo box of the FRM_LOGO
                // layout, the LogoStudio client parameter or _logoStudio for the same box in the
                // menu layout, otherwise the XML value. Bare names are resolved against PathImg.
                string picCfgPath;
                
                string img = "";
                String logo = string.Empty;
                if(_id.Equals(FRM_LOGO) && pPictureBox.Name.Equals(PICTUREBOX_LOGO))
                {
                    logo = _logo;
                }
                else if(_id.Equals(FRM_MENUXML) && pPictureBox.Name.Equals(PICTUREBOX_LOGO))		//SPAC-50
                {
                    VALLAREXConfigStorage.GetParameter(SIOParameter.ProductName, "Menu", "LogoStudio", "Image", "", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref img);
                    if (img.Equals(string.Empty))
                        logo = _logoStudio;
                    else
                        logo = img;
                    // For the menu logo, SIOParameter.ImgLogo is also loaded from the image
                    // folder, using _logoStudio.
                    picCfgPath = SIOParameter.PathImg;
                    string path = picCfgPath + "\\" + _logoStudio;
                    SIOParameter.ImgLogo = Image.FromFile(path);
                }
                else
                {
                    logo = pImage;
                }
				if (logo.IndexOf("\\") < 0)
				{
					picCfgPath = SIOParameter.PathImg;
					logo = picCfgPath + "\\" + logo;
				}
				pPictureBox.Image = Image.FromFile(logo);
				// A picture wider than the box is stretched, otherwise centred. Example: a
				// 200-pixel-wide picture in a 150-pixel box is stretched.
				if (pPictureBox.Image.Width > pPictureBox.Width)
				{
					pPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
				}
				else
				{
					pPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
				}
			}
			catch
			{
				// Any failure, such as a missing file, leaves the picture box empty rather than
				// stopping the remaining tags.
				pPictureBox.Image = null;
			}
        }
	}
	#endregion
}
