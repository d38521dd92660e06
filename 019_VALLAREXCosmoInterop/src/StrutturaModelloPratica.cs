/*
 * Keeps a three-level template tree in memory: the root holds Modello models, each model holds
 * Attivita activities and each activity holds Lavoro tasks, with every child list owned by the
 * shared Obj base. Children enter through AddChild, which rejects the wrong type. Reference
 * lookups walk the tree top-down, collecting items whose stored template reference ids equal the
 * arguments. Copies come from binary serialization round trips, and the NoTree variants clear the
 * copy's children so FilterBy can rebuild a reduced tree. Modello also carries version-chain data
 * that AddModelloPraticaToListByRootId uses to keep one member per chain in a list, and Node
 * records a tree position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Utils;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop {
   
   

   /// <summary>
   /// Root of the tree. Its direct children are the Modello items kept in the base's
   /// ModelliPratiche list, which Modelli returns as is and Templates returns as an ArrayList.
   /// </summary>
   [Serializable]
   public class StrutturaModelloPratica : StrutturaBase, IStrutturaModelloPratica, IStrutturaModelloPraticaRoot {

      /// <summary>
      /// The parameterless form fixes the placeholder flag to false. The other constructors hand
      /// the flag, and optionally a level, straight to StrutturaBase.
      /// </summary>
      public StrutturaModelloPratica() : base(false) { }
      //in certi casi può servire disabilitare gli wrapper dei livelli più bassi
      //ad esempio quando questo oggetto deve essere serializzato per lo zip studio

      public StrutturaModelloPratica(bool pPlaceHolder) : base(pPlaceHolder) { }
      public StrutturaModelloPratica(bool pPlaceHolder, PianificazioneQry.LivelloEnum pLevel) : base(pPlaceHolder, pLevel) { }

      public ArrayList Templates {
         get {
            //riconduco ad Modelli
            return Modelli;
         }
      }

      public ObjList Modelli {
         get {
            return ModelliPratiche;
         }
      }

      /// <summary>
      /// Overrides the base factory so that the nodes it builds are Node instances. NodeGet below
      /// depends on this, because it casts the base result to Node.
      /// </summary>
      protected override INode CreateNode() { return new Node(); }

      /// <summary>
      /// Hides the base NodeGet with a typed version. The cast throws InvalidCastException if the
      /// base returns an INode that is not a Node, and a null result stays null.
      /// </summary>
      public new Node NodeGet(PianificazioneQry.LivelloEnum pLevel, int pIdModello, int? pIdAttivita, int? pIdLavoro) { return (Node)base.NodeGet(pLevel, pIdModello, pIdAttivita, pIdLavoro); }

      /// <summary>
      /// The lookup runs inside a TraceContext that is disposed when the method returns. The result
      /// of ModelloPraticaGet is cast to Modello, so a non-Modello item throws and a null result
      /// stays null.
      /// </summary>
      public Modello TemplateGet(int pIdModello) { using (var tc = new TraceContext()) { return (Modello)ModelloPraticaGet(pIdModello); } }

      /// <summary>
      /// Deep-copies this whole structure with binary serialization. newmodello is never used.
      /// All referenced objects must be [Serializable].
      /// </summary>
      public StrutturaModelloPratica Clone(
         bool pCloneSublevel //per cloning con o senza il sottoalbero mi sa che sia inutile !!!
         )
      {
         var newmodello = new Modello();
         // The whole structure, with every model, activity and task reachable from it, is written
         // to a memory stream and read back. This yields new instances of every serialized object
         // in the graph, so edits to the copy do not reach the source through those objects.
         System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
         System.IO.MemoryStream s = new System.IO.MemoryStream();
         b.Serialize(s, this);
         // The stream must be rewound to zero before Deserialize. Otherwise reading starts past
         // the written data and fails.
         s.Flush(); s.Position = 0;
         StrutturaModelloPratica cloned = (StrutturaModelloPratica)b.Deserialize(s);

         // With pCloneSublevel false, the activity trees are dropped from the copy only; the source
         // keeps its trees.
         if(!pCloneSublevel) foreach(Modello m in cloned.Modelli) m.Attivita.Clear(); //elimino l'albero dei livelli inferiori -> clona solo Modello

         return cloned;
      }


      /// <summary>
      /// Asks each Modello in turn and concatenates their matches, so the result is grouped by
      /// model in Modelli order. A structure with no models gives an empty list, never null.
      /// </summary>
      public ArrayList GetTaskFromTemplateReference(int pTemplateId, int pTemplateActivityId, int pTemplateTaskId) {
         ArrayList ret = new ArrayList();
         foreach (Modello tempList in this.Modelli) {
            ret.AddRange(tempList.GetTaskFromTemplateReference(pTemplateId,pTemplateActivityId,pTemplateTaskId));
         }
         return ret;
      }

      /// <summary>
      /// Same walk as GetTaskFromTemplateReference, one level up. It keeps activities whose model
      /// and activity references both match, collected model by model.
      /// </summary>
      public ArrayList GetActivityFromTemplateReference(int pTemplateId, int pTemplateActivityId)
      {
          ArrayList ret = new ArrayList();
          foreach (Modello tempList in this.Modelli)
          {
              ret.AddRange(tempList.GetActivityFromTemplateReference(pTemplateId, pTemplateActivityId));
          }
          return ret;
      }

      /// <summary>
      /// Matches at the model level itself: a Modello is kept when its own ModelloRifId equals
      /// pTemplateId. Models with no reference are skipped rather than compared.
      /// </summary>
      public ArrayList GetTemplateFromTemplateReference(int pTemplateId)
      {
          ArrayList ret = new ArrayList();
          foreach (Modello tempList in this.Modelli)
          {
              if (tempList.ModelloRifId != null)
              {
                  if ((int)tempList.ModelloRifId == pTemplateId) ret.Add(tempList);
              }
          }
          return ret;
      }

      /// <summary>
      /// Counts only the direct children, the models, not their activities or tasks.
      /// </summary>
      public int ChildCount { get { return Modelli.Count; } }

      /// <summary>
      /// Only Modello items enter the root this way. This keeps valid the Modello cast that the
      /// foreach loops over Modelli perform.
      /// </summary>
      public void AddChild(object c) {
         if (c is Modello) ModelliPratiche.Add(c);
         else throw new Exception("invalid type: " + c.GetType());
      }

      /// <summary>
      /// Reorders the models in place through the shared ObjList helper. Modello and Attivita call
      /// the same helper for activities and tasks.
      /// </summary>
      public void SortByTemplateIdList(List<int> idList) {
          StrutturaBase.ObjList.SortByIdList(this.Modelli, idList);
      }

      #region class Modello
      /// <summary>
      /// First tree level: a practice model whose child list, exposed as Attivita, holds
      /// activities. It adds naming, theme and subject codes, template type and origin, and
      /// version-chain data.
      /// </summary>
      [Serializable]
      public class Modello : Obj, IModelloPratica, IStrutturaModelloPraticaTemplateComplete, IModelloPraticaVersion, IModelloPraticaPreferite, IValidityRange {
         public Modello() : base(false) { }
         public Modello(bool pPlaceholder) : base(pPlaceholder) { }

         #region field
         string _nome;
         string _tema;
         string _argomento;
         protected string _themedesc;
         protected string _themestudio;
         protected string _subjectdesc;
         protected string _subjectstudio;

         /// <summary>
         /// The default value of _tipopivot is undefined, the first member, until it is assigned.
         /// </summary>
         public enum DeadLineReferenceTypeEnum { undefined, practice, activity };
         DeadLineReferenceTypeEnum _tipopivot;

         /// <summary>
         /// _type starts as undefined, the first enum member, until it is set.
         /// </summary>
         protected TemplateTypeEnum _type;
         public enum TemplateTypeEnum { undefined, professional, fulfilment };

         protected string _uif;
         /// <summary>
         /// undefined is the last member of TemplateOriginEnum. The explicit initializer is what
         /// keeps a new Modello from defaulting to import.
         /// </summary>
         protected TemplateOriginEnum _origin = TemplateOriginEnum.undefined;

         public enum TemplateOriginEnum {
            import,     //import normale
            importTest, //import test
            undefined   //import vecchio: ancora non gestito
         };

         int _sequenza;
         string _identificationkey;
         string _version;
         string _tipologia;
         string _versiondesc;

         /// <summary>
         /// These wrappers back the public int? and DateTime? properties through Get and Set.
         /// VersionDescription also tests _versionnr.HasValue directly.
         /// </summary>
         NullableInt _versionnr = new NullableInt();
         NullableInt _versioncount = new NullableInt();
         NullableDatetime _dateFrom = new NullableDatetime();
         NullableDatetime _dateTo = new NullableDatetime();
         NullableInt _idroot = new NullableInt();

         //ver 24.0 - posizione in ordinamento con versioni
         public enum VersionPositionEnum {
			   undefinded, //non specificato (valore in create)
            first,      //primo
            inner,      //dentro catena di versioni
            last,       //ultimo
         };
         /// <summary>
         /// Starts as undefinded, the first member, until some code assigns it.
         /// </summary>
         VersionPositionEnum _versionPosition;
         #endregion

         #region field access
         /// <summary>
         /// True when the model has no studio id, meaning null or empty. GetXml writes this value
         /// as the wk attribute.
         /// </summary>
         public bool Wk { get { return String.IsNullOrEmpty(_idStudio); } }
         public int Sequenza {
            get { return _sequenza; }
            set { _sequenza = value; }
         }

         public string IdentificationKey {
            get { return _identificationkey; }
            set { _identificationkey = value; }
         }

         /// <summary>
         /// The activities are the Obj child list itself, so adding to or clearing this list
         /// changes the model's tree.
         /// </summary>
         public ObjList Attivita { get { return _list; } }
         /// <summary>
         /// A null part shows as empty text. For example, Nome "A1" with a null Description gives
         /// "A1 - ".
         /// </summary>
         public string DescFull { get { return Nome + " - " + Description; } }
         public string Nome {
            get { return _nome; }
            set { _nome = value; }
         }

         public string IdTema {
            get { return _tema; }
            set { _tema = value; }
         }

         public string IdArgomento {
            get { return _argomento; }
            set { _argomento = value; }
         }

         public string ThemeStudio {
            get { return _themestudio; }
            set { _themestudio = value; }

         }
         public string ThemeDesc {
            get { return _themedesc; }
            set { _themedesc = value; }
         }

         public string SubjectStudio {
            get { return _subjectstudio; }
            set { _subjectstudio = value; }

         }
         public string SubjectDesc {
            get { return _subjectdesc; }
            set { _subjectdesc = value; }
         }

         public DeadLineReferenceTypeEnum TipoPivot {
            get { return _tipopivot; }
            set { _tipopivot = value; }
         }

         public string Version {
            get { return _version; }
            set { _version = value; }
         }

         public string Tipologia {
            get { return _tipologia; }
            set { _tipologia = value; }
         }

         /// <summary>
         /// Flattens the second level: the tasks of every activity, in activity order and then task
         /// order. Each task object is added as is, not copied.
         /// </summary>
         public ArrayList TaskGetAsList() { //ritorna l'asse dei lavori

            ArrayList retlist = new ArrayList();
            foreach (Attivita attivita in this._list) {
               retlist.AddRange(attivita.Lavori);
            }
            return retlist;
         }

         //Modello
         public TemplateTypeEnum Type {
            get { return _type; }
            set { _type = value; }
         }

         public TemplateOriginEnum Origin {
            get { return _origin; }
            set { _origin = value; }
         }

         public string Uif {
            get { return _uif; }
            set { _uif = value; }
         }

         public string VersionDescription {
            // With no version number the text starts with "[1]". For example, no number and desc
            // "draft" give "[1] draft", while number 3 with no desc gives "3".
            get {
               string text = String.Empty;
               if (_versionnr.HasValue) {
                  text = _versionnr.Get().ToString();
               } else {
                  text = "[1]";
               }

               if (!String.IsNullOrEmpty(_versiondesc)) {
                  text = text + " " + _versiondesc; 
               }
               return text;
            }
         }

         public int? VersionNr {
            get { return _versionnr.Get(); }
            set { _versionnr.Set(value); }
         }

         public string VersionDesc {
            get { return _versiondesc; }
            set { _versiondesc = value; }
         }

         public int? VersionCount {
            get { return _versioncount.Get(); }
            set { _versioncount.Set(value); }
         }

         public DateTime? StartDate { //DATA_INIZ
            get { return _dateFrom.Get(); }
            set { _dateFrom.Set(value); }
         }

         public DateTime? EndDate { //DATA_FINE
            get { return _dateTo.Get(); }
            set { _dateTo.Set(value); }
         }

         public int? VersionRootId { //root di versionamento
            get { return _idroot.Get(); }
            set { _idroot.Set(value); }
         }

         public VersionPositionEnum VersionPosition { //non salvato su DB, calcolato a run-time
            get { return _versionPosition; }
            set { _versionPosition = value; }
         }
         #endregion

         /// <summary>
         /// ritorna la descrizione del manager coadiuvata dalla descrizione della versione
         /// </summary>
         public static string DescriptionWithVersionDesc(string desc,string verdesc,int? verNr){
            // A text counts as present only if it is non-null and not blank after Trim, so "  "
            // behaves like null. Each of the three presences becomes X or _ in a three-character
            // key.
            string sdesc = desc != null && desc.Trim() != string.Empty ? "X" : "_";
            string sverdesc = verdesc != null && verdesc.Trim() != string.Empty ? "X" : "_";
            string sverNr = verNr.HasValue ? "X" : "_";

            string simpleString = sdesc + sverdesc + sverNr;
            // All eight keys are listed. For example, desc "Base", a blank verdesc and verNr 2
            // give key X_X and "Base [2]". All three present give "Base (rev)[2]", with no space
            // before the bracket.
            switch(simpleString){
               case "XXX": return desc + " (" + verdesc + ")" + "[" + verNr.Value + "]";
               case "XX_": return desc + " (" + verdesc + ")";
               case "X_X": return desc + " [" + verNr.Value + "]";
               case "X__": return desc;
               case "_XX": return "(" + verdesc + ")" + "[" + verNr.Value + "]";
               case "_X_": return "(" + verdesc + ")";
               case "__X"   : return "[" + verNr.Value + "]";
               case "___"   : return String.Empty;
               default      : return String.Empty;
            }
         }

         public string DescWithVersionDesc {
            get {
               // Uses the model's Description field, not Nome.
               return DescriptionWithVersionDesc(_descrizione,_versiondesc,_versionnr.Get());
            }
         }

         //info
         public ILavoro GetTemplateReferenceFromTask(int pActivityId, int pTaskId) {

            // Finds the activity by its own id, then the task by its id inside that activity. The
            // task is returned only when it carries all three template references; a missing
            // activity, task or reference gives null.
            ILavoro ret = null;
            Attivita att = (Attivita)this.Attivita.FindObj(pActivityId);
            if (att != null) {
               Lavoro lav = (Lavoro)att.Lavori.FindObj(pTaskId);
               if (lav != null) {
                  if (lav.ModelloRifId != null && lav.AttivitaModelloRifId != null && lav.LavoroModelloRifId != null) ret = lav;
               }
            }
            return ret;
         }

         /// <summary>
         /// Scans every task of the model, whatever activity it sits under. It keeps those whose
         /// three template references are all set and equal to the arguments.
         /// </summary>
         public ArrayList GetTaskFromTemplateReference(int pTemplateId, int pTemplateActivityId, int pTemplateTaskId) {
            ArrayList Tasks = this.TaskGetAsList();
            ArrayList ret = new ArrayList();
            foreach (ILavoro task in Tasks) {
                if (task.ModelloRifId != null && task.AttivitaModelloRifId != null && task.LavoroModelloRifId != null)
                  if ( (int)task.ModelloRifId == pTemplateId && (int)task.AttivitaModelloRifId == pTemplateActivityId && (int)task.LavoroModelloRifId == pTemplateTaskId)
                     ret.Add(task);
            }
            return ret;
         }

         /// <summary>
         /// Same test one level up, on the model's own activities, with two references.
         /// </summary>
         public ArrayList GetActivityFromTemplateReference(int pTemplateId, int pTemplateActivityId) {
             ArrayList Activitys = this.ActivityGetAsList();
             ArrayList ret = new ArrayList();
             foreach (IAttivita activity in Activitys)
             {
                 if (activity.ModelloRifId != null && activity.AttivitaModelloRifId != null )
                     if ((int)activity.ModelloRifId == pTemplateId && (int)activity.AttivitaModelloRifId == pTemplateActivityId)
                         ret.Add(activity);
             }
             return ret;
         }

         /// <summary>
         /// Returns a new list holding the same activity objects. Adding to or removing from it
         /// leaves the tree intact, but edits to its items do not.
         /// </summary>
         public ArrayList ActivityGetAsList() { //ritorna l'asse delle attività

            ArrayList retlist = new ArrayList();
            retlist.AddRange(this.Attivita);

            return retlist;
         }
         #region Hierarchy
         public int ChildCount { get { return _list.Count; } }
         /// <summary>
         /// Only activities are accepted as children of a model.
         /// </summary>
         public void AddChild(object c) {
            if (c is Attivita) _list.Add(c);
            else throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
         }
         #endregion

         #region IClonable Members
         /// <summary>
         /// Copies the model together with all its activities and tasks. Every object reachable
         /// from it must be serializable, or Serialize throws.
         /// </summary>
         public override object Clone() {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream s = new System.IO.MemoryStream();
            b.Serialize(s, this);
            s.Flush(); s.Position = 0;
            return b.Deserialize(s);
         }
         #endregion

         public Modello CloneNoTree() {
            //clona senza sotto gli alberi
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bif = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            // The full subtree is still serialized and read back before the copy's activities are
            // cleared, so the cost grows with the tree. The source model keeps its activities.
            bif.Serialize(mem, this);
            mem.Flush(); mem.Position = 0;
            Modello result = (Modello)bif.Deserialize(mem);
            result.Attivita.Clear();
            return result;
         }

         /// <summary>
         /// Builds a reduced copy: the model is copied without activities, then only the activities
         /// and tasks named by fl are copied in. An activity is kept when some filter's Activity
         /// equals its Id. An empty fl gives a model with no activities, and the result follows
         /// source order, not the order of fl.
         /// </summary>
         public IStrutturaModelloPraticaTemplate FilterBy(List<Filter> fl) {

            Modello result = this.CloneNoTree();
            foreach(Attivita att in this.Attivita) {
               bool found = false;
               foreach(Filter f in fl) {
                  if(f.Activity != null) {
                     if(att.Id == (int)f.Activity) {
                        found = true;
                        break;
                     }
                  }
               }

               if(found) {
                  Attivita attClone = att.CloneNoTree();
                  result.Attivita.Add(attClone);

                  // A task is kept only when one filter names both an activity and a task, matched
                  // against the task's own AttivitaId and Id. A selected activity with no matching
                  // task filter stays with an empty task list. For example, filters {Activity 5}
                  // and {Activity 5, Task 9} keep activity 5 with only task 9.
                  foreach(Lavoro lav in att.Lavori) {
                     bool foundLav = false;
                     foreach(Filter f in fl) {
                        if(f.Activity != null && f.Task != null && lav.AttivitaId == (int)f.Activity && lav.Id == (int)f.Task) {
                           foundLav = true;
                           break;
                        }
                     }

                     if(foundLav) {
                        // The task's copy is added, so the result shares no task objects with the
                        // source.
                        attClone.Lavori.Add(lav.Clone());
                     }
                  }
               }
            }
            return result;
         }

         public override string ToString() {
            // Produces text such as "-Id: 7 -Name: X -Type: professional". The enum prints by its
            // member name.
            System.Text.StringBuilder stbuild = new System.Text.StringBuilder();
            stbuild.Append("-Id: " + _id);
            stbuild.Append(" -Name: " + _nome);
            stbuild.Append(" -Type: " + _type);
            return stbuild.ToString();
         }

         #region IStrutturaModelloPraticaTemplate Members

         public void SortByTemplateIdList(List<int> idList) {
             StrutturaBase.ObjList.SortByIdList(this.Attivita, idList);
         }

         /// <summary>
         /// The validity test is delegated to ValidityRange. AddModelloPraticaToListByRootId relies
         /// on it to choose the version valid at a date.
         /// </summary>
         public bool IsValidAt(DateTime date) {
            return ValidityRange.Contains(this,date,true);
         }

         public ValidityRange.IntervalLimitEnum IntervalLimit {
            get { return ValidityRange.IntervalLimitGet(this); }
         }
         #endregion

         /// <summary>
         /// Returns this same instance, not a copy, or null. A null or empty search matches
         /// everything; otherwise Nome or Description must pass StringSearch.Check.
         /// </summary>
         public Modello Filter(StringSearchParams pStringSearchDefinition) {
           bool addit = false;

           if (pStringSearchDefinition == null || pStringSearchDefinition.IsEmpty) {
              addit = true;
           } else if (StringSearch.Check(this._nome, pStringSearchDefinition)) {
              addit = true;
           } else if (StringSearch.Check(this.Description, pStringSearchDefinition)) {
              addit = true;
           }
           
           if (addit) return this;
           return null;
         }

         public const string XML_ROOT = "ModelloPratica";
         public const string XML_ATT_ID = "id";
         public const string XML_ATT_NAME = "name";
         public const string XML_ATT_DESC = "desc";
         public const string XML_ATT_WK = "wk";
         public const string EXTPROPS_VERSIONS = "Versions";
         public const string EXTPROPS_VERSIONBEHAVIOR = "VersionBehavior";
         public const string EXTPROPS_VERSIONCHAIN = "Versionchain";
         /// <summary>
         /// Shortcut that always includes the extended-properties child.
         /// </summary>
         public XmlNode GetXml(XmlDocument d) {
            return GetXml(d,true);
         }

       /// <summary>
       /// Writes only the name, desc and wk attributes, with wk as the bool text True or False.
       /// When extendedp is true it appends the extended-properties node as a child. The element is
       /// created by d but not inserted into it, so the caller must append the returned node.
       /// </summary>
       public XmlNode GetXml(XmlDocument d,bool extendedp) {
         //ritorna il nodo xml legato a questa struttura
         XmlNode x = d.CreateElement(Modello.XML_ROOT);

         XmlAttribute xa = d.CreateAttribute(Modello.XML_ATT_NAME);
         x.Attributes.Append(xa); xa.Value = this.Nome;

         XmlAttribute xa1 = d.CreateAttribute(Modello.XML_ATT_DESC);
         x.Attributes.Append(xa1); xa1.Value = this.Description;

         XmlAttribute xa2 = d.CreateAttribute(Modello.XML_ATT_WK);
         x.Attributes.Append(xa2); xa2.Value = this.Wk.ToString();

         if (extendedp) {
            x.AppendChild(ExtendedProp.GetXml(d, this));
         }
         return x;
      }
         /// <summary>
         /// Inserts mNew so that its version chain is represented by a single model, and returns
         /// true when something was inserted. With no VersionRootId, mNew is always appended. With
         /// a root but no chain member listed, mNew is appended only if addNotValid is set, validAt
         /// is null or mNew is valid at validAt; otherwise the list stays unchanged and the method
         /// returns false. With chain members present, one candidate is chosen from them and mNew,
         /// so mNew itself may be discarded. The list must hold only Modello items.
         /// </summary>
         public static bool AddModelloPraticaToListByRootId(ArrayList list, IModelloPraticaPreferite mNew, DateTime? validAt, OperatorPreferencesTemplateVersion opPrefTv,bool addNotValid) {
            int index = -1;
            IModelloPraticaPreferite mSel = mNew;

            if (mNew.VersionRootId != null) {
               //se mNew è anch'egli versionato insieme a qualche elemento già presente 
               //scelgo quello valido alla data specificata, se esiste
               List<Modello> related = FindByRootId(list, (int)mNew.VersionRootId);
               if (related.Count > 0) {
                  //caso 1: la lista contiene già un modello della stessa catena di versioni(c'è almeno un elem nella catena) 
                  //              estraggo i modelli della stessa catena di versioni in una lista
                  //              eliminare tutti i modelli della "catena di versionamento" dalla lista intera
                  //              ricercare un modello che sia selezionabile fra tutti (verificare le preferenze e la validità)
                  //              se il modello non c'èmettere quello con data_iniz più alta

                  //caso 2: la lista contine già un modello della stessa catena di versioni (in numero elevato)
                  //              con il caso1 cerco un solo modello scelto del manager dell'insieme
                  //              quindi delle N versioni, ne restituisce al massimo delle 2 precedenti + 1 o + 2 (se è presente il modello appena riconosciuto come valido)
                  //              quindi situazione del caso 1
                  //
                  //              NB.: nella lista possono entrare modelli di root diversa rispetto a quella definita in precedenza
                  //              ma solo se la valutazione della preferenza sulla versione summenzionata è frutto di una filosofia di scelta

                  int? placeIndex = null;

                  //verifica le preferenze
                  OperatorPreferencesTemplateVersion.TemplateVer tvSelected = null;
                  if(opPrefTv != null) tvSelected = opPrefTv.Items.Find((int)mNew.VersionRootId); 

                  // Only a preference match ends the loop early. Otherwise every pass may
                  // overwrite mSel, so later chain members can replace an earlier choice. mSel
                  // starts as mNew.
                  foreach (Modello m in related) {
                     // The position of the first related member is taken before any removal. The
                     // chosen model will later be inserted there.
                     if (placeIndex == null) placeIndex = list.IndexOf(m); //memorizza la prima posizione per 
                     // The preference is checked first on each pass. A stored TemplateId equal to
                     // this member's id picks the member, equal to mNew's id picks mNew, and
                     // either ends the search at once.
                     if (tvSelected != null) {
                        //Seleziona il modello in base alle preferenze dell'utente
                        //prima nella lista dei modelli mentre confronta le preferenze
                        if (m.Id == tvSelected.TemplateId) { mSel = m; break; } //non c'è bisogno dell'altro if
                        else if (mNew.Id == tvSelected.TemplateId) { mSel = mNew; break; } //non c'è bisogno dell'altro if
                     }

                     // Without a preference match, the order is: validity at validAt, checking the
                     // listed member before mNew; then a higher mNew StartDate per
                     // NullableDatetime.Compare. The last branch keeps whichever of this member
                     // and the current choice compares higher, and ties go to the member.
                     if (validAt != null && m.IsValidAt((DateTime)validAt)) {
                        //1-seleziona in base alla validità alla data considerata
                        mSel = m;
                     } else if (validAt != null && mNew.IsValidAt((DateTime)validAt)) {
                        //1-seleziona in base alla validità alla data considerata (per il nuovo)
                        mSel = mNew;
                     } else if (NullableDatetime.Compare(mNew.StartDate, m.StartDate, false) > 0) {
                        //si preferisce il più recente
                        mSel = mNew;
                     } else {
                        //scelgo il più recente nel gruppo
                        if (mSel != null) {
                           if (NullableDatetime.Compare(m.StartDate, mSel.StartDate, false) >= 0) mSel = m; //meno preferito
                        } else {//prima volta che viene scelto il primo oggetto all'intero del gruppo
                           mSel = m;
                        }
                     }
                  }

                  // Example: list [A, B1, C, B2] and mNew B3 of the same chain give placeIndex 1.
                  // After removal the list is [A, C], and inserting at 1 gives [A, chosen, C].
                  foreach (Modello m in related) list.Remove(m);            //toglie tutti gli elementi della stessa "catena di versioni"
                  index = (int)placeIndex;
               } else if(addNotValid || validAt == null || mNew.IsValidAt((DateTime)validAt)) {
                  //in ogni caso mette nell'ultimo posto valido della lista stessa
                  index = list.Count;
               }
            } else {
               //caso 3: non ho versionamento, ma devo aggiungere comunque il modello
               index = list.Count;
            }

            // index stays -1 only when mNew has a root, no chain member is listed and none of the
            // three conditions holds.
            if (index >= 0) {
               list.Insert(index, mSel);
            }

            //true se inserito, false altrimenti
            return index >= 0;

         }

         /// <summary>
         /// Collects, in list order, every model whose VersionRootId is set and equals rootId. The
         /// foreach casts each item to Modello, so any other type in the list throws
         /// InvalidCastException.
         /// </summary>
         public static List<Modello> FindByRootId(ArrayList list, int rootId) {
            List<Modello> ret = new List<Modello>();
            foreach (Modello m in list) {
               if (m.VersionRootId != null && (int)m.VersionRootId == rootId) ret.Add(m);
            }

            return ret;
         }
      }
      #endregion

      #region class Attivita
      /// <summary>
      /// Second tree level: an activity inside a model, whose child list, exposed as Lavori, holds
      /// tasks.
      /// </summary>
      [Serializable]
      public class Attivita : Obj, IAttivita, IStrutturaModelloPraticaActivity {

         public Attivita() : base(false) { }
         public Attivita(bool pPlaceholder) : base(pPlaceholder) { }

         //ver 24.0
         public enum ActivityTypeEnum {
            linkedpractice,
            standard,
            undefined //necessario per evitare i controlli di nullable
         };
         /// <summary>
         /// undefined is the last member here. The explicit initializer keeps a new activity from
         /// defaulting to linkedpractice.
         /// </summary>
         ActivityTypeEnum _type = ActivityTypeEnum.undefined;

         public const string TIPOATTIVITA_PRATICAANNIDATA = "S";

         #region field
         int _modelloId;
         bool _nonrilevante; //se l'attivita è stata disattivata rispetto al modello di default

         int _sequenza;

         NullableInt _linkedTemplateId = new NullableInt(); //in alternativa a _modellorifId
         NullableInt _attivitamodellorifId = new NullableInt(); //inizializzati a runtime
         NullableInt _attivitamodelloVersionRifId = new NullableInt(); //inizializzati a runtime

         #endregion

         #region field access
         /// <summary>
         /// ModelloId and ModelloPraticaId read and write the same field, so setting either changes
         /// both.
         /// </summary>
         public int ModelloId {
            get { return _modelloId; }
            set { _modelloId = value; }
         }
         public int ModelloPraticaId {
            get { return _modelloId; }
            set { _modelloId = value; }
         }

         //ver 24.0
         public ActivityTypeEnum Type {
            get { return _type; }
            set { _type = value; }
         }

         public int Sequenza {
            get { return _sequenza; }
            set { _sequenza = value; }
         }

         public ObjList Lavori { get { return _list; } }

         //se non rilevante al fine della generazione dell'esportazione del timesheet
         public bool NonRilevante {
            get { return _nonrilevante; }
            set { this._nonrilevante = value; }
         }

         public int? AttivitaModelloRifId {
            get { return _attivitamodellorifId.Get(); }
            set { _attivitamodellorifId.Set(value); }
         }

         public int? LinkedTemplateId {
            get { return _linkedTemplateId.Get(); }
            set { _linkedTemplateId.Set(value); }
         }

         public int? AttivitaModelloVersionRifId {
            get { return _attivitamodelloVersionRifId.Get(); }
            set { _attivitamodelloVersionRifId.Set(value); }
         }

         #endregion

         //search
         public static Attivita FindByTemplateReference(List<Attivita> list, int templateId, int templateActivityId) {
            // Returns the first activity in list whose model and activity references both match.
            // Later duplicates are ignored, and no match gives null.
            Attivita ret = null;
            foreach (Attivita a in list) {
               if (a.ModelloRifId != null && (int)a.ModelloRifId == templateId)
                  if (a.AttivitaModelloRifId != null && (int)a.AttivitaModelloRifId == templateActivityId) {
                     ret = a;
                     break;
                  }
            }
            return ret;
         }

         public static Attivita FindByTemplateVersionReference(List<Attivita> list, int templateId, int templateActivityId) {
            // Same search on the version references, ModelloVersionRifId and
            // AttivitaModelloVersionRifId, in place of the template ones.
            Attivita ret = null;
            foreach (Attivita a in list) {
               if (a.ModelloVersionRifId != null && (int)a.ModelloVersionRifId == templateId)
                  if (a.AttivitaModelloVersionRifId != null && (int)a.AttivitaModelloVersionRifId == templateActivityId) {
                     ret = a;
                     break;
                  }
            }
            return ret;
         }

         public override object Clone() {
            // Copies the activity together with its tasks through a serialization round trip.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream s = new System.IO.MemoryStream();
            b.Serialize(s, this);
            s.Flush(); s.Position = 0;
            return b.Deserialize(s);
         }

         public Attivita CloneNoTree() {
            //clona senza sotto gli alberi
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bif = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            // The tasks are serialized and read back first, then cleared from the copy only.
            bif.Serialize(mem, this);
            mem.Flush(); mem.Position = 0;
            Attivita result = (Attivita)bif.Deserialize(mem);
            result.Lavori.Clear();
            return result;
         }

         //foglie
         public int ChildCount { get { return _list.Count; } }
         public void AddChild(object c) {
            // Only tasks are accepted as children of an activity.
            if (c is Lavoro) _list.Add(c);
            else throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
         }

         #region IStrutturaModelloPraticaTemplate Members

         /// <summary>
         /// Reorders this activity's tasks in place through the shared ObjList helper.
         /// </summary>
         public void SortByTemplateIdList(List<int> idList) {
             StrutturaBase.ObjList.SortByIdList(this.Lavori, idList);
         }

         #endregion


      }
      #endregion

      #region class Lavoro
      /// <summary>
      /// Leaf level: a task inside an activity. It carries interval values, in plain, Pers and Rif
      /// variants, plus hierarchy ids, operation data and template references.
      /// </summary>
      [Serializable]
      public class Lavoro : Obj, ILavoro, IStrutturaModelloPraticaTask, ILavoroPivot {
         public Lavoro() : base(false) { }
         public Lavoro(bool pPlaceholder) : base(pPlaceholder) { }

         #region field
         bool _pivot;
         int _modelloId;
         int _attivitaId;
         string _indexKey;
         string _tipo;
         int _sequenza;

         string _operationName;
         string _operationDesc;

         bool _nonrilevante; //se il task è stato disattivato rispetto al modello di default
         NullableInt _ggNorm = new NullableInt();
         NullableInt _ggOpe = new NullableInt();
         NullableInt _ggNormPers = new NullableInt();
         NullableInt _ggOpePers = new NullableInt();

         NullableInt _gerarchiaAttivitaId = new NullableInt();
         NullableInt _gerarchiaModelloId = new NullableInt();
         NullableInt _gerarchiaLavoroId = new NullableInt();

         NullableInt _attivitamodellorifId = new NullableInt(); //inizializzati a runtime
         NullableInt _lavoromodellorifId = new NullableInt(); //inizializzati a runtime

         NullableInt _attivitamodelloVersionRifId = new NullableInt(); //inizializzati a runtime
         NullableInt _lavoromodelloVersionRifId = new NullableInt(); //inizializzati a runtime

         NullableInt _operationId = new NullableInt();

         NullableInt _intervalloOprif = new NullableInt();
         NullableInt _intervalloNrif = new NullableInt();

         /// <summary>
         /// Starts as an empty string rather than null.
         /// </summary>
         String _misura = String.Empty; //regola 1 sulla misura.
         #endregion
         #region field access
         /// <summary>
         /// ModelloId and ModelloPraticaId share one field, as in Attivita.
         /// </summary>
         public int ModelloId {
            get { return _modelloId; }
            set { _modelloId = value; }
         }
         public int ModelloPraticaId {
            get { return _modelloId; }
            set { _modelloId = value; }
         }
         public int AttivitaId {
            get { return _attivitaId; }
            set { _attivitaId = value; }
         }

         public int? AttivitaModelloRifId {
            get { return _attivitamodellorifId.Get(); }
            set { _attivitamodellorifId.Set(value); }
         }

         public int? LavoroModelloRifId {
            get { return _lavoromodellorifId.Get(); }
            set { _lavoromodellorifId.Set(value); }
         }

         public int? AttivitaModelloVersionRifId {
            get { return _attivitamodelloVersionRifId.Get(); }
            set { _attivitamodelloVersionRifId.Set(value); }
         }

         public int? LavoroModelloVersionRifId {
            get { return _lavoromodelloVersionRifId.Get(); }
            set { _lavoromodelloVersionRifId.Set(value); }
         }

         public string AltIndex {
            get { return _indexKey; }
            set { _indexKey = value; }
         }
         public string Tipo {
            get { return _tipo; }
            set { _tipo = value; }
         }
         public int Sequenza {
            get { return _sequenza; }
            set { _sequenza = value; }
         }
         public int? OperationId {
            get { return _operationId.Get(); }
            set { _operationId.Set(value); }
         }
         public string OperationName {
            get { return _operationName; }
            set { _operationName = value; }
         }
         public string OperationDesc {
            get { return _operationDesc; }
            set { _operationDesc = value; }
         }

         //se non rilevante al fine della generazione dell'esportazione del timesheet
         public bool NonRilevante {
            get { return _nonrilevante; }
            set { _nonrilevante = value; }
         }
         public int? IntervalloNorm {
            get { return _ggNorm.Get(); }
            set { _ggNorm.Set(value); }
         }
         public int? IntervalloOper {
            get { return _ggOpe.Get(); }
            set { _ggOpe.Set(value); }
         }

         //personalizzazioni
         public int? IntervalloNormPers {
            get { return _ggNormPers.Get(); }
            set { _ggNormPers.Set(value); }
         }
         public int? IntervalloOperPers {
            get { return _ggOpePers.Get(); }
            set { _ggOpePers.Set(value); }
         }

         //riferimenti
         public int? IntervalloOperRif {
            get { return _intervalloOprif.Get(); }
            set { _intervalloOprif.Set(value); }
         }
         public int? IntervalloNormRif {
            get { return _intervalloNrif.Get(); }
            set { _intervalloNrif.Set(value); }
         }
         public int? GerarchiaModelloId {
            get { return _gerarchiaModelloId.Get(); }
            set { _gerarchiaModelloId.Set(value); }
         }
         public int? GerarchiaAttivitaId {
            get { return _gerarchiaAttivitaId.Get(); }
            set { _gerarchiaAttivitaId.Set(value); }
         }
         public int? GerarchiaLavoroId {
            get { return _gerarchiaLavoroId.Get(); }
            set { _gerarchiaLavoroId.Set(value); }
         }


         //ver. 15RC
         public bool Pivot {
            get { return _pivot; }
            set { _pivot = value; }
         }
         //ver. 17
         public string Misura {
            get { return _misura; }
            set { if (value != _misura) _misura = value; }
         }
         #endregion

         #region IClonable Members
         public override object Clone() {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream s = new System.IO.MemoryStream();
            b.Serialize(s, this);
            s.Flush(); s.Position = 0;
            return b.Deserialize(s);
         }
         #endregion

         public static Lavoro FindByTemplateReference(List<Lavoro> list, int templateId, int templateActivityId, int templateTaskId) {
            // Returns the first task whose model, activity and task references all match. A task
            // missing any of them is skipped, and no match gives null.
            Lavoro ret = null;
            foreach (Lavoro l in list) {
               if (l.ModelloRifId != null && (int)l.ModelloRifId == templateId)
                  if (l.AttivitaModelloRifId != null && (int)l.AttivitaModelloRifId == templateActivityId)
                     if (l.LavoroModelloRifId != null && (int)l.LavoroModelloRifId == templateTaskId) {
                        ret = l;
                        break;
                     }
            }
            return ret;
         }
         public static Lavoro FindByTemplateVersionReference(List<Lavoro> list, int templateId, int templateActivityId, int templateTaskId) {
            // Same search on the three version references in place of the template ones.
            Lavoro ret = null;
            foreach (Lavoro l in list) {
               if (l.ModelloVersionRifId != null && (int)l.ModelloVersionRifId == templateId)
                  if (l.AttivitaModelloVersionRifId != null && (int)l.AttivitaModelloVersionRifId == templateActivityId)
                     if (l.LavoroModelloVersionRifId != null && (int)l.LavoroModelloVersionRifId == templateTaskId) {
                        ret = l;
                        break;
                     }
            }
            return ret;
         }

         #region Hierarchy
         public int ChildCount { get { return _list.Count; } }
         public void AddChild(object c) {
            // A task is a leaf: it takes no child.
            throw new Exception(StudioClassesUtils.ExcetptionInvalidTypeMsg(c));
         }
         #endregion

         #region IStrutturaModelloPraticaTemplate Members

         /// <summary>
         /// A task has no children to order, so this does nothing.
         /// </summary>
         public void SortByTemplateIdList(List<int> idList) {
         }

         #endregion

         public static Lavoro CreateFromDB(object idstudio) {
            // Only IdStudio is filled from the database value, and every other field keeps its
            // default. DBNull becomes null; any other value is cast to string and throws
            // InvalidCastException if it is not one.
            Lavoro fav = new Lavoro();
            //se non ci viene fornito il campo lo lasciamo a null
            if (idstudio == DBNull.Value) {
               fav.IdStudio = null;
            } else {
               fav.IdStudio = (string)idstudio;
            }
            return fav;
         }
      }
      #endregion

      /// <summary>
      /// Extends the base object contract with a bookmark, a data bank name and the service code
      /// list, all of which Obj implements.
      /// </summary>
      public interface IObj: StrutturaBase.IObj, IPlaceHolder, IIdentification, ICloneable {
         string Bookmark { get; set; }
         string DataBankName { get; set; }

         TemplateServiceCodeList ServiceCodeList { get; }
      }

      /// <summary>
      /// Common base of the three levels. It owns the child list plus ids, description, note,
      /// template references, documents, service codes, extended properties and the link to the
      /// parent list.
      /// </summary>
      [Serializable]
      public abstract class Obj : IObj, IExtendedProps {
         protected int _id;

         protected string _descrizione;
         protected ObjList _list;

         protected string _bookmark;


         //ver 24.0
         protected string _databankname;
         protected DocumentReferenceList _documentlist = new DocumentReferenceList();
         protected TemplateServiceCodeList _serviceCodeList = new TemplateServiceCodeList();

         NullableInt _modellorifId = new NullableInt();
         NullableInt _modelloVersionRifId = new NullableInt();

         bool _placeHolder;

         protected IParentList _parentList;

         protected string _note;

         //studio
         protected string _idStudio;
         protected string _identKey;

         #region Extended properties
         Hashtable _extProps = new Hashtable(); //serve ad incapsulare le proprietà 
         ArrayList _extendedBranch;
         #endregion


         //costruttori
         public Obj(bool pPlaceHolder) {
            // The flag is stored before the list is built because the list receives the same
            // value. Every derived constructor reaches this constructor.
            _placeHolder = pPlaceHolder;
            _list = new ObjList(this, _placeHolder);
         }

         /// <summary>
         /// Each level implements Clone with a binary serialization round trip.
         /// </summary>
         public abstract object Clone();

         public int Id {
            get { return _id; }
            set { _id = value; }
         }
         /// <summary>
         /// Shared by all levels. The lookups combine it with the level-specific activity and task
         /// references.
         /// </summary>
         public int? ModelloRifId {
            get { return _modellorifId.Get(); }
            set { _modellorifId.Set(value); }
         }

         public int? ModelloVersionRifId {
            get { return _modelloVersionRifId.Get(); }
            set { _modelloVersionRifId.Set(value); }
         }
         public string Description {
            get { return _descrizione; }
            set { _descrizione = value; }
         }
         public string Note {
            get { return _note; }
            set { _note = value; }
         }

         public string Bookmark {
            get { return _bookmark; }
            set { _bookmark = value; }
         }


         //ver 24.0
         public string DataBankName {
            get { return _databankname; }
            set { _databankname = value; }
         }
         //liste documenti riferimento
         public DocumentReferenceList DocumentTemplates {
            get { return _documentlist; }
         }
         //lista codici servizi
         public TemplateServiceCodeList ServiceCodeList {
            get { return _serviceCodeList; }
         }

         #region extended properties
         /// <summary>
         /// Returns the hashtable itself, so callers edit this object's extended properties
         /// directly.
         /// </summary>
         public Hashtable ExtendedProperties {
            get {
               return this._extProps;
            }
         }
         #endregion

         public string IdStudio {
            get { return _idStudio; }
            set { _idStudio = value; }
         }


         public string IdentKey {
            get { return _identKey; }
            set { _identKey = value; }
         }

         public bool PlaceHolder {
            get { return _placeHolder; }
         }


         #region Hierarchy
         public IParentList ParentList {
            get { return _parentList; }
            set { _parentList = value; }
         }

         /// <summary>
         /// Returns the owner of the list this object sits in, or null while no parent list is set.
         /// </summary>
         public IPlaceHolder GetParent() {
            if (_parentList != null) return _parentList.Parent;
            else return null;
         }
         #endregion

         #region EXTENDED BRANCH
         public ArrayList ExtendedBranch {
            get { return _extendedBranch; }
            set { _extendedBranch = value; }
         } //questa proprieà mi sa che deve essere usata da tutti! (Node???)
         #endregion
      }


      /// <summary>
      /// Records one position in the tree: a model, an activity and a task, together with the level
      /// they describe.
      /// </summary>
      [Serializable]
      public class Node : INode {
         Modello _modelloPratica;
         Attivita _attivita;
         Lavoro _lavoro;
         PianificazioneQry.LivelloEnum _level;

         /// <summary>
         /// Each setter casts to the concrete type, so assigning another implementation of
         /// IModelloPratica, IAttivita or ILavoro throws InvalidCastException. null is accepted.
         /// </summary>
         public IModelloPratica ModelloPratica { get { return _modelloPratica; } set { _modelloPratica = (Modello)value; } }
         public IAttivita Attivita { get { return _attivita; } set { _attivita = (Attivita)value; } }
         public ILavoro Lavoro { get { return _lavoro; } set { _lavoro = (Lavoro)value; } }
         public PianificazioneQry.LivelloEnum Level { get { return _level; } set { _level = value; } }
      }

   }
}
