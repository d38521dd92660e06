/*
 * Describes a change to one template version and carries its outcome. The caller sets the action,
 * template id, template type, delete behavior and the validity range inherited from ValidityRange.
 * Result and ResultCode hold an outcome, and DoUpdate with DoUpdateReport can carry a
 * TemplateVersioningUpdateReport. Extra values such as note, description and version number travel
 * in the ExtendedProperties hashtable under the EXTPROP_ keys.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateVersioningUpdate: ValidityRange, IResult, ICloneable, IExtendedPropsEx
    { 
        /// <summary>
        /// The warning code is positive and every error code is negative, so the sign alone
        /// separates the two kinds.
        /// </summary>
        public const int WRN_DELETE_HASREFERENCES = 1;

        public const int ERR_DELETE_CANNOTDELETESINGLE = -1;
        public const int ERR_DELETE_HASREFERENCES = -2;
        public const int ERR_NEW_STARTDATENOTSUPPLIED = -4;
        public const int ERR_NEW_TEMPLATESOURCENOTSUPPLIED = -5;
        public const int ERR_NEW_INSERTNOTASLAST = -7;
        public const int ERR_EXISTENTVERSIONERROR = -6;
        public const int ERR_UPDATE_CAUSEDELETE = -8;

        public const string EXTPROP_TEMPLATENOTE = "tnote";
        public const string EXTPROP_TEMPLATEDESC = "tdesc";
        public const string EXTPROP_TEMPLATEVERNR = "tvnr";
        public const string EXTPROP_TEMPLATEVERSIONDESC = "tverdesc";

        public enum DeleteBehaviorEnum
        {
            undefined,
            expandPrev,
            expandNext,
            delete
        }

        private UpdateActionEnum _updateAction;
        private int _templateId;
        /// <summary>
        /// Starts as studio; TemplateVersions.Version uses the same default.
        /// </summary>
        private TemplateTypeEnum _templateType = TemplateTypeEnum.studio;
        private DeleteBehaviorEnum _deleteBehavior;
        private Hashtable _extendedProperties = new Hashtable();
        private ResultItemBase.ResultCodeEnum _result;
        private NullableInt _resultCode = new NullableInt();
        private bool _doupdate;
        /// <summary>
        /// The report class derives from this one, so cloning an update that holds a report also
        /// copies the report and its version list.
        /// </summary>
        private TemplateVersioningUpdateReport _doUpdateReport;

        public UpdateActionEnum UpdateAction
        {
            get { return _updateAction; }
            set { _updateAction = value; }
        }

        public int TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        public TemplateTypeEnum TemplateType
        {
            get { return _templateType; }
            set { _templateType = value; }
        }

        public DeleteBehaviorEnum DeleteBehavior
        {
            get { return _deleteBehavior; }
            set { _deleteBehavior = value; }
        }

        #region IResult Members

        public ResultItemBase.ResultCodeEnum Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public int? ResultCode
        {
            get { return _resultCode.Get(); }
            set { _resultCode.Set( value ); }
        }

        #endregion

        public bool DoUpdate
        {
            get { return _doupdate; }
            set { _doupdate = value; }
        }

        public TemplateVersioningUpdateReport DoUpdateReport
        {
            get{ return _doUpdateReport; }
            set { _doUpdateReport = value;}
        }

        /// <summary>
        /// Deep copy through binary serialization. The extended properties hashtable and any
        /// DoUpdateReport are copied too, and a subclass instance comes back as the subclass.
        /// </summary>
        public virtual object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            return formatter.Deserialize(stream);
        }

        #region IExtendedPropsEx Members

        /// <summary>
        /// No setter: the hashtable is created with the object and filled in place.
        /// </summary>
        public Hashtable ExtendedProperties
        {
            get { return _extendedProperties; }
        }

        #endregion

        /// <summary>
        /// Returns the value stored under key, or null when the key is absent. A stored null also
        /// returns null, so callers cannot tell the two cases apart. A null key throws, as
        /// Hashtable.ContainsKey does.
        /// </summary>
        public object ExtendedPropertiesSafeGet( object key )
        {
            if (_extendedProperties.ContainsKey(key))
            {
                return _extendedProperties[key];
            }
            else
            {
                return null;
            }
        }
    }
}
