/*
 * Holds the parameters of a template reference tree query: the root Id, whether all versions are
 * shown, and a practice status made of two nullable flags. It also holds an optional first-level
 * limit and two switches for derived templates and practices. Every field gets its value at
 * declaration, so a new instance has a non-null PracticeStatus with neither flag set. Clone copies
 * the object through a DataContractSerializer round trip on an in-memory stream, giving new
 * instances of the nested objects too.
 */
using System;

using System.Runtime.Serialization;
using System.IO;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateReferenceTreeQry : ICloneable
    {
        /// <summary>
        /// The stream position goes back to 0 after writing so ReadObject starts at the serialized
        /// data instead of at its end.
        /// </summary>
        public object Clone()
        {
            DataContractSerializer b = new DataContractSerializer(GetType());
            MemoryStream ms = new MemoryStream();
            b.WriteObject(ms, this);
            ms.Flush();
            ms.Position = 0;
            return b.ReadObject(ms);
        }

        /// <summary>
        /// Despite its name this is a class, not an enum: it carries two independent nullable
        /// flags, Started and Closed, each held in its own NullableBool.
        /// </summary>
        [Serializable]
        public class WorkingStatusEnum
        {
            /// <summary>
            /// Both wrappers are created here so the getters and setters can call Get and Set
            /// without a null check.
            /// </summary>
            public WorkingStatusEnum()
            {
                _started = new NullableBool();
                _closed = new NullableBool();
            }

            public bool? Started
            {
                get { return _started.Get(); }
                set { _started.Set(value); }
            }

            public bool? Closed
            {
                get { return _closed.Get(); }
                set { _closed.Set(value); }
            }


            private NullableBool _started;
            private NullableBool _closed;
        }

        private WorkingStatusEnum _practiceStatus = new WorkingStatusEnum();
        private NullableInt _levelLimit = new NullableInt();


        public TemplateReferenceTreeQry()
        {

        }

        private int _id;
        private bool _allVersions;
        private bool _derivedTemplates;
        private bool _derivedPactices;


        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Необходимо ли отображать всю иерархию вне зависимости от того является ли данный шаблон #последним! (IsActive = 1)
        /// </summary>
        public bool GetAllVersions
        {
            get { return _allVersions; }
            set { _allVersions = value; }
        }

        /// <summary>
        /// The setter accepts null and replaces the instance created at declaration, so after an
        /// assignment PracticeStatus may be null.
        /// </summary>
        public WorkingStatusEnum PracticeStatus
        {
            get { return _practiceStatus; }
            set { _practiceStatus = value; }
        }

        /// <summary>
        /// The nullable value is kept in the _levelLimit wrapper, which exists from construction.
        /// </summary>
        public int? FirstLevelLimit
        {
            get { return _levelLimit.Get(); }
            set { _levelLimit.Set(value); }
        }

        public bool DerivedTemplates
        {
            get
            {
                return _derivedTemplates;
            }
            set
            {
                _derivedTemplates = value;
            }
        }

        public bool DerivedPractices
        {
            get
            {
                return _derivedPactices;
            }
            set
            {
                _derivedPactices = value;
            }
        }


    }
}
