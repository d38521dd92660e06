/*
 * Pairs a code with a description as a serializable value; the Code property reads and writes the
 * field named _key.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class PrestIndexKeyValue
    {
        private string _key;

        public string Code
        {
            get { return _key; }
            set { _key = value; }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
