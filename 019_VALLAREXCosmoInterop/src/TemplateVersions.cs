/*
 * Keeps the versions of one template as an ArrayList of nested Version objects, together with the
 * template's name, root id, origin, a reference template id and a Wk flag. Each Version is a
 * validity range with ids, descriptions, reference counts, a planned UpdateAction and a hashtable
 * of extra values such as a new date. CompareForUpdate tells whether two versions request the same
 * change. The list is filled by AddVersionUsingPrevId, which follows previous-id links, or by
 * AddVersionUsingDate, which orders by start and end; the find methods and GetSortedByRecent then
 * read it by position. Clone on both levels makes a deep binary-serialization copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateVersions: ArrayList
    {
        [Serializable]
        public class Version : ValidityRange, IExtendedProps, ICloneable
        {
            /// <summary>
            /// Keys into ExtendedProperties. CompareForUpdate reads EXTPROPS_NEWDATE and expects a
            /// DateTime or nothing under it.
            /// </summary>
            public const string EXTPROPS_NEWDATE = "date";
            public const string EXTPROPS_NEWDATE2 = "date2";
            public const string EXTPROPS_UPDATERESULT = "updateResult";
            public const string EXTPROPS_RELINKTOVERSION = "relinkToVersion";
            public const string EXTPROPS_RELINKTHISVERSION = "relinkThisVersion";

            /// <summary>
            /// none is the zero member, so a version built with the parameterless constructor
            /// requests no change.
            /// </summary>
            public enum UpdateActionEnum
            {
                none,
                error,
                remove,
                moveStart,
                moveEnd,
                insert,
                moveStartEnd
            }

            private int _id;
            private string _identKey;
            private TemplateTypeEnum _templateType = TemplateTypeEnum.studio;
            private NullableInt _idPrev = new NullableInt();
            private string _versionDesc;
            private string _desc;
            private string _note;
            private NullableInt _dbVerNr = new NullableInt();
            private NullableInt _referencedTemplateCount = new NullableInt();
            private NullableInt _referencedPracticeCount = new NullableInt();
            private NullableInt _referencedProgressReportCount = new NullableInt();
            private NullableInt _referencedMovementCount = new NullableInt();
            private UpdateActionEnum _updateAction;
            private string _message;
            private Hashtable _extendedProps = new Hashtable();

            public Version()
            {

            }

            /// <summary>
            /// Copies a template from the model structure. An empty or null IdStudio selects the
            /// non-studio member of TemplateTypeEnum, and any other value selects studio.
            /// _startDate and _endDate are holders inherited through ValidityRange.
            /// </summary>
            public Version(StrutturaModelloPratica.Modello mp)
            {
                this._id = mp.Id;
                this._startDate.Set(mp.StartDate);
                this._endDate.Set(mp.EndDate);
                this._templateType = string.IsNullOrEmpty(mp.IdStudio) ? TemplateTypeEnum.vallarex : TemplateTypeEnum.studio;
                this._desc = mp.Description;
                this._versionDesc = mp.VersionDesc;
                this._note = mp.Note;
                this._dbVerNr.Set(mp.VersionNr);
                this._updateAction = UpdateActionEnum.none;
            }

            /// <summary>
            /// Sets every field directly; unlike the other constructor, the template type is taken
            /// as given.
            /// </summary>
            public Version(int templateId, DateTime? startdate, DateTime? enddate, TemplateTypeEnum templateType, 
                string desc, string versionDesc, string note, int? versionNr, UpdateActionEnum updateAction)
            {
                this._id = templateId;
                this._startDate.Set(startdate);
                this._endDate.Set(enddate);
                this._templateType = templateType;
                this._desc = desc;
                this._versionDesc = versionDesc;
                this._note = note;
                this._dbVerNr.Set(versionNr);
                this._updateAction = updateAction;
            }

            public int TemplateId
            {
                get { return _id; }
                set { _id = value; }
            }

            public string IdentKey
            {
                get { return _identKey; }
                set { _identKey = value; }
            }

            public TemplateTypeEnum TemplateType
            {
                get { return _templateType; }
                set { _templateType = value; }
            }

            public int? TemplatePrevId
            {
                get { return _idPrev.Get(); }
                set { _idPrev.Set(value); }
            }

            public string TemplateVersionDesc
            {
                get { return _versionDesc; }
                set { _versionDesc = value; }
            }

            public string TemplateDesc
            {
                get { return _desc; }
                set { _desc = value; }
            }

            public string TemplateNotes
            {
                get { return _note; }
                set { _note = value; }
            }

            /// <summary>
            /// Falls back to 1 when DBVerNr is null, as on a version built with the parameterless
            /// constructor. DBVerNr exposes the raw value, null included.
            /// </summary>
            public int Nr
            {
                get
                {
                    if (!_dbVerNr.HasValue)
                    {
                        return 1;
                    }
                    else
                    {
                        return _dbVerNr.Get().Value;
                    }
                }
            }

            public int? DBVerNr
            {
                get
                {
                    return _dbVerNr.Get();
                }
                set
                {
                    _dbVerNr.Set( value );
                }
            }

            /// <summary>
            /// The four reference counts stay null unless assigned, so null and zero remain
            /// distinct.
            /// </summary>
            public int? ReferencedTemplateCount
            {
                get { return _referencedTemplateCount.Get(); }
                set { _referencedTemplateCount.Set( value ); }
            }

            public int? ReferencedPracticeCount
            {
                get { return _referencedPracticeCount.Get(); }
                set { _referencedPracticeCount.Set( value ); }
            }

            public int? ReferencedProgressReportCount
            {
                get { return _referencedProgressReportCount.Get(); }
                set { _referencedProgressReportCount.Set(value); }
            }

            public int? ReferencedMovementCount
            {
                get { return _referencedMovementCount.Get(); }
                set { _referencedMovementCount.Set(value); }
            }

            public UpdateActionEnum UpdateAction
            {
                get { return _updateAction; }
                set { _updateAction = value; }
            }

            public string Message
            {
                get { return _message; }
                set { _message = value; }
            }

            /// <summary>
            /// No setter: the hashtable is created with the version and filled in place under the
            /// EXTPROPS_ keys.
            /// </summary>
            public Hashtable ExtendedProperties
            {
                get { return _extendedProps; }
            }

            /// <summary>
            /// Two versions match only when they have the same TemplateId and the same
            /// UpdateAction; the action then decides what else must agree.
            /// </summary>
            public bool CompareForUpdate( Version v )
            {
                bool ret = false;

                ret = this.TemplateId == v.TemplateId;
                if (ret)
                {
                    if (v.UpdateAction == UpdateAction)
                    {
                        // Actions without a case (none, error, moveStartEnd) leave ret true once
                        // the id and the action agree.
                        switch (v.UpdateAction)
                        {
                            // For remove, the template id and action alone decide, so ret stays
                            // true.
                            case UpdateActionEnum.remove:
                                break;
                            case UpdateActionEnum.insert:
                                // For insert, both the start and the end dates must compare equal
                                // through NullableDatetime.Compare.
                                ret = (
                                    ( NullableDatetime.Compare(this.StartDate, v.StartDate) == 0 ) &&
                                    ( NullableDatetime.Compare(this.EndDate, v.EndDate) == 0 )
                                    );
                                break;
                            // For moveEnd, and likewise moveStart below, only the new date under
                            // EXTPROPS_NEWDATE is compared. An absent key reads as null from the
                            // Hashtable, and a value of another type throws InvalidCastException
                            // on the cast.
                            case UpdateActionEnum.moveEnd:
                                DateTime? thisEnd = (DateTime?)this.ExtendedProperties[ Version.EXTPROPS_NEWDATE ];
                                DateTime? compEnd = (DateTime?)v.ExtendedProperties[ Version.EXTPROPS_NEWDATE ];
                                ret = ( NullableDatetime.Compare( thisEnd, compEnd ) == 0 );
                                break;
                            case UpdateActionEnum.moveStart:
                                DateTime? thisStart = (DateTime?)this.ExtendedProperties[Version.EXTPROPS_NEWDATE];
                                DateTime? compStart = (DateTime?)v.ExtendedProperties[Version.EXTPROPS_NEWDATE];
                                ret = ( NullableDatetime.Compare( thisStart, compStart ) == 0 );
                                break;
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
                return ret;
            }

            /// <summary>
            /// Appends id, number, action and message to the base text, e.g. '... -TemplateId: 5
            /// -Nr: 1 -UpdateAction: none -Message: '.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append( base.ToString() );
                sb.Append(" -TemplateId: " + this.TemplateId);
                sb.Append(" -Nr: " + this.Nr);
                sb.Append(" -UpdateAction: " + this.UpdateAction);
                sb.Append(" -Message: " + this.Message);
                return sb.ToString();
            }

            #region ICloneable Members

            /// <summary>
            /// Deep copy through binary serialization, so the extended properties are copied rather
            /// than shared.
            /// </summary>
            public object Clone()
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, this);
                stream.Flush();
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }

            #endregion

        }

        /// <summary>
        /// Protected, unlike the other fields, so subclasses can set the origin directly.
        /// </summary>
        protected StrutturaModelloPratica.Modello.TemplateOriginEnum _origin = StrutturaModelloPratica.Modello.TemplateOriginEnum.undefined;
        private string _name;
        private int _templateRootId;
        private bool _wk;
        private NullableInt _modellorifId = new NullableInt();

        public string TemplateName
        {
            get { return _name; }
            set { _name = value; }
        }

        public int TemplateIdRoot
        {
            get { return _templateRootId; }
            set { _templateRootId = value; }
        }

        public bool Wk
        {
            get { return _wk; }
            set { _wk = value; }
        }

        public StrutturaModelloPratica.Modello.TemplateOriginEnum Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public int? ModelloRifId
        {
            get { return _modellorifId.Get(); }
            set { _modellorifId.Set( value ); }
        }


        /// <summary>
        /// Places vNew beside a linked neighbour: before the first version whose TemplatePrevId is
        /// vNew's id, or after the first version named by vNew's TemplatePrevId, whichever the scan
        /// meets first; with no link, vNew is appended. For [A(id 1), C(id 3, prev 2)] and B(id 2,
        /// prev 1), the scan meets A first and B goes to index 1, giving [A, B, C].
        /// </summary>
        public void AddVersionUsingPrevId(Version vNew)
        {
            bool inserted = false;
            for (int i = 0; i < this.Count; i++)
            {
                Version vO = (Version)this[i];
                // A null prev id never equals an int id, so versions without a predecessor never
                // match this test.
                if (vO.TemplatePrevId == vNew.TemplateId)
                {
                    this.Insert(i, vNew);
                    inserted = true;
                    break;
                }
                else if (vO.TemplateId == vNew.TemplatePrevId)
                {
                    this.Insert(i + 1, vNew);
                    inserted = true;
                    break;
                }
            }
            if (!inserted)
            {
                this.Add(vNew);
            }
        }

        /// <summary>
        /// Inserts vNew before the first version that starts later, or that starts at the same time
        /// and ends later, and returns its index. If no version does, vNew is appended and the last
        /// index is returned. On a list already ordered by start and then end, this keeps the
        /// order, and a version with the same start and end as an existing one goes after it. With
        /// starts S1 &lt; S3 stored and vNew starting at S2, vNew lands at index 1.
        /// </summary>
        public int AddVersionUsingDate(Version vNew)
        {
            int insertedAt = -1;
            bool inserted = false;

            for (int i = 0; i < this.Count; i++)
            {
                Version vO = (Version)this[i];
                if ((NullableDatetime.Compare( vNew.StartDate, vO.StartDate, false ) < 0) || (( NullableDatetime.Compare( vNew.StartDate, vO.StartDate )) == 0 &&
                        (NullableDatetime.Compare(vNew.EndDate, vO.EndDate) < 0)))
                {
                    this.Insert(i, vNew);
                    inserted = true;
                    insertedAt = i;
                    break;
                }
            }
            if (!inserted)
            {
                this.Add(vNew);
                insertedAt = this.Count - 1;
            }
            return insertedAt;
        }

        /// <summary>
        /// Returns the first version with that template id, or null when there is none.
        /// </summary>
        public Version FindByTemplateId(int templateId)
        {
            Version v = null;
            int pos = FindPositionByTemplateId(templateId);
            if( pos >= 0 )
            {
                v = (Version)this[pos];
            }
            return v;
        }

        /// <summary>
        /// Linear scan returning the first matching index, or -1. Every element is cast to Version,
        /// so an element of another type throws InvalidCastException.
        /// </summary>
        public int FindPositionByTemplateId( int templateId )
        {
            int r = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (((Version)(this[i])).TemplateId == templateId)
                {
                    r = i;
                    break;
                }
            }
            return r;
        }

        /// <summary>
        /// Returns a new list in reverse storage order without sorting. It is most recent first
        /// only when the list is kept oldest first, as AddVersionUsingDate keeps it.
        /// </summary>
        public List<Version> GetSortedByRecent()
        {
            List<Version> ret = new List<Version>();
            for (int i = this.Count - 1; i >= 0; i--)
            {
                ret.Add((Version)this[i]);
            }
            return ret;
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy through a binary serialization round trip, so the returned list shares no
        /// Version objects with this one.
        /// </summary>
        public override object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            return formatter.Deserialize(stream);
        }

        #endregion

        #region ToString

        /// <summary>
        /// Output has the form '-Name: x -Wk: False [1] ... [2] ...', numbering versions from 1 in
        /// storage order; each element is cast to Version.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("-Name: " + this._name);
            sb.Append(" -Wk: " + this._wk);
            int count = 1;
            foreach (TemplateVersions.Version v in this)
            {
                sb.Append(" [" + count.ToString() + "] ");
                sb.Append(v.ToString());
                count++;
            }
            return sb.ToString();
        }

        #endregion
    }
}
