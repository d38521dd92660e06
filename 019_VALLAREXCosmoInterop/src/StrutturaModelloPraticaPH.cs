using System;
using System.Collections;
using System.Collections.Generic;

using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop
{
    #region xml sample
    /*
    
    <?xml version="1.0" encoding="utf-8"?>
    <NODE error="0">
      <NODE cntnr="self">
        <NODE cntnr="Modello">
          <PROP name="id">1646</PROP>
          <PROP name="name">modello minimal</PROP>
          <PROP name="description">modello minimal per test</PROP>
          <PROP name="startdate">20120718161637.357</PROP>
          <PROP name="origin">1</PROP>
          <PROP name="idStudio">S2012_3</PROP>
          <PROP name="counterattnum">1</PROP>
          <ARRAY cntnr="ActivityList">
            <NODE cntnr="Attivita">
              <PROP name="id">3261</PROP>
              <PROP name="idmodello">1646</PROP>
              <PROP name="ActivityTypeDescription">Ufficio urbanistica</PROP>
              <PROP name="Numarc" />
              <PROP name="startdate">*</PROP>
              <PROP name="counterattnum">3</PROP>
              <ARRAY cntnr="TaskList">
                <NODE cntnr="Lavoro">
                  <PROP name="id">3262</PROP>
                  <PROP name="idatt">3261</PROP>
                  <PROP name="idmtmp">1646</PROP>
                  <PROP name="startdate">*</PROP>
                  <PROP name="counteratt">1</PROP>
                  <PROP name="xpath" />
                  <PROP name="group">False</PROP>
                  <PROP name="lavoroId">6270</PROP>
                  <PROP name="PhaseId">12</PROP>
                  <PROP name="PhaseGroupId">15</PROP>
                  <PROP name="TaskTypeId">-1</PROP>
                  <PROP name="Applicable">True</PROP>
                </NODE>
              </ARRAY>
            </NODE>
          </ARRAY>
          <ARRAY cntnr="FieldDefinitionList">
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10950</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">2</PROP>
            </NODE>
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10951</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">3</PROP>
            </NODE>
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10952</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">4</PROP>
            </NODE>
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10953</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">5</PROP>
            </NODE>
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10954</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">6</PROP>
            </NODE>
            <NODE cntnr="FieldDefinition">
              <PROP name="IdFieldDefinitionModel">10955</PROP>
              <PROP name="IdModel">1646</PROP>
              <PROP name="Hidden">False</PROP>
              <PROP name="IdField">7</PROP>
            </NODE>
          </ARRAY>
          <ARRAY cntnr="DocumentFigureList" />
        </NODE>
      </NODE>
    </NODE>
    
    */
    #endregion xml sample

    [Serializable()]
    public class StrutturaModelloPraticaPH : IStrutturaModelloPratica, IStrutturaModelloPraticaRoot
    {

        ArrayList _modelli = new ArrayList();

        /// <summary>
        /// Returns the live list, not a copy. Items added through it skip the type check in
        /// AddChild.
        /// </summary>
        public ArrayList Templates { get { return _modelli; } }

        /// <summary>
        /// Get the number of children
        /// </summary>
        public int ChildCount { get { return _modelli.Count; } }

        public void AddChild(object c)
        {
            // A null argument fails the is test and then throws NullReferenceException on
            // c.GetType(), not the intended message.
            if (c is ModelloPH)
            {
                this._modelli.Add(c);
            }
            else
                throw new Exception("Invalid type: " + c.GetType());
        } // function: AddChild
        
        /// <summary>
        /// Wrapped in a TraceContext that is disposed on every exit path, including the early
        /// return after break.
        /// </summary>
        public ModelloPH TemplateGet(int pIdModello)
        {
            using (new TraceContext())
            {
                ModelloPH m = null;
                // Linear scan that returns the first template with a matching Id, or null if none
                // matches or the list is empty. A non-ModelloPH item in the list makes the foreach
                // cast throw InvalidCastException.
                foreach (ModelloPH _m in this.Templates)
                    if (_m.Id == pIdModello)
                    {
                        m = _m;
                        break;
                    }
                return m;
            } // using trace context
        }

        /// <summary>
        /// GetIntSafe return an integer stored in an hash table for a given key. If key doesn't exsists return 0.
        /// </summary>
        static private Int32 GetIntSafeI(Hashtable h, string key)
        {
            // Reading a missing key is not side-effect free: the key is added with 0, so later
            // ContainsKey checks see it as present. The cast only succeeds for a boxed Int32, so a
            // long or a string stored under the key throws InvalidCastException.
            if (h.ContainsKey(key)) return (int)h[key];
            else
            {
                h.Add(key, 0);
                return 0;
            }
        }


        static private void SetIntI(Hashtable h, string key, Int32 value)
        {
            // Hashtable.Add throws on a duplicate key and Remove ignores a missing one, so
            // removing first turns this into an insert-or-replace.
            h.Remove(key);
            h.Add(key, value);
        }


        static private ArrayList GetArrayListSafeI(Hashtable h, string key)
        {
            // On a miss an empty list is stored before it is returned, so items added to the
            // returned list stay in the table. A value of another type under the key throws
            // InvalidCastException.
            if (h.ContainsKey(key)) return (ArrayList)h[key];
            else
            {
                ArrayList a = new ArrayList();
                h.Add(key, a);
                return a;
            }
        }

        static private void ArrayListAddValueI(Hashtable h, string key, object value)
        {
            // No write-back is needed: the list comes from the table itself, or was just stored
            // there.
            ArrayList a = GetArrayListSafeI(h, key);
            a.Add(value);
        }

        /// <summary>
        /// Reorders the live Templates list, so the change shows in this object.
        /// </summary>
        public void SortByTemplateIdList(List<int> idList)
        {
            StrutturaBase.ObjList.SortByIdList(Templates, idList);
        }

        [Serializable()]
        public class ModelloPH : PHBase, IStrutturaModelloPraticaTemplate, IStrutturaModelloPraticaRoot, StrutturaBase.IIdentification
        {
            /// <summary>
            /// Each member is a distinct power of two so members can be combined with |. Their
            /// ToString() names double as store keys in the getters below; for example
            /// startdate.ToString() gives "startdate", the PROP name in the sample. Renaming a
            /// member changes the key it reads.
            /// </summary>
            [Flags()]
            public enum AvailableFieldsEnum
            {
                none = 0,
                description = 1,
                name = 2,
                modelloRifId = 4,
                idStudio = 8,
                origin = 16,
                startdate = 32,
                enddate = 64,
                versionNr = 128,
                versionDesc = 256,
                notes = 512,
                identkey = 1024,
                versionCount = 2048,
                idRoot = 4096
            }


            /// <summary>
            /// Costanti
            /// </summary>
            public const string KEY_ID = "id";
            public const string KEY_ACTIVITYLIST = "ActivityList";


            /// <summary>
            /// Kept outside the key/value store and starts as none. Nothing shown sets it from the
            /// store contents, so it only reflects what a caller assigned.
            /// </summary>
            AvailableFieldsEnum _availableFields = AvailableFieldsEnum.none;

            public ModelloPH() { }

            protected ModelloPH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            /// <summary>
            /// Id is read and written under the "id" key, the same key as the id PROP in the
            /// sample.
            /// </summary>
            public int Id { get { return this.GetIntSafe(KEY_ID); } set { this.SetInt(KEY_ID, value); } }

            public AvailableFieldsEnum AvailableFields
            {
                get { return _availableFields; }
                set { _availableFields = value; }
            }

            /// <summary>
            /// Activities live in the store under "ActivityList" as one ArrayList. Reading this
            /// property creates that entry if it is missing.
            /// </summary>
            public ArrayList Attivita { get { return this.GetArrayListSafe(KEY_ACTIVITYLIST); } }

            /// <summary>
            /// Get the number of children
            /// </summary>
            public int ChildCount { get { return this.GetArrayListSafe(KEY_ACTIVITYLIST).Count; } }

            /// <summary>
            /// Add a child
            /// </summary>
            public void AddChild(object c)
            {
                // Only AttivitaPH children are accepted; anything else throws with the shared
                // invalid-type message.
                if (c is AttivitaPH)
                {
                    this.ArrayListAddValue(KEY_ACTIVITYLIST, c);
                }
                else
                    throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
            }

            /// <summary>
            /// The key is the enum member name, here "idStudio". It must match the stored key
            /// exactly, because Hashtable keys compare case-sensitively by default.
            /// </summary>
            public string IdStudio { get { return this.GetStringSafe((AvailableFieldsEnum.idStudio).ToString()); } }

            /// <summary>
            /// Nullable, so a template with no reference template gives null rather than 0.
            /// </summary>
            public Nullable<int> ModelloRifId { get { return this.GetNIntSafe((AvailableFieldsEnum.modelloRifId).ToString()); } }

            public Nullable<int> IdRoot { get { return this.GetNIntSafe((AvailableFieldsEnum.idRoot).ToString()); } }

            public StrutturaModelloPratica.Modello.TemplateOriginEnum Origin
            {
                get
                {
                    // If the key is absent, undefined is returned instead of throwing. If it is
                    // present, the stored value is unboxed straight to the enum, so it must be
                    // boxed as that enum or its underlying integer type.
                    if (this.ContainsKey((AvailableFieldsEnum.origin).ToString()))
                        return (StrutturaModelloPratica.Modello.TemplateOriginEnum)this[(AvailableFieldsEnum.origin).ToString()];
                    else
                        return StrutturaModelloPratica.Modello.TemplateOriginEnum.undefined;
                }
            }

            public string Nome { get { return this.GetStringSafe((AvailableFieldsEnum.name).ToString()); } }

            public string Description { get { return this.GetStringSafe((AvailableFieldsEnum.description).ToString()); } }

            public Nullable<DateTime> StartDate { get { return this.GetNDateTimeSafe((AvailableFieldsEnum.startdate).ToString()); } }

            public Nullable<DateTime> EndDate { get { return this.GetNDateTimeSafe((AvailableFieldsEnum.enddate).ToString()); } }

            public Nullable<int> VersionNr { get { return this.GetNIntSafe((AvailableFieldsEnum.versionNr).ToString()); } }

            public string VersionDesc { get { return this.GetStringSafe((AvailableFieldsEnum.versionDesc).ToString()); } }

            public Nullable<int> VersionCount { get { return this.GetNIntSafe((AvailableFieldsEnum.versionCount).ToString()); } }

            public string Notes { get { return this.GetStringSafe((AvailableFieldsEnum.notes).ToString()); } }

            public string IdentKey { get { return this.GetStringSafe((AvailableFieldsEnum.identkey).ToString()); } }

            /// <summary>
            /// Filtering is not available on this node; callers get NotSupportedException.
            /// </summary>
            public IStrutturaModelloPraticaTemplate FilterBy(List<StrutturaBase.Filter> f) { throw new NotSupportedException(); }
            /// <summary>
            /// Despite its name, this reorders the activities of this template, not templates.
            /// </summary>
            public void SortByTemplateIdList(List<int> idList) { StrutturaBase.ObjList.SortByIdList(Attivita, idList); }
        }

        [Serializable()]
        public class AttivitaPH : PHBase, IStrutturaModelloPraticaActivity, IStrutturaModelloPraticaRoot
        {
            [Flags()]
            public enum AvailableFieldsEnum
            {
                none = 0,
                description = 1,
                identkey = 2
            }

            /// <summary>
            /// Costanti
            /// </summary>
            public const string KEY_ID = "id";
            /// <summary>
            /// The key is "idmodello", matching the sample activity's PROP. A task stores its
            /// template id under "idmtmp" instead, so the two keys are not interchangeable.
            /// </summary>
            public const string KEY_IDMODELLO = "idmodello";
            /// <summary>
            /// Tasks are stored under this key's value, so Lavori and ChildCount read the same list
            /// that AddChild writes.
            /// </summary>
            public const string KEY_TASKLIST = "TaskList";

            AvailableFieldsEnum _availableFields = AvailableFieldsEnum.none;


            public AttivitaPH() { }


            /// <summary>
            /// Costruttore parametrico
            /// </summary>
            protected AttivitaPH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            /// <summary>
            /// Id del modello a cui appartiene l'attività.
            /// </summary>
            public int ModelloId { get { return this.GetIntSafe(KEY_IDMODELLO); } set { this.SetInt(KEY_IDMODELLO, value); } }

            /// <summary>
            /// Id dell'attività.
            /// </summary>
            public int Id { get { return this.GetIntSafe(KEY_ID); } set { this.SetInt(KEY_ID, value); } }


            public ArrayList Lavori { get { return this.GetArrayListSafe(KEY_TASKLIST); } }

            /// <summary>
            /// Like the template's, this flag set is plain state outside the store.
            /// </summary>
            public AvailableFieldsEnum AvailableFields { get { return _availableFields; } set { _availableFields = value; } }

            /// <summary>
            /// Get the number of children
            /// </summary>
            public int ChildCount { get { return this.GetArrayListSafe(KEY_TASKLIST).Count; } }

            public void AddChild(object c)
            {
                if (c is LavoroPH)
                {
                    this.ArrayListAddValue(KEY_TASKLIST, c);
                }
                else
                    throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
            }
            /// <summary>
            /// Reorders this activity's task list in place.
            /// </summary>
            public void SortByTemplateIdList(List<int> idList) { StrutturaBase.ObjList.SortByIdList(Lavori, idList); }

        } // class: AttivitaPH

        [Serializable()]
        public class LavoroPH : PHBase, IStrutturaModelloPraticaTask, IStrutturaModelloPraticaRoot
        {
            [Flags()]
            public enum AvailableFieldsEnum
            {
                none = 0,
                description = 1,
                identkey = 2,
                altindex = 4
            }

            /// <summary>
            /// Costanti
            /// </summary>
            public const string KEY_ID = "id";
            /// <summary>
            /// "idmtmp" and "idatt" are the key names seen in the sample task node, so reads depend
            /// on them staying as they are.
            /// </summary>
            public const string KEY_IDMODELLO = "idmtmp";
            public const string KEY_IDATTIVITA = "idatt";


            AvailableFieldsEnum _availableFields = AvailableFieldsEnum.none;

            /// <summary>
            /// Costruttore vuoto
            /// </summary>
            public LavoroPH() { }

            /// <summary>
            /// Costruttore parametrico
            /// </summary>
            protected LavoroPH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            /// <summary>
            /// Id del modello a cui appartiene il Lavoro
            /// </summary>
            public int ModelloId { get { return this.GetIntSafe(KEY_IDMODELLO); } set { this.SetInt(KEY_IDMODELLO, value); } }

            /// <summary>
            /// Id dell'attività a cui appartiene il lavoro
            /// </summary>
            public int AttivitaId { get { return this.GetIntSafe(KEY_IDATTIVITA); } set { this.SetInt(KEY_IDATTIVITA, value); } }

            /// <summary>
            /// Tasks share the "id" key with templates and activities. Ids are unique only as far
            /// as the source data makes them.
            /// </summary>
            public int Id { get { return this.GetIntSafe(KEY_ID); } set { this.SetInt(KEY_ID, value); } }

            /// <summary>
            /// Campi disponibili nel nodo PHBase
            /// </summary>
            public AvailableFieldsEnum AvailableFields { get { return _availableFields; } set { _availableFields = value; } }

            /// <summary>
            /// Get the number of children
            /// </summary>
            public int ChildCount { get { throw new NotSupportedException(); } }

            /// <summary>
            /// Add a child
            /// </summary>
            public void AddChild(object c) { throw new NotSupportedException(); }
            /// <summary>
            /// A task is a leaf: ChildCount and AddChild throw NotSupportedException, so there is
            /// nothing to reorder and this does nothing.
            /// </summary>
            public void SortByTemplateIdList(List<int> idList) { }
        }

    } // class: StrutturaModelloPraticaPH
}
