/*
 * Filters a tree of templates, their derived templates and their practices down to the parts whose
 * reference ids match a set of structure indexes. The constructor loads the root template's
 * activities through a delegate and writes them into the given tree, which the instance then
 * keeps. Filter clones the root and passes each derived template to FilterTemplate and the
 * practice list to FilterPractices. Below template level, each of these reloads the item's
 * activities through the delegates and narrows them with the activity and task filters. The loaded
 * activities are written back into the held tree, so later Filter calls see them.
 */
using System;
using System.Collections;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;
using VALLAREX.Cosmo.Interop;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    public class TemplateReferenceTreeFilterByStruct
    {
        /// <summary>
        /// Used only by FilterPractices to load one practice's structure, and called with the
        /// stored study id and username.
        /// </summary>
        public delegate Struttura GetStrutturaDelegate(string pIdStudio, string operatorUsername, StrutturaQry qry);
        /// <summary>
        /// Used by the constructor and by FilterTemplate to load one template's structure by Id,
        /// and only the first entry of Modelli is read.
        /// </summary>
        public delegate StrutturaModelloPratica GetStrutturaModelliDelegate(string pIdStudio, StrutturaModelloQry qry);

        /// <summary>
        /// Each delegate is invoked with no null check, so both must be set before the constructor
        /// runs.
        /// </summary>
        GetStrutturaModelliDelegate _getStrutturaModelli;
        GetStrutturaDelegate _getStruttura;
        /// <summary>
        /// The stored study id and username are passed unchanged to every delegate call made later
        /// during filtering.
        /// </summary>
        string _idStudio = null;
        string _username = null;
        /// <summary>orginal model tree</summary>
        TemplateReferenceTree _templateReferenceTree = null;

        /// <summary>
        /// The constructor changes the passed tree in place: its Template.Attivita and
        /// DocumentTemplates are replaced with the loaded ones. If the delegate returns null, the
        /// tree is kept exactly as given.
        /// </summary>
        public TemplateReferenceTreeFilterByStruct(string pIdStudio, string pUsername, TemplateReferenceTree templateReferenceTree, GetStrutturaModelliDelegate getStrutturaModelli, GetStrutturaDelegate getStruttura)
        {
            this._idStudio = pIdStudio;
            this._username = pUsername;
            this._templateReferenceTree = templateReferenceTree;
            this._getStrutturaModelli = getStrutturaModelli;
            this._getStruttura = getStruttura;

            //Load the template activity tree for templates to filter
            StrutturaModelloQry strutturaModelloQry = new StrutturaModelloQry();
            // The query is by the tree's own Id, so the loaded structure describes the same
            // template.
            strutturaModelloQry.Id = templateReferenceTree.Id;
            //only the template structure is needed
            strutturaModelloQry.ReadDocuments = false;

            StrutturaModelloPratica structModel =
                this._getStrutturaModelli.Invoke(pIdStudio, strutturaModelloQry);

            //retrieve the template reference tree activities 
            //with the template activities (with its ids)
            if (structModel != null)
            {
                // Only Modelli[0] is used, because the query names a single template Id.
                StrutturaModelloPratica.Modello currTemplate = (StrutturaModelloPratica.Modello)structModel.Modelli[0];
                // Clear before AddRange replaces the lists instead of appending to them, so
                // activities are not duplicated when structures are loaded again.
                templateReferenceTree.Template.Attivita.Clear();
                templateReferenceTree.Template.Attivita.AddRange(currTemplate.Attivita);
                templateReferenceTree.Template.DocumentTemplates.Clear();
                templateReferenceTree.Template.DocumentTemplates.AddRange((currTemplate.DocumentTemplates));
            }
        }

        /// <summary>
        /// Marked Serializable so that Clone can copy it through BinaryFormatter; every object
        /// reachable from its fields, StructIndexes included, must also be serializable.
        /// </summary>
        [Serializable]
        public class Query : ICloneable
        {
            /// <summary>Index of the activity to search</summary>
            public BaseIdStructureTree StructIndexes = null;
            /// <summary>
            /// Sets how deep matching goes. At template level, shallow copies are kept. At activity
            /// level, activities are kept without their tasks. Any other level goes down to the
            /// tasks.
            /// </summary>
            private BaseIdStructure.IndexLevelEnum _searchLevel;
            /// <summary>
            /// Read only in Filter at the root, while FilterTemplate visits nested derived
            /// templates whatever its value.
            /// </summary>
            public bool DerivedTemplates = true;
            /// <summary>
            /// Checked both in Filter and in FilterTemplate, so turning it off drops practices at
            /// every depth.
            /// </summary>
            public bool DerivedPractices = true;

            /// <summary>
            /// StructIndexes stays null here and must be assigned before Filter is called, because
            /// Filter reads its IndexLevel at once.
            /// </summary>
            public Query(BaseIdStructure.IndexLevelEnum searchLevel)
            {
                this._searchLevel = searchLevel;
            }
            public BaseIdStructure.IndexLevelEnum SearchLevel
            {
                get
                {
                    return this._searchLevel;
                }
                set
                {
                    this._searchLevel = value;
                }
            }

            #region ICloneable Members

            /// <summary>
            /// Makes a deep copy by serializing the whole object graph to memory and reading it
            /// back, so the copy shares no references with the original.
            /// </summary>
            public object Clone()
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.MemoryStream mem = new System.IO.MemoryStream();
                bin.Serialize(mem, this);
                mem.Flush();

                // Deserialize reads from the current position, so the stream must be rewound to 0
                // after writing or nothing could be read.
                mem.Position = 0;
                return bin.Deserialize(mem);
            }

            #endregion
        }

        /// <param name="filter"></param>
        /// <returns>The tree of the template filtered by structure</returns>
        public TemplateReferenceTree Filter(Query filter)
        {
            // The TraceContext is disposed when the block ends, whether the filter returns or
            // throws.
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // The branch depends on the index tree's own IndexLevel, not on SearchLevel.
                    // Only an index tree rooted at template level is filtered, and any other gets
                    // a full clone of the held tree.
                    if (filter.StructIndexes.IndexLevel == BaseIdStructure.IndexLevelEnum.template)
                    {
                        // The root template is cloned so that the returned tree has its own
                        // template object, and filtered children and practices are added to that
                        // copy.
                        TemplateReferenceTree referenceTemplateFiltered = new TemplateReferenceTree((StrutturaModelloPratica.Modello)this._templateReferenceTree.Template.Clone());

                        #region 1. filter by templates

                        #region  templates
                        if (filter.DerivedTemplates)
                        {

                            // Each derived template is filtered on its own, and a null return
                            // means nothing in that branch matched, so it is left out.
                            foreach (TemplateReferenceTree trtToCompare in this._templateReferenceTree.TemplateReferenceTreeList)
                            {
                                // The cloned root template is passed as the reference template for
                                // the first level of derived templates.
                                TemplateReferenceTree wTree = FilterTemplate(referenceTemplateFiltered.Template, trtToCompare, filter);
                                if (wTree != null)
                                    referenceTemplateFiltered.TemplateReferenceTreeList.Add(wTree);
                            }
                        }

                        #endregion

                        #region  practices
                        if (filter.DerivedPractices)
                        {
                            // Practices at the root are matched against the cloned root template
                            // and attached directly to the returned tree.
                            List<Struttura.Pratica> filteredPractices
                                = this.FilterPractices(referenceTemplateFiltered.Template, this._templateReferenceTree.PracticeTree, filter);

                            referenceTemplateFiltered.PracticeTree.AddRange(filteredPractices);
                        }
                        #endregion

                        #endregion

                        // When no derived template or practice matches, the returned tree holds
                        // only the cloned root template.
                        return referenceTemplateFiltered;
                    }
                    else
                    {
                        //The client must remote-load the template activity tree with ids
                        return (TemplateReferenceTree)this._templateReferenceTree.Clone();
                    }
                }
                catch (Exception ex)
                {
                    // The error is traced and then rethrown with throw; which keeps the original
                    // stack trace for the caller.
                    tc.TraceError(ex);
                    throw;
                }
            }
        }

        /// <summary>it could return
        ///   - a copy of the trtToCompare with no childs and childs activities
        ///   - no return because templates refer 
        ///     only to pratiche and not to template, the parent filtering method 
        ///     check it.
        /// </summary>
        /// <param name="referenceTemplate">The model at the activity/task precedence in yje tree structure</param>
        /// <param name="trtToCompare">The tree of the model to filter.
        /// This template will NOT be modified (to modify there is the cloned refenced template)</param>
        /// <param name="filter"></param>
        /// <returns>A templateReferenceTree thet cointains the filtered choice 
        /// for template(no cls if the template is empty of filtered practices and activities and other templates,
        /// tioh no returns if the template is empty and is not the searched index)</returns>
        private TemplateReferenceTree FilterTemplate(StrutturaModelloPratica.Modello referenceTemplate, TemplateReferenceTree trtToCompare, Query filter)
        {
            using (TraceContext tc = new TraceContext())
            {
                try
                {
                    // The result stays null when the template's ModelloRifId is outside the
                    // indexes, or when nothing below it matches at deeper levels.
                    TemplateReferenceTree result = null;
                    //if the  is minor of the filter search level
                    if (filter.StructIndexes.PartiallyContains(new BaseIdStructure(trtToCompare.Template.ModelloRifId, null, null)))
                    {
                        // At template level, a match on ModelloRifId alone is enough, and
                        // CloneNoTree gives the template without its children.
                        if (filter.SearchLevel == BaseIdStructure.IndexLevelEnum.template)
                        {
                            result = new TemplateReferenceTree(trtToCompare.Template.CloneNoTree());
                        }
                        else
                        {
                            // At deeper levels, the template's activities must first be loaded
                            // with their real ids before they can be compared against the indexes.
                            StrutturaModelloQry strutturaModelloQry = new StrutturaModelloQry();
                            strutturaModelloQry.Id = trtToCompare.Template.Id;
                            strutturaModelloQry.ReadDocuments = false;

                            //Load the template activity tree for templates to filter
                            StrutturaModelloPratica structModel =
                                this._getStrutturaModelli.Invoke(this._idStudio, strutturaModelloQry);

                            //retrieve the template reference tree activities with the real activities (with its ids)
                            if (structModel != null)
                            {
                                StrutturaModelloPratica.Modello currTemplate = (StrutturaModelloPratica.Modello)structModel.Modelli[0];
                                // This writes into trtToCompare, which belongs to the held tree,
                                // so the loaded activities stay there for later calls.
                                trtToCompare.Template.Attivita.Clear();
                                trtToCompare.Template.Attivita.AddRange(currTemplate.Attivita);
                                // Unlike in the constructor, DocumentTemplates is only cleared
                                // here and not filled again.
                                trtToCompare.Template.DocumentTemplates.Clear();
                            }

                            List<StrutturaModelloPratica.Attivita> attivitaFiltered
                                = this.FilterTemplateActivities(referenceTemplate, trtToCompare.Template.Attivita, filter);

                            // The recursion goes depth first, and this template becomes the
                            // reference template for its own derived templates.
                            List<TemplateReferenceTree> childsList = new List<TemplateReferenceTree>();
                            foreach (TemplateReferenceTree childReferenceTemplateTree
                                in trtToCompare.TemplateReferenceTreeList)
                            {
                                TemplateReferenceTree wTree = this.FilterTemplate(trtToCompare.Template, childReferenceTemplateTree, filter);
                                if (wTree != null)
                                    childsList.Add(wTree);
                            }

                            // The list starts empty so that the count test below still works when
                            // DerivedPractices is off.
                            List<Struttura.Pratica> practicesFiltered = new List<Struttura.Pratica>();
                            //check only if i want only templates and no practices
                            if (filter.DerivedPractices)
                            {
                                practicesFiltered
                                    = this.FilterPractices(trtToCompare.Template, trtToCompare.PracticeTree, filter);
                            }

                            // A template is kept when it has matching activities, practices or
                            // descendants; otherwise it is dropped.
                            if ((attivitaFiltered != null && attivitaFiltered.Count > 0) || practicesFiltered.Count > 0 || childsList.Count > 0)
                            {
                                // The kept template is a copy without children, and only the
                                // filtered derived templates and practices are attached to it.
                                result = new TemplateReferenceTree(trtToCompare.Template.CloneNoTree());
                                result.TemplateReferenceTreeList.AddRange(childsList);
                                result.PracticeTree.AddRange(practicesFiltered);
                            }
                        }
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    tc.TraceError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Compares each template activity by its (model, activity) reference pair. For example, at
        /// task level an activity with three Lavori of which one matches comes back as a clone
        /// holding that single Lavoro. An activity with no matching task is left out.
        /// </summary>
        private List<StrutturaModelloPratica.Attivita> FilterTemplateActivities(StrutturaModelloPratica.Modello templateReference, ArrayList activities, Query filter)
        {
            List<StrutturaModelloPratica.Attivita> result = new List<StrutturaModelloPratica.Attivita>();
            foreach (StrutturaModelloPratica.Attivita activity in activities)
            {
                // Both reference ids are nullable and are cast to int below, so an activity
                // missing either one is skipped rather than cast.
                if (activity.ModelloRifId != null && activity.AttivitaModelloRifId != null)
                {
                    //if the searching level is lesser or equals to the actual
                    if (filter.StructIndexes.PartiallyContains(new BaseIdStructure((int)activity.ModelloRifId, (int)activity.AttivitaModelloRifId, null)))
                    {
                        if (filter.SearchLevel == BaseIdStructure.IndexLevelEnum.activity)
                        {
                            // The clone is cleared and returned, so at activity level the result
                            // carries the activity without any of its tasks.
                            StrutturaModelloPratica.Attivita  activityToInclude  = (StrutturaModelloPratica.Attivita)activity.Clone();
                            activityToInclude.Lavori.Clear();
                            result.Add(activityToInclude);
                        }
                        else
                        {
                            // The task filter keeps only the tasks whose full (model, activity,
                            // task) triple falls inside the indexes.
                            List<StrutturaModelloPratica.Lavoro> taskFiltered
                                = this.FilterTemplateTasks(templateReference, activity.Lavori, filter);

                            //aggiungere se la lista non è vuota 
                            if (taskFiltered != null && taskFiltered.Count > 0)
                            {
                                StrutturaModelloPratica.Attivita activityToInclude
                                    = (StrutturaModelloPratica.Attivita)activity.Clone();

                                //remove the templates to attach to the current static tree
                                activityToInclude.Lavori.Clear();
                                //1-associate the task filtered list as a child of the activity 
                                activityToInclude.Lavori.AddRange(taskFiltered);

                                //2-associate the activity to the father model template (it's done in the caller method)
                                result.Add(activityToInclude);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tasks are the deepest level, so SearchLevel is not checked here. A task needs all three
        /// reference ids, and each match is added as a clone.
        /// </summary>
        private List<StrutturaModelloPratica.Lavoro> 
            FilterTemplateTasks(StrutturaModelloPratica.Modello templateReference, ArrayList tasks, Query filter)
        {
            List<StrutturaModelloPratica.Lavoro> result = new List<StrutturaModelloPratica.Lavoro>();

            foreach (StrutturaModelloPratica.Lavoro task in tasks)
            {
                if (task.ModelloRifId != null && task.AttivitaModelloRifId != null)
                {
                    if (task.LavoroModelloRifId!=null 
                        && filter.StructIndexes.PartiallyContains(new BaseIdStructure((int)task.ModelloRifId, (int)task.AttivitaModelloRifId, (int)task.LavoroModelloRifId)))
                    {
                        result.Add((StrutturaModelloPratica.Lavoro)task.Clone());
                    }
                }
            }

            return result;
        }

        #region filtering practices

        /// <summary>
        /// At template level, a practice matches on ModelloRifId alone and is kept as a copy
        /// without children. At deeper levels, its structure is loaded and the practice is kept
        /// only if some activity survives the activity filter.
        /// </summary>
        private List<Struttura.Pratica>  FilterPractices(StrutturaModelloPratica.Modello templateReference,
            StrutturaPraticaList practices, Query filter)
        {
            List<Struttura.Pratica> result
                = new List<Struttura.Pratica>();

            foreach (Struttura.Pratica pratica in practices)
            {
                // The practice's ModelloRifId goes into the index as it is, with no null check,
                // unlike the activity and task ids.
                if (filter.StructIndexes.PartiallyContains(new BaseIdStructure(pratica.ModelloRifId, null, null)))
                {
                    if (filter.SearchLevel == BaseIdStructure.IndexLevelEnum.template)
                    {
                        Struttura.Pratica wPracticeToAdd = pratica.CloneNoTree();
                        result.Add(wPracticeToAdd);
                    }
                    else
                    {
                        // The query asks for one practice by Id, with activity and task sequences
                        // but no personal data or document templates, so that only the structure
                        // needed for matching is loaded.
                        StrutturaQry strutturaQry = new StrutturaQry();
                        strutturaQry.IdPratica = pratica.Id;
                        //no anag
                        strutturaQry.ReadAnagData = false;
                        strutturaQry.ReadDocumentTemplates = false;
                        //I need the activity and task sequences
                        strutturaQry.DynamicFields.Add(StrutturaQry.DynamicFieldEnum.activity_sequence);
                        strutturaQry.DynamicFields.Add(StrutturaQry.DynamicFieldEnum.task_sequence);
                        
                        //load template activity tree activities and tasks
                        Struttura structPratica =
                            this._getStruttura.Invoke(this._idStudio, this._username, strutturaQry);

                        //retrieve the template reference tree activities with the real activities (with its ids)
                        if (structPratica.Practices.Count>0)
                        {
                            // The input practice is changed in place: its document templates are
                            // cleared and its activities are replaced with the loaded ones. A
                            // practice that loads empty is skipped and left unchanged.
                            pratica.DocumentTemplates.Clear();

                            // Only the first loaded practice is used, because the query names a
                            // single practice Id.
                            Struttura.Pratica currPratica = (Struttura.Pratica)structPratica.Practices[0];
                            pratica.Attivita.Clear();
                            pratica.Attivita.AddRange(currPratica.Attivita);

                            List<Struttura.Attivita> activityFiltered 
                                = this.FilterActivities(templateReference, pratica.Attivita, filter);

                            if (activityFiltered != null && activityFiltered.Count > 0)
                            {
                                // The kept practice is a copy without children, and only the
                                // activities that passed the filter are attached to it.
                                Struttura.Pratica wPracticeToAdd = pratica.CloneNoTree();
                                wPracticeToAdd.Attivita.AddRange(activityFiltered);
                                result.Add(wPracticeToAdd);
                            }
                        }

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies to practice activities the same (model, activity) matching and level rules that
        /// FilterTemplateActivities uses for template activities.
        /// </summary>
        private List<Struttura.Attivita> FilterActivities(StrutturaModelloPratica.Modello templateReference, ArrayList activities, Query filter)
        {
            List<Struttura.Attivita> result = new List<Struttura.Attivita>();
            foreach (Struttura.Attivita activity in activities)
            {
                if (activity.ModelloRifId !=null && activity.AttivitaModelloRifId != null)
                {
                    //if the searching level is lesser or equals to the actual
                    if (filter.StructIndexes.PartiallyContains(new BaseIdStructure((int)activity.ModelloRifId, (int)activity.AttivitaModelloRifId, null)))
                    {
                        if (filter.SearchLevel == BaseIdStructure.IndexLevelEnum.activity)
                        {
                            // At activity level, the clone's task list is emptied so that the
                            // activity appears without its tasks.
                            Struttura.Attivita activityToInclude = (Struttura.Attivita)activity.Clone();
                            activityToInclude.Lavori.Clear();
                            result.Add(activityToInclude);
                        }
                        else
                        {
                            List<Struttura.Lavoro> taskFiltered
                                = this.FilterTasks(templateReference, activity.Lavori, filter);
                            //aggiungere se la lista non è vuota 
                            if (taskFiltered != null && taskFiltered.Count > 0)
                            {
                                // The kept activity is a clone whose tasks are replaced by the
                                // filtered ones, so tasks that did not match are not carried
                                // along.
                                Struttura.Attivita activityToInclude = (Struttura.Attivita)activity.Clone();

                                //remove the templates to attach to the current static tree
                                activityToInclude.Lavori.Clear();
                                //1-associate the task filtered list as a child of the activity 
                                activityToInclude.Lavori.AddRange(taskFiltered);

                                //2-associate the activity to the father model template (it's done in the caller method)
                                result.Add(activityToInclude);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies to practice tasks the full-triple matching that FilterTemplateTasks uses, and
        /// returns clones of the tasks that match.
        /// </summary>
        private List<Struttura.Lavoro> FilterTasks(StrutturaModelloPratica.Modello templateReference, ArrayList tasks, Query filter)
        {
            List<Struttura.Lavoro> result = new List<Struttura.Lavoro>();

            foreach (Struttura.Lavoro task in tasks)
            {
                if (task.ModelloRifId != null && task.AttivitaModelloRifId != null)
                {
                    //if the searching level is lesser or equals to the actual
                    if (task.LavoroModelloRifId != null
                        && filter.StructIndexes.PartiallyContains(new BaseIdStructure((int)task.ModelloRifId, (int)task.AttivitaModelloRifId, (int)task.LavoroModelloRifId)))
                    {
                        result.Add((Struttura.Lavoro)task.Clone());
                    }
                }
            }

            // The list is empty when no task has all three ids inside the indexes, and callers
            // then drop the owning activity.
            return result;

        }

        #endregion
    }
}
