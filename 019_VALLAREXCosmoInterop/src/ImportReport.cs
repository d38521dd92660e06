/*
 * Models the outcome of an import run as a tree and converts it to and from XML. An ImportReport
 * holds its own result and message plus an ordered list of phases, which may be plain Fase
 * objects, FaseImportModelli phases or nested reports. A FaseImportModelli in turn holds one
 * ReportModello per template, and each ReportModello keeps a fixed set of result sections. GetXml
 * walks the tree top-down to build elements, the static BuildFromXml methods rebuild it from a
 * node, the result properties fold child results upward, and GetErrors flattens failing nodes into
 * a list of text lines. The Qry classes let callers test phases and models against a filter.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.Xml;

    using VALLAREX.Utils.Trace;

    /// <summary>
    /// Resoconto dell'elaborazione dei dati di un template
    /// </summary>
    [Serializable]
    public class ImportReport : ResultItemBase, IResultTree
    {
        #region Attributi XML
        /// <summary>
        /// Name of the root element that GetXml creates for a report. A report uses the keys "Name"
        /// and "Message", while Fase uses "Nome" and "message", so the two node kinds are not read
        /// with the same attribute keys.
        /// </summary>
        public const string KEY = "ImportReport";
        private const string KEY_MESSAGE = "Message";
        private const string KEY_NOME = "Name";
        private const string KEY_DATE = "BuildDate";

        private const string KEY_VERSION = "Version";
        #endregion Attributi XML

        private string _nome = null;
        private string _message;
        private string _warning;
        private string _version = null;
        /// <summary>
        /// Ordered children of the report. Entries may be Fase objects, including its subclasses,
        /// or nested ImportReport objects. Result folding, writing and error collection each test
        /// the runtime type, and this order is the order in which child elements are written.
        /// </summary>
        private ArrayList _fasi = new ArrayList();
        /// <summary>
        /// Holds the optional build date behind the Date property; GetXml writes it as BuildDate,
        /// or as an empty value when it is unset.
        /// </summary>
        private NullableDatetime _date = new NullableDatetime();

        public ImportReport()
        {
        }

        /// <summary>
        /// Rebuilds a report from an element written by GetXml. Only the Name and Message
        /// attributes are read here, the base-class FromXml reads its own part of the node, and
        /// each child element becomes one entry in Fasi, in document order.
        /// </summary>
        public static ImportReport BuildFromXml(XmlNode pNode)
        {
            ImportReport report = new ImportReport();

            XmlAttribute attribMessage = pNode.Attributes[KEY_MESSAGE];
            if (attribMessage != null)
            {
                report.Message = attribMessage.Value;
            }

            XmlAttribute attribNome = pNode.Attributes[KEY_NOME];
            if (attribNome != null)
            {
                report.Nome = attribNome.Value;
            }

            // Lets the base class read its own part of the node before the children are added.
            report.FromXml(pNode);

            string faseType;
            XmlAttribute attribType;
            foreach (XmlNode node in pNode.ChildNodes)
            {
                // Reset on every pass, so a child without a type attribute does not inherit the
                // previous child's type.
                faseType = null;
                attribType = node.Attributes[Fase.KEY_TYPE];
                if (attribType != null)
                {
                    faseType = attribType.Value;
                }

                // A child whose type attribute equals importTemplate is rebuilt together with its
                // models list; every other child, including one with no type, becomes a plain
                // Fase. Example: type="importTemplate" yields a FaseImportModelli, while
                // type="CheckStart" yields a Fase.
                if (faseType == FaseImportModelli.TYPE)
                {
                    report.Fasi.Add(FaseImportModelli.BuildFromXml(node));
                }
                else
                {
                    report.Fasi.Add(Fase.BuildFromXml(node));
                }
            }
            return report;
        }

        #region Proprietà

        public string Nome { get { return this._nome; } set { this._nome = value; } }
        public string Version { get { return this._version; } set { this._version = value; } }
        /// <summary>
        /// Date goes through the NullableDatetime holder, so null means that no build date was set.
        /// </summary>
        public DateTime? Date { get { return this._date.Get(); } set { this._date.Set(value); } }
        public string Message { get { return this._message; } set { this._message = value; } }
        public string Warning { get { return this._warning; } set { this._warning = value; } }
        /// <summary>
        /// The getter returns the stored list itself, so a caller that adds to Fasi changes the
        /// report directly; the setter replaces the whole list.
        /// </summary>
        public ArrayList Fasi { get { return this._fasi; } set { this._fasi = value; } }
        #endregion Proprietà

        #region IResultBase Members

        /// <summary>
        /// Passes this report's own _result and SubTreeResult to the base-class SetResult, which
        /// decides the combined value that callers see as the report's overall result.
        /// </summary>
        public ResultCodeEnum GlobalResult
        {
            get
            {
                return SetResult(_result, SubTreeResult);
            }
        }

        /// <summary>
        /// Folds the children's results into one value. A nested report contributes its
        /// GlobalResult, and any other entry is cast to Fase and contributes its Result. Starting
        /// from success, a warning raises the value to warning and the first error ends the loop.
        /// Example: children [success, warning, success] give warning, and [warning, error,
        /// warning] give error after the second child. An empty list gives success.
        /// </summary>
        public ResultCodeEnum SubTreeResult
        {
            get
            {
                ResultCodeEnum retval = ResultCodeEnum.success;

                foreach (object o in Fasi)
                {
                    ResultCodeEnum faseResult = (o is ImportReport) ? ((ImportReport)o).GlobalResult : ((Fase)o).Result;
                    if (faseResult == ResultCodeEnum.error)
                    {
                        retval = ResultCodeEnum.error;
                        break;
                    }
                    else if (faseResult == ResultCodeEnum.warning && retval == ResultCodeEnum.success)
                    {
                        retval = ResultCodeEnum.warning;
                    }
                }
                return retval;
            }
        }
        /// <summary>
        /// Returns the report as full XML text: a declaration with version 1.0 and encoding UTF-8,
        /// followed by the root element from GetXml(XmlDocument). The encoding is only declared;
        /// the value returned is a .NET string.
        /// </summary>
        public string GetXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlnode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmlnode);
            doc.AppendChild(GetXml(doc));

            return doc.InnerXml;
        }

        /// <summary>
        /// Builds the report element inside pDoc without attaching it, so the caller decides where
        /// it goes. Attributes are added in the order Name, Version, BuildDate, the base-class
        /// part, then Message, and child elements follow the order of Fasi.
        /// </summary>
        public XmlNode GetXml(XmlDocument pDoc)
        {
            XmlNode node = null;

            try
            {
                node = pDoc.CreateElement(KEY);

                XmlAttribute attribNome = pDoc.CreateAttribute(KEY_NOME);
                attribNome.Value = Nome;
                node.Attributes.Append(attribNome);

                XmlAttribute attribVersion = pDoc.CreateAttribute(KEY_VERSION);
                // A null or empty Version is written as an empty attribute rather than being left
                // out, so the attribute is present in every case.
                attribVersion.Value = !String.IsNullOrEmpty(this._version) ? this._version : String.Empty;
                node.Attributes.Append(attribVersion);

                XmlAttribute attribDate = pDoc.CreateAttribute(KEY_DATE);
                // Date.ToString() uses the current culture's default pattern, so the text depends
                // on the settings of the machine that writes it.
                attribDate.Value = Date.HasValue ? Date.Value.ToString() : String.Empty;
                node.Attributes.Append(attribDate);

                this.ToXml(pDoc, node);

                XmlAttribute attribMessage = pDoc.CreateAttribute(KEY_MESSAGE);
                attribMessage.Value = Message;
                node.Attributes.Append(attribMessage);

                // Each child type uses its own writer. Nested reports and FaseImportModelli build
                // their own elements, and a plain Fase is written with the id mode
                // attributeInRootNode. FaseImportModelli must be tested before Fase because it is
                // also a Fase. Entries of any other type are skipped.
                foreach (object obj in Fasi)
                {
                    if (obj is ImportReport)
                    {
                        ImportReport fase = (ImportReport)obj;
                        node.AppendChild(fase.GetXml(pDoc));
                    }
                    else if (obj is FaseImportModelli)
                    {
                        FaseImportModelli fase = (FaseImportModelli)obj;
                        node.AppendChild(fase.GetXml(pDoc));
                    }
                    else if (obj is Fase)
                    {
                        Fase fase = (Fase)obj;
                        node.AppendChild(fase.GetXml(pDoc, new ResultItem.GetXmlParams(ResultItem.GetXmlParams.IdDisplayModeEnum.attributeInRootNode)));
                    }
                }

            }
            catch (Exception e)
            {
                // The exception is logged through a TraceContext that is disposed right away, and
                // then the same exception is rethrown with its original stack trace, so a
                // half-built node is never returned.
                using (TraceContext trace = new TraceContext())
                {
                    trace.TraceError(e);
                }
                throw;
            }
            return node;
        }
        /// <summary>
        /// Wraps the report element in a new XmlDocument with no XML declaration, unlike GetXml(),
        /// which returns text. Failures are traced and rethrown.
        /// </summary>
        public XmlDocument DocumentXml()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.AppendChild(GetXml(xmlDoc));
                return xmlDoc;
            }
            catch (Exception e)
            {
                using (VALLAREX.Utils.Trace.TraceContext trace = new TraceContext())
                {
                    trace.TraceError(e);
                }
                throw;
            }
        }

        /// <summary>
        /// Returns text lines that describe the failures in this report and its phases. Nothing is
        /// collected unless GlobalResult is error, or is warning when pAddWarnings is true. After
        /// that, the report's own line is added only if its own _result qualifies, followed by the
        /// lines of each Fase and FaseImportModelli child.
        /// </summary>
        public ArrayList GetErrors(bool pAddWarnings)
        {
            ArrayList retval = new ArrayList();
            ResultCodeEnum totalResult = GlobalResult;

            if ((totalResult == ResultCodeEnum.error) || (pAddWarnings && totalResult == ResultCodeEnum.warning))
            {
                // A report whose own result is success but whose subtree failed adds no line of
                // its own, only its children's lines.
                if ((_result == ResultCodeEnum.error) || (pAddWarnings && _result == ResultCodeEnum.warning))
                {
                    // Aggiungo se c'è almeno un dato da accodare                    
                    string message = null;
                    // The line is built from whatever detail is present: the code, the message and
                    // the warning text. Example: code 7 and Message "timeout" give the parts "Code
                    // = 7" and "Message = timeout", joined by CombineMessage. When none of these
                    // applies, the enum name is used instead, as in "Result = error".
                    if (_resultCode.HasValue || !String.IsNullOrEmpty(this.Message) || (pAddWarnings && this._result == ResultCodeEnum.warning && !String.IsNullOrEmpty(this.Warning)))
                    {
                        if (_resultCode.HasValue) message = ResultItem.CombineMessage(message, "Code = " + _resultCode.Get());
                        if (!String.IsNullOrEmpty(this.Message)) message = ResultItem.CombineMessage(message, "Message = " + this.Message);
                        if (!String.IsNullOrEmpty(this.Warning)) message = ResultItem.CombineMessage(message, "Warning = " + this.Warning);
                    }
                    else // altrimenti uso il result come messaggio
                    {
                        message = ResultItem.CombineMessage(message, "Result = " + _result);
                    }
                    retval.Add(message);
                }

                // FaseImportModelli is tested first so that its own GetErrors, which also adds the
                // models' lines, is the one that gets called.
                foreach (object o in Fasi)
                {
                    if (o is FaseImportModelli)
                    {
                        retval.AddRange(((FaseImportModelli)o).GetErrors(pAddWarnings));
                    }
                    else if (o is Fase)
                    {
                        retval.AddRange(((Fase)o).GetErrors(pAddWarnings));
                    }
                }
            }
            return retval;
        }

        #endregion

        #region Nested FASE Classes
        /// <summary>
        /// One step of the import. It holds a name, a type, start and end times stored as ticks, a
        /// message, an optional ResultItem with detailed results, and its own list of sub-phases.
        /// It is written as a Fase element and rebuilt by BuildFromXml, and its result fields come
        /// from ResultItemBase.
        /// </summary>
        [Serializable]
        public class Fase : ResultItemBase, IResultTrace
        {
            #region Attributi XML
            private const string KEY = "Fase";
            private const string KEY_TIMEBEGIN = "Begin";
            private const string KEY_TIMEEND = "End";
            /// <summary>
            /// Attribute key for the phase name. It is protected so that
            /// FaseImportModelli.BuildFromXml reads the same key.
            /// </summary>
            protected const string KEY_NOME = "Nome";
            private const string KEY_FASI = "fasi";

            /// <summary>
            /// Attribute that holds the phase type; ImportReport.BuildFromXml reads it to choose
            /// which class to rebuild.
            /// </summary>
            public const string KEY_TYPE = "type";
            public const string KEY_MESSAGE = "message";
            public const string MSG_TEXT_DATANOTPRESENT = "Data non present";
            #endregion Attributi XML

            /// <summary>
            /// Stamps TimeBegin with the current local time at construction. TimeEnd stays at zero
            /// ticks, which reads back as DateTime.MinValue, until a caller sets it.
            /// </summary>
            public Fase(string pNome)
            {
                this.Nome = pNome;
                this.TimeBegin = DateTime.Now;
            }

            #region Proprietà
            private string _type;
            private string _nome;
            private ResultItem _resultItem;
            /// <summary>
            /// Times are kept as raw ticks, so the DateTime Kind is dropped and the getters return
            /// values whose Kind is Unspecified.
            /// </summary>
            protected long _timeBegin = 0;
            protected long _timeEnd = 0;

            protected string _message;
            /// <summary>
            /// Sub-phases. Like ImportReport.Fasi, this list may mix Fase, FaseImportModelli and
            /// ImportReport entries.
            /// </summary>
            private ArrayList _fasi = new ArrayList();
            #endregion Proprietà
            #region Metodi

            public ResultItem ResultItem { get { return this._resultItem; } set { this._resultItem = value; } }
            public string Type { get { return this._type; } set { this._type = value; } }
            public string Nome { get { return this._nome; } set { this._nome = value; } }
            public ArrayList Fasi { get { return this._fasi; } set { this._fasi = value; } }

            public DateTime TimeBegin
            {
                get
                {
                    return new DateTime(_timeBegin);
                }
                set
                {
                    _timeBegin = value.Ticks;
                }
            }

            public DateTime TimeEnd
            {
                get
                {
                    return new DateTime(_timeEnd);
                }
                set
                {
                    _timeEnd = value.Ticks;
                }
            }
            public string Message { get { return this._message; } set { this._message = value; } }

            /// <summary>
            /// Reads and writes the nullable result code held in the base-class _resultCode holder;
            /// null means that no code is set.
            /// </summary>
            public int? ResultCode
            {
                get
                {
                    return _resultCode.Get();
                }
                set
                {
                    _resultCode.Set(value);
                }
            }
            #endregion Metodi

            /// <summary>
            /// Uses default GetXmlParams. FaseImportModelli overrides this overload to write its
            /// own element.
            /// </summary>
            public virtual XmlNode GetXml(XmlDocument pDoc)
            {
                return GetXml(pDoc, new ResultItem.GetXmlParams());
            }

            /// <summary>
            /// Creates an element named Fase and fills it through FillXml; the element is returned
            /// without being attached to anything.
            /// </summary>
            public virtual XmlNode GetXml(XmlDocument pDoc, ResultItem.GetXmlParams pGetXmlParams)
            {
                XmlNode node = pDoc.CreateElement(KEY);
                this.FillXml(node, pDoc, pGetXmlParams);
                return node;
            }
            /// <summary>
            /// Writes the phase onto docroot: the type, Nome, base-class part, Begin, End and
            /// message attributes, then the ResultItem element if there is one, then a fasi
            /// wrapper. Subclasses call it with their own element so that they share this layout.
            /// </summary>
            protected void FillXml(XmlNode docroot, XmlDocument pDoc, ResultItem.GetXmlParams pGetXmlParams)
            {
                XmlAttribute attribType = pDoc.CreateAttribute(KEY_TYPE);
                attribType.Value = Type;
                docroot.Attributes.Append(attribType);

                XmlAttribute attribNome = pDoc.CreateAttribute(KEY_NOME);
                attribNome.Value = Nome;
                docroot.Attributes.Append(attribNome);

                this.ToXml(pDoc, docroot);
                // The times are formatted with the current culture's date and time patterns, with
                // milliseconds right after the seconds. BuildFromXml parses them with the current
                // culture, so a report should be read under the same culture it was written in.
                // Example: under a culture with pattern "dd/MM/yyyy HH:mm:ss", a time is written as
                // "25/03/2011 14:05:09.123"; under "M/d/yyyy h:mm:ss tt", as "3/25/2011 2:05:09.123 PM".
                string format_date = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                string format_time = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern.Replace("ss", "ss.fff");
                string format_full = format_date + " " + format_time;
                XmlAttribute attribTimeBegin = pDoc.CreateAttribute(KEY_TIMEBEGIN);
                attribTimeBegin.Value = this.TimeBegin.ToString(format_full);
                docroot.Attributes.Append(attribTimeBegin);

                XmlAttribute attribTimeEnd = pDoc.CreateAttribute(KEY_TIMEEND);
                attribTimeEnd.Value = this.TimeEnd.ToString(format_full);
                docroot.Attributes.Append(attribTimeEnd);

                XmlAttribute attribMessage = pDoc.CreateAttribute(KEY_MESSAGE);
                attribMessage.Value = Message;
                docroot.Attributes.Append(attribMessage);

                // The same pGetXmlParams is passed down to the detailed result and to every Fase
                // sub-phase, so one id display mode applies to the whole branch.
                if(this.ResultItem != null)
                {
                    docroot.AppendChild(this.ResultItem.GetXml(pDoc, pGetXmlParams)); 
                }

                // The fasi wrapper is written only when there is at least one sub-phase, and
                // FillFromXml reads sub-phases only from inside such a wrapper.
                if (this.Fasi != null && this.Fasi.Count>0)
                {
                    XmlNode fasi = pDoc.CreateElement(KEY_FASI);
                    docroot.AppendChild(fasi);

                    foreach (object obj in Fasi)
                    {

                        // FaseImportModelli must be tested before Fase because it is also a Fase.
                        // A nested report is written with its own GetXml, which takes no params.
                        if (obj is FaseImportModelli)
                        {
                            FaseImportModelli fase = (FaseImportModelli)obj;
                            fasi.AppendChild(fase.GetXml(pDoc, pGetXmlParams));
                        }
                        else if (obj is Fase)
                        {
                            Fase fase = (Fase)obj;
                            fasi.AppendChild(fase.GetXml(pDoc, pGetXmlParams));
                        }
                        else if(obj is ImportReport)
                        {
                            ImportReport fase = (ImportReport)obj;
                            fasi.AppendChild(fase.GetXml(pDoc));
                        }
                    }
                }
            }

            #region IResultBase Members
            /// <summary>
            /// Returns this phase's failure lines, gated only on its own _result: error, or warning
            /// when pAddWarnings is true. A phase whose own result is success returns nothing, even
            /// if a sub-phase or its ResultItem has failed. The lines are "Fase: " plus the name,
            /// then the message if any, then the ResultItem's lines, then the sub-phases' lines in
            /// list order.
            /// </summary>
            public ArrayList GetErrors(bool pAddWarnings)
            {
                ArrayList retval = new ArrayList();

                if ((_result == ResultCodeEnum.error) || (pAddWarnings && _result == ResultCodeEnum.warning))
                {
                    retval.Add("Fase: " + Nome);
                    if(!String.IsNullOrEmpty(this.Message))
                    {
                        retval.Add(this.Message);
                    }
                    if(this.ResultItem != null)
                    {
                        retval.AddRange(this.ResultItem.GetErrors(pAddWarnings));
                    }
                    foreach (object o in Fasi)
                    {
                        // The test order matters: FaseImportModelli comes first so that its own
                        // GetErrors, which also lists the models, is called instead of this one.
                        if(o is FaseImportModelli)
                        {
                            FaseImportModelli fase = (FaseImportModelli)o;
                            retval.AddRange(fase.GetErrors(pAddWarnings));
                        }
                        else if(o is Fase)
                        {
                            Fase fase = (Fase)o;
                            retval.AddRange(fase.GetErrors(pAddWarnings));
                        }
                        else if(o is ImportReport)
                        {
                            ImportReport fase = (ImportReport)o;
                            retval.AddRange(fase.GetErrors(pAddWarnings));
                        }
                    }                 
                }
                return retval;
            }

            /// <summary>
            /// Rebuilds a phase from an element; a null node gives null. A missing Nome attribute
            /// gives an empty name, and FillFromXml reads the rest. This static method builds a
            /// plain Fase and never a subclass.
            /// </summary>
            public static Fase BuildFromXml(XmlNode pNode)
            {
                Fase fase = null ;
                if(pNode!=null)
                {
                    XmlAttribute attribNome = pNode.Attributes[KEY_NOME];
                    if(attribNome!=null)
                    {
                        fase = new Fase(attribNome.Value);
                    }
                    else
                    {
                        fase = new Fase(String.Empty);
                    }
                    FillFromXml(fase, pNode);
                }
                return fase;
            }

            /// <summary>
            /// Fills result from pNode: the times, the base-class state, the message and the
            /// children. Fase.BuildFromXml and FaseImportModelli.BuildFromXml both use it, so they
            /// read the same layout. A missing Begin attribute keeps the time that the constructor
            /// stamped.
            /// </summary>
            protected static void FillFromXml(Fase result, XmlNode pNode)
            {
                XmlAttribute attribTimeBegin = pNode.Attributes[KEY_TIMEBEGIN];
                DateTime dt;
                if (attribTimeBegin != null)
                {
                    // If the text does not parse, TryParse sets dt to DateTime.MinValue and that
                    // value is still stored, so an unreadable Begin becomes year 1 instead of the
                    // construction time.
                    DateTime.TryParse(attribTimeBegin.Value, out dt);
                    result.TimeBegin = dt;
                }
                XmlAttribute attribTimeEnd = pNode.Attributes[KEY_TIMEEND];
                if (attribTimeEnd != null)
                {
                    DateTime.TryParse(attribTimeEnd.Value, out dt);
                    result.TimeEnd = dt;
                }

                result.FromXml(pNode);
                
                // Only the lowercase message attribute is read; if it is missing, Message stays
                // null.
                XmlAttribute attribMessage = pNode.Attributes[KEY_MESSAGE];
                if(attribMessage!=null)
                {
                    result.Message = attribMessage.Value;
                }

                // A "fasi" child holds the sub-phases, and each one is read as a plain Fase. Any
                // other child element, except a "modelli" list, is taken as the ResultItem; if
                // there are several, the last one read wins.
                foreach (XmlNode node in pNode.ChildNodes)
                {
                    if (node.Name == KEY_FASI)
                    {
                        foreach (XmlNode fase in node.ChildNodes)
                        {
                            result.Fasi.Add(BuildFromXml(fase));
                        }
                    }
                    else if (node.Name != FaseImportModelli.KEY_MODELLI)
                    {
                        result.ResultItem = ResultItem.BuildFromXml(node);
                    }
                }
            }
            #endregion

            #region Query
            /// <summary>
            /// Tests this phase against a filter. A null Nome or Type in pQry matches any value,
            /// but Result is compared every time, so a query must set the expected result. Example:
            /// Nome null, Type "importTemplate" and Result error match every importTemplate phase
            /// whose _result is error.
            /// </summary>
            public bool Check(Qry pQry)
            {
                bool retval = true;

                if (pQry.Nome != null)
                {
                    retval = _nome == pQry.Nome;
                }

                retval = retval && _result == pQry.Result;

                if (pQry.Type != null)
                {
                    retval = retval && _type == pQry.Type;
                }
                return retval;
            }
            #endregion Query

            #region Nested QUERY Class
            /// <summary>
            /// Filter for Fase.Check. A null Nome or Type means that field is not checked, while
            /// Result always takes part in the match.
            /// </summary>
            public class Qry
            {
                private string _type;
                private string _nome;
                protected ResultCodeEnum _result;

                public ResultCodeEnum Result { get { return this._result; } set { this._result = value; } }
                public string Type { get { return this._type; } set { this._type = value; } }
                public string Nome { get { return this._nome; } set { this._nome = value; } }

            }
            #endregion Nested QUERY Class
        }

        #endregion Nested FASE Classes

        #region Nested FASE IMPORT MODELLI

        /// <summary>
        /// A phase that imports templates. Besides the Fase fields, it keeps ReportModelli, with
        /// one ReportModello per processed template. It is written as an importTemplate element
        /// with a modelli list and is rebuilt when ImportReport.BuildFromXml sees the type
        /// importTemplate.
        /// </summary>
        [Serializable]
        public class FaseImportModelli : Fase
        {
            public const string KEY = "importTemplate";
            public const string KEY_MODELLI = "modelli";
            /// <summary>
            /// Serves both as the default Nome and as the Type. BuildFromXml leaves the name at
            /// this value when the node's name equals it.
            /// </summary>
            public const string TYPE = "importTemplate";

            /// <summary>
            /// Must hold ReportModello entries only, because GetXml, GetErrors, Check and GetList
            /// cast every entry to ReportModello.
            /// </summary>
            public ArrayList ReportModelli = new ArrayList();

            /// <summary>
            /// Passes TYPE as the name to the Fase constructor, which also stamps TimeBegin, then
            /// sets Type so that the written type attribute selects this class when the report is
            /// read back.
            /// </summary>
            public FaseImportModelli()
                : base(TYPE)
            {
                Type = TYPE;
            }

            /// <summary>
            /// Writes an importTemplate element instead of Fase, using attributeInRootNode ids and
            /// a second flag set to false, for both the phase and its models. The modelli wrapper
            /// is always written, even when it is empty, after the Fase content. Errors are traced
            /// and rethrown.
            /// </summary>
            public override XmlNode GetXml(XmlDocument pDoc)
            {
                XmlNode node = null;

                try
                {
                    ResultItem.GetXmlParams getXmlParams = new ResultItem.GetXmlParams(ResultItem.GetXmlParams.IdDisplayModeEnum.attributeInRootNode, false);
                    node = pDoc.CreateElement(KEY);
                    this.FillXml(node, pDoc, getXmlParams);

                    XmlNode modelliNode = pDoc.CreateElement(KEY_MODELLI);
                    node.AppendChild(modelliNode);

                    foreach (ReportModello model in ReportModelli)
                    {
                        modelliNode.AppendChild(model.GetXml(pDoc, getXmlParams));
                    }
                }
                catch (Exception e)
                {
                    using (TraceContext trace = new TraceContext())
                    {
                        trace.TraceError(e);
                    }
                    throw;
                }
                return node;
            }
            /// <summary>
            /// Estrae gli errori della fase e di ciascun modello in errore
            /// </summary>
            public ArrayList GetErrors(bool pAddWarnings)
            {
                // This method hides Fase.GetErrors instead of overriding it, so it runs only when
                // the caller's static type is FaseImportModelli, as in the casts in
                // ImportReport.GetErrors and Fase.GetErrors. base.GetErrors applies the same
                // result gate and adds the phase's own lines and its sub-phases' lines; the model
                // lines come after them.
                ArrayList retval = new ArrayList();

                if ((_result == ResultCodeEnum.error) || (pAddWarnings && _result == ResultCodeEnum.warning))
                {
                    retval.AddRange(base.GetErrors(pAddWarnings));

                    foreach (ReportModello model in ReportModelli)
                    {
                        retval.AddRange(model.GetErrors(pAddWarnings));
                    }
                }
                return retval;
            }

            /// <summary>
            /// Builds a FaseImportModelli from an element; a null node gives null. A Nome equal to
            /// importTemplate is not copied, which leaves the constructor's name in place.
            /// FillFromXml reads the common Fase part and skips the modelli child, and the loop
            /// below reads each child of modelli as a ReportModello.
            /// </summary>
            public static FaseImportModelli BuildFromXml(XmlNode pNode)
            {
                FaseImportModelli fase = null;
                if (pNode != null)
                {
                    fase = new FaseImportModelli();
                    XmlAttribute attribNome = pNode.Attributes[KEY_NOME];
                    if (attribNome != null && attribNome.Value != TYPE)
                    {
                        fase.Nome = attribNome.Value;
                    }

                    Fase.FillFromXml(fase, pNode);

                    foreach (XmlNode node in pNode.ChildNodes)
                    {
                        if (node.Name == KEY_MODELLI)
                        {
                            foreach (XmlNode subnode in node.ChildNodes)
                            {
                                fase.ReportModelli.Add(ReportModello.BuildFromXml(subnode));
                            }
                        }
                    }
                }
                return fase;
            }

            /// <summary>
            /// Returns true only when every model matches the query; the &amp;&amp; stops calling
            /// Check after the first mismatch, and an empty ReportModelli gives true. Example:
            /// three models with Action insert, insert and update, checked against a query for
            /// insert, give false.
            /// </summary>
            public bool Check(ReportModello.Qry pReportmodelloQry)
            {
                bool retval = true;

                foreach (ReportModello m in this.ReportModelli)
                {
                    retval = retval && m.Check(pReportmodelloQry);
                }
                return retval;
            }
            /// <summary>
            /// Produces a flat list with one ResultItem per model. Each item is keyed by the
            /// report's Name key with the model's Nome and carries the model's Action enum value
            /// under the Action data key.
            /// </summary>
            public ResultItemList GetList()
            {
                ResultItemList retval = new ResultItemList();
                ResultItem b;
                foreach (ReportModello m in this.ReportModelli)
                {
                    b = new ResultItem();
                    b.Id.Add(ImportReport.KEY_NOME, m.Nome);
                    b.Data.Add("Action", m.Action);
                    retval.Add(b);
                }
                return retval;

            }
            #region QUERY Class
            /// <summary>
            /// Hides Fase.Qry with a version that also carries a ReportModello.Qry for filtering
            /// the models, while the inherited Nome, Type and Result still filter the phase.
            /// </summary>
            public new class Qry: ImportReport.Fase.Qry
            {
                private ReportModello.Qry _reportmodelloQry;

                public ReportModello.Qry ReportModelloQry
                {
                    get { return this._reportmodelloQry; }
                    set { this._reportmodelloQry = value; }
                }
            }
            #endregion QUERY Class
            
            #region Nested REPORT MODELLO
            /// <summary>
            /// Result of importing one template: its name, the Action taken with an optional
            /// UpdateAction, begin and end times, two reference lists and a fixed set of result
            /// sections. The sections live in _elabSections at the indexes defined below, and the
            /// typed properties read and write those slots.
            /// </summary>
            [Serializable]
            public class ReportModello : ResultItemAggregateBase
            {
                #region Elaboration Sections
                /// <summary>
                /// Number of slots in _elabSections. It must match the index constants below,
                /// because the constructor and GetErrors both loop over exactly this many slots.
                /// </summary>
                private const int ELABSECTION_COUNT = 7;

                private const int ELABSECTIONINDEX_Global = 0;
                private const int ELABSECTIONINDEX_TemplateElaboration = 1;
                public const int ELABSECTIONINDEX_CheckVersion = 2;
                public const int ELABSECTIONINDEX_Classificazione = 3;
                public const int ELABSECTIONINDEX_Tipologia = 4;
                public const int ELABSECTIONINDEX_SetScadenze = 5;
                public const int ELABSECTIONINDEX_UpdateModelFeatures = 6;
                #endregion Elaboration Sections

                #region Attributi XML
                public const string ID_MODELLO_NEW = "idmodellonew";
                public const string ID_MODELLO_DEL = "idmodellodel";
                public const string IDENTKEY_MODELLO_NEW = "identkeynew";
                private const string DATEFMT = "yyyy-MM-dd hh:mm:ss:fff";
                
                public const string KEY = "ReportModello";
                public const string KEY_NOME = "Nome";

                private const string KEY_NODE_ACTION = "Action";
                private const string KEY_ROOTATTRB_ACTION = "Action";
                private const string KEY_NODE_GLOBAL = "Global";
                private const string KEY_ACTION_VALUE = "Value";
                private const string KEY_TIME_BEGIN = "Begin";
                private const string KEY_TIME_END = "End";
                private const string KEY_ACTION_INSERT = "insert";
                private const string KEY_ACTION_INSERTFROMSCRATCH = "insertfromscratch";
                private const string KEY_ACTION_UPDATE = "update";
                private const string KEY_ACTION_UPDATESPEC = "UpdateAction";
                private const string KEY_ACTION_UPDATESPEC_FORCE = "forceupdate";
                private const string KEY_ACTION_UPDATESPEC_UPDATE = "update";
                private const string KEY_ACTION_UPDATESPEC_WITHREF = "updateWithRef";
                private const string KEY_ACTION_UPTODATE = "uptodate";
                private const string KEY_ACTION_ERROR = "error";


                public const string KEY_TemplateElaboration_ProcActivityUpdate = "ImportAct_U";
                public const string KEY_TemplateElaboration_ProcActivityInsert = "ImportAct_I";
                public const string KEY_TemplateElaboration_ProcTaskUpdate = "ImportTask_U";
                public const string KEY_TemplateElaboration_ProcTaskInsert = "ImportTask_I";
                public const string KEY_TemplateElaboration_StepActUpdate = "Act_U";
                public const string KEY_TemplateElaboration_StepTaskInsert = "Tsk_I";
                public const string KEY_TemplateElaboration_StepTaskDelete = "Tsk_D";
                public const string KEY_TemplateElaboration_StepTaskUpdate = "Tsk_U";
                public const string KEY_TemplateElaboration_StepDocPrepare4Update = "Doc_U";
                public const string KEY_TemplateElaboration_StepDocPrepare4Insert = "Doc_I";

                #endregion Attributi XML

                #region Constructors
                /// <summary>
                /// Creates the seven slots. Global gets an empty ResultItem, so it is not null
                /// after construction, and the other sections start as null until a caller or
                /// BuildFromXml fills them. Action and UpdateAction keep their zero values,
                /// undefined.
                /// </summary>
                private ReportModello()
                {
                    this._elabSections = new ArrayList(ELABSECTION_COUNT);
                    for (int i = 0; i < ELABSECTION_COUNT; i++)
                    {
                        if (i == ELABSECTIONINDEX_Global)
                        {
                            this._elabSections.Add(new ResultItem());
                        }
                        else
                        {
                            this._elabSections.Add(null);
                        }
                    }
                }

                public ReportModello(ActionEnum pAction)
                    : this()
                {
                    this._action = pAction;
                }

                /// <summary>
                /// Sets both the Action and the kind of update; GetXml writes UpdateAction only
                /// when Action is update.
                /// </summary>
                public ReportModello(ActionEnum pAction, UpdateActionEnum pUpdateAction)
                    : this(pAction)
                {
                    this._updateAction = pUpdateAction;
                }
                #endregion Constructors

                #region Proprietà
                private ArrayList _elabSections;

                public ArrayList ReferenceListModelli = new ArrayList();
                public ArrayList ReferenceListPratiche = new ArrayList();
                private ActionEnum _action;
                public ActionEnum Action { get { return this._action; } set { this._action = value; } }
                private UpdateActionEnum _updateAction;
                public UpdateActionEnum UpdateAction { get { return this._updateAction; } set { this._updateAction = value; } }
                private NullableDatetime _timeBegin = new NullableDatetime();
                private NullableDatetime _timeEnd = new NullableDatetime();

                private string _nome;
                public string Nome { get { return this._nome; } set { this._nome = value; } }

                #region Sezioni
                public DateTime? TimeBegin
                {
                    get { return _timeBegin.Get(); }
                    set { _timeBegin.Set(value); }
                }
                public DateTime? TimeEnd 
                {
                    get { return _timeEnd.Get(); }
                    set { _timeEnd.Set(value); }
                }
                /// <summary>
                /// Each section property casts its slot to the section's type, so a slot must hold
                /// an object of that type or null, otherwise the getter throws an
                /// InvalidCastException.
                /// </summary>
                public ResultItem Global { get { return (ResultItem)_elabSections[ELABSECTIONINDEX_Global]; } set { _elabSections[ELABSECTIONINDEX_Global] = value; } }
                public ResultItem TemplateElaboration { get { return (ResultItem)_elabSections[ELABSECTIONINDEX_TemplateElaboration]; } set { _elabSections[ELABSECTIONINDEX_TemplateElaboration] = value; } }
                public ResultItem CheckVersion { get { return (ResultItem)_elabSections[ELABSECTIONINDEX_CheckVersion]; } set { _elabSections[ELABSECTIONINDEX_CheckVersion] = value; } }
                public ResultItemTemplateTreePosition Classificazione { get { return (ResultItemTemplateTreePosition)_elabSections[ELABSECTIONINDEX_Classificazione]; } set { _elabSections[ELABSECTIONINDEX_Classificazione] = value; } }
                public ResultItemTipologia Tipologia { get { return (ResultItemTipologia)_elabSections[ELABSECTIONINDEX_Tipologia]; } set { _elabSections[ELABSECTIONINDEX_Tipologia] = value; } }
                public ResultItemSetScadenze SetScadenze { get { return (ResultItemSetScadenze)_elabSections[ELABSECTIONINDEX_SetScadenze]; } set { _elabSections[ELABSECTIONINDEX_SetScadenze] = value; } }
                public ResultItemUpdateModelFeatures UpdateModelFeatures { get { return (ResultItemUpdateModelFeatures)_elabSections[ELABSECTIONINDEX_UpdateModelFeatures]; } set { _elabSections[ELABSECTIONINDEX_UpdateModelFeatures] = value; } }
                #endregion Sezioni
                #endregion Proprietà

                #region Check
                /// <summary>
                /// Returns the result of the first section, in a fixed order, whose result is not
                /// success, skipping sections that are null. The order is Global, CheckVersion,
                /// Classificazione, Tipologia, SetScadenze, UpdateModelFeatures,
                /// TemplateElaboration, which is not the slot order. Example: CheckVersion warning
                /// with Tipologia error gives warning, because CheckVersion comes first. If all
                /// sections are null or success, the value is success.
                /// </summary>
                public override ResultCodeEnum Result
                {
                    get
                    {
                        ResultCodeEnum retval = ResultCodeEnum.success;
                        if (retval == ResultCodeEnum.success && Global != null)
                        {
                            retval = Global.Result;
                        }
                        if (retval == ResultCodeEnum.success && CheckVersion != null)
                        {
                            retval = CheckVersion.Result;
                        }
                        if (retval == ResultCodeEnum.success && Classificazione != null)
                        {
                            retval = Classificazione.Result;
                        }
                        if (retval == ResultCodeEnum.success && Tipologia != null)
                        {
                            retval = Tipologia.Result;
                        }
                        if (retval == ResultCodeEnum.success && SetScadenze != null)
                        {
                            retval = SetScadenze.Result;
                        }
                        if (retval == ResultCodeEnum.success && UpdateModelFeatures != null)
                        {
                            retval = UpdateModelFeatures.Result;
                        }
                        if (retval == ResultCodeEnum.success && TemplateElaboration != null)
                        {
                            retval = TemplateElaboration.Result;
                        }
                        return retval;
                    }
                }
                #endregion Check
                #region Metodi
                /// <summary>
                /// Restituisce il nodo con il resoconto dell'elaborazione dei dati del modello
                /// </summary>
                public XmlNode GetXml(XmlDocument pDoc, ResultItem.GetXmlParams pGetXmlParams)
                {
                    // Builds the element with Nome and the base-class part, an optional Global
                    // child, an Action child, and Action, Begin and End root attributes. It then
                    // adds the present sections in the order TemplateElaboration, SetScadenze,
                    // Classificazione, Tipologia, CheckVersion, and writes CheckVersion without
                    // pGetXmlParams.
                    XmlNode node = pDoc.CreateElement(KEY);
                    
                    XmlAttribute attribNome = pDoc.CreateAttribute(KEY_NOME);
                    attribNome.Value = Nome;
                    node.Attributes.Append(attribNome);

                    this.ToXml(pDoc, node);

                    #region Global 
                    if(Global != null)
                    {
                        // Global is written only when it carries information: a non-success
                        // result, a code other than 0 (a null code counts), or a message. Example:
                        // result success, code 0 and an empty message add no Global element.
                        if (Global.Result != ResultCodeEnum.success || Global.ResultCode != 0 || !String.IsNullOrEmpty(Global.Message))
                        {
                            XmlNode globalNode = pDoc.CreateElement(KEY_NODE_GLOBAL);
                            node.AppendChild(globalNode);

                            XmlAttribute resultglobal = pDoc.CreateAttribute("Result");
                            resultglobal.Value = ResultItemBase.ConvXmlResultToAttrib(Global.Result);
                            globalNode.Attributes.Append(resultglobal);

                            // A null code also passes this test and is written as an empty Code
                            // value, because a null int? formats as an empty string.
                            if (Global.ResultCode != 0 || Global.ResultCode==null)
                            {
                                XmlAttribute code = pDoc.CreateAttribute("Code");
                                code.Value = Global.ResultCode.ToString();
                                globalNode.Attributes.Append(code);
                            }
                            if (!String.IsNullOrEmpty(Global.Message))
                            {
                                XmlAttribute message = pDoc.CreateAttribute(ImportReport.KEY_MESSAGE);
                                message.Value = Global.Message;
                                globalNode.Attributes.Append(message);
                            }
                        }
                    }
                    #endregion
                    #region Action
                    // The Value attribute is appended before it has text; the switch below then
                    // assigns its text through the same object.
                    XmlNode actionNode = pDoc.CreateElement(KEY_NODE_ACTION);
                    XmlAttribute attribAction = pDoc.CreateAttribute(KEY_ACTION_VALUE);

                    actionNode.Attributes.Append(attribAction);

                    // Known actions map to fixed keys. Any other value, such as undefined, delete
                    // or insertNewVersion, is written as its enum name.
                    switch (Action)
                    {
                        case ActionEnum.insert:
                            attribAction.Value = KEY_ACTION_INSERT;
                            break;
                        case ActionEnum.insertfromscratch:
                            attribAction.Value = KEY_ACTION_INSERTFROMSCRATCH;
                            break;
                        case ActionEnum.update:
                            attribAction.Value = KEY_ACTION_UPDATE;
                            XmlAttribute attribUpdateAction = pDoc.CreateAttribute(KEY_ACTION_UPDATESPEC);
                            // For update, an UpdateAction attribute is added. forceupdate, update
                            // and updateWithRef map to their keys, and any other value writes the
                            // Action name, which is update.
                            switch (this.UpdateAction)
                            {
                                case UpdateActionEnum.forceupdate:
                                attribUpdateAction.Value = KEY_ACTION_UPDATESPEC_FORCE;
                                break;

                                case UpdateActionEnum.update:
                                attribUpdateAction.Value = KEY_ACTION_UPDATESPEC_UPDATE;
                                break;

                                case UpdateActionEnum.updateWithRef:
                                attribUpdateAction.Value = KEY_ACTION_UPDATESPEC_WITHREF;
                                break;

                                default:
                                attribUpdateAction.Value = Action.ToString();
                                break;
                            }
                            actionNode.Attributes.Append(attribUpdateAction);
                            break;
                        case ActionEnum.uptodate:
                            attribAction.Value = KEY_ACTION_UPTODATE;
                            break;
                        case ActionEnum.error:
                            attribAction.Value = KEY_ACTION_ERROR;
                            break;
                        default:
                            attribAction.Value = Action.ToString();
                            break;
                    }
                    

                    node.AppendChild(actionNode);

                    // The same action text is also placed on the root element as an Action
                    // attribute.
                    XmlAttribute attribAttribAction = pDoc.CreateAttribute("Action");
                    attribAttribAction.Value = attribAction.Value;
                    node.Attributes.Append(attribAttribAction);
                    #endregion Action
                    #region Data elaborazione
#warning la precisione dei log è al Time::MilliSecond
                    XmlAttribute attribTimeBegin = pDoc.CreateAttribute(KEY_TIME_BEGIN);
                    // An unset time is written as an empty attribute rather than being omitted.
                    attribTimeBegin.Value = this.TimeBegin.HasValue ? this.TimeBegin.Value.ToString(DATEFMT) : String.Empty;
                    node.Attributes.Append(attribTimeBegin);

                    XmlAttribute attribTimeEnd = pDoc.CreateAttribute(KEY_TIME_END);
                    attribTimeEnd.Value = this.TimeEnd.HasValue ? this.TimeEnd.Value.ToString(DATEFMT) : String.Empty;             
                    node.Attributes.Append(attribTimeEnd);
                    #endregion Data elaborazione

                    #region Element report
                    if (TemplateElaboration != null)
                    {
                        node.AppendChild(TemplateElaboration.GetXml(pDoc, pGetXmlParams));
                    }
                    
                    if (this.SetScadenze != null) 
                    {
                        node.AppendChild(this.SetScadenze.GetXml(pDoc, pGetXmlParams));    
                    }
                    if (this.Classificazione != null) 
                    {
                        node.AppendChild(this.Classificazione.GetXml(pDoc, pGetXmlParams));
                    }
                    if (this.Tipologia != null) 
                    {
                        node.AppendChild(this.Tipologia.GetXml(pDoc, pGetXmlParams));
                    }
                    if (this.CheckVersion != null) 
                    {
                        node.AppendChild(this.CheckVersion.GetXml(pDoc));
                    }

                    #endregion Element report
                    return node;
                }

                /// <summary>
                /// Restituisce la lista degli errori del singolo modello, se ce ne sono
                /// </summary>
                public ArrayList GetErrors(bool pAddWarnings)
                {
                    // Collects the lines of every non-null section in slot order, but only when
                    // Result is error, or is warning with pAddWarnings set. Each section is cast
                    // to IResultTrace, so every object stored in a slot must implement it.
                    ArrayList retval = new ArrayList();
                    ResultCodeEnum totalResult = Result;
                    if (totalResult == ResultCodeEnum.error || (pAddWarnings && totalResult == ResultCodeEnum.warning))
                    {
                        for (int i = 0; i < ELABSECTION_COUNT; i++)
                        {
                            if (_elabSections[i] != null)
                            {
                                retval.AddRange(((IResultTrace)_elabSections[i]).GetErrors(pAddWarnings));
                            }
                        }
                    }

                    return retval;
                }

                /// <summary>
                /// Rebuilds a model from an element; a null node gives null. It starts from the
                /// private constructor, so Global already exists and Action stays undefined unless
                /// an Action child gives a known value. Each child is dispatched on its Type
                /// attribute. Children without a Type are read as the Action or Global node by
                /// element name, and all other children are ignored.
                /// </summary>
                public static ReportModello BuildFromXml(XmlNode pNode)
                {
                    ReportModello retval = null;

                    if (pNode != null)
                    {
                        retval = new ReportModello();

                        if (pNode.Attributes[KEY_NOME] != null)
                        {
                            retval.Nome = pNode.Attributes[KEY_NOME].Value;
                        }
                        string nodeType;
                        foreach (XmlNode node in pNode.ChildNodes)
                        {
                            nodeType = null;
                            if (node.Attributes["Type"] != null)
                            {
                                nodeType = node.Attributes["Type"].Value;
                            }
                            // A null and an empty Type fall into the same case, so a child with
                            // Type="" is handled the same way as one with no Type.
                            switch (nodeType)
                            {
                                case "CheckVersion":
                                    // Each recognised Type replaces the section in its slot, so if
                                    // a Type appears more than once, the last one read is kept.
                                    retval.CheckVersion = ResultItemCheckVersion.BuildFromXml(node);
                                    break;
                                case "SetDues":
                                    retval.SetScadenze = ResultItemSetScadenze.BuildFromXml(node);
                                    break;
                                case "TemplateTreePosition":
                                    retval.Classificazione = ResultItemTemplateTreePosition.BuildFromXml(node);
                                    break;
                                case "TemplateTypeClassification":
                                    retval.Tipologia = ResultItemTipologia.BuildFromXml(node);
                                    break;
                                case null:
                                case "":
                                    if (node.Name == KEY_NODE_ACTION)
                                    {
                                        if (node.Attributes[KEY_ACTION_VALUE] != null)
                                        {
                                            // An unknown action text leaves Action unchanged. For
                                            // update, an unknown or missing UpdateAction text
                                            // leaves UpdateAction unchanged too.
                                            switch (node.Attributes[KEY_ACTION_VALUE].Value)
                                            {
                                                case KEY_ACTION_UPDATE:
                                                    retval.Action = ActionEnum.update;

                                                    if (node.Attributes[KEY_ACTION_UPDATESPEC] != null)
                                                    {
                                                        switch (node.Attributes[KEY_ACTION_UPDATESPEC].Value)
                                                        {
                                                            case KEY_ACTION_UPDATESPEC_FORCE:
                                                                retval.UpdateAction = UpdateActionEnum.forceupdate;
                                                                break;
                                                            case KEY_ACTION_UPDATESPEC_UPDATE:
                                                                retval.UpdateAction = UpdateActionEnum.update;
                                                                break;
                                                            case KEY_ACTION_UPDATESPEC_WITHREF:
                                                                retval.UpdateAction = UpdateActionEnum.updateWithRef;
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                    }
                                                    break;
                                                case KEY_ACTION_INSERT:
                                                    retval.Action = ActionEnum.insert;
                                                    break;
                                                case KEY_ACTION_INSERTFROMSCRATCH:
                                                    retval.Action = ActionEnum.insertfromscratch;
                                                    break;
                                                case KEY_ACTION_UPTODATE:
                                                    retval.Action = ActionEnum.uptodate;
                                                    break;
                                                case KEY_ACTION_ERROR:
                                                    retval.Action = ActionEnum.error;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    else if (node.Name == KEY_NODE_GLOBAL)
                                    {
                                        // Fills the Global section that the constructor created.
                                        // Example: Code="12" stores 12, Code="abc" stores -1, and
                                        // a missing Code leaves the code untouched.
                                        if (node.Attributes["Result"] != null) 
                                            retval.Global.Result = ConvXmlAttribToResult(node.Attributes["Result"].Value);

                                        if (node.Attributes["Code"] != null) 
                                        {
                                            int code = -1;

                                            if (Int32.TryParse(node.Attributes["Code"].Value, out code))
                                            {
                                                retval.Global.ResultCode = code;
                                            }
                                            else 
                                            {
                                                retval.Global.ResultCode = -1;
                                            }
                                        }
                                        

                                        if (node.Attributes[ImportReport.KEY_MESSAGE] != null) 
                                            retval.Global.Message = node.Attributes[ImportReport.KEY_MESSAGE].Value;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    return retval;
                }
                #endregion Metodi

                #region Query
                /// <summary>
                /// Compares this model with a filter and stops at the first mismatch. Action, Nome
                /// and UpdateAction are checked only when the query sets them, while Result is
                /// always compared with the computed Result. Example: a query with Action update
                /// and Result success matches an updated model whose first non-success section does
                /// not exist.
                /// </summary>
                public bool Check(ReportModello.Qry pReportModelloQry)
                {
                    bool retval = true;

                    if (retval)
                    {
                        // The query's Action is nullable, so this comparison is lifted and is true
                        // only when both sides hold the same value.
                        if (pReportModelloQry.Action != null)
                        {
                            retval = Action == pReportModelloQry.Action;
                        }
                    }
                    if (retval)
                    {
                        if (pReportModelloQry.Nome != null)
                        {
                            retval = Nome == pReportModelloQry.Nome;
                        }
                    }
                    if (retval)
                    {
                        retval = Result == pReportModelloQry.Result;
                    }

                    if (retval)
                    {
                        if (pReportModelloQry.UpdateAction != null)
                        {
                            retval = UpdateAction == pReportModelloQry.UpdateAction;
                        }
                    }
                    return retval;
                }
                #endregion Query

                #region Nested QUERY Class
                /// <summary>
                /// Filter for ReportModello.Check. A null Action, UpdateAction or Nome is a
                /// wildcard, while Result is compared every time, so even its default value acts as
                /// a filter.
                /// </summary>
                public class Qry
                {
                    private ActionEnum? _action;
                    private string _nome;
                    private UpdateActionEnum? _updateAction;
                    private ResultCodeEnum _result;

                    public ResultCodeEnum Result { get { return this._result; } set { this._result = value; } }
                    public ActionEnum? Action { get { return this._action; } set { this._action = value; } }
                    public UpdateActionEnum? UpdateAction { get { return this._updateAction; } set { this._updateAction = value; } }
                    public string Nome { get { return this._nome; } set { this._nome = value; } }

                }
                #endregion Nested QUERY Class

                #region Nested Enumerators
                /// <summary>
                /// undefined is the zero value, so a model holds it until an Action is set or
                /// parsed. GetXml maps insert, insertfromscratch, update, uptodate and error to
                /// fixed keys and writes the other members by name, and BuildFromXml reads back
                /// only the five keyed members.
                /// </summary>
                public enum ActionEnum
                {
                    undefined,
                    insert,
                    insertfromscratch,
                    uptodate,
                    update,
                    delete,
                    error,
					insertNewVersion
                }

                /// <summary>
                /// The kind of update, used only when Action is update. undefined and updateversion
                /// have no key of their own, so GetXml writes the Action name for them.
                /// </summary>
                public enum UpdateActionEnum
                {
                    undefined,
                    update,
                    updateWithRef,
                    forceupdate,
                    updateversion
                }
                #endregion Nested Enumerators
            }
            #endregion Nested REPORT MODELLO
        }
        #endregion Nested FASE IMPORT MODELLI

        #region Nested FASE IMPORT CLASSIFICAZIONE

        /// <summary>
        /// A phase whose name is ImportTemplateClassif. It adds nothing to Fase and leaves Type
        /// unset, so ImportReport.BuildFromXml reads it back as a plain Fase.
        /// </summary>
        [Serializable]
        public class FaseImportClassificazioneModelli: Fase
        {
            public const string KEY = "ImportTemplateClassif";

            public FaseImportClassificazioneModelli()
                : base(KEY)
            {

            }
        }

        #endregion Nested FASE IMPORT CLASSIFICAZIONE

        #region Nested FASE IMPORTA OPERATIONS
        /// <summary>
        /// A phase named ImportOperation. Besides its name, it only declares string constants for
        /// operation codes and id keys, and it adds no behaviour to Fase; it is read back as a
        /// plain Fase.
        /// </summary>
        [Serializable]
        public class FaseImportOperations : Fase
        {
            public const string KEY = "ImportOperation";
            public const string OPERATION_UPDATE = "Oper_U";
            public const string OPERATION_IMPORT = "Oper_I";
            public const string IDKEY_OPNAME = "name";
            public const string IDKEY_OPID = "id";
            public const string IDKEY_OPTYPE = "type";
            public const string IDKEY_OPSUBTYPE = "subtype";

            public FaseImportOperations()
                : base(KEY)
            {

            }

        }
        #endregion Nested FASE IMPORTA OPERATIONS
        #region Nested FASE IMPORT PROGRESSION REPORT
        /// <summary>
        /// A phase named ImportProgReport, with no fields or behaviour beyond Fase; since Type
        /// stays unset, it comes back from XML as a plain Fase.
        /// </summary>
        [Serializable]
        public class FaseImportProgressionReport : Fase
        {
            public const string KEY = "ImportProgReport";

            public FaseImportProgressionReport()
                : base(KEY)
            {

            }          
        }
        #endregion Nested FASE IMPORT PROGRESSION REPORT
        #region Nested FASE IMPORT UIC
        /// <summary>
        /// A phase named ImportUic that differs from Fase only in the name that its constructor
        /// passes on.
        /// </summary>
        [Serializable]
        public class FaseImportUic : Fase
        {
            public const string KEY = "ImportUic";

            public FaseImportUic()
                : base(KEY)
            {

            }  
        }
        #endregion Nested FASE IMPORT UIC

        #region Nested FASE IMPORT DOCUMENT OP UPDATE
        /// <summary>
        /// A phase named ImportDocumentOpUpdate that differs from Fase only in the name that its
        /// constructor passes on.
        /// </summary>
        [Serializable]
        public class FaseImportDocumentOpUpdate : Fase
        {
            public const string KEY = "ImportDocumentOpUpdate";

            public FaseImportDocumentOpUpdate()
                : base(KEY)
            {

            }
        }
        #endregion Nested FASE IMPORT DOCUMENT OP UPDATE
        #region Nested FASE IMPORT START CHECK
        /// <summary>
        /// A phase named CheckStart. Its Type stays unset, so, like the other named phases, it is
        /// rebuilt as a plain Fase whose Nome carries this key.
        /// </summary>
        [Serializable]
        public class FaseImportStartCheck : Fase
        {
            public const string KEY = "CheckStart";

            public FaseImportStartCheck()
                : base(KEY)
            {

            }


        }
        #endregion Nested FASE IMPORT START CHECK
    }
}
