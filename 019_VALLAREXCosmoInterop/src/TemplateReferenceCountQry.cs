/*
 * Holds the options of a reference-count query over templates: a list of ids and five independent
 * boolean switches, each false until set. Clone copies the object by writing it to an in-memory
 * stream with DataContractSerializer and reading it back. The copy therefore gets its own ListInt
 * instead of sharing the original's.
 */
using System;

using System.Runtime.Serialization;
using System.IO;


namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class TemplateReferenceCountQry : ICloneable
    {
        /// <summary>
        /// Position is reset to 0 before ReadObject because WriteObject leaves it at the end of the
        /// stream; reading from there would find no data.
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


        public TemplateReferenceCountQry()
        { }

        private ListInt _idList = new ListInt();

        /// <summary>
        /// There is no setter, so callers change the ListInt created with the object in place.
        /// </summary>
        public ListInt IdList
        {
            get
            {
                return _idList;
            }
        }

        private bool _derivedTemplates;
        private bool _derivedPractices;
        private bool _deadLines;
        private bool _progressReport;
        private bool _movement;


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
                return _derivedPractices;
            }
            set
            {
                _derivedPractices = value;
            }
        }

        public bool DeadLines
        {
            get
            {
                return _deadLines;
            }
            set
            {
                _deadLines = value;
            }
        }

        public bool ProgressReport
        {
            get
            {
                return _progressReport;
            }
            set
            {
                _progressReport = value;
            }
        }

        public bool Movement
        {
            get
            {
                return _movement;
            }
            set
            {
                _movement = value;
            }
        }




    }
}
