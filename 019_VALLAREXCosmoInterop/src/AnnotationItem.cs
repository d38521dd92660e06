/*
 * Holds one note as a phase, key and value triple. GetPrestazione attaches these to its results,
 * with KEY_MESSAGE as the key, to log each pricing decision, and ToString renders a note on one
 * line.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class AnnotationItem
    {
        /// <summary>
        /// Key that GetPrestazione uses for every free-text log message it records.
        /// </summary>
        public const string KEY_MESSAGE="Msg";

        private string _phase;
        private string _key;
        private string _value;
        public AnnotationItem()
        {

        }
        public AnnotationItem(string phase,string pKey,string pValue)
        {
            _phase = phase;
            _key = pKey;
            _value = pValue;
        }

        public string Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                _phase = value;
            }
        }
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        /// <summary>
        /// Null parts are appended as empty text, so new AnnotationItem() yields "-Phase:  -Key:
        /// -Value: ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("-Phase: " + Phase);
            sb.Append(" -Key: " + Key);
            sb.Append(" -Value: " + Value);
            return sb.ToString();
        }
    }
}
