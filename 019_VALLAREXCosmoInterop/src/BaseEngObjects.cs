/*
 * Serializable value holders for the interop layer: a disabled flag with an optional date, the
 * same pair added on top of a validity range, a request describing an action on a process lock,
 * and an id/description pair. Values enter either through the property setters or through
 * Initialize, which copies them from any object implementing the matching interface.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{    
        [Serializable]
        public class Disabling : IDisabled {

            /// <summary>
            /// Copies both values from the source, so pDisabled must not be null. The date goes
            /// through Set instead of replacing the holder, so the NullableDatetime instance
            /// created with this object stays in place.
            /// </summary>
            public virtual void Initialize(IDisabled pDisabled) {
                _disabledDate.Set(pDisabled.DisabledDate);
                _disabled = pDisabled.Disabled;
            }

            /// <summary>
            /// Holder for the optional date; DisabledDate reads and writes through it, so a null
            /// date is kept as an unset holder and not as a missing field.
            /// </summary>
            private NullableDatetime _disabledDate = new NullableDatetime();
            public Nullable<DateTime> DisabledDate { 
                get { return _disabledDate.Get(); } 
                set { _disabledDate.Set(value); }
            }

            private bool _disabled;
            public bool Disabled {
                get { return _disabled; }
                set { _disabled = value; }
            }

            /// <summary>
            /// Returns the object to its freshly constructed state: no disabled date and not
            /// disabled.
            /// </summary>
            public void Clear() {
                _disabledDate.Set(null);
                _disabled = false;
            }
        }


        [Serializable]
        public class Validity : ValidityRange, IValidity {
            private NullableDatetime _disabledDate = new NullableDatetime();
            
            private bool _disabled;

            /// <summary>
            /// Fills the inherited range part through the base class first, then copies the
            /// disabled date and flag; pValidity must not be null.
            /// </summary>
            public void Initialize(IValidity pValidity) {
                base.Initialize(pValidity);
                _disabledDate.Set(pValidity.DisabledDate);
                _disabled = pValidity.Disabled;
            }
            
            public Nullable<DateTime> DisabledDate { 
                get { return _disabledDate.Get(); } 
                set { _disabledDate.Set(value); }
            }

            public bool Disabled {
                get { return _disabled; }
                set { _disabled = value; }
            }
            /// <summary>
            /// Resets only the disabled date and flag; whatever the inherited ValidityRange part
            /// holds is left as it is.
            /// </summary>
            public void Clear() {
                _disabledDate.Set(null);
                _disabled = false;
            }
        }

        [Serializable]
        public class ElabProcessLockQueryParam {
            private ActionEnum _action;
            private bool _overrideOperator;
            private string _processKey;

            /// <summary>
            /// The action starts as query, while OverrideOperator starts false and ProcessKey null
            /// until set.
            /// </summary>
            public ElabProcessLockQueryParam() {
                _action = ActionEnum.query;
            }
            public ActionEnum Action {
                get { return _action; } 
                set { _action = value; }
            }
            public bool OverrideOperator {
                get { return _overrideOperator; } 
                set { _overrideOperator = value; } 
            }
            public string ProcessKey {
                get { return _processKey; } 
                set { _processKey = value; } 
            }
            public enum ActionEnum {
                query,
                reset,
				getResult,
				getResultAndClear
            }
        }

        [Serializable]
        public class IdDescription {

            private int _id;
            private string _description;
            public IdDescription() { }
            public IdDescription(int id, string desc) {
                _id = id;
                _description = desc;
            }

            public int Id {
                get { return _id; }
                set { _id = value; }
            }

            public string Description {
                get { return _description; }
                set { _description = value; }
            }
        }
}
