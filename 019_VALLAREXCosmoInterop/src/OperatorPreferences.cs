/*
 * Defines per-operator preference objects, each tied to a fixed key string, that save their
 * settings as XML text through ToXml and read them back through FillFromXml. Three classes keep a
 * whole XML fragment as normalized text, and one keeps the caller's text exactly as given. The
 * others get a document and node from the base helpers _ToXml and _FillFromXml and store their
 * values as attributes through XMLHelper. IsEmpty tells whether a preference holds anything.
 * OperatorPreferencesFactory maps a key code to a new, unfilled instance, and callers then fill it
 * from stored XML or set its properties.
 */
using System;
using System.Collections;

using System.Xml;
using System.IO;

namespace VALLAREX.Cosmo.Interop
{
    #region OperatorPreferences
    /// <summary>
    /// Holds an arbitrary XML fragment as text, under the fixed key "genericPref".
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesGeneric : OperatorPreferencesBase, IOperatorPreferences 
    {
        private string _xmlText;
        /// <summary>
        /// Fixed to the same text as OperatorPreferencesFactory.GENERIC and independent of the cod
        /// argument; PreferenceKey returns this value.
        /// </summary>
        private string _key = "genericPref";

        public OperatorPreferencesGeneric(string operatorUsername, string cod, string prefSpec)
            : base(operatorUsername)
        {
            // A null or empty spec leaves _prefSpec as the base constructor left it, instead of
            // overwriting it.
            if (!string.IsNullOrEmpty(prefSpec))
            {
                _prefSpec = prefSpec;
            }

            // The factory passes its key here, so instances it creates carry "genericPref" as
            // their code.
            _prefCod = cod;
        }

        public override string PreferenceKey
        {
            get
            {
                return _key;
            }
        }

        public string XmlText
        {
            get
            {
                return _xmlText;
            }
            set
            {
                _xmlText = value;
            }
        }

        public override void FillFromXml(string xml)
        {
            XmlDocument dom = new XmlDocument();
            // Parsing first means malformed text throws XmlException and _xmlText keeps its
            // previous value.
            dom.LoadXml(xml);

            // The stored text is the re-serialized document, so formatting is normalized, e.g. <a
            // x='1'/> is kept as <a x="1" />.
            _xmlText = dom.OuterXml;
        }
        public override string ToXml()
        {
            XmlDocument dom = new XmlDocument();
            // With no text stored, the document stays empty and ToXml returns an empty string.
            if (_xmlText != null)
            {
                using (XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(_xmlText)))
                {
                    // ReadNode takes the first node of the stored text, with its subtree, and it
                    // becomes the root of the new document whose OuterXml is returned.
                    XmlNode node = dom.ReadNode(xmlTextReader);
                    dom.AppendChild(node);
                }
            }

            return dom.OuterXml;
        }

