/*
 * Extends DataSet so that properties stored in table and dataset ExtendedProperties drive row
 * defaults, key numbering, per-column and per-row validation, and change extraction. Each table
 * gets its event handlers when it joins the Tables collection, and those handlers act only while
 * EnforceConstraints is true. A new row passes through defaulting, GUID and counter steps, and a
 * changed row passes through column, row and rule checks. Rule, defaulting and counter objects are
 * created by type name and cached in one table shared by every instance. Column checks mark the
 * row and column pairs they have validated, so the later row pass does not repeat them, and
 * Validate walks the dataset, each table and each parent/child set to gather coded errors.
 */
namespace VALLAREX.DataAccess.Interop.SmartDataSet {
    using System;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Globalization;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using VALLAREX.Utils;
    using System.Resources;
    using System.Collections.Generic;
    using VALLAREX.DataAccess.Core;

    // base class DataSet extended to provide easier access to the configuration
    // attributes that specify less used or frequently occurring constraints.

    [Serializable]
    public class SmartDS : DataSet ,ISerializable {

        /// <summary>
        /// Filled lazily from the dataset's "smartexpressions" property on first read and then
        /// kept, so later changes to that property are not seen.
        /// </summary>
        private Hashtable m_ResolvedExpressions = null;
        public Hashtable ResolvedExpressions {
            get {
                if(m_ResolvedExpressions == null) {
                    m_ResolvedExpressions = new Hashtable();
                    string v_ResolvedExpressions = this.ExtendedProperties["smartexpressions"] as string;
                    if(v_ResolvedExpressions != null) {
                        // The property holds name=expression pairs joined by '|', and each is
                        // split at its first '='. For example, "a=x|b=y=z" gives a→"x" and
                        // b→"y=z", and a repeated name overwrites the earlier one. An entry
                        // without '=' makes Substring throw ArgumentOutOfRangeException.
                        string[] aResolvedExpressions = v_ResolvedExpressions.Split('|');
                        foreach(string s in aResolvedExpressions) {
                            int pos = s.IndexOf("=");
                            m_ResolvedExpressions[s.Substring(0,pos)] = s.Substring(pos+1);
                        }
                    }
                }
                return m_ResolvedExpressions;
            }
        }

        /// <summary>
        /// Returns the root-table rows that changed themselves or have an added, modified or
        /// deleted descendant along any child relation. An unknown table name makes the Rows access
        /// throw NullReferenceException.
        /// </summary>
        public DataRow[] GetModifiedObjectsRoots(string p_rootTable,bool p_ignoredeleted) {
            DataTable rootTable = Tables[p_rootTable];
            ArrayList al = new ArrayList();
            // Rows includes deleted rows, and their state is Deleted rather than Unchanged, so
            // they are returned here.
            if(!p_ignoredeleted) {
                foreach(DataRow dr in rootTable.Rows) {
                    if(pf_ThisOrChildrenHaveChanges(dr)) {
                        al.Add(dr);
                    }                   
                }
            }
            else {
                // CurrentRows leaves deleted root rows out, so they are neither returned nor
                // searched.
                foreach(DataRow dr in rootTable.Select("",
                                                        "",
                                                        DataViewRowState.CurrentRows)) {
                    if(pf_ThisOrChildrenHaveChanges(dr)){
                        al.Add(dr);
                    }
                }
            }
            return (DataRow[]) al.ToArray(typeof(DataRow));
        }

        public SmartDS GetFullChanges(string p_rootTable,bool p_ignoredeleted) {
            DataRow[] aRootRows = GetModifiedObjectsRoots(p_rootTable,p_ignoredeleted);
            return GetFullChanges(aRootRows);
        }

        public SmartDS GetFullChanges(DataRow[] p_RootRows) {
            // Activator is used so the copy keeps the derived typed-dataset schema. The type
            // therefore needs a public parameterless constructor. The rows its tables generate
            // ("genrows") are cleared, so the copy holds only the imported rows.
            SmartDS returnVal =(SmartDS) Activator.CreateInstance(this.GetType());
            // Turned off so rows can be imported parent first without constraint checks, and so
            // the copy's event handlers, which return early in this state, do not validate the
            // imported rows.
            returnVal.EnforceConstraints = false;
            returnVal.Clear();
            foreach(DataRow dr in p_RootRows) {
                pf_ImportRowAndChildren(returnVal,dr);
            }
            // Turning constraints back on checks them all at once, and any violation throws
            // ConstraintException here.
            returnVal.EnforceConstraints = true;
            return returnVal;
        }

