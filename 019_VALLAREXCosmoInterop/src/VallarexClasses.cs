/*
 * Models a tree where ThemeList holds Tema entries, each Tema keeps Argomento entries in
 * Argomenti, and each Argomento keeps StrutturaModelloPratica.Modello templates in Template.
 * ThemeList finds nodes by linear search and reports their place in a ThemeSubjectTemplateIndex:
 * the index inside the parent and an absolute index counted over all earlier themes. Filtering,
 * moving and lookup methods work from those positions. Clone deep-copies by binary serialization,
 * which is why the types are serializable. The other classes are small serializable holders for
 * template lists, copies, update flags and queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Template type that adds an untyped list ModelliStudio and name, notes and description
    /// strings for a copy. All of them are plain get/set properties with no checks.
    /// </summary>
    [Serializable]
    public class ModelloVallarex : StrutturaModelloPratica.Modello
    {
        private ArrayList _modelliStudio = new ArrayList();
        public ArrayList ModelliStudio
        {
            get { return _modelliStudio; }
            set { _modelliStudio = value; }
        }


        private string _modelloCopiaNome;
        public string ModelloCopiaNome
        {
            get { return _modelloCopiaNome; }
            set { _modelloCopiaNome = value; }
        }
        private string _modelloCopiaNote;
        public string ModelloCopiaNote
        {
            get { return _modelloCopiaNote; }
            set { _modelloCopiaNote = value; }
        }
        private string _modelloCopiaDescrizione;
        public string ModelloCopiaDescrizione
        {
            get { return _modelloCopiaDescrizione; }
            set { _modelloCopiaDescrizione = value; }
        }
    };

    [Serializable]
    public class ModelloPraticaList : ArrayList
    {
        /// <summary>
        /// Passes this list and its arguments to
        /// StrutturaModelloPratica.Modello.AddModelloPraticaToListByRootId and returns that
        /// method's result unchanged.
        /// </summary>
        public bool AddTemplateByRootId(StrutturaModelloPratica.Modello mNew, DateTime? validAt, OperatorPreferencesTemplateVersion opPrefTv , bool addNotValid)
        {
            bool retval = false;
            // assertion : tutti gli elementi dell'arraylist devono essere di tipo StrutturaModelloPratica.Modello
            retval = StrutturaModelloPratica.Modello.AddModelloPraticaToListByRootId(this, mNew, validAt, opPrefTv , addNotValid);
            return retval;
        }

        /// <summary>
        /// Returns every template in list whose VersionRootId equals rootId, in list order.
        /// Templates with a null VersionRootId are skipped, and the result is empty when nothing
        /// matches. An element that is not a Modello makes the foreach cast throw
        /// InvalidCastException.
        /// </summary>
        public static List<StrutturaModelloPratica.Modello> FindByRootId(ArrayList list, Int32 rootId)
        {
            List<StrutturaModelloPratica.Modello> ar = new List<StrutturaModelloPratica.Modello>();
            foreach (StrutturaModelloPratica.Modello mod in list)
            {
                if (mod.VersionRootId != null)
                {
                    if (mod.VersionRootId.Value == rootId)
                        ar.Add(mod);
                };
            };
            return ar;
        }

    }

    [Serializable]
    public class ModelloPraticaUpdateParams
    {
        [Flags]
        public enum UpdateSectionEnum : int { none = 0, data = 1, classification = 2, version = 3 }
        private UpdateSectionEnum _updateSections;
        public UpdateSectionEnum UpdateSections
        {
            get { return _updateSections; }
            set { _updateSections = value; }
        }
        /// <summary>
        /// True when every bit of f is also set in UpdateSections, so testing several flags at once
        /// requires all of them. Flag(none) is always true because 0 &amp; x is 0.
        /// </summary>
        public bool Flag(UpdateSectionEnum f)
        {
            return (((f & _updateSections) == f));
        }
    }

    [Serializable]
    public class ModelloLavoroCopy : StrutturaModelloPratica.Lavoro
    {
        private StrutturaModelloPratica.Lavoro _sourceTask;
        /// <summary>
        /// Sets IdStudio from the argument. SourceTask stays null until a caller assigns it.
        /// </summary>
        public ModelloLavoroCopy(string idstudio)
        {
            this.IdStudio = idstudio;
        }
        public StrutturaModelloPratica.Lavoro SourceTask { get { return _sourceTask; } set { _sourceTask = value; } }
    }

    [Serializable]
    public class ModelloAttivitaCopy : StrutturaModelloPratica.Attivita
    {
        private StrutturaModelloPratica.Attivita _sourceActivity;
        public StrutturaModelloPratica.Attivita SourceActivity { get { return _sourceActivity; } set { _sourceActivity = value; } }
    }

    [Serializable]
    public class TemaQry
    {
        public string Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// The property has no setter, but it returns the list created with the object, so callers
        /// can change that list in place.
        /// </summary>
        public ArrayList IdList { get { return _idList; } }
        private string _id;
        private ArrayList _idList = new ArrayList();
        private StudioQueryTypeEnum _type;
        public StudioQueryTypeEnum Type { get { return _type; } set { _type = value; } }
    }

    /// <summary>
    /// ArrayList of Tema entries that can also write itself as XML. Its methods cast each element
    /// to Tema, so any other element type causes an InvalidCastException.
    /// </summary>
    [Serializable]
    public class ThemeList : ArrayList, IResultXml
    {
        public const String XML_ROOT = "ThemeList";
        public const String EXTPROPKEY_IMPORTTEMPLATE_RESULT = "IMPORTTEMPLATE_RESULT";

        public enum SourceTypeEnum
        {
            undefined, database, importexport
        }

        public enum LevelEnum { theme, subject, template }

        private SourceTypeEnum _sourceType;
        /// <summary>
        /// Leaves the source type at its default, undefined, which is the first enum member.
        /// </summary>
        public ThemeList()
        { }
        public ThemeList(SourceTypeEnum pSourceType)
        {
            _sourceType = pSourceType;
        }

        /// <summary>
        /// Concatenates the template lists of all themes, in list order, into a new ArrayList.
        /// </summary>
        public ArrayList GetTemplateList()
        {
            ArrayList retval = new ArrayList();
            foreach (Tema t in this)
            {
                retval.AddRange(t.GetTemplateList());
            }
            return retval;
        }

        /// <summary>
        /// Finds the template by name across all query types and finds the destination by theme and
        /// subject id. It removes the template from its source subject before appending it to the
        /// destination subject. Nothing moves when either lookup returns null. When source and
        /// destination are the same subject, the template ends up at the end of that list.
        /// </summary>
        public bool MoveTemplate(string pTemplateName, string pDestTheme, string pDestSubj)
        {
            bool retval = false;
            ThemeSubjectTemplateIndex tstiSource = GetTemplatePositionByName(pTemplateName,StudioQueryTypeEnum.all);
            if (tstiSource != null)
            {
                ThemeSubjectTemplateIndex tstiSubj = GetBranch(pDestTheme, pDestSubj, null);
                if (tstiSubj != null)
                {
                    Tema ts0 = (Tema)this[tstiSource.ThemeIndex.Value];
                    Argomento a0 = (Argomento)ts0.Argomenti[tstiSource.SubjectIndex.Value];
                    StrutturaModelloPratica.Modello m0 = (StrutturaModelloPratica.Modello)a0.Template[tstiSource.TemplateIndex.Value];
                    a0.Template.RemoveAt(tstiSource.TemplateIndex.Value);
                    Tema ts1 = (Tema)this[tstiSubj.ThemeIndex.Value];
                    Argomento a1 = (Argomento)ts1.Argomenti[tstiSubj.SubjectIndex.Value];
                    a1.Template.Add(m0);
                }
            }
            return retval;
        }

        /// <summary>
        /// Linear search using ordinal string equality. Returns the position of the first theme
        /// whose Id matches, or -1 when none matches or the list is empty.
        /// </summary>
        public int GetThemeIndex(string pThemeId)
        {
            int retval = -1;
            int n = 0;
            foreach (Tema t in this)
            {
                if (t.Id == pThemeId)
                {
                    retval = n;
                    break;
                }
                n++;
            }
            return retval;
        }
        public Tema GetTheme(string pThemeId)
        {
            Tema retval = null;
            int themeindex = this.GetThemeIndex(pThemeId);
            if (themeindex >= 0)
            {
                retval = (Tema)this[themeindex];
            }
            return retval;
        }

        /// <summary>
        /// Always returns a new index object. ThemeIndex is left unset when no theme has that id.
        /// </summary>
        public ThemeSubjectTemplateIndex GetThemePosition(string pThemeId)
        {
            ThemeSubjectTemplateIndex retval = new ThemeSubjectTemplateIndex();
            int themeindex = this.GetThemeIndex(pThemeId);
            if (themeindex >= 0)
            {
                retval.ThemeIndex = themeindex;
            }
            return retval;
        }

        /// <summary>
        /// Returns the first theme, in order, that contains the subject. The absolute index adds
        /// the subject counts of all earlier themes. Example: with themes holding 3 and 2 subjects,
        /// a subject at local index 1 of the second theme gives ThemeIndex 1, SubjectIndex 1 and
        /// SubjectAbsoluteIndex 3 + 1 = 4. When nothing matches, a new object with no indexes set
        /// is returned, not null.
        /// </summary>
        public ThemeSubjectTemplateIndex GetSubjectPosition(string pSubjectId)
        {
            ThemeSubjectTemplateIndex retval = new ThemeSubjectTemplateIndex();
            Int32 cur__themeIndex = 0;
            Int32 cur__template__index__dbg = 0;
            foreach (Tema t in this)
            {
                Int32 i = t.GetSubjectIndex(pSubjectId);
                if (i >= 0)
                {
                    retval.ThemeIndex = cur__themeIndex;
                    retval.SubjectIndex = i;
                    retval.SubjectAbsoluteIndex = cur__template__index__dbg + i;
                    break;
                };
                cur__themeIndex++;
                cur__template__index__dbg += t.Argomenti.Count;

            };
            return retval;
        }

        /// <summary>
        /// Returns null when the theme is missing. When the theme is found but the subject is not,
        /// only ThemeIndex is set. For a template name, TemplateIndex is the position within the
        /// subject, and TemplateAbsoluteIndex adds TemplateCount of every earlier theme. Example:
        /// theme 0 has 2 subjects and 5 templates, and the target is theme 1, subject 0, template
        /// 3. That gives SubjectAbsoluteIndex 2 and TemplateAbsoluteIndex 5 + 3 = 8. A null or
        /// empty name skips the template part.
        /// </summary>
        public ThemeSubjectTemplateIndex GetBranch(string pThemeId, string pSubjectId, string pTemplateName)
        {
            ThemeSubjectTemplateIndex retval = null;
            int themeindex = this.GetThemeIndex(pThemeId);
            if (themeindex >= 0)
            {
                retval = new ThemeSubjectTemplateIndex();
                retval.ThemeIndex = themeindex;
                Tema t = (Tema)this[themeindex];
                int subjectIndex = t.GetSubjectIndex(pSubjectId);
                if (subjectIndex >= 0)
                {
                    retval.SubjectIndex = subjectIndex;
                    int templateIndex = 0;
                    bool doTemplate = !string.IsNullOrEmpty(pTemplateName);
                    if (doTemplate)
                    {
                        Argomento a = (Argomento)t.Argomenti[subjectIndex];
                        templateIndex = a.GetTemplateIndexByName(pTemplateName, StudioQueryTypeEnum.all);
                    };
                    int subjectindex__dbg = 0;
                    if (doTemplate)
                    {
                        retval.TemplateIndex = templateIndex;
                        int templateindex__dbg = 0;

                        for (int th = 0; th < themeindex; th++)
                        {
                            Tema ttt = (Tema)this[th];
                            subjectindex__dbg += ttt.Argomenti.Count;
                            templateindex__dbg += ttt.TemplateCount();
                        }
                        retval.TemplateAbsoluteIndex = templateindex__dbg + templateIndex;
                    }
                    else
                    {
                        for (int th = 0; th < themeindex; th++)
                        {
                            Tema ttt = (Tema)this[th];
                            subjectindex__dbg += ttt.Argomenti.Count;
                        }
                    }
                    retval.SubjectAbsoluteIndex = subjectindex__dbg + subjectIndex;
                }
            }
            return retval;
        }

        /// <summary>
        /// Starts from a clone of the located theme and empties its subjects. It then adds back a
        /// clone of the chosen subject, emptied of templates, and puts in a clone of the chosen
        /// template when one was found. Returns null when the theme is not found.
        /// </summary>
        public Tema Filter(string pThemeId, string pSubjectId, string pTemplateName)
        {
            Tema pRetval = null;
            ThemeSubjectTemplateIndex tstIndex = GetBranch(pThemeId, pSubjectId, pTemplateName);
            if (tstIndex != null)
            {
                Tema t0 = (Tema)this[tstIndex.ThemeIndex.Value];
                pRetval = (Tema)t0.Clone();
                pRetval.Argomenti.Clear();
                if ((tstIndex.SubjectIndex != null) && (tstIndex.SubjectIndex.Value >= 0))
                {
                    Argomento a = null;
                    Argomento a0 = (Argomento)t0.Argomenti[tstIndex.SubjectIndex.Value];
                    a = (Argomento)a0.Clone();
                    a.Template.Clear();
                    pRetval.Argomenti.Add(a);
                    if ((tstIndex.TemplateIndex != null) && (tstIndex.TemplateIndex.Value >= 0))
                    {
                        StrutturaModelloPratica.Modello m0 = (StrutturaModelloPratica.Modello)a0.Template[tstIndex.TemplateIndex.Value];
                        StrutturaModelloPratica.Modello m = (StrutturaModelloPratica.Modello)m0.Clone();
                        a.Template.Clear();
                        a.Template.Add(m);
                    }
                }
            }
            return pRetval;
        }

        /// <summary>
        /// Keeps, in the original order, only the themes for which Tema.Filter returns a non-null
        /// result. The new list gets the same source type as this one.
        /// </summary>
        public ThemeList Filter(StringSearchParams pStringSearchDefinition)
        {
            ThemeList retval = new ThemeList(this._sourceType);
            foreach (Tema t0 in this)
            {
                Tema t1 = t0.Filter(pStringSearchDefinition);
                if (t1 != null)
                {
                    retval.Add(t1);
                }
            }
            return retval;

        }

        /// <summary>
        /// An Int32 key searches by template id; any other key is cast to string and searched by
        /// name. The theme-level TemplateAbsoluteIndex becomes list-wide by adding TemplateCount of
        /// all earlier themes. Example: a hit at 2 inside the third theme, after themes with 4 and
        /// 6 templates, becomes 12. Returns null when no theme contains the template.
        /// </summary>
        private ThemeSubjectTemplateIndex GetTemplatePositionX(Object pKey, StudioQueryTypeEnum queryType)
        {
            ThemeSubjectTemplateIndex retval = null;
            int n = 0;
            int cur_tempIx = 0;
            foreach (Tema t in this)
            {
                if (pKey is Int32)
                {
                    retval = t.GetTemplatePosition((int)pKey);
                }
                else
                {
                    retval = t.GetTemplatePositionByName((string)pKey, queryType);
                }

                if (retval != null)
                {
                    retval.ThemeIndex = n;
                    retval.TemplateAbsoluteIndex = retval.TemplateAbsoluteIndex + cur_tempIx;
                    break;
                }
                n++;
                cur_tempIx += t.TemplateCount();
            }
            return retval;
        }
        public ThemeSubjectTemplateIndex GetTemplatePosition(int pTemplateId)
        {
            return GetTemplatePositionX(pTemplateId, StudioQueryTypeEnum.all);
        }
        public ThemeSubjectTemplateIndex GetTemplatePositionByName(string pTemplateName, StudioQueryTypeEnum queryType)
        {
            return GetTemplatePositionX(pTemplateName, queryType);
        }

        /// <summary>
        /// Returns null unless GetSubjectPosition set both the theme index and the subject index.
        /// </summary>
        public Argomento GetSubject(string pSubjectId)
        {
            Argomento a = null;
            ThemeSubjectTemplateIndex tsIndex = GetSubjectPosition(pSubjectId);
            if (tsIndex != null)
            {
                if ((tsIndex.ThemeIndex != null) && (tsIndex.SubjectIndex != null))
                {
                    a = (Argomento)((Tema)this[tsIndex.ThemeIndex.Value]).Argomenti[tsIndex.SubjectIndex.Value];
                }
            }
            return a;
        }

        /// <summary>
        /// Works on a deep copy, so this list is not changed. theme clears each theme's subjects,
        /// subject clears each subject's templates, and template returns the copy as it is.
        /// </summary>
        public ThemeList FilterAtLevel(LevelEnum pLevel)
        {
            ThemeList retval = (ThemeList)this.Clone();
            if (pLevel != LevelEnum.template)
            {
                foreach (Tema t0 in retval)
                {
                    if (pLevel == LevelEnum.theme)
                        t0.Argomenti.Clear();
                    else
                        foreach (Argomento a in t0.Argomenti)
                            if (pLevel == LevelEnum.subject)
                                a.Template.Clear();
                };
            };
            return retval;
        }

        /// <summary>
        /// Deep copy made by serializing this list into a memory stream with BinaryFormatter and
        /// reading it back. Resetting Position to 0 makes Deserialize start at the beginning. Every
        /// object reachable from the list must be serializable, or Serialize throws.
        /// </summary>
        public override Object Clone()
        {
            BinaryFormatter forma = new BinaryFormatter();
            MemoryStream mems = new MemoryStream();
            forma.Serialize(mems, this);
            mems.Flush();
            mems.Position = 0;
            return (ThemeList)forma.Deserialize(mems);
        }

        /// <summary>
        /// Creates an element named ThemeList from pDoc with one child per theme. The element is
        /// returned detached, so the caller has to append it to the document.
        /// </summary>
        public XmlNode GetXml(XmlDocument pDoc)
        {
            XmlNode retval = pDoc.CreateElement(XML_ROOT);
            foreach (Tema t in this)
            {
                retval.AppendChild(t.GetXml(pDoc));
            }
            return retval;
        }
    }

    /// <summary>
    /// Position of one node in the tree: its index inside each parent, plus subject and template
    /// indexes counted across the whole list. Each value is a NullableInt created with the object,
    /// so any position a lookup does not set stays unset.
    /// </summary>
    [Serializable]
    public class ThemeSubjectTemplateIndex
    {
        private NullableInt _themeIndex = new NullableInt();
        private NullableInt _subjectIndex = new NullableInt();
        private NullableInt _templateIndex = new NullableInt();
        public Nullable<int> ThemeIndex
        {
            get { return _themeIndex.Get(); }
            set { _themeIndex.Set(value); }
        }

        public Nullable<int> SubjectIndex
        {
            get { return _subjectIndex.Get(); }
            set { _subjectIndex.Set(value); }
        }

        private NullableInt _templateAbsoluteIndex = new NullableInt();
        private NullableInt _subjectAbsoluteIndex = new NullableInt();

        public Nullable<int> SubjectAbsoluteIndex
        {
            get { return _subjectAbsoluteIndex.Get(); }
            set { _subjectAbsoluteIndex.Set(value); }
        }
        public Nullable<int> TemplateAbsoluteIndex
        {
            get { return _templateAbsoluteIndex.Get(); }
            set { _templateAbsoluteIndex.Set(value); }
        }

        public Nullable<int> TemplateIndex
        {
            get { return _templateIndex.Get(); }
            set { _templateIndex.Set(value); }
        }
    }
}
