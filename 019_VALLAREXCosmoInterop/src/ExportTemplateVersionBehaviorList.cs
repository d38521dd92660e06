using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Classification template behavior check list
    /// </summary>
    [Serializable()]
    public class ExportTemplateVersionBehaviorList : ArrayList
    {
        /// <summary>
        /// Template behavior
        /// </summary>
        [Serializable()]
        public class TemplateBehavior
        {
            /// <summary>
            /// Template id (file records)
            /// </summary>
            private int _templateId;
            /// <summary>
            /// Behaviors defined
            /// </summary>
            ArrayList _values = new ArrayList();

            /// <summary>
            /// Initialize object
            /// </summary>
            /// <param name="templateId">Template id (file records)</param>
            public TemplateBehavior(int templateId)
            {
                // Starts with no behavior values; they are added afterwards with Add.
                _templateId = templateId;
            }

            /// <summary>
            /// Template id (file records)
            /// </summary>
            public int TemplateId
            {
                get { return _templateId; }
                set { _templateId = value; }
            }
            
            /// <summary>
            /// Access item by index
            /// </summary>
            public BehaviorItem this[int index]
            {
                // The cast fails if the stored object is not a BehaviorItem.
                get { return (BehaviorItem)_values[index]; }
                set { _values[index] = value; }
            }
            /// <summary>
            /// Add new value, behavior
            /// </summary>
            public int Add(BehaviorItem value)
            {
                return _values.Add(value);
            }
            /// <summary>
            /// Return values sorted
            /// </summary>
            public System.Collections.Generic.List < BehaviorItem> GetSorted()
            {
                System.Collections.Generic.List<BehaviorItem> ret = new System.Collections.Generic.List<BehaviorItem>();
                // Despite the name, nothing is compared: the result is the insertion order
                // reversed, so the last value added comes first. For example, values added as A,
                // B, C come back as C, B, A.
                for (int i = _values.Count - 1; i >= 0; i--)
                {
                    ret.Add((BehaviorItem)_values[i]);
                }
                return ret;
            }

            /// <summary>
                /// Template source tree behavior
                /// </summary>
            [Serializable()]
            public class BehaviorItem
            {
                /// <summary>
                /// Initialize object from behavior string definition
                /// </summary>
                public BehaviorItem(string identkey, string behavior)
                {
                    _identKey = identkey;
                    // Matching is exact and case-sensitive against the enum names, so "Update" or
                    // " update" falls through to the exception.
                    if (behavior == BehaviorEnum.newversion.ToString() )
                    {
                        _behavior = BehaviorEnum.newversion;
                    }
                    else if (behavior == BehaviorEnum.update.ToString())
                    {
                        _behavior = BehaviorEnum.update;
                    }
                    else if (behavior == BehaviorEnum.noaction.ToString())
                    {
                        _behavior = BehaviorEnum.noaction;
                    }
                    else
                    {
                        // Any unknown text throws here, and so does null, since it matches none of
                        // the names, so callers must pass one of noaction, update or newversion.
                        throw new NotImplementedException("BehaviorItem: " + behavior);
                    }
                }
                /// <summary>
                /// Initialize object from behavior enum definition
                /// </summary>
                public BehaviorItem(string identkey, BehaviorEnum behavior)
                {
                    _identKey = identkey;
                    _behavior = behavior;
                }
                /// <summary>
                /// Update action, confirm or not
                /// </summary>
                public enum BehaviorEnum
                {
                    noaction,
                    update,
                    newversion
                }
                /// <summary>
                /// Used only if the enum constructor is bypassed; both constructors always
                /// overwrite it.
                /// </summary>
                BehaviorEnum _behavior = BehaviorEnum.update;
                /// <summary>Update action, confirm or not</summary>
                public BehaviorEnum Behavior
                {
                    get { return _behavior; }
                    set { _behavior = value; }
                }
                string _identKey;
                /// <summary>Document file name </summary>
                public string IdentKey
                {
                    get { return _identKey; }
                    set { _identKey = value; }
                }
                /// <summary>
                /// Output object values
                /// </summary>
                public override string ToString()
                {
                    System.Text.StringBuilder ret = new System.Text.StringBuilder();
                    ret.Append("-IdentKey: " + this.IdentKey);
                    ret.Append(" -Behavior: " + this.Behavior.ToString());
                    return ret.ToString();
                }
            }
        }

        /// <summary>Access item by index</summary>
        new public TemplateBehavior this[int index]
        {
            // Throws if the element at this index is not a TemplateBehavior.
            get { return (TemplateBehavior)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>Add new value</summary>
        public int Add(TemplateBehavior value)
        {
            return base.Add(value);
        }

        /// <summary>
        /// Find TemplateBehavior by templateId
        /// </summary>
        public TemplateBehavior FindByTemplateId(int templateId)
        {
            TemplateBehavior ret = null;
            // Linear scan; the first entry with this id wins, so a later duplicate for the same
            // template is ignored.
            foreach (TemplateBehavior tImp in this)
            {
                if (tImp.TemplateId == templateId)
                {
                    ret = tImp;
                    break;
                }
            }//next
            // Null when no entry has this id.
            return ret;
        }

    }
}