        /// <summary>
        /// Recursive walk that returns true as soon as this row is not Unchanged, or when any child
        /// relation has a deleted child or a live descendant with changes.
        /// </summary>
        private bool pf_ThisOrChildrenHaveChanges(DataRow p_Row) {
            if(p_Row.RowState != DataRowState.Unchanged) {
                return true;
            }
            else {
                foreach(DataRelation drel in p_Row.Table.ChildRelations) {
                    DataRow[] children;
                    try {
                        // Deleted children can be reached only through the Original version. If
                        // that lookup throws, the row is treated as having no deleted children.
                        children = p_Row.GetChildRows(drel,DataRowVersion.Original);
                    } 
                    catch {
                        children = new DataRow[0];
                    }
                    foreach(DataRow childRow in children){
                        if(childRow.RowState == DataRowState.Deleted) {
                            return true;
                        }
                    }
                    // The Current version excludes deleted children, so the recursion follows live
                    // rows only.
                    children = p_Row.GetChildRows(drel,DataRowVersion.Current);
                    foreach(DataRow childRow in children){
                        if(pf_ThisOrChildrenHaveChanges(childRow)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the row into the target table of the same name, keeping its row state and
        /// versions, and then recurses into every child relation, so the whole subtree is copied.
        /// </summary>
        private void pf_ImportRowAndChildren(SmartDS p_TargetSmartDS,DataRow p_SourceRow){
            p_TargetSmartDS.Tables[p_SourceRow.Table.TableName].ImportRow(p_SourceRow);
            foreach(DataRelation drel in p_SourceRow.Table.ChildRelations) {
                DataRow[] children = null;
                // A deleted parent has no Current child link, so its children are found through
                // the Original version.
                if(p_SourceRow.RowState == DataRowState.Deleted){
                    children = p_SourceRow.GetChildRows(drel,DataRowVersion.Original);
                }
                else {
                    children = p_SourceRow.GetChildRows(drel);                    
                    // Deleted children are only reachable through the Original version.
                    if(p_SourceRow.HasVersion(DataRowVersion.Original)) {
                        ArrayList v_AllChildren = new ArrayList(children);
                        foreach(DataRow origChild in p_SourceRow.GetChildRows(drel,DataRowVersion.Original)) {
                            if(origChild.RowState == DataRowState.Deleted) {
                                v_AllChildren.Add(origChild);
                            }
                        }
                        children = (DataRow[]) v_AllChildren.ToArray(typeof(DataRow));
                    }
                }
                foreach(DataRow childRow in children){
                    pf_ImportRowAndChildren(p_TargetSmartDS,childRow);
                }
            }
        }

        /// <summary>
        /// Created once per type and looked up in the executing assembly under the base name given.
        /// </summary>
        private static System.Resources.ResourceManager MessageResources = new  System.Resources.ResourceManager("SmartDataSet.MessageResources",Assembly.GetExecutingAssembly());
        public static string GetResourceString(string p_key) {
            // Uses CurrentCulture rather than CurrentUICulture, and ResourceManager returns null
            // for an unknown key.
            System.Globalization.CultureInfo info = System.Threading.Thread.CurrentThread.CurrentCulture;
            return MessageResources.GetString(p_key,info);
        }

        /// <summary>
        /// Per-instance cache of counter modules keyed by type name, kept on top of the shared
        /// ms_Modules cache.
        /// </summary>
        Dictionary<string,ICounter> m_ICounter = new Dictionary<string,ICounter>();
      
        /// <summary>
        /// Shared by all SmartDS instances and threads, and fr_GetModule locks it for each lookup.
        /// </summary>
        private static Hashtable ms_Modules = new Hashtable(); 

        /// <summary>
        /// Returns one instance per type-name string and creates it with the type's parameterless
        /// constructor on first use. Type.GetType throws for an unknown type and matches names
        /// case-insensitively, but the Hashtable key is case-sensitive, so two names that differ
        /// only in case produce two instances.
        /// </summary>
        internal static object fr_GetModule(string p_modulename) {
            lock(ms_Modules)  {
                object returnVal = ms_Modules[p_modulename];
                if(returnVal == null) {
                    returnVal = Activator.CreateInstance(Type.GetType(p_modulename,true,true));
                    ms_Modules[p_modulename] = returnVal;
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Default counter module, loaded by the assembly-qualified type name given.
        /// </summary>
        private ICounter pf_GetCounter() {
            return pf_GetCounter("SmartDataProvider.CounterManager, SmartDataProvider");
        }
        private ICounter pf_GetCounter(string p_moduleName) {
            // The cast throws InvalidCastException if the named type does not implement ICounter.
            if(!m_ICounter.ContainsKey(p_moduleName)) {
                m_ICounter[p_moduleName] = (ICounter) fr_GetModule(p_moduleName);
            }
            return m_ICounter[p_moduleName];
        }

        /// <summary>
        /// Fetched anew on each read and passed to every handler and module below.
        /// </summary>
        public VALLAREX.Utils.SmartContext SmartContext {
            get {
                return SmartContext.GetSmartContext();
            }
        }

        /// <summary>
        /// The Tables collection is still empty here: a derived typed constructor adds its tables
        /// after this body runs, so their rows are generated and their events hooked as each table
        /// is added (SchemaChangedHook).
        /// </summary>
        public SmartDS() {
            Tables.CollectionChanged += new CollectionChangeEventHandler(SchemaChangedHook);
        }

        public bool HasVersion {
            get {
                return !(ExtendedProperties["version"] == null);
            }
        }

        /// <summary>
        /// Returns an empty string when no "version" property is set. HasVersion is true for any
        /// non-null value, even an empty string.
        /// </summary>
        public string Version {
            get {
                object o = ExtendedProperties["version"];
                if(o != null) {
                    return o.ToString();
                }
                else {
                    return "";
                }
            }
            set {
                ExtendedProperties["version"] = value;
            }
        }

        /// <summary>
        /// For each given table with a "genrows" property, adds that many empty rows. For example,
        /// "3" adds three rows. A value that is not an integer throws InvalidCastException.
        /// </summary>
        void pf_createmin(ICollection p_Tables) {
            object v_xCreatemin;
            foreach(DataTable dt in p_Tables) {                
                v_xCreatemin= dt.ExtendedProperties["genrows"];
                if(v_xCreatemin == null) continue;
                int iCreatemin;
                try {
                    iCreatemin = int.Parse(v_xCreatemin.ToString());
                }
                catch(Exception ex) {
                    throw new InvalidCastException(v_xCreatemin.ToString() + " is not a valid integer value",ex);
                }
                // A count of zero or less adds no rows.
                for(int i=1;i<=iCreatemin;i++) {
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                }
            }
        }
      
        /// <summary>
        /// Stores the schema and a DiffGram. The DiffGram keeps each row's state and original
        /// values, so a deserialized copy still reports its pending changes.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { 
            StringWriter buf = new StringWriter();
            WriteXmlSchema(buf);
            info.AddValue("XmlSchema", buf.ToString());
            string diffGram = null;
            StringWriter dg = new StringWriter();
            WriteXml(dg, XmlWriteMode.DiffGram);
            diffGram = dg.ToString();
            info.AddValue("XmlDiffGram", diffGram);
        }

        /// <summary>
        /// Deep copy made by a binary round trip through GetObjectData and the deserializing
        /// constructor, so the copy keeps the runtime type and the row states.
        /// </summary>
        public SmartDS MakeClone() {
            BinaryFormatter fmt = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            fmt.Serialize(ms, this);
            ms.Position = 0;
            return (SmartDS) fmt.Deserialize(ms);
        }

        /// <summary>
        /// Tables rebuilt during deserialization were added before SchemaChangedHook was
        /// subscribed, so they got no genrows rows, and their events are hooked here instead.
        /// </summary>
        private void pf_DeserializationRoutine(SerializationInfo info, StreamingContext context) {
            foreach(DataTable dt in Tables) {
                pf_HookEvents(dt);
                Tables.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChangedHook);
            }
        }

        protected SmartDS(SerializationInfo info, StreamingContext context) : 
                    base(info,context)  {
            pf_DeserializationRoutine(info, context);
        }

        /// <summary>
        /// Runs the parameterless constructor instead of the base deserializing one. As a result
        /// info is never read, and the set holds only the tables a derived constructor adds.
        /// </summary>
        protected SmartDS(SerializationInfo info, StreamingContext context,bool nobase) :
            this() {
            pf_DeserializationRoutine(info, context);
        }

        /// <summary>
        /// RowDeleting and RowDeleted share the changing and changed handlers, and those handlers
        /// tell deletions apart by e.Action.
        /// </summary>
        private void pf_HookEvents(DataTable p_dt) {
            p_dt.ColumnChanging += new DataColumnChangeEventHandler(DS_ColumnChanging);
            p_dt.ColumnChanged += new DataColumnChangeEventHandler(DS_ColumnChanged);
            p_dt.RowChanging += new DataRowChangeEventHandler(DS_RowChanging);
            p_dt.RowDeleting += new DataRowChangeEventHandler(DS_RowChanging);            
            p_dt.RowChanged += new DataRowChangeEventHandler(DS_RowChanged);
            p_dt.RowDeleted += new DataRowChangeEventHandler(DS_RowChanged);
            p_dt.TableNewRow += new DataTableNewRowEventHandler(DS_TableNewRow);
        }

        /// <summary>
        /// The order matters. Defaulting and the GUID step run first, and the counter steps fill a
        /// key column only while it still holds its default, so a defaulting module that sets the
        /// key stops numbering for that row.
        /// </summary>
        private void DS_TableNewRow(object sender, DataTableNewRowEventArgs e) {
            pf_CheckSessionIsSet();
            pf_makeDefaulting(e.Row);
            pf_SetGuidIfRequired(e.Row);
            pf_SetPkfromCounterIfRequired(e.Row);
            pf_SetPkfromcustomCounterIfRequired(e.Row);
        }

        /// <summary>
        /// For a new row, each column listed in the table's comma-separated "InternalIncrement"
        /// property that still holds its default gets one more than the largest sibling value. For
        /// example, if the live siblings hold 1 and 2 and a deleted sibling held 5, the new row
        /// gets 6. The row needs a parent through its table's first parent relation, and the listed
        /// columns must hold int values.
        /// </summary>
        private void pf_InternalIncrement(DataRow p_dtrow){
            if(p_dtrow.RowState != DataRowState.Added) {
                return;
            }
            string increments = p_dtrow.Table.ExtendedProperties["InternalIncrement"] as string;
            if(increments == null) {
                return;
            }
            DataRow[] olditems = null;
            DataRow ParentRow = p_dtrow.GetParentRow(p_dtrow.Table.ParentRelations[0]);
            // Deleted siblings can be reached only through the parent's Original children. A
            // parent added in this session has no Original version, so it has no deleted siblings
            // either.
            if(ParentRow.HasVersion(DataRowVersion.Original)) {
                olditems = ParentRow.GetChildRows(p_dtrow.Table.ParentRelations[0],DataRowVersion.Original);
            }
            else {
                olditems = new DataRow[0];
            }
            string[] aIncrementfields = increments.ToString().Split(',');
            foreach(string colname in aIncrementfields) {
                if(p_dtrow[colname].Equals(p_dtrow.Table.Columns[colname].DefaultValue)) {
                    int newval = 0;
                    foreach(DataRow dr in olditems) {
                        // Only deleted siblings count in this loop, and the live siblings are
                        // scanned below through their current values.
                        if(dr.RowState == DataRowState.Deleted && newval < (int) dr[colname,DataRowVersion.Original]) {
                            newval = (int) dr[colname,DataRowVersion.Original];
                        }        
                    }
                    DataRow[] v_ParentrowSet = p_dtrow.GetParentRow(p_dtrow.Table.ParentRelations[0].RelationName).GetChildRows(p_dtrow.Table.ParentRelations[0].RelationName);
                    foreach(DataRow drPeer in v_ParentrowSet) {                
                        if(newval < (int) drPeer[colname]) {
                            newval = (int) drPeer[colname];
                        }
                    }

                    p_dtrow[colname] = newval + 1;
                }
            }
        }

        private void SchemaChangedHook( object sender, CollectionChangeEventArgs e) {
            // Only additions are handled, so a removed table keeps its handlers.
            if (e.Action == CollectionChangeAction.Add ) {
                if (e.Element is DataTable) {
                    // The rows are generated before the events are hooked, so they are not validated.
                    pf_createmin(new DataTable[] {(DataTable)e.Element});
                    pf_HookEvents((DataTable)e.Element);
                }
            }
        }

        private void DS_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // Passing true marks this call as a real edit, so the checks may skip empty values or
            // values that did not change.
            if(this.EnforceConstraints)
                SmartDSOnColumnChanging(sender,e,true);
        }

        private void DS_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
            if(!this.EnforceConstraints) {
                return;
            }
            // Column rule modules run after the value is stored, and only while constraints are
            // enforced.
            ColChangedHandler.EvaluateRuleAssemblyAttributes(SmartContext,e);
        }

        private void DS_RowChanged(object sender, DataRowChangeEventArgs e) {
            if(!this.EnforceConstraints) {
                return;
            }
            // Other actions, such as Commit or Rollback from AcceptChanges or RejectChanges, are
            // ignored.
            if(e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete || e.Action == DataRowAction.Change) {
                SmartDSOnRowChanged(sender,e);
            }
        }

        private void DS_RowChanging(object sender, DataRowChangeEventArgs e) {
            if(!this.EnforceConstraints) {
                return;
            }
            if(e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete || e.Action == DataRowAction.Change) {
                SmartDSOnRowChanging(sender,e);
            }
        }

        private void pf_CheckSessionIsSet() {
            return;
        }

        private void pf_SetPkfromCounterIfRequired(DataRow p_Row) {
            try {
                object v_AutonumberingProperty = p_Row.Table.ExtendedProperties["autonumbering"];
                if(v_AutonumberingProperty != null) {
                    int val = 0;
                    string[] aAutonumbering = v_AutonumberingProperty.ToString().Split(':');
                    if((int) p_Row[aAutonumbering[0]] == (int)p_Row.Table.Columns[aAutonumbering[0]].DefaultValue) {
                        pf_GetCounter().counter(SmartContext,aAutonumbering[1],ref val);
                        p_Row[aAutonumbering[0]] = val;
                    }                            
                }
            }
            catch(Exception) {};
        }

        private void pf_SetPkfromcustomCounterIfRequired(DataRow p_Row) {
            try {
                object v_CustomCounterModule = p_Row.Table.ExtendedProperties["CounterModule"];
                if(v_CustomCounterModule != null) {
                    int val = 0;
                    string[] aCustomCounter = v_CustomCounterModule.ToString().Split(':');
                    if((int) p_Row[aCustomCounter[0]] == (int)p_Row.Table.Columns[aCustomCounter[0]].DefaultValue) {
                        pf_GetCounter(aCustomCounter[2]).counter(SmartContext,aCustomCounter[1],ref val);
                        p_Row[aCustomCounter[0]] = val;
                    }
                }
            }
            catch(Exception) {};
        }

        private void pf_SetGuidIfRequired(DataRow p_Row) {
            object o = p_Row.Table.ExtendedProperties["guiddefault"];
            if(o != null) {
                p_Row[(string) o] = Guid.NewGuid().ToString();
            }
        }

        private void pf_makeDefaulting(DataRow p_Row) {
            string v_defaultingClass = p_Row.Table.ExtendedProperties["defaulting"] as string;
            if(v_defaultingClass != null) {
                IRowDefault v_DefaultRowModule = ((IRowDefault)SmartDS.fr_GetModule(v_defaultingClass));
                v_DefaultRowModule.RowDefault(SmartContext,p_Row);
            }
        }

        private void pf_makePostAddDefaulting(DataRow p_Row) {
            string v_defaultingClass = p_Row.Table.ExtendedProperties["postdefaulting"] as string;
            if(v_defaultingClass != null) {
                IRowDefault v_DefaultRowModule = ((IRowDefault)SmartDS.fr_GetModule(v_defaultingClass));
                v_DefaultRowModule.RowDefault(SmartContext,p_Row);

            }
        }

        /// <summary>
        /// A delete runs only the non-editable check. Add and Change also re-run every column check
        /// with the real-edit flag off, which skips columns already validated by a column event,
        /// and then run the row-level expression and rule checks.
        /// </summary>
        protected virtual void SmartDSOnRowChanging(object sender,DataRowChangeEventArgs e) {
            pf_CheckSessionIsSet();

            if(e.Action == DataRowAction.Add || e.Action == DataRowAction.Change || e.Action == DataRowAction.Delete) {
                RowChangingHandler.EvaluateNonEditableButWhenNewAttribute(SmartContext,e);
            }
                                      
            if(e.Action == DataRowAction.Add || e.Action == DataRowAction.Change ) {                
                //more validation
                foreach(DataColumn dc in e.Row.Table.Columns) {
                    SmartDSOnColumnChanging(sender,new DataColumnChangeEventArgs(e.Row,dc,e.Row[dc]),false);
                }
                RowChangingHandler.EvaluateExpressionAttributes(SmartContext,e);
                RowChangingHandler.EvaluateRuleAssemblyAttributes(SmartContext,e);
            }
        }

        /// <summary>
        /// After a row change, rule modules run first. For an added row, the internal increment and
        /// the creation of required child rows follow.
        /// </summary>
        protected virtual void SmartDSOnRowChanged(object sender,DataRowChangeEventArgs e) {
            pf_CheckSessionIsSet();
            RowChangedHandler.EvaluateRuleAssemblyAttributes(SmartContext,e);

            if(e.Action == DataRowAction.Add) {
                pf_InternalIncrement(e.Row);
                object createminOccurs;
                foreach(DataRelation childrel in e.Row.Table.ChildRelations){
                    // Only child tables that carry "generateminOccursset" go on, and the relation
                    // name and count are then read from "minOccursset" in the form relation:count.
                    createminOccurs = childrel.ChildTable.ExtendedProperties["generateminOccursset"];
                    if(createminOccurs != null) {
                        createminOccurs = childrel.ChildTable.ExtendedProperties["minOccursset"];
                    }
                    if(createminOccurs != null) {
                        string[] aminmax = createminOccurs.ToString().Split(':');
                        string sRelationName = aminmax[0];
                        int iMinOccurs = int.Parse(aminmax[1]);
                        // Relation names are compared case-insensitively. For example,
                        // "OrderLines:1" matches a relation named "orderlines". The parent key
                        // values are copied into the matching child columns, which links the new
                        // child to this row.
                        if(childrel.RelationName.ToUpper() == sRelationName.ToUpper()){
                            DataRow childnew = childrel.ChildTable.NewRow();
                            for(int i=0, n=childrel.ParentColumns.Length;i<n;i++) {
                                childnew[childrel.ChildColumns[i]] = e.Row[childrel.ParentColumns[i]];
                            }
                            // Adding the child raises its own table's events, so it passes through
                            // defaulting, numbering and validation like any other new row.
                            childrel.ChildTable.Rows.Add(childnew);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a real edit (flag true), setting a column to its default, DBNull, a blank string, a
        /// numeric zero or its current value clears the row/column mark and skips validation. For
        /// example, typing 0 into an Int32 column removes the mark. Any other value runs every
        /// column check and sets the mark, and the row-level pass (flag false) skips columns that
        /// carry it.
        /// </summary>
        protected virtual void SmartDSOnColumnChanging(object sender,DataColumnChangeEventArgs e,bool p_RealColChanging) {
            pf_CheckSessionIsSet();
            if(p_RealColChanging) {
                if(e.Column.DefaultValue.Equals(e.ProposedValue) || e.ProposedValue == System.DBNull.Value || (e.Column.DataType == typeof(string) && ((string)e.ProposedValue).Trim() == "")) {
                    pf_RemoveKey(e.Row,e.Column.ColumnName);
                    return;
                }
                else if(e.Column.DataType == typeof(Int16) || 
                    e.Column.DataType == typeof(Int32) || 
                    e.Column.DataType == typeof(Decimal) || 
                    e.Column.DataType == typeof(Double) || 
                    e.Column.DataType == typeof(Int64) || 
                    e.Column.DataType == typeof(Single)) {
                    // Every listed numeric type is compared as a double, so 0, 0m and 0f all count
                    // as empty.
                    double val = Convert.ToDouble(e.ProposedValue);
                    if(val == 0) {
                        pf_RemoveKey(e.Row,e.Column.ColumnName);
                        return;
                    }
                }
                // A value equal to the one already in the row is not validated again.
                if(e.ProposedValue.Equals(e.Row[e.Column])) {
                    pf_RemoveKey(e.Row,e.Column.ColumnName);              
                    return;
                }
            }
            //perform validation
            if((!p_RealColChanging) && pf_HasKey(e.Row,e.Column.ColumnName)) {
                return;
            }
            
            ColumnChangingHandler.EvaluateNonEditableButWhenNewAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateRequiredAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateExpressionAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateListAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateRegExAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluatemaxlengthAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateminlengthAttribute(SmartContext,e);
            ColumnChangingHandler.EvaluateRuleassemblyAttribute(SmartContext,e);
            pf_setKey(e.Row,e.Column.ColumnName);
        }

        /// <summary>
        /// The key joins the row's hash code and the column name, so a row hashing to 12345 with
        /// column "Name" gives "12345Name". It is stored in the table's ExtendedProperties with a
        /// null value, so only its presence matters.
        /// </summary>
        private string pf_CalculateKey(DataRow p_row,string p_colName) {
            return p_row.GetHashCode() + p_colName;
        }

        private void pf_setKey(DataRow p_row,string p_colName) { 
            p_row.Table.ExtendedProperties[pf_CalculateKey(p_row,p_colName)] = null;
        }

        private bool pf_HasKey(DataRow p_row,string p_colName) {
            return p_row.Table.ExtendedProperties.ContainsKey(pf_CalculateKey(p_row,p_colName));
        }

        private void pf_RemoveKey(DataRow p_row,string p_colName) {
            p_row.Table.ExtendedProperties.Remove(pf_CalculateKey(p_row,p_colName));
        }

        /// <summary>
        /// Table-level rule modules run first, and the min/max checks run only if the rules return
        /// 0. Any exception becomes code -1 with a ValUnkwown entry in the list.
        /// </summary>
        protected virtual int SmartDSOnValidateTable(string p_tablename,ref ArrayList p_errlist) {
            pf_CheckSessionIsSet();
            int val = 0;
            try {
                val  = TableHandler.EvaluateRuleAssemblyAttributes(SmartContext,p_tablename,this,ref p_errlist);
                if(val == 0) {
                    val = TableHandler.EvaluateMinMaxAttributes(Tables[p_tablename],ref p_errlist);
                }
            }
            catch(Exception ex) {
                p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValUnkwown,ex.Message + Environment.NewLine + ex.StackTrace,"*"));
                val = -1;
            }
            return val;
        }

        /// <summary>
        /// Replaces the caller's list with a new one. Once the table checks pass, each current row
        /// is checked across all its child relations, and the first nonzero code stops the walk and
        /// is returned.
        /// </summary>
        public int ValidateTable(string p_tablename,ref ArrayList p_errlist) {
            p_errlist = new ArrayList();
            int  val = 0;
            val = SmartDSOnValidateTable(p_tablename,ref p_errlist);

            if(val !=0) {
                return val;
            }
            // Deleted rows are left out.
            DataRow[] changedRows = Tables[p_tablename].Select("",
                                                    "",
                                                    DataViewRowState.CurrentRows);
            foreach(DataRow dr in changedRows) {
                val = ValidateSet(dr,ref p_errlist);
                if(val != 0) {
                    return val;
                }
            }
            return val;
        }       
    
        /// <summary>
        /// Returns 0 for a row whose table has no child relations.
        /// </summary>
        public int ValidateSet(DataRow p_drParent,ref ArrayList p_errlist) {
            int val = 0;
            foreach(DataRelation childrelation in p_drParent.Table.ChildRelations) {
                val = ValidateSet(p_drParent,childrelation,ref p_errlist);
                if(val != 0) {
                    return val;
                }
            }
            return val;
        }

        /// <summary>
        /// An unknown relation name yields a null relation, which is passed on as it is.
        /// </summary>
        public int ValidateSet(DataRow p_drParent,string relationname,ref ArrayList p_errlist) {
            return ValidateSet(p_drParent,this.Relations[relationname],ref p_errlist);
        }       

        /// <summary>
        /// Min/max occurrence checks come first, and the rule modules run only if those pass.
        /// </summary>
        protected virtual int SmartDSOnValidateSet(DataRow p_drParent,DataRelation p_relation,ref ArrayList p_errlist) {
            pf_CheckSessionIsSet();
            int val = 0;
            try {   
                val = SetHandler.EvaluateMinMaxAttributes(p_drParent,p_relation,ref p_errlist);
                if(val == 0) {
                    val = SetHandler.EvaluateRuleAssemblyAttributes(SmartContext,p_drParent,p_relation,ref p_errlist);
                }
            }
            catch(Exception ex) {
                p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValUnkwown,ex.Message + Environment.NewLine + ex.StackTrace,"*"));
                val = -1;
            }
            return val; 
        }

        /// <summary>
        /// A null list is created here. Unlike ValidateTable, this method keeps an existing list
        /// and appends to it.
        /// </summary>
        public int ValidateSet(DataRow p_drParent,DataRelation p_relation,ref ArrayList p_errlist) {
            if(p_errlist == null) {
                p_errlist = new ArrayList();
            }
            int val = 0;
            try {
                val = this.SmartDSOnValidateSet(p_drParent,p_relation,ref p_errlist);
            }
            catch(Exception ex) {
                p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValUnkwown,ex.Message + Environment.NewLine + ex.StackTrace,"*"));
                val = -1;
            }
            return val;              
        }       
      
        /// <summary>
        /// Throws SmartDSValidationListException carrying the collected ValidationInfo when any
        /// check fails.
        /// </summary>
        public void Validate() {
            ValidationInfo v_ValidationInfo = null;
            if(!this.Validate(ref v_ValidationInfo)) {
                throw new SmartDSValidationListException("Validation Errors Occurred",v_ValidationInfo);
            }
        }

        /// <summary>
        /// Builds a fresh ValidationInfo with one entry under DataSetName for the dataset rules and
        /// one entry for each table name, and a table named like the dataset replaces the dataset's
        /// entry. Returns true only if every entry's code is 0.
        /// </summary>
        public bool Validate(ref ValidationInfo p_ValidationInfo) {
            p_ValidationInfo = new ValidationInfo();
            ArrayList aErrorList = null;
            int v_ErrorCode = this.SmartDSOnValidate(ref aErrorList);
            p_ValidationInfo.AddInfo(this.DataSetName,new ErrorInfo(v_ErrorCode,aErrorList));
            foreach(DataTable dt in Tables) {
                // ValidateTable replaces aErrorList, so each entry holds only its own messages.
                v_ErrorCode = this.ValidateTable(dt.TableName,ref aErrorList);
                p_ValidationInfo.AddInfo(dt.TableName,new ErrorInfo(v_ErrorCode,aErrorList));
            }
            return !p_ValidationInfo.HasErrors;
        }
        
        /// <summary>
        /// The "datasetruleclass" property names an IDataSetRule type. A nonzero result is
        /// returned, with the rule's message added as a ValDSRuleAssembly error, and without the
        /// property the result is 0.
        /// </summary>
        protected virtual int SmartDSOnValidate(ref ArrayList p_errlist) {
            pf_CheckSessionIsSet();
            p_errlist = new ArrayList();
            int  val = 0;
            try {
                string smsg;
                string v_DataSetRuleClass = this.ExtendedProperties["datasetruleclass"] as string;
                if(v_DataSetRuleClass != null) {
                    IDataSetRule v_DataSetRuleModule = ((IDataSetRule)SmartDS.fr_GetModule(v_DataSetRuleClass));
                    val = v_DataSetRuleModule.DataSetRule(SmartContext,this,out smsg);
                    if(val != 0) {
                        p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValDSRuleAssembly,smsg,"*"));
                        return val;
                    }
                }
            }
            catch(Exception ex) {
                p_errlist.Add(new SmartDSValidationErrorInfo(SmartDSErrorCodes.ValUnkwown,ex.Message + Environment.NewLine + ex.StackTrace,"*"));
                val = -1;
            }
            return val;
        }
    }
}