        /// <summary>
        /// Reports false regardless of content, even when _xmlText is null.
        /// </summary>
        public override bool IsEmpty { get { return false; } }

    }
    /// <summary>
    /// Stores an XML fragment as text under the key "tempHelpTree", with the same parse and
    /// re-serialize logic as the generic preference.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesTemplateHelpTree : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "tempHelpTree";
        private string _xmlText;

        public OperatorPreferencesTemplateHelpTree(string operatorUsername, string prefSpec) : base(operatorUsername)
        {
            // Unlike the generic preference, spec is assigned even when it is null or empty.
            _prefSpec = prefSpec;
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public string XmlText
        {
            get
            {
                return _xmlText;
            }
            set
            {
                _xmlText = value;
            }
        }

        public override void FillFromXml(string xml)
        {
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(xml);

            // Malformed input throws before the field changes; valid input is kept as normalized
            // OuterXml.
            _xmlText = dom.OuterXml;
        }
        public override string ToXml()
        {
            // An unset _xmlText leads to an empty string.
            XmlDocument dom = new XmlDocument();
            if (_xmlText != null)
            {
                using (XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(_xmlText)))
                {
                    XmlNode node = dom.ReadNode(xmlTextReader);
                    dom.AppendChild(node);
                }
            }

            return dom.OuterXml;
        }

        public override bool IsEmpty { get { return false; } }

    }
    /// <summary>
    /// Same text storage as the template help tree preference, but registered under the key
    /// "practHelpTree".
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesPracticeHelpTree : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "practHelpTree";
        private string _xmlText;

        public OperatorPreferencesPracticeHelpTree(string operatorUsername, string prefSpec) : base(operatorUsername)
        {
            // spec is stored as given, including null.
            _prefSpec = prefSpec;
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public string XmlText
        {
            get
            {
                return _xmlText;
            }
            set
            {
                _xmlText = value;
            }
        }

        public override void FillFromXml(string xml)
        {
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(xml);

            // Malformed XML throws here and leaves the previous text in place.
            _xmlText = dom.OuterXml;
        }
        public override string ToXml()
        {
            XmlDocument dom = new XmlDocument();
            if (_xmlText != null)
            {
                using (XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(_xmlText)))
                {
                    // Only the first node read from the stored text becomes the document root that
                    // is serialized.
                    XmlNode node = dom.ReadNode(xmlTextReader);
                    dom.AppendChild(node);
                }
            }

            return dom.OuterXml;
        }

        public override bool IsEmpty { get { return false; } }

    }
    
    /// <summary>
    /// Holds two display flags, written as the attributes "showid" and "showtaskaltindex" on the
    /// node supplied by the base helpers.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesStruttura : OperatorPreferencesBase, IOperatorPreferences 
    {
        public const string KEY = "Struttura";

        public const string XMLKEY_ATT_SHOWID = "showid";
        /// <summary>
        /// Passed as the fallback to AttributeBoolRead when FillFromXml reads showid.
        /// </summary>
        public const bool SHOWID_DEFAULT = false;

        public const string XMLKEY_ATT_SHOWTASKALTINDEX = "showtaskaltindex";
        /// <summary>
        /// Fallback for the showtaskaltindex attribute in FillFromXml.
        /// </summary>
        public const bool SHOWTASKALTINDEX_DEFAULT = false;

        private bool _showId;
        private bool _showTaskAltIndex;

        public OperatorPreferencesStruttura(string operatorUsername, string prefSpec) : base(operatorUsername)
        {
            _prefSpec = prefSpec;
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public bool ShowId
        {
            get
            {
                return _showId;
            }
            set
            {
                _showId = value;
            }
        }

        public bool ShowTaskAltIndex
        {
            get
            {
                return _showTaskAltIndex;
            }
            set
            {
                _showTaskAltIndex = value;
            }
        }

        public override void FillFromXml(string xml)
        {
            // The base helper parses the text and returns the node whose attributes carry the two
            // flags.
            XmlNode node = this._FillFromXml(xml);

            _showId = StudioClassesUtils.XMLHelper.AttributeBoolRead(StudioClassesUtils.XMLHelper.AttributeValueGet(node, XMLKEY_ATT_SHOWID), OperatorPreferencesStruttura.SHOWID_DEFAULT);
            _showTaskAltIndex = StudioClassesUtils.XMLHelper.AttributeBoolRead(StudioClassesUtils.XMLHelper.AttributeValueGet(node, XMLKEY_ATT_SHOWTASKALTINDEX), OperatorPreferencesStruttura.SHOWTASKALTINDEX_DEFAULT);
        }

        public override string ToXml()
        {
            XmlNode node;
            // _ToXml creates the document and hands back the node through the out parameter. The
            // attributes are added to that node, and then the whole document is serialized.
            XmlDocument dom = this._ToXml(out node);

            StudioClassesUtils.XMLHelper.AttributeAppend(dom, node, XMLKEY_ATT_SHOWID, StudioClassesUtils.XMLHelper.AttributeBoolWrite(_showId));
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, node, XMLKEY_ATT_SHOWTASKALTINDEX, StudioClassesUtils.XMLHelper.AttributeBoolWrite(_showTaskAltIndex));
            
            return dom.OuterXml;
        }

        /// <summary>
        /// Reports false regardless of the flag values.
        /// </summary>
        public override bool IsEmpty { get { return false; } }
    }
    #endregion OperatorPreferences

    /// <summary>
    /// Turns a stored preference code into a new, unfilled preference instance.
    /// </summary>
    public static class OperatorPreferencesFactory
    {
        // cod
        public const string GENERIC = "genericPref";
        /// <summary>
        /// For every class whose code appears in this file, each constant equals that class's
        /// PreferenceKey, e.g. STRUTTURA and OperatorPreferencesStruttura.KEY are both "Struttura".
        /// </summary>
        public const string TEMPLATEVERSION = "templateVer";
        public const string TEMPLATEHELPFILTER = "tempHelpFilter";
        public const string GRIDCOLS = "gridCols";
        public const string TEMPLATEHELPTREE = "tempHelpTree";
        public const string PRACTICEHELPTREE = "practHelpTree";
        public const string DRAFTGENERATEANDFINALIZE = "DraftGenFin";
        public const string TEMPLATETREELAYOUT = "tempTreeLayout";
        public const string DRAFTGENERATEMODE = "DraftGenMode";
        public const string DRAFTROWSTATUS = "DraftRowStatus";
        public const string STRUTTURA = "Struttura";
        public const string NEWNOVSMART = "NewMovSmart";

        /// <summary>
        /// C# string switches compare ordinally and case-sensitively, so "struttura" does not
        /// match. A null or unknown key reaches default and throws, e.g. "Create: " followed by the
        /// key. Only the generic, gridCols, both help tree and Struttura cases receive spec; the
        /// other cases ignore it.
        /// </summary>
        public static IOperatorPreferences Create(string key, string spec, string operatorUsername)
        {
            // usiamo le const come keys della switch
            switch(key)
            {
                case GENERIC:
                    // The generic preference is the only one that receives the key itself, stored
                    // as its code.
                    return new OperatorPreferencesGeneric(operatorUsername, key, spec);
                case TEMPLATEVERSION:
                    return new OperatorPreferencesTemplateVersion(operatorUsername);
                case TEMPLATEHELPFILTER:
                    return new OperatorPreferencesTemplateHelpFilter(operatorUsername);
                case OperatorPreferencesFactory.GRIDCOLS:
                    return new OperatorPreferencesGridCols(operatorUsername, spec);
                case OperatorPreferencesFactory.TEMPLATETREELAYOUT:
                    return new OperatorPreferencesTemplateTreeLayout(operatorUsername);
                case OperatorPreferencesFactory.TEMPLATEHELPTREE:
                    return new OperatorPreferencesTemplateHelpTree(operatorUsername, spec);
                case OperatorPreferencesFactory.PRACTICEHELPTREE:
                    return new OperatorPreferencesPracticeHelpTree(operatorUsername, spec);
                case OperatorPreferencesFactory.DRAFTGENERATEANDFINALIZE:
                    return new OperatorPreferencesDraftGenerateAndFinalize(operatorUsername);
                case OperatorPreferencesFactory.DRAFTGENERATEMODE:
                    return new OperatorPreferencesDraftGenerateMode(operatorUsername);
                case OperatorPreferencesFactory.DRAFTROWSTATUS:
                    return new OperatorPreferencesDraftRowStatus(operatorUsername);
                case OperatorPreferencesFactory.STRUTTURA:
                    return new OperatorPreferencesStruttura(operatorUsername, spec);
                case OperatorPreferencesFactory.NEWNOVSMART:
                    return new OperatorPreferencesNewMovSmart(operatorUsername);
                default:
                    throw new NotImplementedException("Create: "+key);
            }
        }
    }

    #region OperatorPreferences
    /// <summary>
    /// Keeps the grid column settings as an opaque string, with no XML parsing in either direction.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesGridCols : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "gridCols";
        public const string XMLKEY_NODE_TEXT = "text";

        private string _textNode;

        public OperatorPreferencesGridCols(string operatorUsername, string prefSpec)
            : base(operatorUsername)
        {
            _prefSpec = prefSpec;
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public string XmlText
        {
            get
            {
                return _textNode;
            }
            set
            {
                _textNode = value;
            }
        }

        public void FillFromXml(string xml)
        {
            // The text is stored exactly as given, even if it is not well-formed XML.
            _textNode = xml;
        }
        public override string ToXml()
        {
            // Returns the stored text unchanged, so an unset value yields null rather than an
            // empty string.
            return _textNode;
        }

        /// <summary>
        /// True for null or empty text, so clearing XmlText with "" makes the preference empty.
        /// </summary>
        public override bool IsEmpty { get { return string.IsNullOrEmpty(_textNode); } }

    }
    /// <summary>
    /// Stores one tri-state choice (true, false or unset) in the "value" attribute.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesDraftGenerateAndFinalize : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "DraftGenFin";
        public const string XMLKEY_NODE_VALUE = "value";
        
        /// <summary>
        /// Created up front so the property accessors and ToXml never run on a null holder.
        /// </summary>
        private NullableBool _openDraftManager = new NullableBool();

        public OperatorPreferencesDraftGenerateAndFinalize(string operatorUsername) : base(operatorUsername)
        {
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        /// <summary>
        /// se true, dialog di generazione con apertura del manager
        /// </summary>
        public bool? OpenDraftManager
        {
            get
            {
                return _openDraftManager.Get();
            }
            set
            {
                _openDraftManager.Set(value);
            }
        }


        public void FillFromXml(string xml)
        {
            XmlNode n = _FillFromXml(xml);
            // When the helper returns no node, the previously held value is kept.
            if (n != null)
            {
                // The nullable read keeps "unset" distinct from false when the attribute is
                // missing or not a boolean.
                _openDraftManager.Set(StudioClassesUtils.XMLHelper.AttributeBoolNRead(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_NODE_VALUE)));
            }
        }
        public override string ToXml()
        {
            XmlNode n;
            XmlDocument dom = _ToXml(out n);

            // The nullable writer is used so that an unset value is not written as false.
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_NODE_VALUE, StudioClassesUtils.XMLHelper.AttributeBoolNWrite(_openDraftManager.Get()));

            return dom.OuterXml;
        }

        /// <summary>
        /// Empty exactly when the holder reports no value, i.e. OpenDraftManager has never been
        /// given a true or false.
        /// </summary>
        public override bool IsEmpty { get { return !_openDraftManager.HasValue; } }
    }

    /// <summary>
    /// Stores two tree layout flags, held in the public Flags object, as attributes on the
    /// preference node.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesTemplateTreeLayout : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "tempTreeLayout";

        public const string XMLKEY_ATT_ShowTemplateName = "showtemplatename";
        public const string XMLKEY_ATT_ShowTemplateReferences = "showtemplatereferences";

        public FlagClass Flags;

        public OperatorPreferencesTemplateTreeLayout(string operatorUsername) : base(operatorUsername)
        {
            // Flags starts as a fresh object with both flags false.
            Flags = new FlagClass();
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public void FillFromXml(string xml)
        {
            XmlNode n = this._FillFromXml(xml);
            // With no node, the flags keep their current values instead of being reset.
            if (n != null)
            {
                // A missing attribute falls back to false because false is passed as the default.
                Flags.ShowTemplateName = StudioClassesUtils.XMLHelper.AttributeBoolRead(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_ATT_ShowTemplateName), false);
                Flags.ShowTemplateReferences = StudioClassesUtils.XMLHelper.AttributeBoolRead(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_ATT_ShowTemplateReferences), false);
            }
        }
        public override string ToXml()
        {
            XmlNode n;
            XmlDocument dom = this._ToXml(out n);

            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_ATT_ShowTemplateName, StudioClassesUtils.XMLHelper.AttributeBoolWrite(Flags.ShowTemplateName));
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_ATT_ShowTemplateReferences, StudioClassesUtils.XMLHelper.AttributeBoolWrite(Flags.ShowTemplateReferences));

            return dom.OuterXml;
        }

        /// <summary>
        /// Flags is a public field, so this becomes true only if a caller assigns null to it; the
        /// constructor always creates it.
        /// </summary>
        public override bool IsEmpty { get { return (Flags == null); } }

        /// <summary>
        /// Plain holder for the two layout flags, serializable along with its parent.
        /// </summary>
        [Serializable()]
        public class FlagClass
        {
            private bool _showTemplateName;
            private bool _showTemplateReferences;

            public bool ShowTemplateName
            {
                get
                {
                    return _showTemplateName;
                }
                set
                {
                    _showTemplateName = value;
                }
            }

            public bool ShowTemplateReferences
            {
                get
                {
                    return _showTemplateReferences;
                }
                set
                {
                    _showTemplateReferences = value;
                }
            }
        }
    }

    /// <summary>
    /// Stores the draft generation mode as a string in the "value" attribute.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesDraftGenerateMode : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "DraftGenMode";
        // prefs root nodes
        public const string XMLKEY_NODE_VALUE = "value";
        // pref values
        public const string XMLKEY_ATT_PREVIEW = "V";
        public const string XMLKEY_ATT_PROVISIONAL = "P";
        public const string XMLKEY_ATT_FINALIZED = "F";

        private string _mode;

        public OperatorPreferencesDraftGenerateMode(string operatorUsername) : base(operatorUsername)
        {
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public string Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        public void FillFromXml(string xml)
        {
            XmlNode n = _FillFromXml(xml);
            if (n != null)
            {
                // The attribute text becomes Mode unchanged; no translation of codes is applied.
                _mode = StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_NODE_VALUE);
            }
        }
        public override string ToXml()
        {
            XmlNode n;
            XmlDocument dom = _ToXml(out n);

            // Mode is written exactly as held.
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_NODE_VALUE, _mode);

            return dom.OuterXml;
        }


        /// <summary>
        /// Empty while Mode is null or an empty string.
        /// </summary>
        public override bool IsEmpty { get { return string.IsNullOrEmpty(_mode); } }
    }
    /// <summary>
    /// Stores a row state filter and an export state filter, each written as a short code
    /// attribute.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesDraftRowStatus : OperatorPreferencesBase, IOperatorPreferences
    {
        public const string KEY = "DraftRowStatus";
        // prefs root nodes
        public const string XMLKEY_NODE_ROWSTATUS = "status";
        public const string XMLKEY_NODE_ROWEXPORTSTATUS = "exportstatus";

        private BozzaMovQryBase.StatoRigoEnum _statoRigo;
        private BozzaMovQryBase.StatoTravasoRigoEnum _statoTravasoRigo;

        public OperatorPreferencesDraftRowStatus(string operatorUsername) : base(operatorUsername)
        {
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public BozzaMovQryBase.StatoRigoEnum StatoRigo
        {
            get
            {
                return _statoRigo;
            }
            set
            {
                _statoRigo = value;
            }
        }
        public BozzaMovQryBase.StatoTravasoRigoEnum StatoTravasoRigo
        {
            get
            {
                return _statoTravasoRigo;
            }
            set
            {
                _statoTravasoRigo = value;
            }
        }

        public void FillFromXml(string xml)
        {
            XmlNode n = _FillFromXml(xml);
            if (n != null)
            {
                // Missing or unrecognized codes come back as tutti through the converters'
                // default.
                _statoRigo = this.ConvStatusS2E(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_NODE_ROWSTATUS));
                _statoTravasoRigo = this.ConvExpStatusS2E(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_NODE_ROWEXPORTSTATUS));
            }
        }
        public override string ToXml()
        {
            XmlNode n;
            XmlDocument dom = _ToXml(out n);

            // Each enum value is turned into its code before writing, e.g. reale becomes
            // status="R".
            string status = this.ConvStatusE2S(_statoRigo);
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_NODE_ROWSTATUS, status);
            string expstatus = this.ConvExpStatusE2S(_statoTravasoRigo);
            StudioClassesUtils.XMLHelper.AttributeAppend(dom, n, XMLKEY_NODE_ROWEXPORTSTATUS, expstatus);

            return dom.OuterXml;
        }


        /// <summary>
        /// Empty when the row state is the enum's zero value and the export state is tutti.
        /// </summary>
        public override bool IsEmpty { get { return _statoRigo == 0 && _statoTravasoRigo == BozzaMovQryBase.StatoTravasoRigoEnum.tutti; } }

        /// <summary>
        /// Maps nontravasato to "notexp", travasato to "exp" and tutti to "all"; any other value
        /// keeps its enum name from ToString.
        /// </summary>
        private string ConvExpStatusE2S(BozzaMovQryBase.StatoTravasoRigoEnum value)
        {
            string ret = value.ToString();
            switch (value)
            {
                case BozzaMovQryBase.StatoTravasoRigoEnum.nontravasato:
                    ret = "notexp";
                    break;
                case BozzaMovQryBase.StatoTravasoRigoEnum.travasato:
                    ret = "exp";
                    break;
                case BozzaMovQryBase.StatoTravasoRigoEnum.tutti:
                    ret = "all";
                    break;
            }
            return ret;
        }
        /// <summary>
        /// The inverse mapping; null or any unlisted string, including a different letter case,
        /// yields tutti.
        /// </summary>
        private BozzaMovQryBase.StatoTravasoRigoEnum ConvExpStatusS2E(string value)
        {
            BozzaMovQryBase.StatoTravasoRigoEnum ret = BozzaMovQryBase.StatoTravasoRigoEnum.tutti;
            switch (value)
            {
                case "notexp":
                    ret = BozzaMovQryBase.StatoTravasoRigoEnum.nontravasato;
                    break;
                case "exp":
                    ret = BozzaMovQryBase.StatoTravasoRigoEnum.travasato;
                    break;
                case "all":
                    ret = BozzaMovQryBase.StatoTravasoRigoEnum.tutti;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Maps inbozza to "B", proforma to "P", reale to "R", travasato to "T" and tutti to "all";
        /// any other value keeps its enum name.
        /// </summary>
        private string ConvStatusE2S(BozzaMovQryBase.StatoRigoEnum value)
        {
            string ret = value.ToString();
            switch (value)
            {
                case BozzaMovQryBase.StatoRigoEnum.inbozza:
                    ret = "B";
                    break;
                case BozzaMovQryBase.StatoRigoEnum.proforma:
                    ret = "P";
                    break;
                case BozzaMovQryBase.StatoRigoEnum.reale:
                    ret = "R";
                    break;
                case BozzaMovQryBase.StatoRigoEnum.travasato:
                    ret = "T";
                    break;
                case BozzaMovQryBase.StatoRigoEnum.tutti:
                    ret = "all";
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Reverses the mapping above, so "R" written by ToXml reads back as reale; anything
        /// unlisted, including null, yields tutti.
        /// </summary>
        private BozzaMovQryBase.StatoRigoEnum ConvStatusS2E(string value)
        {
            BozzaMovQryBase.StatoRigoEnum ret = BozzaMovQryBase.StatoRigoEnum.tutti;
            switch (value)
            {
                case "B":
                    ret = BozzaMovQryBase.StatoRigoEnum.inbozza;
                    break;
                case "P":
                    ret = BozzaMovQryBase.StatoRigoEnum.proforma;
                    break;
                case "R":
                    ret = BozzaMovQryBase.StatoRigoEnum.reale;
                    break;
                case "T":
                    ret = BozzaMovQryBase.StatoRigoEnum.travasato;
                    break;
                case "all":
                    ret = BozzaMovQryBase.StatoRigoEnum.tutti;
                    break;
            }
            return ret;
        }
    }

    /// <summary>
    /// Keeps a list of keyed expand/collapse states, each written as a "status" child of the
    /// preference node.
    /// </summary>
    [Serializable()]
    public class OperatorPreferencesNewMovSmart : OperatorPreferencesBase, IOperatorPreferences
    {
        public enum ExpandCollapseStateEnum
        {
            none,
            expanded,
            collapsed
        }
        /// <summary>
        /// One key together with its expand/collapse state, written as a status element with key
        /// and value attributes.
        /// </summary>
        [Serializable()]
        public class Item
        {
            public const string XMLKEY_NODE_ROWSTATUS = "status";
            public const string XMLKEY_ATT_KEY = "key";
            public const string XMLKEY_ATT_VALUE = "value";

            public string Key;
            private OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum _status;

            public Item(string key)
            {
                this.Key = key;
            }
            public Item(XmlNode n)
            {
                // The key and state come straight from the node's attributes.
                this.FillFormXml(n);
            }
            public void FillFormXml(XmlNode n)
            {
                this.Key = StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_ATT_KEY);
                // Only "C" and "E" are recognized; anything else, including a missing attribute,
                // becomes none.
                this._status = this.ConvStatusS2E(StudioClassesUtils.XMLHelper.AttributeValueGet(n, XMLKEY_ATT_VALUE));
            }
            public XmlNode ToXml(XmlDocument d)
            {
                // The element name matches the "status" selection in the outer FillFromXml, which
                // lets items round-trip.
                XmlNode n = d.CreateElement(XMLKEY_NODE_ROWSTATUS);

                StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XMLKEY_ATT_KEY, this.Key);
                StudioClassesUtils.XMLHelper.AttributeAppend(d, n, XMLKEY_ATT_VALUE, this.ConvStatusE2S(_status));

                return n;
            }

            public OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum Status
            {
                get
                {
                    return _status;
                }
                set
                {
                    _status = value;
                }
            }

            /// <summary>
            /// none and any other value give an empty code, which reads back as none because only
            /// "C" and "E" map to other states.
            /// </summary>
            private string ConvStatusE2S(OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum value)
            {
                string ret = value.ToString();
                switch (value)
                {
                    case OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.collapsed:
                        ret = "C";
                        break;
                    case OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.expanded:
                        ret = "E";
                        break;
                    default:
                        ret = "";
                        break;
                }
                return ret;
            }
            private OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum ConvStatusS2E(string value)
            {
                OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum ret = OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.none;
                switch (value)
                {
                    case "C":
                        ret = OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.collapsed;
                        break;
                    case "E":
                        ret = OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.expanded;
                        break;
                    default:
                        ret = OperatorPreferencesNewMovSmart.ExpandCollapseStateEnum.none;
                        break;
                }
                return ret;
            }
        }

        public const string KEY = "NewMovSmart";

        /// <summary>
        /// Untyped list; ToXml casts every element to Item, so adding any other object through
        /// Items makes ToXml throw InvalidCastException.
        /// </summary>
        ArrayList _items = new ArrayList();

        public OperatorPreferencesNewMovSmart(string operatorUsername) : base(operatorUsername)
        {
        }

        public override string PreferenceKey
        {
            get
            {
                return KEY;
            }
        }

        public ArrayList Items
        {
            get
            {
                // Returns the live list, so callers add and remove items directly.
                return _items;
            }
        }

        public void FillFromXml(string xml)
        {
            XmlNode n = _FillFromXml(xml);
            if (n != null)
            {
                // The relative path "status" selects only direct children of the node with that
                // exact name.
                XmlNodeList nl = n.SelectNodes("status");
                foreach (XmlNode el in nl)
                {
                    // Items are appended to the current list, so filling an instance that already
                    // holds items keeps the old entries alongside the new ones.
                    _items.Add(new OperatorPreferencesNewMovSmart.Item(el));
                }
            }
        }
        public override string ToXml()
        {
            XmlNode n;
            XmlDocument dom = _ToXml(out n);

            foreach(Item i in this._items)
            {
                // Items are written in list order as children of the preference node.
                n.AppendChild(i.ToXml(dom));
            }
            return dom.OuterXml;
        }


        /// <summary>
        /// Empty while the list has no items.
        /// </summary>
        public override bool IsEmpty { get { return _items.Count == 0; } }
    }
    #endregion OperatorPreferences
}
